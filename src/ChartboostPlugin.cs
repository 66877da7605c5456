using System;
using UnityEngine;
using Chartboost;

public class ChartboostPlugin
{
  private static bool initialized = false;
  private static Action callback;
  
  public ChartboostPlugin(string appId, string appSignature)
  {
    if (initialized)
    {
      return;
    }
  #if UNITY_ANDROID && !UNITY_EDITOR
    Chartboost.CBBinding.init(appId, appSignature);
    Chartboost.CBBinding.cacheInterstitial("prestitial");
    Chartboost.CBBinding.cacheInterstitial("interstitial");

    // subscribe to all of the different available events
    Chartboost.CBManager.didFailToLoadInterstitialEvent += didFailToLoadInterstitialEvent;
    Chartboost.CBManager.didDismissInterstitialEvent += didDismissInterstitialEvent;
    Chartboost.CBManager.didCloseInterstitialEvent += didCloseInterstitialEvent;
    Chartboost.CBManager.didClickInterstitialEvent += didClickInterstitialEvent;
    Chartboost.CBManager.didCacheInterstitialEvent += didCacheInterstitialEvent;
    Chartboost.CBManager.didShowInterstitialEvent += didShowInterstitialEvent;
    Chartboost.CBManager.didFailToLoadMoreAppsEvent += didFailToLoadMoreAppsEvent;
    Chartboost.CBManager.didDismissMoreAppsEvent += didDismissMoreAppsEvent;
    Chartboost.CBManager.didCloseMoreAppsEvent += didCloseMoreAppsEvent;
    Chartboost.CBManager.didClickMoreAppsEvent += didClickMoreAppsEvent;
    Chartboost.CBManager.didCacheMoreAppsEvent += didCacheMoreAppsEvent;
    Chartboost.CBManager.didShowMoreAppsEvent += didShowMoreAppsEvent;
    #endif
    initialized = true;
  }
	
  private void didFailToLoadInterstitialEvent(string location, Chartboost.CBManager.CBImpressionError error)
  {
    Debug.Log(String.Format("didFailToLoadInterstitialEvent: {0} at location {1}", error, location));
  }

  void didDismissInterstitialEvent(string location)
  {
    Debug.Log("didDismissInterstitialEvent: " + location);
  }

  void didCloseInterstitialEvent(string location)
  {
    Debug.Log("didCloseInterstitialEvent: " + location);
    if (callback != null)
    {
      callback();
    }
  }

  void didClickInterstitialEvent(string location)
  {
    Debug.Log("didClickInterstitialEvent: " + location);
  }

  void didCacheInterstitialEvent(string location)
  {
    Debug.Log("didCacheInterstitialEvent: " + location);
  }

  void didShowInterstitialEvent(string location)
  {
    Debug.Log("didShowInterstitialEvent: " + location);
  }

  void didFailToLoadMoreAppsEvent(Chartboost.CBManager.CBImpressionError error)
  {
    Debug.Log(string.Format("didFailToLoadMoreAppsEvent: {0}", error));
  }

  void didDismissMoreAppsEvent()
  {
    Debug.Log("didDismissMoreAppsEvent");
  }

  void didCloseMoreAppsEvent()
  {
    Debug.Log("didCloseMoreAppsEvent");
  }

  void didClickMoreAppsEvent()
  {
    Debug.Log("didClickMoreAppsEvent");
  }

  void didCacheMoreAppsEvent()
  {
    Debug.Log("didCacheMoreAppsEvent");
  }

  void didShowMoreAppsEvent()
  {
    Debug.Log("didShowMoreAppsEvent");
  }

  public static void showPrestitial()
  {
    if (!initialized)
    {
      return;
    }
    showZone("prestitial");
    callback = null;
  }

  public static void showPrestitial(Action callbackFunc)
  {
    if (!initialized)
    {
      return;
    }
    showZone("prestitial");
    callback = callbackFunc;
  }

  public static void showInterstitial()
  {
    if (!initialized)
    {
      return;
    }
    showZone("interstitial");
    callback = null;
  }

  public static void showInterstitial(Action callbackFunc)
  {
    if (!initialized)
    {
      return;
    }
    showZone("interstitial");
    callback = callbackFunc;
  }

  private static void showZone(string zone = null)
  {
    Chartboost.CBBinding.showInterstitial(zone);
  }
}
