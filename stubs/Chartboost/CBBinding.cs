// Stand-in for the Chartboost SDK's CBBinding: records init, caching and shows, and answers through CBManager's events.
using System.Collections.Generic;

namespace Chartboost
{
	public static class CBBinding
	{
		public static string AppId;
		public static string AppSignature;
		/// <summary>Locations asked to be cached, in order.</summary>
		public static List<string> Cached = new List<string>();
		/// <summary>Locations shown, in order.</summary>
		public static List<string> Shown = new List<string>();

		public static void init(string appId, string appSignature)
		{
			AppId = appId;
			AppSignature = appSignature;
		}

		/// <summary>The stand-in always has an ad: raises didCacheInterstitialEvent at once.</summary>
		public static void cacheInterstitial(string location)
		{
			Cached.Add(location);
			UnityEngine.Debug.Log("[Chartboost] caching " + location);
			CBManager.RaiseCached(location);
		}

		/// <summary>The ad covers the app (it pauses) and raises didShowInterstitialEvent now; the player closes it on the next
		/// frame (the app resumes; didDismissInterstitialEvent, then didCloseInterstitialEvent).</summary>
		public static void showInterstitial(string location)
		{
			Shown.Add(location);
			UnityEngine.EngineHost.CoverWithFullScreenView(() => CBManager.RaiseClosed(location));
			CBManager.RaiseShown(location);
		}
	}
}
