// Partner-install bonus (UIBonusBonus, UIGameTitle).
using System.Linq;
using UnityEngine;

public class BonusBonusTests
{
	// A phone with two of the four partner games installed: the list shows them with their reward, the others with an
	// install button, and Collect pays 50 for each installed one.
	[Fact]
	public void ClosingTheCollectWindowShowsTheScreenOnceUnlockedAndCollectPaysPerInstalledGame()
	{
		Launch.Start();
		EngineHost.InstalledPackages.Add("com.pririto.heaven.slots");
		EngineHost.InstalledPackages.Add("com.fenvitia.solitaire");
		UIBonusBonus bonus = ConnectionlessPopupManager.GetWindow<UIBonusBonus>();
		bonus.prefab = Title().gameObject;
		bonus.prefab.SetActive(false);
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
		UIGameTitle[] rows = bonus.grid.GetComponentsInChildren<UIGameTitle>();
		Assert.Equal(new[] { "Bingo", "Slots Heaven", "Black Jack 21", "Solitaire" }, rows.Select(r => r.gameName.text));
		Assert.Equal(new[] { false, true, false, true }, rows.Select(r => r.IsInstalled));
		Assert.Equal(new[] { true, false, true, false }, rows.Select(r => r.installButton.activeSelf));
		Assert.Equal("COLLECT", bonus.collectButtonLabel.text);

		// The first Collect pays and clears the mark; the second closes.
		int credits = Launch.Player.credits;
		bonus.Collect();
		Assert.Equal(credits + 100, Launch.Player.credits);
		Assert.Equal(0, PlayerPrefs.GetInt("CanShowBonusBonus"));
		Assert.False(bonus.CanShow);
		Assert.True(bonus.gameObject.activeSelf);
		bonus.Collect();
		Assert.False(bonus.gameObject.activeSelf);
	}

	// A partner-game row as the scene holds it: its reward label inside the reward group.
	static UIGameTitle Title()
	{
		return EngineHost.Load<UIGameTitle>(t =>
		{
			GameObject group = new GameObject("reward");
			group.transform.parent = t.transform;
			t.amount.transform.parent = group.transform;
		});
	}

	[Fact]
	public void AGameTitleShowsTheRewardWhenInstalledOrTheInstallButtonThatOpensItsStorePage()
	{
		Launch.Start();
		UIGameTitle title = Title();
		title.SetParams(0, "Bingo", 1500, true, "https://play.google.com/store/apps/details?id=com.pririto.heaven.bingo");
		Assert.Equal("+1,500", title.amount.text);
		Assert.False(title.installButton.activeSelf);
		Assert.True(title.amount.transform.parent.gameObject.activeSelf);

		title.SetParams(0, "Bingo", 50, false, "https://play.google.com/store/apps/details?id=com.pririto.heaven.bingo");
		Assert.True(title.installButton.activeSelf);
		Assert.False(title.amount.transform.parent.gameObject.activeSelf);
		Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.pririto.heaven.bingo", Launch.Logged(title.InstallGame));
	}
}
