// Stand-in for the Chartboost SDK's CBManager: the events the SDK raises.
using System;
using UnityEngine;

namespace Chartboost
{
	public class CBManager : MonoBehaviour
	{
		// The stand-in never fails to load, so no error value is ever raised.
		public enum CBImpressionError
		{
		}

		/// <summary>
		/// This stub raises only the interstitial cache, show, dismiss and close events; the
		/// Chartboost SDK also raises failures, clicks and MoreApps events.
		/// </summary>
		public static event Action<string, CBImpressionError> didFailToLoadInterstitialEvent;
		public static event Action<string> didDismissInterstitialEvent;
		public static event Action<string> didCloseInterstitialEvent;
		public static event Action<string> didClickInterstitialEvent;
		public static event Action<string> didCacheInterstitialEvent;
		public static event Action<string> didShowInterstitialEvent;
		public static event Action<CBImpressionError> didFailToLoadMoreAppsEvent;
		public static event Action didDismissMoreAppsEvent;
		public static event Action didCloseMoreAppsEvent;
		public static event Action didClickMoreAppsEvent;
		public static event Action didCacheMoreAppsEvent;
		public static event Action didShowMoreAppsEvent;

		internal static void RaiseCached(string location)
		{
			if (didCacheInterstitialEvent != null)
			{
				didCacheInterstitialEvent(location);
			}
		}

		internal static void RaiseShown(string location)
		{
			if (didShowInterstitialEvent != null)
			{
				didShowInterstitialEvent(location);
			}
		}

		// The player closed the ad.
		internal static void RaiseClosed(string location)
		{
			if (didDismissInterstitialEvent != null)
			{
				didDismissInterstitialEvent(location);
			}
			if (didCloseInterstitialEvent != null)
			{
				didCloseInterstitialEvent(location);
			}
		}
	}
}
