// The VIP prize cycle (BribeCycle, Bribe, VipRecognitionFriday), run on each server answer.
using System;
using System.Linq;
using pririto.plugins;
using pririto.storage;
using UnityEngine;

public class BribeTests
{
	// The app comes back from the background and syncs; the answer (none: no server) runs VPokerApp.UpdateData.
	static void ServerAnswer()
	{
		int cleared = DeviceNotifications.ClearedCount;
		for (int i = 0; i < 2 && DeviceNotifications.ClearedCount == cleared; i++)
		{
			EngineHost.Pause();
			EngineHost.Resume();
			EngineHost.RunUntil(() => DeviceNotifications.ClearedCount > cleared, 5f);
		}
		Assert.True(DeviceNotifications.ClearedCount > cleared);
	}

	static int BribeNotes()
	{
		return DeviceNotifications.Pending.Count(n => n.type == (int)NotificationType.BRIBE_CYCLE);
	}

	[Fact]
	public void PayingPlayerGetsACycleItsNotificationAndTheDuePrizeOnce()
	{
		Launch.Start();
		Assert.True(EngineHost.RunUntil(() => DeviceNotifications.ClearedCount >= 2));
		PlayerData player = Launch.Player;
		Assert.Null(player.bribe);

		player.TotalPurchase = 90;
		ServerAnswer();
		if (VipRecognitionFriday.IsFridayMorning)
		{
			// Friday morning: no cycle starts (the clock is the real one, so this branch runs only then).
			Assert.Null(player.bribe);
			Assert.Equal(0, BribeNotes());
			return;
		}
		Assert.NotNull(player.bribe);
		DeviceNotifications.Scheduled note = DeviceNotifications.Pending.Single(n => n.type == (int)NotificationType.BRIBE_CYCLE);
		Assert.InRange((note.fireUtc - DateTime.UtcNow).TotalHours, 23.9, 24.0);

		// Not due yet: nothing paid, the same cycle kept.
		Bribe first = player.bribe;
		int credits = player.credits;
		ServerAnswer();
		Assert.Same(first, player.bribe);
		Assert.Equal(credits, player.credits);

		// Prize 1 (10000 credits in the knobs) falls due: paid, then the next cycle (prize 2) and its notification.
		player.setBribe(new Bribe(DateTime.UtcNow.AddSeconds(-1), 1));
		ServerAnswer();
		Assert.Equal(credits + 10000, player.credits);
		Assert.Equal(2, player.bribe.encode()["prize_index"]);
		Assert.Equal(2, BribeNotes());
		Assert.Contains("\"prize_index\":2", PlayerPrefs.GetString("player_bribe"));

		ServerAnswer();
		Assert.Equal(credits + 10000, player.credits);
	}
}
