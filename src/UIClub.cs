/*
 * Runs the clubs window. Enabling it starts an immediate ClubManager sync and shows a loading
 * screen, with a back button after one second. When ClubManager calls back with success, the code
 * fills the MVP avatars, waits a second, then copies rank, score, thresholds, member count and
 * bonuses into the labels; on failure it shows a network error. SetBonus picks which reward plate
 * to show, and HandleClubBonusCollect credits the player and records the collection in
 * ClubManager. While no reward is pending, Update refreshes a countdown to the end of the club
 * day.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIClub : MonoBehaviour {

    // welcome screen when you visit clubs for the first time
    public static bool UserIsClubsNoob
    {
        // True until the first_time_in_clubs pref is 1 or more, which welcomeBonusCollect sets; a
        // missing key reads as 0, so a fresh install counts as new.
        get {
            return (PlayerPrefs.GetInt(firstTimeInClubsKey, 0) < 1);
        }
    }

    public static bool UserMeetsClubRequirements {
        get {
            // Level 11 applies unless FeatureLocker has a "CLUBS" entry, whose unlock level then
            // wins; ClubManager.sync separately returns early below level 10.
            int unlockLevel = 11;
            if(null != FeatureLocker.Instance) {
                FeatureLocker.LockedFeature lockedClub = FeatureLocker.Instance.GetFeatureFromName("CLUBS");
                if(lockedClub != null) {
                    unlockLevel = lockedClub.unlockLevel;
                }
            }
            return App.DataHandler.getPlayer().level >= unlockLevel;
        }
    }
    
    public GameObject clubGroup;
    public UILabel clubNameLabel;
    public UILabel idLabel;
    public UILabel rankLabel;
    public GameObject profileWindw;
    
    //bonus properties
    public ClubBonusPlate clubReward;  // Used to retrieve the current bonuses
    public GameObject nextReward;  // Used to display the next bonus for collecting, along with a timer
    public UILabel nextRewardPoints;
    public UILabel nextRewardTime;
    public UILabel nextRewardCredits;

    //xp bar properties
    public CountUpLabel xpLabel;
    public UILabel xpStartRangeLabel;
    public UILabel xpEndRangeLabel;
    public TweenSlider xpSlider;
    
    public UILabel levelLabel;
    public UILabel membersLabel;
    public UIInput editButton;
    
    [SerializeField]
    private UnityEngine.GameObject spinnyLoadyScreen; // loading
    [SerializeField]
    private UnityEngine.GameObject couldNotReachNetwork; // something failed
    [SerializeField]
    private UnityEngine.GameObject backButton; // back button on failure screen

    [SerializeField]
    private UnityEngine.GameObject welcomeBonusPlate; // might be nicer to do a scrolling plate with everything or popup to show what clubs is first
    [SerializeField]
    private UILabel welcomeBonusAmountLabel;
    [SerializeField]
    private int welcomeBonusAmount = 500; // defaults, but should be set from the plate! (this is a failsafe)
    [SerializeField]
    private UnityEngine.GameObject firstTimeUserDisabledStuff; // so you can't push buttons before collecting
    [SerializeField]
    private UnityEngine.GameObject earnClubPointsWelcomeTip; // hide this after welcome is closed
    [SerializeField]
    private UILabel clubRankNumber; // top right

    // controls
    private int id = 11632;
    private int rank;
    private int oldXp;
    private int level;
    private int members;

    private Camera windowCamera;
    private bool welcomeBonusCollected = false;

    // dynamic timer
    private int currentFrame = 0;
    /// <summary>
    /// Set only by ActivateNextReward, while the next-reward plate is shown; UpdateDisplay does
    /// nothing while it is false.
    /// </summary>
    private bool isWaiting;
    
    private List<ClubBonusPlate> plateList = new List<ClubBonusPlate>();
    private string[] bonusNames = new string[] {"Rank Bonus!", "MVP Bonus!", "Tuesday Bonus!", "Yesterday's Bonus!", "GG Bonus!"};
    private string[] mvpNames = new string[] {"Beast-m", "Blue20s", "Anubis-m"};

    // ugly variable, same in bonus plate
    private int frameSkipper = 30; // same as the startup delay 

    /// <summary>
    /// Filled by SetMVPs from the first three entries of ClubManager.rankedClubUsers, which keep
    /// the server's member order.
    /// </summary>
    public UISprite[] MVPs = new UISprite[3];

    // constants
    public const string meKey = "me";
    public const string avatarKey = "avatar";
    public const string contributionKey = "contribution";
    public const string nameKey = "name";
    private const string clubNameKey = "MyClubName";

    private const string firstTimeInClubsKey = "first_time_in_clubs"; // set to 1 once the welcome bonus is collected

    #region UI Flow
    private void Awake()
    {
        // Overwrite default camera
        windowCamera = CameraManager.Instance.GetCameraInTransform(transform.root);
    }

    void OnEnable()
    {
        // Passing sceneChanged as true clears ClubManager's pending flag, so the 20-second wait is
        // skipped. The request still returns early without calling back if clubs are off, the
        // player is under level 10, or the network is unreachable. In that case the loading screen
        // stays up and only the back button from ShowBackButton is offered.
        ClubManager.sync(this.onSyncCallback, null, true); // sync immediately
        NGUITools.SetActive(spinnyLoadyScreen, true);
        StartCoroutine(ShowBackButton());
    }

    /// <summary>
    /// ClubManager calls this with false for a null response, a missing "success" key or a failed
    /// response, and with true after it has refreshed all its club fields.
    /// </summary>
    public void onSyncCallback(bool success)
    {
        // turn spinny loady thing off
        if(spinnyLoadyScreen != null) {
            NGUITools.SetActive(spinnyLoadyScreen, false);
        }

    	//if we have an update
        if(success)
        {
            SetMVPs();
            // ShowClubWindow waits one second before UpdateInfo, so the labels are filled as the
            // group appears.
            StartCoroutine(ShowClubWindow());

            // New users get the welcome plate with the normal controls hidden; everyone else gets
            // the controls, without the tip.
            if(UserIsClubsNoob) {
                NGUITools.SetActive(firstTimeUserDisabledStuff, false);
                welcomeBonusAmountLabel.text = "+" + welcomeBonusAmount.ToString();
                NGUITools.SetActive(welcomeBonusPlate, true);
            } else {
                NGUITools.SetActive(earnClubPointsWelcomeTip, false);
                NGUITools.SetActive(firstTimeUserDisabledStuff, true); // it starts disabled
            }

        	// This shows the name saved by OnSubmit, but UpdateInfo replaces it with
        	// ClubManager.clubName once ShowClubWindow finishes its delay.
        	clubNameLabel.text = PlayerPrefs.GetString(clubNameKey, "Club Not Found!");

	        // The profile window opens once per flag; deleting the key keeps later syncs from
	        // reopening it.
	        if(PlayerPrefs.HasKey("changeProfile"))
	        {
	            NGUITools.SetActive(profileWindw,true);
	            PlayerPrefs.DeleteKey("changeProfile");
	        }
        }
        else
        {
            Debug.LogError("SYNC FAILURE");
            //unable to sync, show some kind of error
            StartCoroutine(ShowFailure());
        }
    }

    // we save cash directly, but only show it on collect. don't need a callback.
    public void welcomeBonusCollect() {
    	// The flag blocks repeat clicks in the second before HideWelcome runs from crediting
    	// twice; the pref makes later visits count as not new.
    	if(!welcomeBonusCollected) {
            App.DataHandler.getPlayer().AddCredits(welcomeBonusAmount);
            PlayerPrefs.SetInt(firstTimeInClubsKey, 1);
            Invoke("HideWelcome", 1.0f);
            welcomeBonusCollected = true;
    	}
    }

    private void HideWelcome() {
        NGUITools.SetActive(welcomeBonusPlate, false);

        NGUITools.SetActive(earnClubPointsWelcomeTip, true);
    }

    // this is an event that goes up (onSubmit), doesn't work directly on UIClub
    public void helpClosed() {
        // The pref is set on collection, before HideWelcome, so after the welcome bonus this
        // enables the controls; before it, closing help leaves them disabled.
        if(!UserIsClubsNoob) {
        	NGUITools.SetActive(earnClubPointsWelcomeTip, false);
            NGUITools.SetActive(firstTimeUserDisabledStuff, true);
        }
    }

    void OnDisable()
    {
        NGUITools.SetActive(couldNotReachNetwork, false);
        NGUITools.SetActive(clubGroup,false);
        NGUITools.SetActive(backButton,false);
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
    }
    
    public IEnumerator ShowClubWindow()
    {
        //delay 1 second, then animate in the club window
        yield return new WaitForSeconds(1.0f);
        NGUITools.SetActive(clubGroup, true);
        NGUITools.SetActive(backButton, true);
        UpdateInfo();
    }
    
    private IEnumerator ShowFailure()
    {
        yield return new WaitForSeconds(1.0f);
        NGUITools.SetActive(backButton, true);
        NGUITools.SetActive(couldNotReachNetwork, true);
        NGUITools.SetActive(clubGroup, false);
    }

    private IEnumerator ShowBackButton()
    {
        yield return new WaitForSeconds(1.0f);
        NGUITools.SetActive(backButton, true);
    }

    /// <summary>
    /// Returns only the suffix, not the number. The num % 100 check runs first, so 11, 12, 13, 111
    /// and 112 take "th", while 21 gives "st" and 23 gives "rd". Negative remainders fall to "th".
    /// </summary>
    public static string GetOrdinal(int num)
    {
        string suffix = string.Empty;
        
        int ones = num % 10;
        
        switch (num % 100)
        {
        case 11:
        case 12:
        case 13:
            return "th";
        default:
            ones = num % 10;
            switch (ones)
            {
            case 1:
                suffix = "st";
                break;
            case 2:
                suffix = "nd";
                break;
            case 3:
                suffix = "rd";
                break;
            default:
                suffix = "th";
                break;
            }
            break;
        }

        return suffix;
    }
    
    private void UpdateInfo()
    {
        // set values from ClubManager
        string rankText = ClubManager.clubUserRank.ToString() + GetOrdinal(ClubManager.clubUserRank);
        // rankText such as "2nd" and the player's contribution are placed into the localized
        // clubs_place format.
        rankLabel.text = string.Format(Localization.Localize("clubs_place"), rankText, ClubManager.clubUserContribution);

        clubNameLabel.text = ClubManager.clubName;

        // xp
        xpLabel.startValue = oldXp;
        // The label counts up from oldXp, which is 0 on the first update, to the new score.
        // Storing the score afterwards makes a later re-sync animate only the gain.
        xpLabel.targetValue = ClubManager.clubScore;
        xpLabel.StartCoroutine(xpLabel.SetText(ClubManager.clubScore));
        oldXp = ClubManager.clubScore;

        // score slider
        float percent = (float)(ClubManager.clubScore - ClubManager.lastThreshold) / (float)(ClubManager.nextThreshold - ClubManager.lastThreshold);
        xpSlider.DoTweenSlider(0.0f, percent, 1f);

        // score range
        if(ClubManager.lastThreshold >= 10000) {
            xpStartRangeLabel.text = (ClubManager.lastThreshold / 1000).ToString() + "K";
        } else {
            xpStartRangeLabel.text = ClubManager.lastThreshold.ToString();
        }
        if(ClubManager.nextThreshold >= 10000) {
            xpEndRangeLabel.text = (ClubManager.nextThreshold / 1000).ToString() + "K";
        } else {
            xpEndRangeLabel.text = ClubManager.nextThreshold.ToString();
        }

        // members count
        membersLabel.text = string.Format(Localization.Localize("club_members"), ClubManager.clubUserCount);

        //bonus amounts
        if(ClubManager.nextThreshold >= 10000) {
            nextRewardPoints.text = string.Format(Localization.Localize("next_club_reward"), ((ClubManager.nextThreshold / 1000).ToString() + "K"));
        } else {
            nextRewardPoints.text = string.Format(Localization.Localize("next_club_reward"), ClubManager.nextThreshold.ToString());
        }
        // nextReward is the credit amount paired with nextThreshold in ClubManager's parallel
        // lists, for example 250 at 20000.
        nextRewardCredits.text = string.Format("+{0}", ClubManager.nextReward);

        //MVP update
        SetMVPs();

        //Bonus State Update
        SetBonus();

        // The club's leaderboard position, taken from leaderboard_rank in the last sync or
        // leaderboard response.
        clubRankNumber.text = ClubManager.clubRank.ToString();
    }
    
    /// <summary>
    /// Stops early when the club has fewer than three members, so the unused sprites keep whatever
    /// they showed before. The player's own entry uses the local avatar id rather than the
    /// server's.
    /// </summary>
    public void SetMVPs()
    {
        for(int i = 0; i < MVPs.Length; i++)
        {
            int avatarID = 0;

            //if theres not enough users to fill in the MVPs then break from this loop.
            if(ClubManager.rankedClubUsers.Count <= i)
            {
                break;
            }

            Dictionary<string, object> member = ClubManager.rankedClubUsers[i];
            if(member != null)
            {
                if((bool)member[meKey])
                {
                    //If its me then set it to my own player's avatar.
                    avatarID = App.DataHandler.getPlayer().profile_avatar_id;
                }
                else
                {
                    //if its someone else grab their avatar from the club data.
                    avatarID = (int)member[avatarKey];
                }

                //set the MVP sprite to the right avatar image.
                MVPs[i].spriteName = AvatarManager.Instance.GetSpriteFromIndex(avatarID);
            }
        }
    }
    
    /// <summary>
    /// The yesterday check is independent; at most one of rank, milestone or MVP then follows, in
    /// that order. Each writes to the same clubReward plate, so a rank bonus overwrites a yesterday
    /// bonus shown just before. The countdown plate appears only when none of the four is positive.
    /// </summary>
    public void SetBonus()
    {
        if(ClubManager.availableYesterdayClubMilestoneBonus > 0) {
            ActivateClubReward();
            clubReward.SetInfo("Yesterday's Bonus!", ClubManager.availableYesterdayClubMilestoneBonus, this, ClubRewardType.YESTERDAY);
        }
        if(ClubManager.availableClubRankBonus > 0) {
            ActivateClubReward();
            clubReward.SetInfo("Club Top Ten Bonus!", ClubManager.availableClubRankBonus, this, ClubRewardType.TOP_CLUB_RANK);
        }
        else if(ClubManager.availableClubMilestoneBonus > 0) {
            ActivateClubReward();
            clubReward.SetInfo("Milestone Bonus!", ClubManager.availableClubMilestoneBonus, this, ClubRewardType.MILESTONE);
        }
        else if(ClubManager.availableClubMvpBonus > 0) {
            ActivateClubReward();
            clubReward.SetInfo("MVP Bonus!", ClubManager.availableClubMvpBonus, this, ClubRewardType.MVP);
        }
        else if(ClubManager.availableYesterdayClubMilestoneBonus <= 0) {
            ActivateNextReward();
        }
    }

    /// <summary>
    /// Credits must be added before the collected call, because that call sets the available amount
    /// to 0. The call also saves the total to PlayerPrefs, so calculateRewards subtracts it on
    /// later syncs. SetBonus then reveals the next pending reward.
    /// </summary>
    public void HandleClubBonusCollect(ClubRewardType rewardType) {
        switch(rewardType) {
            case ClubRewardType.YESTERDAY:
                App.DataHandler.getPlayer().AddCredits(ClubManager.availableYesterdayClubMilestoneBonus);
                ClubManager.collectedYesterdayClubMilestoneBonus();
            break;
            case ClubRewardType.TOP_CLUB_RANK:
                App.DataHandler.getPlayer().AddCredits(ClubManager.availableClubRankBonus);
                ClubManager.collectedClubRankBonus();
            break;
            case ClubRewardType.MILESTONE:
                App.DataHandler.getPlayer().AddCredits(ClubManager.availableClubMilestoneBonus);
                ClubManager.collectedClubMilestoneBonus();
            break;
            case ClubRewardType.MVP:
                App.DataHandler.getPlayer().AddCredits(ClubManager.availableClubMvpBonus);
                ClubManager.collectedClubMvpBonus();
            break;
        }
        SetBonus();
    }
    
    //toggling states for the bonus
    private void ActivateClubReward()
    {
        NGUITools.SetActive(clubReward.gameObject, true);
        NGUITools.SetActive(nextReward, false);
        isWaiting = false;
    }
    
    private void ActivateNextReward()
    {
        NGUITools.SetActive(clubReward.gameObject, false);
        NGUITools.SetActive(nextReward, true);
        isWaiting = true;
    }

    //Update and UpdateDisplay just make sure that on the next update cycle, the timer displays an update
    void Update() {
        // With frameSkipper at 30, the countdown refreshes on every 30th frame, about twice a
        // second at 60 fps; resetting keeps the counter small.
        currentFrame++;
        if(currentFrame % frameSkipper == 0) {
            UpdateDisplay();
            currentFrame = 0;
        }
    }

    private void UpdateDisplay() {
        if(!isWaiting) {
            return;
        }

        // clubDayCountdown is recomputed for each of its three reads. Hours excludes whole days,
        // and minutes and seconds are padded to two digits.
        nextRewardTime.text = string.Format(Localization.Localize("time_left"), ClubManager.clubDayCountdown.Hours.ToString(), ClubManager.clubDayCountdown.Minutes.ToString("00"), ClubManager.clubDayCountdown.Seconds.ToString("00"));
    }
    #endregion
    //editing the clubname
    #region ClubNameEdits
    public void OnEditButton() {
        // The same button alternates between edit and save by swapping its tint, label and
        // UIButtonMessage target.
        changeEditButton(Color.green, "SAVE", "OnSaveButton");
    }
    
    public void OnSaveButton() {
        changeEditButton(Color.red, "EDIT", "OnEditButton");
        editButton.selected = false;
    }
    
    /// <summary>
    /// Saves the typed name under MyClubName; onSyncCallback shows it only until UpdateInfo applies
    /// the server's name.
    /// </summary>
    public void OnSubmit(string name) {
        PlayerPrefs.SetString(clubNameKey, name);
    }
    
    private void changeEditButton(Color color, string text, string functionName) {
        editButton.gameObject.GetComponentInChildren<UISlicedSprite>().color = color;
        editButton.gameObject.GetComponentInChildren<UILabel>().text = text;
        editButton.gameObject.GetComponent<UIButtonMessage>().functionName = functionName;
    }
    #endregion
}
