// Stand-in for the Chartboost SDK's CBManager: the events the SDK raises, and an object that closes a shown ad a frame later.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Chartboost
{
	public class CBManager : MonoBehaviour
	{
		// The stand-in never fails to load, so no error value is ever raised.
		public enum CBImpressionError
		{
		}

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

		private static CBManager instance;
		private List<string> open = new List<string>();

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
			if (didDismissInterstitialEvent == null && didCloseInterstitialEvent == null)
			{
				return;
			}
			if (instance == null)
			{
				GameObject go = new GameObject("CBManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<CBManager>();
			}
			instance.open.Add(location);
		}

		// The player closes every open ad on the frame after it was shown.
		void Update()
		{
			if (open.Count == 0)
			{
				return;
			}
			List<string> closing = open;
			open = new List<string>();
			foreach (string location in closing)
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
}
