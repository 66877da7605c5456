/*
 * Popup that shows at most one of three prompts each time it is enabled: a rating flow, a friend
 * invite or a Google +1 button, tried in that order. All state that decides eligibility lives in
 * PlayerPrefs: whether the player already did each action, when each prompt was last shown, how
 * often each was canceled and the player level at the last prompt. Each Prompt method switches on
 * one window, hides the others and records the time and level, which pushes back the next prompt.
 * Window buttons then finish the flow through the private handlers, and the +1 plugin reports back
 * through the two public methods.
 */
using UnityEngine;
using System;

public class RatingsFlow : MonoBehaviour {
    /// <summary>
    /// Compared with fractional elapsed days, so a prompt may show again only once strictly more
    /// than three days have passed since it last showed.
    /// </summary>
    public const int DaysBetweenPrompts = 3;
    public const int ThankYouCreditsAmount = 200;

    [SerializeField] private GameObject WouldYouRecommendWindow;
    [SerializeField] private GameObject RecommendWindow;
    [SerializeField] private GameObject AreYouEnjoyingWindow;
    [SerializeField] private GameObject ImprovementWindow;
    [SerializeField] private GameObject ImprovementReceipt;
    [SerializeField] private GameObject RateUsPrompt;
	[SerializeField] private GameObject PlusOneBackstop;
    [SerializeField] private UILabel ReceiptThankYou;
    [SerializeField] private UILabel ReceiptAmount;

    //Settings. Set in inspector.
    [SerializeField] private int levelsBetweenRateAndRecommend = 5;
    [SerializeField] private int levelsBetweenRecommendAndPlusOne = 5;

    //Tracking user prompt states
    private Flow CurrentFlow;

    /// <summary>
    /// Set only by PromptRating and PromptInviter; cancel() uses it to decide which cancel count to
    /// raise.
    /// </summary>
    private enum Flow {
        RATING,
        INVITE
    }

    private static RatingsFlow _Instance = null;
    public static RatingsFlow Instance {
        get {
            if (_Instance == null) {//in case the popup manager doesn't call it b4 this does first.
                _Instance = ConnectionlessPopupManager.GetWindow<RatingsFlow>();
            }
            return _Instance;
        }
    }

    public static bool CanShowInviterPrompt {
        get {
            // Any one of these conditions blocks the invite: no reachable API or network, already
            // invited, three or more cancels, or the feature still locked.
            if (App.ApiRequester.Reachable() == false || Application.internetReachability == NetworkReachability.NotReachable || HasInvited || TimesCanceledInviter >= 3 || !FeatureLocker.IsFeatureUnlocked("INVITER PROMPT", 13)) {
                return false;
            } else {
				var p = App.DataHandler.getPlayer();
				// Instance is needed to read the inspector gap. With the default stored level of
				// -1 and a gap of 5, level 4 is the first that passes; after a prompt at level 10,
				// the next invite waits until level 15.
				if(p.level < LastLevelShowedSomething + Instance.levelsBetweenRateAndRecommend)
				{
					return false;
				}

                TimeSpan timeToWait = DateTime.UtcNow - LastPromptedInviter;
                // Example: last shown 2.5 days ago leaves 0.5 remaining and returns false; 3.2
                // days ago leaves -0.2 and returns true.
                double remainingDays = DaysBetweenPrompts - timeToWait.TotalDays;
                if (remainingDays < 0) {
                    return true;
                } else {
                    return false;
                }
            }
        }
    }

    public static bool CanShowRatingPrompt {
        get {
            // No level gap applies to the rating prompt, only the time since it was last shown.
            if (App.ApiRequester.Reachable() == false || Application.internetReachability == NetworkReachability.NotReachable || HasRatedApp || TimesCanceledRating >= 3 || !FeatureLocker.IsFeatureUnlocked("RATING PROMPT", 8)) {
                return false;
            } else {
                TimeSpan timeToWait = DateTime.UtcNow - LastPromptedRating;
                double remainingDays = DaysBetweenPrompts - timeToWait.TotalDays;
                if (remainingDays < 0) {
                    return true;
                } else {
                    return false;
                }
            }
        }
    }

	public static bool CanShowPlusOnePrompt {
		get {
			// Never shown in the editor; the +1 plugin runs only on device.
			if(Application.isEditor)
			{
				return false;
			}

			if (App.ApiRequester.Reachable() == false || Application.internetReachability == NetworkReachability.NotReachable || HasPlusOned || TimesCanceledPlusOne >= 3 || !FeatureLocker.IsFeatureUnlocked("GOOGLE PLUS ONE", 11)) {
				return false;
			} else {
				var p = App.DataHandler.getPlayer();
				// Shares the stored level with the other prompts, so showing any prompt restarts
				// this gap.
				if(p.level < LastLevelShowedSomething + Instance.levelsBetweenRecommendAndPlusOne)
				{
					return false;
				}

				TimeSpan timeToWait = DateTime.UtcNow - LastPromptedPlusOne;
				double remainingDays = DaysBetweenPrompts - timeToWait.TotalDays;
				if (remainingDays < 0) {
					return true;
				} else {
					return false;
				}
			}
		}
	}

