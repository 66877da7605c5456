// Job 5: partner-install bonus (UIBonusBonus, UIGameTitle).
using System;
using System.IO;
using pririto.plugins;
using UnityEngine;

public class BonusBonusTests
{
	// In the editor the installed-apps plugin has no device object, so the screen's check of the partner games throws
	// before the list is built; this follows the editor path.
	[Fact]
	public void ClosingTheCollectWindowShowsTheScreenOnceUnlockedAndCollectClearsIt()
	{
		Launch.Start();
		UIBonusBonus bonus = ConnectionlessPopupManager.GetWindow<UIBonusBonus>();
		CollectBonusWindow window = EngineHost.Load<CollectBonusWindow>();
		EngineHost.Step();

		// Not marked by a collect: closing the window leaves it hidden; marked but below level 3: still hidden.
		window.gameObject.SetActive(false);
		Assert.False(bonus.gameObject.activeSelf);
		bonus.CanShow = true;
		window.gameObject.SetActive(true);
		window.gameObject.SetActive(false);
		Assert.False(bonus.gameObject.activeSelf);

		Launch.Player.level = 3;
		NotificationCenter.DefaultCenter.PostNotification(null, VPokerApp.EVENT_DATA_READY);
		window.gameObject.SetActive(true);
		window.gameObject.SetActive(false);
		Assert.True(bonus.gameObject.activeSelf);
		EngineHost.Step();
		Assert.Equal("Get 50", bonus.DetailLabel.text);

		// No partner game can be found in the editor, so the first Collect pays nothing and clears the mark; the second closes.
		Assert.Throws<NullReferenceException>(() => InstalledAppsPlugin.GetInstalledApps(new[] { "com.pririto.heaven.bingo" }));
		int credits = Launch.Player.credits;
		bonus.Collect();
		Assert.Equal(credits, Launch.Player.credits);
		Assert.Equal(0, PlayerPrefs.GetInt("CanShowBonusBonus"));
		Assert.False(bonus.CanShow);
		Assert.True(bonus.gameObject.activeSelf);
		bonus.Collect();
		Assert.False(bonus.gameObject.activeSelf);
	}

	[Fact]
	public void AGameTitleShowsTheRewardWhenInstalledOrTheInstallButtonThatOpensItsStorePage()
	{
		Launch.Start();
		UIGameTitle title = EngineHost.Load<UIGameTitle>(t =>
		{
			GameObject group = new GameObject("reward");
			group.transform.parent = t.transform;
			t.amount.transform.parent = group.transform;
		});
		title.SetParams(0, "Bingo", 1500, true, "https://play.google.com/store/apps/details?id=com.pririto.heaven.bingo");
		Assert.Equal("+1,500", title.amount.text);
		Assert.False(title.installButton.activeSelf);
		Assert.True(title.amount.transform.parent.gameObject.activeSelf);

		title.SetParams(0, "Bingo", 50, false, "https://play.google.com/store/apps/details?id=com.pririto.heaven.bingo");
		Assert.True(title.installButton.activeSelf);
		Assert.False(title.amount.transform.parent.gameObject.activeSelf);
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { title.InstallGame(); }
		finally { Console.SetOut(console); }
		Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.pririto.heaven.bingo", log.ToString());
	}
}
