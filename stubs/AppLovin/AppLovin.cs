// Stand-in for the AppLovin Unity plugin: records what it is asked and answers the listener object by SendMessage.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Events go to the listener object's method "onAppLovinEventReceived(string)", one word each:
/// "LOADED" (interstitial preloaded), "LOADEDREWARDED" (rewarded video loaded), "DISPLAYED", "REWARDAPPROVED"
/// (rewarded video watched to the end) and "HIDDEN" (ad closed). The stand-in's ads always load and play to the end.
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
	}

	public static bool HasPreloadedInterstitial()
	{
		return InterstitialPreloaded;
	}

	public static void PreloadInterstitial()
	{
		InterstitialPreloaded = true;
		Send("LOADED");
	}

	public static void LoadRewardedInterstitial()
	{
		Send("LOADEDREWARDED");
	}

	/// <summary>Shows an interstitial over the app (it pauses until the next frame): DISPLAYED, then HIDDEN.</summary>
	public static void ShowInterstitial()
	{
		InterstitialsShown++;
		InterstitialPreloaded = false;
		Debug.Log("[AppLovin] interstitial shown");
		EngineHost.CoverWithFullScreenView();
		Send("DISPLAYED");
		Send("HIDDEN");
	}

	/// <summary>Plays a rewarded video over the app (it pauses until the next frame): DISPLAYED, REWARDAPPROVED, HIDDEN.</summary>
	public static void ShowRewardedInterstitial()
	{
		RewardedShown++;
		Debug.Log("[AppLovin] rewarded video shown");
		EngineHost.CoverWithFullScreenView();
		Send("DISPLAYED");
		Send("REWARDAPPROVED");
		Send("HIDDEN");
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
