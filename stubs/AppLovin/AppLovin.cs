// Stand-in for the AppLovin Unity plugin: records what it is asked and answers the listener object by SendMessage.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Events go to the listener object's method "onAppLovinEventReceived(string)", with the plugin's names:
/// "LOADEDINTER" (interstitial preloaded), "LOADEDREWARDED" (rewarded video loaded), "DISPLAYEDINTER", and
/// "HIDDENINTER" / "HIDDENREWARDED" when the player closes the ad. The stand-in's ads always load and play to the end.
/// </summary>
public static class AppLovin
{
	public const string CallbackMethod = "onAppLovinEventReceived";

	public static string SdkKey;
	public static bool Initialized;
	public static string ListenerName;
	public static bool InterstitialPreloaded;
	public static int InterstitialsShown;
	public static int RewardedShown;
	/// <summary>Every event sent to the listener, in order.</summary>
	public static List<string> Sent = new List<string>();

	public static void SetSdkKey(string sdkKey)
	{
		SdkKey = sdkKey;
	}

	public static void InitializeSdk()
	{
		Initialized = true;
	}

	public static void SetUnityAdListener(string gameObjectName)
	{
		ListenerName = gameObjectName;
		Debug.Log("[AppLovin] listener " + gameObjectName);
	}

	public static bool HasPreloadedInterstitial()
	{
		return InterstitialPreloaded;
	}

	public static void PreloadInterstitial()
	{
		InterstitialPreloaded = true;
		Send("LOADEDINTER");
	}

	public static void LoadRewardedInterstitial()
	{
		Debug.Log("[AppLovin] rewarded video asked for");
		Send("LOADEDREWARDED");
	}

	/// <summary>Shows an interstitial over the app: DISPLAYEDINTER; the player closes it on the next frame (the app resumes):
	/// HIDDENINTER.</summary>
	public static void ShowInterstitial()
	{
		InterstitialsShown++;
		InterstitialPreloaded = false;
		Debug.Log("[AppLovin] interstitial shown");
		EngineHost.CoverWithFullScreenView(() => Send("HIDDENINTER"));
		Send("DISPLAYEDINTER");
	}

	/// <summary>Plays a rewarded video over the app, watched to the end and closed on the next frame (the app resumes):
	/// HIDDENREWARDED.</summary>
	public static void ShowRewardedInterstitial()
	{
		RewardedShown++;
		Debug.Log("[AppLovin] rewarded video shown");
		EngineHost.CoverWithFullScreenView(() => Send("HIDDENREWARDED"));
	}

	private static void Send(string ev)
	{
		Sent.Add(ev);
		if (string.IsNullOrEmpty(ListenerName))
		{
			return;
		}
		GameObject listener = GameObject.Find(ListenerName);
		if (listener != null)
		{
			listener.SendMessage(CallbackMethod, ev, SendMessageOptions.DontRequireReceiver);
		}
	}
}
