// Periodic bonus collect (MegaBonusCollect, BonusCollectCountdown).
using System;
using System.Linq;
using pririto.plugins;
using UnityEngine;

public class BonusCollectTests
{
	// The game (its bonus-bonus popup hidden under the popup manager; a collect marks it to show), and the happy hour
	// of the day (none unless one is given); then the bonus button with its five pips.
	static MegaBonusCollect Open(string happyHour = null)
	{
		Launch.Start(scene: () =>
		{
			PlayerPrefs.SetString("current_happy_hour", "{\"id\":\"" + (happyHour ?? "none") + "\",\"starting\":\"" + DateTime.Now.ToString("o") + "\"}");
		});
		MegaBonusCollect mega = EngineHost.Load<MegaBonusCollect>(m =>
		{
			m.pips = new GameObject[5];
			for (int i = 0; i < 5; i++) m.pips[i] = new GameObject("pip" + i);
		});
		EngineHost.Step();
		return mega;
	}

	[Fact]
	public void DueCollectPaysStartsTheCountdownAndSchedulesTheReminderAndAnEarlyPressOpensTheStore()
	{
		MegaBonusCollect mega = Open();
		int credits = Launch.Player.credits;
		Assert.Equal("100", mega.amountLabel.text);

		mega.collectBonus();
		Assert.Equal(credits + 100, Launch.Player.credits);
		Assert.Equal(1, Launch.Player.bonuses_collected);
		Assert.Equal(1, PlayerPrefs.GetInt("player_bonuses_collected"));
		Assert.Equal(1, PlayerPrefs.GetInt("CanShowBonusBonus"));
		DeviceNotifications.Scheduled reminder = Assert.Single(DeviceNotifications.Pending, n => n.type == (int)NotificationType.BONUS_CREDITS);
		Assert.InRange((reminder.fireUtc - DateTime.UtcNow).TotalSeconds, 4 * 3600, 4 * 3600 + 5);
		Assert.True(mega.pips[0].activeSelf);
		Assert.False(mega.pips[1].activeSelf);
		EngineHost.Run(3);
		Assert.Equal("Collected", mega.amountLabel.text);
		Assert.StartsWith("3:59:", mega.collectButtonLabel.text);

		BonusCollectCountdown countdown = EngineHost.Load<BonusCollectCountdown>();
		UILabel timer = countdown.GetComponentsInChildren<UILabel>(true).Single();
		Assert.StartsWith(Localization.Localize("more_in") + " 3:59:", timer.text);

		// Pressed again before the interval: no credits, the store is queued instead.
		mega.collectBonus();
		Assert.Equal(credits + 100, Launch.Player.credits);
		EngineHost.Step();
		Assert.Equal("buyWindow", AbstractWindowsManager.Instance.DebugGetCurrentWindowName());
	}

	[Fact]
	public void EveryFifthCollectPaysTripleAndTheDoubleBonusHappyHourDoublesIt()
	{
		MegaBonusCollect mega = Open(SpecialsManager.double_bonus_collect);
		Launch.Player.bonuses_collected = 4;
		EngineHost.Run(1);
		Assert.Equal("600", mega.amountLabel.text);
		int credits = Launch.Player.credits;
		mega.collectBonus();
		Assert.Equal(credits + 600, Launch.Player.credits);

		// Another happy hour leaves the fifth collect at triple.
		mega = Open(SpecialsManager.double_xp);
		Launch.Player.bonuses_collected = 9;
		credits = Launch.Player.credits;
		mega.collectBonus();
		Assert.Equal(credits + 300, Launch.Player.credits);
	}
}