    public static bool HasRatedApp {
        get {
            // Any stored value above zero counts as true; the setter writes only 1 or 0.
            if (PlayerPrefs.GetInt("ratings_has_rated", 0) > 0)
                return true;
            return false;
        }
        set {
            int toInt = value ? 1 : 0;
            PlayerPrefs.SetInt("ratings_has_rated", toInt);

            Debug.LogWarning("set HasRatedApp to " + value + " " + toInt);
        }
    }

    public static bool HasInvited {
        get {
            if (PlayerPrefs.GetInt("inviter_has_rated", 0) > 0)
                return true;
            return false;
        }
        set {
            int toInt = value ? 1 : 0;
            PlayerPrefs.SetInt("inviter_has_rated", toInt);
            Debug.LogWarning("set HasInvited to " + value + " " + toInt);
        }
    }

	public static bool HasPlusOned {
		get {
			if (PlayerPrefs.GetInt("google_has_plusOned", 0) > 0)
				return true;
			return false;
		}
		set {
			int toInt = value ? 1 : 0;
			PlayerPrefs.SetInt("google_has_plusOned", toInt);
			Debug.LogWarning("set HasPlusOned to " + value + " " + toInt);
		}
	}

    private static DateTime LastPromptedRating {
        get {
            string lastPromptDateString = PlayerPrefs.GetString("ratings_last_prompted", string.Empty);

            if (string.IsNullOrEmpty(lastPromptDateString)) {
                // With nothing stored, a time 15 days back is returned, which is more than
                // DaysBetweenPrompts, so a first prompt is never held back by the time check.
                return DateTime.UtcNow.AddDays(-15);
            } else {
                // The value is stored and read back in the invariant culture, so a change of
                // device locale between the two still reads it.
                return DateTime.Parse(lastPromptDateString, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        set {
            PlayerPrefs.SetString("ratings_last_prompted", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    private static DateTime LastPromptedInviter {
        get {
            string lastPromptDateString = PlayerPrefs.GetString("inviter_last_prompted", string.Empty);

            if (string.IsNullOrEmpty(lastPromptDateString)) {
                // Uses the same 15-day default as the rating timestamp.
                return DateTime.UtcNow.AddDays(-15);
            } else {
                return DateTime.Parse(lastPromptDateString, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        set {
            PlayerPrefs.SetString("inviter_last_prompted", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }

	private static DateTime LastPromptedPlusOne {
		get {
			string lastPromptDateString = PlayerPrefs.GetString("plusOne_last_prompted", string.Empty);
			
			if (string.IsNullOrEmpty(lastPromptDateString)) {
				return DateTime.UtcNow.AddDays(-15);
			} else {
				return DateTime.Parse(lastPromptDateString, System.Globalization.CultureInfo.InvariantCulture);
			}
		}
		set {
			PlayerPrefs.SetString("plusOne_last_prompted", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}

    /// <summary>
    /// The checks block a prompt once its count reaches 3, so the third cancel ends that prompt.
    /// </summary>
    private static int TimesCanceledRating {
        get {
            return PlayerPrefs.GetInt("ratings_times_canceled", 0);
        }
        set {
            PlayerPrefs.SetInt("ratings_times_canceled", value);
        }
    }

    private static int TimesCanceledInviter {
        get {
            return PlayerPrefs.GetInt("inviter_times_canceled", 0);
        }
        set {
            PlayerPrefs.SetInt("inviter_times_canceled", value);
        }
    }

	private static int TimesCanceledPlusOne {
		get {
			return PlayerPrefs.GetInt("plusOne_times_canceled", 0);
		}
		set {
			PlayerPrefs.SetInt("plusOne_times_canceled", value);
		}
	}

	private static int LastLevelShowedSomething {
		get {
			// Defaults to -1 when no prompt has been shown, which lowers the level needed for the
			// first invite or +1.
			return PlayerPrefs.GetInt("last_lvl_shown", -1);
		}
		set {
			PlayerPrefs.SetInt("last_lvl_shown", value);
		}
	}
    
    private void OnEnable() {
        // The else chain allows at most one prompt per enable: a rating that is due always wins
        // over an invite, and an invite over a +1.
        if (CanShowRatingPrompt) {
            PromptRating();
        } else if (CanShowInviterPrompt) {
            PromptInviter();
		} else if (CanShowPlusOnePrompt) {
			PromptPlusOne();
		}
    }

    private void PromptRating() {
        NGUITools.SetActive(WouldYouRecommendWindow, false);
        NGUITools.SetActive(AreYouEnjoyingWindow, true);
        NGUITools.SetActive(ImprovementWindow, false);
        NGUITools.SetActive(ImprovementReceipt, false);
        NGUITools.SetActive(RateUsPrompt, false);
        NGUITools.SetActive(RecommendWindow, false);
		NGUITools.SetActive(PlusOneBackstop, false);
        // The time and level are stamped as soon as the prompt opens, so prompts stay spaced out
        // even if the player closes one without answering.
        LastPromptedRating = DateTime.UtcNow;
		LastLevelShowedSomething = App.DataHandler.getPlayer().level;
        CurrentFlow = Flow.RATING;
    }

    private void PromptInviter() {
        NGUITools.SetActive(WouldYouRecommendWindow, true);
        NGUITools.SetActive(AreYouEnjoyingWindow, false);
        NGUITools.SetActive(ImprovementWindow, false);
        NGUITools.SetActive(ImprovementReceipt, false);
        NGUITools.SetActive(RateUsPrompt, false);
        NGUITools.SetActive(RecommendWindow, false);
		NGUITools.SetActive(PlusOneBackstop, false);
        LastPromptedInviter = DateTime.UtcNow;
		LastLevelShowedSomething = App.DataHandler.getPlayer().level;
        CurrentFlow = Flow.INVITE;
    }

	private void PromptPlusOne() {
		NGUITools.SetActive(WouldYouRecommendWindow, false);
		NGUITools.SetActive(AreYouEnjoyingWindow, false);
		NGUITools.SetActive(ImprovementWindow, false);
		NGUITools.SetActive(ImprovementReceipt, false);
		NGUITools.SetActive(RateUsPrompt, false);
		NGUITools.SetActive(RecommendWindow, false);
		NGUITools.SetActive(PlusOneBackstop, true);
		// CurrentFlow is left as it was, since the plugin reports +1 results through
		// ClickedGooglePlusOne and CanceledGooglePlusOne rather than cancel().
		LastPromptedPlusOne = DateTime.UtcNow;
		LastLevelShowedSomething = App.DataHandler.getPlayer().level;

		// Passes the market URL from config to the plugin, which shows the +1 button for it.
		GooglePlusOnePlugin.Show(App.Config.Key("marketUrl"));
    }

    private void openStore() {
        // Marks the app as rated before opening the store, so the rating prompt stops even if the
        // player leaves the store page without rating.
        HasRatedApp = true;
        Application.OpenURL(App.Config.Key("marketUrl"));
    }

    private void cancel() {
        // Raises the cancel count of whichever flow PromptRating or PromptInviter opened last.
        if (CurrentFlow == Flow.RATING)
            CancelRating();
        if (CurrentFlow == Flow.INVITE)
            CancelInviter();
    }

    private void CancelRating() {
        TimesCanceledRating++;
        Debug.LogWarning("TIMES CANCELED RATING: " + TimesCanceledRating);
        // Disabling the popup's own GameObject closes the whole flow, and OnEnable runs again the
        // next time it is enabled.
        NGUITools.SetActive(this.gameObject, false);
    }
    private void CancelInviter() {
        TimesCanceledInviter++;
        Debug.LogWarning("TIMES CANCELED INVITER: " + TimesCanceledInviter);
        NGUITools.SetActive(this.gameObject, false);
    }
    
    

    private void submittedFeedback() {
        NGUITools.SetActive(AreYouEnjoyingWindow, false);
        NGUITools.SetActive(ImprovementWindow, false);
        NGUITools.SetActive(ImprovementReceipt, true);
        NGUITools.SetActive(RateUsPrompt, false);
        NGUITools.SetActive(RecommendWindow, false);
		NGUITools.SetActive(PlusOneBackstop, false);
        // This only shows the reward; the chips are added in collectedReceipt.
        ReceiptThankYou.text = string.Format("Thank you for the feedback!\nHere's {0} chips as a thank you.", ThankYouCreditsAmount);
        ReceiptAmount.text = ThankYouCreditsAmount.ToString();
    }

    private void collectedReceipt() {
		var p = App.DataHandler.getPlayer();
        // Credits are added to the player object, and the UpdatePlayerStats notification lets
        // listeners refresh their display.
        p.AddCredits(ThankYouCreditsAmount);
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        NGUITools.SetActive(this.gameObject, false);
    }
    private void clickedRecommend() {
        // A single tap on recommend blocks every later invite prompt.
        HasInvited = true;
        NGUITools.SetActive(this.gameObject, false);
    }

	/// <summary>
	/// Called from the +1 plugin by message name, so the signature must stay compatible.
	/// </summary>
	public void ClickedGooglePlusOne(string message = "") {
		Debug.LogWarning("PLUS ONE CLICKED! - " + message);
		
		// Stored in PlayerPrefs, so CanShowPlusOnePrompt returns false from here on.
		HasPlusOned = true;
		NGUITools.SetActive(PlusOneBackstop, false);
		NGUITools.SetActive(this.gameObject, false);
	}
	
	public void CanceledGooglePlusOne(string message = "") {
		// Counts toward the limit of 3 checked in CanShowPlusOnePrompt.
		TimesCanceledPlusOne++;
		Debug.LogWarning("TIMES CANCELED PLUSONE: " + TimesCanceledPlusOne + " - " + message);
		
		NGUITools.SetActive(PlusOneBackstop, false);
		NGUITools.SetActive(this.gameObject, false);
	}
}
