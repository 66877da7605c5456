using UnityEngine;

/// <summary>
/// The receiver of the native plugins' answers, on the scene's object "NativeCallbacks" (the name the app hands to
/// each plugin). AppLovin's events go to AppLovinWrapper.
/// </summary>
public class NativeCallbacks : MonoBehaviour
{
	// The plugins answer here for the app's whole run, in every level.
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void onAppLovinEventReceived(string ev)
	{
		if (ev.Contains("LOADEDREWARDED"))
		{
			AppLovinWrapper.VideoRewardsAvailable = true;
		}
		else if (ev.Contains("LOADREWARDEDFAILED"))
		{
			AppLovinWrapper.LoadFailed();
		}
		else if (ev.Contains("HIDDEN"))
		{
			AppLovinWrapper.HiddenInterstitial();
			// A rewarded video has closed: the windows that offered it take input again.
			if (ev.Contains("REWARDED"))
			{
				NotificationCenter.DefaultCenter.PostNotification(null, "OnVideoFinished");
			}
		}
		else if (ev.Contains("CLICKED"))
		{
			AppLovinWrapper.InterstitialClicked();
		}
	}
}
