// Ads and rewarded video (AdsWrapper over AppLovinWrapper and ChartboostPlugin, EarnMoreWindow, VideoWindow).
using System.Reflection;
using Chartboost;
using UnityEngine;

public class AdsTests
{
	[Fact]
	public void PrestitialAtStartInterstitialsOnQuitAndPromptCloseAndVideoFinishes()
	{
		VPokerApp app = Launch.Start();
		Assert.Equal(new[] { "prestitial" }, CBBinding.Shown);
		// The ad covers the app; the server push is skipped on that resume, and the next one pushes again.
		Assert.Equal(LeavingAppState.KEEP_PLAYER_DATA, AdsWrapper.leavingAppState);
		EngineHost.Step();
		Assert.Equal(LeavingAppState.UPDATE_PLAYER_DATA, AdsWrapper.leavingAppState);

		app.onQuitApp();
		EngineHost.Step();
		app.AdPromptClosed();
		EngineHost.Step();
		Assert.Equal(2, AppLovin.InterstitialsShown);

		// AppLovin answers NativeCallbacks: the rewarded video loaded at start is offered by the window; the button is
		// wired to videoClicked; the player watches it and closes it on the next frame, which re-enables the window and
		// asks for the next video.
		EarnMoreWindow window = EngineHost.Load<EarnMoreWindow>(w =>
		{
			foreach (string button in new[] { "offerWallButton", "videoButton_enabled" })
				((GameObject)Field(button).GetValue(w)).AddComponent<BoxCollider>();
		});
		EngineHost.Step();
		GameObject videoButton = (GameObject)Field("videoButton_enabled").GetValue(window);
		Assert.True(videoButton.activeSelf);
		Assert.False(((GameObject)Field("videoButton_disabled").GetValue(window)).activeSelf);
		AppLovin.Sent.Clear();
		window.SendMessage("videoClicked");
		Assert.False(videoButton.collider.enabled);
		Assert.False(AdsWrapper.videoRewardsAvailable());
		EngineHost.Step();
		Assert.Equal(new[] { "HIDDENREWARDED", "LOADEDREWARDED" }, AppLovin.Sent);
		Assert.True(videoButton.collider.enabled);
		Assert.True(AdsWrapper.videoRewardsAvailable());
		Assert.Equal(LeavingAppState.UPDATE_PLAYER_DATA, AdsWrapper.leavingAppState);

		// An interstitial of the game's main loop, closed by the player, counts towards the cap.
		AdsWrapper.ShowInterstitial(InterstitialContext.MAIN_LOOP);
		Assert.Equal(0, PlayerPrefs.GetInt("applovin_currentadcount"));
		EngineHost.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("applovin_currentadcount"));
	}

	[Fact]
	public void AdFreePlayerSeesNoInterstitial()
	{
		string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vpoker-tests", System.Guid.NewGuid().ToString("N"));
		Launch.Start(folder: folder);
		Launch.Player.no_ads = 2;
		Launch.Player.saveState();
		VPokerApp app = Launch.Start(folder: folder);
		Assert.Empty(CBBinding.Shown);
		app.onQuitApp();
		app.AdPromptClosed();
		EngineHost.Step();
		Assert.Equal(0, AppLovin.InterstitialsShown);
		Assert.Equal(LeavingAppState.UPDATE_PLAYER_DATA, AdsWrapper.leavingAppState);
	}

	[Fact]
	public void AChartboostCloseCallbackRunsOnlyForItsOwnAd()
	{
		Launch.Start();
		EngineHost.Step();
		int calls = 0;
		ChartboostPlugin.showInterstitial(() => calls++);
		EngineHost.Step();
		Assert.Equal(1, calls);

		// The next prestitial, shown without a callback, closes without running the earlier one.
		AdsWrapper.ShowPrestitial();
		EngineHost.Step();
		Assert.Equal(new[] { "prestitial", "interstitial", "prestitial" }, CBBinding.Shown);
		Assert.Equal(1, calls);
	}

	static FieldInfo Field(string name)
	{
		return typeof(EarnMoreWindow).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
	}
}
