// Social and game services (FacebookComponent, UIInviteFriendsSocialViralButton, UIAchievementButton, AchievementsManager, NativeLeaderboardsComponent).
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class SocialTests
{
	[Fact]
	public void InviteAndAchievementButtonsReachTheDeviceServices()
	{
		VPokerApp app = Launch.Start();
		Assert.Contains(app.GameComponents, t => t == typeof(NativeLeaderboardsComponent));

		// The invite button opens the contact picker with the share texts, each carrying the recommender link.
		UIInviteFriendsSocialViralButton invite = Launch.Open<UIInviteFriendsSocialViralButton>();
		EngineHost.Tap(invite.gameObject);
		string[] share = Assert.Single(DeviceContacts.Sent);
		Assert.Equal("I think you'll like this game: " + App.Config.recommenderUrl, share[2]);
		Assert.Equal("Here's the link if you'd like to try it: Video Poker " + App.Config.recommenderUrl, share[4]);

		// The achievements button shows its group and opens the platform's list (Google Play Games on the phone).
		UIAchievementButton achievements = EngineHost.Load<UIAchievementButton>(b => b.buttonGroup.SetActive(false));
		EngineHost.Step();
		Assert.True(achievements.buttonGroup.activeSelf);
		string log = Launch.Logged(() =>
		{
			achievements.SendMessage("ButtonClicked");
			AchievementsManager.UnlockAchievement(AchievementsManager.VPOKER_COLLECT_DAILY_BONUS);
		});
		Assert.Contains("GameServicesPlugin.gsDisplayAchievements()", log);
		Assert.Contains("GameServicesPlugin.gsUnlockAchievement(" + AchievementsManager.VPOKER_COLLECT_DAILY_BONUS + ")", log);
	}

	[Fact]
	public void TheFacebookIdGoesToTheServerOnceWithTheNextLaunch()
	{
		string folder = Path.Combine(Path.GetTempPath(), "vpoker-tests", Guid.NewGuid().ToString("N"));
		Launch.Start(serverUrl: Launch.Server, folder: folder);
		Assert.True(EngineHost.RunUntil(() => Launch.Player.id != " "));
		EngineHost.Step();

		// The native Facebook plugin (a device's) would store the id; the next launch's user update carries it once.
		PlayerPrefs.SetString("facebook_app_user_id", "fb-4242");
		Assert.Equal("default", PlayerPrefs.GetString("sent_facebook_app_user_id", "default"));
		Launch.Start(serverUrl: Launch.Server, folder: folder);
		Assert.True(EngineHost.RunUntil(() => PlayerPrefs.GetString("sent_facebook_app_user_id", "default") == "sent"));
	}
}
