// Job 11: ads and rewarded video (AdsWrapper over AppLovinWrapper and ChartboostPlugin, EarnMoreWindow, VideoWindow).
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

		// The rewarded video: the button is wired to videoClicked; in the editor the video is AppLovin's native
		// (Android) call, so the player's return is the pause and resume that the device would cause.
		EarnMoreWindow window = EngineHost.Load<EarnMoreWindow>(w =>
		{
			foreach (string button in new[] { "offerWallButton", "videoButton_enabled" })
				((GameObject)Field(button).GetValue(w)).AddComponent<BoxCollider>();
		});
		EngineHost.Step();
		Collider video = ((GameObject)Field("videoButton_enabled").GetValue(window)).collider;
		window.SendMessage("videoClicked");
		Assert.False(video.enabled);
		EngineHost.Pause();
		EngineHost.Resume();
		Assert.True(video.enabled);
		Assert.Equal(LeavingAppState.UPDATE_PLAYER_DATA, AdsWrapper.leavingAppState);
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

	static FieldInfo Field(string name)
	{
		return typeof(EarnMoreWindow).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
	}
}
