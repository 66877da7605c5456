/*
 * Shows reward feedback by queuing popup windows on the shared AbstractWindowsManager, chosen by
 * the coin, key and level-up flags passed to showMessage. Start first resets and disables every
 * UITweener under the panel, so animations begin from their initial state. The level-up path also
 * contributes club points, removes any queued out-of-credits popup and posts "OnLevelUp". It can
 * then queue the clubs intro at most once per component instance, plus the club profile window.
 * Each Hide method removes its matching window from the queue.
 */
using UnityEngine;
using System.Collections.Generic;

public class FeedbackOverlay : MonoBehaviour
{
	private const float FadeInSpeed = 0.25f;
	private const float MessageShowTime = 2f;
	
	public UIPanel panel;
	public UILabel messageLabel;
	public UILabel amountLabel;
	public UILabel levelLabelText;
	public UISprite coinSprite;
	
	public GameObject levelUpGameobject;
	public LevelupPopup levelUpPopup;
	public GameObject redeemHandGameobject;
	public GameObject getKeyGameobject;
	public GameObject tryAgainGameobject;
	public GameObject ClubProfileWindow;
	
	public UILabel keyAmount;
	public UILabel levelUpAmount;
	
	public ParticleSystem _keyParticleSystem;
	public ParticleSystem _particleSystem;

    [SerializeField]
    private GameObject ClubsIntroPopup;

    private bool hasShownClubsIntroThisSession;

	private List<GameObject> queue = new List<GameObject>();
	
	void Start(){
		disableTweens();
	}
	
	void disableTweens()
	{
		foreach(UITweener tweener in panel.gameObject.GetComponentsInChildren<UITweener>())
		{
			tweener.Reset();
			tweener.enabled = false;
		}		
	}
	
	public void showMessage(string msg, string amount, bool showCoin, bool showKey , bool levelUp){
		// The coin sprite is shown for key rewards as well, but only the coin branch sets its
		// sprite name.
		coinSprite.enabled = showCoin||showKey;

		// Flag combinations not matched below, such as coin and key together or level-up without a
		// key, queue nothing and only toggle the coin sprite.
		if(showCoin&&!showKey && !levelUp){
			AbstractWindowsManager.Instance.AddToQueue(redeemHandGameobject);
			messageLabel.text = msg;
			amountLabel.text = amount;
			coinSprite.spriteName = "coins";
			_particleSystem.Play();
		}else if(!showKey && !showCoin && !levelUp){
			AbstractWindowsManager.Instance.AddToQueue(tryAgainGameobject);
			_keyParticleSystem.Stop();
			_particleSystem.Stop();
		}else if(!showCoin && showKey && levelUp){
			// Queued at two below the default priority index.
			AbstractWindowsManager.Instance.AddToQueue(levelUpPopup.gameObject, WindowsManager.WindowAttributes.DefaultPriorityIndex - 2);
			
			ClubManager.contribute(ClubManager.ClubPointsEarned_LevelUp, ContributionCondition.LEVEL_UP);
			AbstractWindowsManager.Instance.RemoveFromQueue(ConnectionlessPopupManager.GetWindow<OutOfCreditsPopup>().gameObject);
			NotificationCenter.DefaultCenter.PostNotification(this, "OnLevelUp");

            // The flag is an instance field, so a new FeedbackOverlay instance can show the intro
            // again.
            if (!hasShownClubsIntroThisSession)
            {
                // Check to see if we're going to be locking clubs @ this level before we show the club intro popup
                int unlockLevel = 11;
                // The default of 11 stays in effect when FeatureLocker is absent or has no "CLUBS"
                // entry.
                if (null != FeatureLocker.Instance)
                {
                    FeatureLocker.LockedFeature unlockableClubFeature = FeatureLocker.Instance.GetFeatureFromName("CLUBS");
                    if (unlockableClubFeature != null)
                    {
                        unlockLevel = unlockableClubFeature.unlockLevel;
                    }
                }
                // At the unlock level the intro counts as shown without being queued, and the
                // return also skips the level-12 profile check below.
                if (App.DataHandler.getPlayer().level == unlockLevel)
                {
                    hasShownClubsIntroThisSession = true;
                    return;
                }
               
                if (UIClub.UserMeetsClubRequirements && UIClub.UserIsClubsNoob)
                {
                    AbstractWindowsManager.Instance.AddToQueue(ClubsIntroPopup);
                    hasShownClubsIntroThisSession = true;
                }
            }

			// Runs on every level-up that reaches this point at level 12 and clears the
			// "changeProfile" pref before queuing the profile window.
			if (App.DataHandler.getPlayer().level == 12)
            {
				PlayerPrefs.SetString("changeProfile",string.Empty);
				AbstractWindowsManager.Instance.AddToQueue(ClubProfileWindow);
			}

		}else if(!showCoin && showKey && !levelUp){
			AbstractWindowsManager.Instance.AddToQueue(getKeyGameobject);
			keyAmount.text = amount;
			_keyParticleSystem.Play();
		}
	}
	
	public void HideLevelUp(){
		AbstractWindowsManager.Instance.RemoveFromQueue(levelUpGameobject);
	}
	
	public void HideRedeem(){
		AbstractWindowsManager.Instance.RemoveFromQueue(redeemHandGameobject);
	}
	
	public void HideKey(){
		AbstractWindowsManager.Instance.RemoveFromQueue(getKeyGameobject);
	}

	public void HideTryAgain(){
		AbstractWindowsManager.Instance.RemoveFromQueue(tryAgainGameobject);
	}
}
