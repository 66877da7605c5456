using UnityEngine;
using System;
using System.Runtime.InteropServices;

public class AppLovinWrapper
{
#if UNITY_IOS && !UNITY_EDITOR

[DllImport ("__Internal")]
private static extern void init();

#endif
  private static bool initialized = false;
  private static bool forcedInterstitial = false;
  private static readonly string adStartKey = "aplovin_adstartdate";
  private static readonly string adCountKey = "applovin_currentadcount";
  private static readonly int adsCap = 6;
  private static readonly double daysWithoutAds = 3;
  private static bool videoRewardsAvailable = false;
  private static bool videoRewardDisplayed = false;
  private static int videoRetryCount = 0;
  private static int videoRetryCap = 10;
  private static DateTime adStartDate;
  private static int currentAdCount;

  public static void Init(string callbackGameObject)
  {
    if (initialized)
    {
      return;
    }

    #if UNITY_IOS && !UNITY_EDITOR
    init();
    #elif UNITY_ANDROID && !UNITY_EDITOR
    AppLovin.SetSdkKey(App.Config.Key("applovinSdkKey"));
	AppLovin.InitializeSdk();
    AppLovin.SetUnityAdListener(callbackGameObject);
    if (!AppLovin.HasPreloadedInterstitial())
    {
    	AppLovin.PreloadInterstitial();
    }
    AppLovin.LoadRewardedInterstitial();
    #endif

    string startStr = PlayerPrefs.GetString(adStartKey, string.Empty);
    if (startStr.Equals(string.Empty))
    {
      adStartDate = System.DateTime.UtcNow;
      PlayerPrefs.SetString(adStartKey, adStartDate.ToString());
    }
    else
    {
      try
      {
        adStartDate = Convert.ToDateTime(startStr);
      }
      catch (System.FormatException)
      {
        adStartDate = System.DateTime.UtcNow;
        PlayerPrefs.SetString(adStartKey, adStartDate.ToString());
      }
    }

    currentAdCount = PlayerPrefs.GetInt(adCountKey, 0);

    initialized = true;
  }

  public static bool VideoRewardsAvailable
  {
    get { return videoRewardsAvailable; }
    set
    {
      videoRewardsAvailable = value;
      // Reset retry count if load is successful
      if (videoRewardsAvailable)
      {
        videoRetryCount = 0;
      }
    }
  }

  public static void ShowInterstitial(bool forcedInterstitial)
  {
    AppLovinWrapper.forcedInterstitial = forcedInterstitial;
    if (forcedInterstitial)
    {
      AppLovin.ShowInterstitial();
    }
    else if (System.DateTime.Compare(adStartDate, System.DateTime.UtcNow) <= 0)
    {

      AppLovin.ShowInterstitial();
    }
  }

  // Called from Unity when an interstitial ad is clicked, want to skip if videoRewardDisplayed
  public static void InterstitialClicked()
  {
    if (!videoRewardDisplayed)
    {
      if (!forcedInterstitial)
      {
        currentAdCount = 0;
        PlayerPrefs.SetInt(adCountKey, currentAdCount);
      }
    }
  }

  public static void HiddenInterstitial()
  {
    if (videoRewardDisplayed)
    {
        LoadNextVideo();
    }
    else
    {
      if (forcedInterstitial)
      {
        forcedInterstitial = false;
      }
      else
      {
        currentAdCount++;
        if (currentAdCount >= adsCap)
        {
          adStartDate = System.DateTime.UtcNow.AddDays(daysWithoutAds);
          PlayerPrefs.SetString(adStartKey, adStartDate.ToString());
          currentAdCount = 0;
        }
        PlayerPrefs.SetInt(adCountKey, currentAdCount);
      }
    }
  }

  public static void LoadFailed()
  {
    if (videoRetryCount < videoRetryCap)
    {
      videoRetryCount++;
      LoadNextVideo();
    }
    else
    {

      Debug.LogError("[AppLovinWrapper.cs] Interstital Ad Load Failed. Check Applovin Dashboard or the Device's connection");
    }
  }

  public static void LoadNextVideo()
  {
    videoRewardDisplayed = false;

#if UNITY_ANDROID && !UNITY_EDITOR
	AppLovin.LoadRewardedInterstitial ();
#endif
  }

  public static void ShowIncentivizedVideoAd()
  {
    videoRewardDisplayed = true;
    videoRewardsAvailable = false;

#if UNITY_ANDROID && !UNITY_EDITOR
	AppLovin.ShowRewardedInterstitial();
#endif
  }
}
