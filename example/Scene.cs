// The lobby scene as the editor holds it: the objects that the game looks up, and AppMain with its inspector settings.
using System;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	// The lobby's managers and popups, then AppMain (VPokerApp) with its config; Start runs on the next frame.
	public static VPokerApp Load(VPokerApp.GameNames game, string serverUrl)
	{
		EngineHost.Load<Localization>();
		EngineHost.Load<SetLangugeFromOS>();
		EngineHost.Load<SoundManager>();
		EngineHost.Load<UISavedLayoutsManager>();
		ConnectionlessPopupManager popups = EngineHost.Load<ConnectionlessPopupManager>();
		Popup<UpdateAppPrompt>(popups);
		Popup<ErrorPopup>(popups);
		Popup<OutOfCreditsPopup>(popups);
		UIBonusBonus bonusBonus = Popup<UIBonusBonus>(popups);
		EngineHost.Load<WindowsManager>(windows => windows.bonusBonus = bonusBonus);
		GameObject timelineItem = EngineHost.Load<TimelineItem>().gameObject;
		timelineItem.SetActive(false);
		FeatureTimeLine timeline = EngineHost.Load<FeatureTimeLine>(line => line.timeLinePrefab = timelineItem);
		EngineHost.Load<FeatureLocker>(locker =>
		{
			locker.featureTimeLine = timeline;
			// The features that the code asks for by name, at the levels that the code defaults to; those that can be locked
			// (above level 1) show on the timeline.
			locker.featureList.AddRange(new[]
			{
				new FeatureLocker.LockedFeature { featureName = "HAPPY HOUR", unlockLevel = 1 },
				new FeatureLocker.LockedFeature { featureName = "ADS", unlockLevel = 1 },
				new FeatureLocker.LockedFeature { featureName = "BONUS BONUS", unlockLevel = 3, onTimeLine = true },
				new FeatureLocker.LockedFeature { featureName = "RATING PROMPT", unlockLevel = 8, onTimeLine = true },
				new FeatureLocker.LockedFeature { featureName = "GOOGLE PLUS ONE", unlockLevel = 11, onTimeLine = true },
				new FeatureLocker.LockedFeature { featureName = "CLUBS", unlockLevel = 11, onTimeLine = true },
				new FeatureLocker.LockedFeature { featureName = "INVITER PROMPT", unlockLevel = 13, onTimeLine = true },
			});
		});
		EngineHost.Load<GeneralPurchaseWindow>();
		EngineHost.Load<NativeCallbacks>();
		return EngineHost.Load<VPokerApp>(app =>
		{
			app.gameObject.name = VPokerApp.GAME_OBJECT_NAME;
			app.game = game;
			ApplicationConfig config = new ApplicationConfig();
			config.serverUrl = serverUrl;
			config.purchasePackages = new string[] { "vpoker_credits1", "vpoker_credits2", "vpoker_bundle2" };
			config.noAdsUpgrade = "vpoker_removeads1";
			config.marketUrl = "market://details?id=com.example.vpoker";
			config.recommenderUrl = "http://127.0.0.1/vpoker";
			config.Free_Android.appName = VPokerApp.GameNames.VideoPoker == game ? "Video Poker" : "Video Poker - Jacks or Better";
			typeof(App).GetField("appConfig", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(app, config);
			typeof(App).GetField("adjustConfig", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(app, new AdjustConfig());
		});
	}

	// A popup window lives, hidden, under its manager.
	static T Popup<T>(Component manager) where T : Component
	{
		return EngineHost.Load<T>(window =>
		{
			window.transform.parent = manager.transform;
			window.gameObject.SetActive(false);
		});
	}
}
