/*
 * Shows ranked club members in a grid of UIClubPlate rows, with a countdown to the next hourly,
 * daily or weekly reset. OnEnable creates plates to match ClubManager.rankedClubUsers.
 * RefreshDisplay then computes the reset time, fills the plates in list order and repositions the
 * grid. Update redraws the countdown every 30 frames, and once the reset time has passed it calls
 * LeaderboardLogic.Update(true). The OnLeaderboardLogicUpdate notification re-runs RefreshDisplay.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIClubsBoard : MonoBehaviour
{
	public enum E_TIME_UNIT { HOURLY, DAILY, WEEKLY }

	public UIGrid Grid;
    public GameObject clubPlate;
    public UILabel timeLeft;
    private DateTime refreshDate;
    private int displayAmount = 20;
    private int currentFrame = 1;
    private int frameSkipper = 30;
    public GameObject dailyOverlay;
    public GameObject hourlyOverlay;
    public GameObject weeklyOverlay;
	[SerializeField] private UILabel playerRank;
	[SerializeField] private UISprite playerAvatarSprite;

	E_TIME_UNIT currentTimeUnit = E_TIME_UNIT.DAILY;
	List<UIClubPlate> plateList = new List<UIClubPlate>();
    UILabel dailyLabel;
    UILabel hourlyLabel;
    UILabel weeklyLabel;

	public DateTime RefreshDate
	{
		get{ return refreshDate; }
		set
		{
			refreshDate = value;
			RefreshTimeLeft();
		}
	}

	public E_TIME_UNIT CurrentTimeUnit
	{
		set{ currentTimeUnit = value; }
		get{ return currentTimeUnit; }
	}

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver( this, "OnLeaderboardLogicUpdate" );
	}

	void OnEnable()
	{
		// The pool only grows: CreatePlates refreshes the display itself, and when there are more
		// plates than users the extras keep their old values because RefreshDisplay stops at the
		// last user.
		if ( plateList.Count < ClubManager.rankedClubUsers.Count )
		{
			CreatePlates(ClubManager.rankedClubUsers.Count - plateList.Count);
		}
		else
		{
			RefreshDisplay(this.currentTimeUnit);
		}
	}

	void OnDisable()
	{
		App.Tracker.track( Events.LEADERBOARDS_CLOSED , "ClosedLeaderboards" );
	}

    void Start()
    {
        if (dailyLabel == null)
            dailyLabel = dailyOverlay.transform.parent.GetComponentInChildren<UILabel>();
        if (weeklyLabel == null)
            weeklyLabel = weeklyOverlay.transform.parent.GetComponentInChildren<UILabel>();
        if (hourlyLabel == null)
            hourlyLabel = hourlyOverlay.transform.parent.GetComponentInChildren<UILabel>();
    }

    void Update()
    {
        // currentFrame starts at 1 and is reset to 0, so the first redraw comes after 29 frames
        // and each later one after 30.
        currentFrame++;
        if (currentFrame % frameSkipper == 0)
        {
            RefreshTimeLeft();
            currentFrame = 0;
        }
    }
	
    public void CreatePlates(int num)
    {
        Debug.Log("Creating " + num + " plates");
        for (int i = 0; i < num; i++)
        {
            GameObject newPlate = NGUITools.AddChild(Grid.gameObject, clubPlate);
            UIClubPlate mUIClubPlate = newPlate.GetComponent<UIClubPlate>();
            plateList.Add(mUIClubPlate);
        }
        RefreshDisplay(this.currentTimeUnit);
    }

	void OnLeaderboardLogicUpdate()
	{
		this.RefreshDisplay(this.currentTimeUnit);
	}

    public void RefreshDisplay(E_TIME_UNIT timeUnit)
    {
		CurrentTimeUnit = timeUnit;
		
		if( timeUnit == E_TIME_UNIT.HOURLY )
		{
			DateTime today = System.DateTime.UtcNow;
			// Rounds up to the next full UTC hour: at 14:25:40, adding one hour and subtracting 25
			// minutes and 40 seconds gives 15:00:00. Milliseconds are kept.
			today = today.AddHours(1).AddMinutes(today.Minute * -1).AddSeconds(today.Second * -1);
			RefreshDate = today;
		}
		else if( timeUnit == E_TIME_UNIT.DAILY )
		{
			DateTime today = System.DateTime.UtcNow;
			// Gives midnight of the next UTC day, so 14:25:40 on day N becomes 00:00:00 on day
			// N+1.
			today = today.AddDays(1).AddHours(today.Hour * -1).AddMinutes(today.Minute * -1).AddSeconds(today.Second * -1);
			RefreshDate = today;
		}
		else if( timeUnit == E_TIME_UNIT.WEEKLY )
		{
			DateTime today = System.DateTime.UtcNow;
			// Moves 7 minus LeaderboardLogic.currentDay days ahead and then drops the time of day;
			// with currentDay 2 the reset falls at midnight five days from now.
			today = today.AddDays(7 - LeaderboardLogic.currentDay);
			today = today.AddHours(today.Hour * -1).AddMinutes(today.Minute * -1).AddSeconds(today.Second * -1);
			RefreshDate = today;
		}
		
		// The localized clubs_place format gets the rank joined to its GetOrdinal text as argument
		// 0 and the contribution as argument 1.
		playerRank.text = string.Format( Localization.Localize("clubs_place"), ClubManager.clubUserRank+ UIClub.GetOrdinal( ClubManager.clubUserRank ), ClubManager.clubUserContribution );
		playerAvatarSprite.spriteName = AvatarManager.Instance.PlayerAvatar;

		bool didSetMe = false;
		for( int i = 0; i < plateList.Count; i++ )
		{
			if( ClubManager.rankedClubUsers.Count <= i )
				break;

			Dictionary<string,object> club = ClubManager.rankedClubUsers[i];

			if ( Application.isEditor )
			{
				Debug.LogWarning("~~~~ USER ~~~~");
				foreach( var kvp in club )
				{
					Debug.LogWarning(kvp.Key + ", " + kvp.Value );
				}
				Debug.LogWarning("^^^^^^^^^^^^^^^");
			}

			UIClubPlate currentPlate = plateList[i];
			// Each entry is a dictionary read through the keys me, avatar, contribution and name;
			// the player's own row takes its avatar and name from local data instead.
			if ( !(bool)club["me"] )
			{
				// Rank is the list position plus one, and level -1 hides the level label on the
				// plate.
				currentPlate.SetParams( (int)club["avatar"], i + 1, -1, (int)club["contribution"], (string)club["name"], this );
			}
			else
			{
				currentPlate.SetParams( AvatarManager.Instance.GetIndexFromSprite(AvatarManager.Instance.PlayerAvatar), i + 1, -1, (int)club["contribution"], App.DataHandler.getPlayer().profile_name, this );
			}
		}
		Grid.Reposition();
	}

    public void RefreshTimeLeft()
    {
        System.TimeSpan difference = RefreshDate - System.DateTime.UtcNow;
        double d = difference.TotalSeconds;
        // Formats days:hh:mm:ss, so 1 day 2 h 5 min 9 s shows as 1:02:05:09. After the reset time
        // has passed it requests a leaderboard update instead.
        if (d > 0)
        {
            timeLeft.text = difference.Days.ToString() + ":" + difference.Hours.ToString("00") + ":" + difference.Minutes.ToString("00") + ":" + difference.Seconds.ToString("00") +string.Empty;
        }
        else
        {
            LeaderboardLogic.Update(true);
        }
    }

    public void PressDaily()
    {
        ControlButtonVisibility(dailyOverlay);
        RefreshDisplay(E_TIME_UNIT.DAILY);
    }

    public void PressHourly()
    {
        ControlButtonVisibility(hourlyOverlay);
        RefreshDisplay(E_TIME_UNIT.HOURLY);
    }

    public void PressWeekly()
    {
        ControlButtonVisibility(weeklyOverlay);
        RefreshDisplay(E_TIME_UNIT.WEEKLY);
    }

    private void ControlButtonVisibility(GameObject overlay)
    {
        // The pressed tab's overlay is hidden and its label made fully opaque; the other two tabs
        // keep their overlays and drop to half alpha.
        hourlyOverlay.SetActive((overlay == hourlyOverlay) ? false : true);
        dailyOverlay.SetActive((overlay == dailyOverlay) ? false : true);
        weeklyOverlay.SetActive((overlay == weeklyOverlay) ? false : true);

        hourlyLabel.alpha = ( overlay == hourlyOverlay ) ? 1.0f : 0.5f;
        dailyLabel.alpha = ( overlay == dailyOverlay ) ? 1.0f : 0.5f;
        weeklyLabel.alpha = ( overlay == weeklyOverlay ) ? 1.0f : 0.5f;
    }
}
