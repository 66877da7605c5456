using UnityEngine;

/// <summary>
/// One entry point for every ad the game shows. Interstitials and rewarded videos go to
/// AppLovinWrapper, the launch ad (prestitial) to ChartboostPlugin. Both are set up on first use.
/// </summary>
public static class AdsWrapper
{
	/// <summary>
	/// Set while an ad or video has taken the player out of the app; App skips the server update on
	/// that resume. HandleReturnFromPause sets it back.
	/// </summary>
	public static LeavingAppState leavingAppState = LeavingAppState.UPDATE_PLAYER_DATA;

	private const string NATIVE_CALLBACKS = "NativeCallbacks";
	// player.no_ads once the remove-ads package is bought (NoAdsPurchaseManager); 1 before.
	private const int NO_ADS_PURCHASED = 2;

	private static bool initialized = false;

	private static void Init()
	{
		if (initialized)
		{
			return;
		}
		initialized = true;

		AppLovinWrapper.Init(NATIVE_CALLBACKS);

		// Chartboost is set up with the config's keys (none before AppMain is loaded).
		ApplicationConfig config = Object.FindObjectOfType(typeof(App)) != null ? App.Config : null;
		string appId = config != null ? config.Key("chartboostAppId") : string.Empty;
		string appSignature = config != null ? config.Key("chartboostAppSignature") : string.Empty;
		new ChartboostPlugin(appId, appSignature);
	}

	/// <summary>
	/// Called on every resume: an ad that took the player out is over now. A closed video's own
	/// event (NativeCallbacks) loads the next one.
	/// </summary>
	public static void HandleReturnFromPause()
	{
		leavingAppState = LeavingAppState.UPDATE_PLAYER_DATA;
	}

	/// <summary>
	/// The launch ad, shown once when the app starts.
	/// </summary>
	public static void ShowPrestitial()
	{
		// Set up here for every player, since the rewarded videos are offered to ad-free players too.
		Init();
		if (!InterstitialAdsEnabled())
		{
			return;
		}
		leavingAppState = LeavingAppState.KEEP_PLAYER_DATA;
		ChartboostPlugin.showPrestitial();
	}

	/// <summary>
	/// EXTERNAL_FEATURE ads are asked for by the player's own action (leaving, closing the ad
	/// prompt), so they are forced past AppLovinWrapper's cap; the others count towards it.
	/// </summary>
	public static void ShowInterstitial(InterstitialContext context)
	{
		if (!InterstitialAdsEnabled())
		{
			return;
		}
		Init();
		leavingAppState = LeavingAppState.KEEP_PLAYER_DATA;
		AppLovinWrapper.ShowInterstitial(context == InterstitialContext.EXTERNAL_FEATURE);
	}

	public static bool videoRewardsAvailable()
	{
		return AppLovinWrapper.VideoRewardsAvailable;
	}

	/// <summary>
	/// The video plays outside the app; AppLovin tells NativeCallbacks when it closes.
	/// </summary>
	public static void showVideoRewards()
	{
		Init();
		leavingAppState = LeavingAppState.KEEP_PLAYER_DATA;
		AppLovinWrapper.ShowIncentivizedVideoAd();
	}

	/// <summary>
	/// A player who has paid for anything draws the VIP happy hours.
	/// </summary>
	public static bool IsPurchaser()
	{
		if (App.DataHandler == null)
		{
			return false;
		}
		return App.DataHandler.getPlayer().TotalPurchase > 0;
	}

	/// <summary>
	/// False once the player owns the remove-ads package, or before any player is loaded.
	/// </summary>
	public static bool InterstitialAdsEnabled()
	{
		if (App.DataHandler == null || App.DataHandler.getPlayer() == null)
		{
			return false;
		}
		return App.DataHandler.getPlayer().no_ads < NO_ADS_PURCHASED;
	}
}
