// Leaderboards (LeaderboardLogic, LeaderboardData, LeaderboardPlayer, UILeaderboard, UIRankPlate, UIPrizeboard, UIRankNotification, UIRankWin).
using System;
using System.Linq;
using UnityEngine;

public class LeaderboardTests
{
	// The leaderboard screen as the scene holds it: the avatar atlas and manager, and a rank plate prefab.
	static UILeaderboard OpenBoard()
	{
		UIAtlas atlas = EngineHost.Load<UIAtlas>(a =>
		{
			for (int i = 0; i < 23; i++) a.spriteList.Add(new UIAtlas.Sprite { name = "avatar" + i });
		});
		EngineHost.Load<AvatarManager>(m => m.avatarAtlas = atlas);
		UIRankPlate plate = EngineHost.Load<UIRankPlate>(p => p.playerAvatar.atlas = atlas);
		plate.gameObject.SetActive(false);
		UILeaderboard board = EngineHost.Load<UILeaderboard>(b => b.rankPlate = plate.gameObject);
		EngineHost.Step();
		return board;
	}

	static int HoursSinceDawn
	{
		get { return (int)Math.Floor((DateTime.UtcNow - LeaderboardLogic.DAWN_OF_TIME).TotalHours); }
	}

	[Fact]
	public void RivalsFromTheKnobAndThePlayerRankedByCreditsWon()
	{
		UIRankNotification rank = null;
		Launch.Start(scene: () =>
		{
			rank = EngineHost.Load<UIRankNotification>();
			EngineHost.Load<LeaderboardHandler>(h => h.miniDisplay = rank);
		});
		UILeaderboard board = OpenBoard();
		LeaderboardData hourly = LeaderboardLogic.GetLeaderboard(LeaderboardLogic.HOURLY);
		Assert.Equal(20, hourly.getLeaders().Count);
		Assert.Equal(HoursSinceDawn * 20, hourly.getLeaders().Min(p => p.seed));
		UIRankPlate[] plates = board.Grid.GetComponentsInChildren<UIRankPlate>(true);
		Assert.Equal(20, plates.Length);

		// A win between the rivals ranks the player after every rival with more credits.
		int win = hourly.getLeaders()[4].credits + 1;
		LeaderboardLogic.PlayerWin(win);
		Assert.Equal(1 + hourly.getLeaders().Count(p => p.credits > win), LeaderboardLogic.getPlayerRank(LeaderboardLogic.HOURLY));
		Assert.Equal(win, Launch.Player.PLAYER_STATS["hourly_leaderboard_amount"]);

		// A win above them all puts the player's plate first.
		LeaderboardLogic.PlayerWin(10000000);
		Assert.Equal(1, LeaderboardLogic.getPlayerRank(LeaderboardLogic.WEEKLY));
		UIRankPlate first = plates.Single(p => p.playerRank.text == "1.");
		Assert.Equal(Launch.Player.profile_name, first.playerName.text);
		Assert.Equal(-1, first.playerID);
		// The lobby's rank display counts to the new hourly rank.
		EngineHost.Run(5f);
		Assert.Equal("1", rank.rankNumLabel.text);

		// The prize table beside the board.
		UIPrizePlate prize = EngineHost.Load<UIPrizePlate>();
		prize.gameObject.SetActive(false);
		UIPrizeboard prizes = EngineHost.Load<UIPrizeboard>(p => p.prizePlate = prize.gameObject);
		UIPrizePlate last = prizes.Grid.GetComponentsInChildren<UIPrizePlate>(true).Single(p => p.name == "UIPP3");
		Assert.Equal("4-20", last.rankLabel.text);
		Assert.Equal(150000.ToString("#,##0"), last.weeklyLabel.text);
	}

	[Fact]
	public void TheServersKnobWinsAndADisabledBoardRanksNobody()
	{
		Launch.Start();
		PlayerPrefs.SetString("leaderboard", "{\"enabled\":true,\"hourly_positions\":5,\"hourly_threshold\":[60,120],\"daily_positions\":3,\"daily_threshold\":[14400,14400],\"weekly_positions\":4,\"weekly_threshold\":[10080,20160]}");
		LeaderboardLogic.OnDataReady();
		Assert.Equal(5, LeaderboardLogic.GetLeaderboard(LeaderboardLogic.HOURLY).getLeaders().Count);
		LeaderboardData daily = LeaderboardLogic.GetLeaderboard(LeaderboardLogic.DAILY);
		int minutes = LeaderboardLogic.currentHour * 60 + LeaderboardLogic.currentMinute;
		// Ten credits a minute, halved (and floored) by the first three rivals' multipliers, for the minutes of the day so far.
		Assert.All(daily.getLeaders(), p => Assert.Equal(5 * minutes, p.credits));

		PlayerPrefs.SetString("leaderboard", "{\"enabled\":false}");
		LeaderboardLogic.initialized = false;
		LeaderboardLogic.OnDataReady();
		Assert.False(LeaderboardLogic.initialized);
		Assert.Equal(21, LeaderboardLogic.getPlayerRank(LeaderboardLogic.HOURLY));
	}

	[Fact]
	public void AFinishedPeriodsPrizeIsShownAndCollected()
	{
		UIRankWin win = null;
		Launch.Start(scene: () =>
		{
			// The player won big in the last hour and comes back in a new one.
			Launch.Player.PLAYER_STATS["hourly_leaderboard_index"] = HoursSinceDawn - 1;
			Launch.Player.PLAYER_STATS["hourly_leaderboard_amount"] = 1000000;
			win = EngineHost.Load<UIRankWin>(w =>
			{
				w.rankPlates = new[] { new GameObject("hourly"), new GameObject("daily"), new GameObject("weekly") };
				foreach (GameObject plate in w.rankPlates) plate.transform.parent = w.transform;
				w.rewardLabels = w.rankPlates.Select(p => p.AddComponent<UILabel>()).ToArray();
				w.rankLabels = w.rankPlates.Select(p => new GameObject("rank").AddComponent<UILabel>()).ToArray();
			});
			win.gameObject.SetActive(false);
			EngineHost.Load<LeaderboardHandler>(h => h.rankWin = win);
		});
		EngineHost.Step();
		Assert.True(win.gameObject.activeSelf);
		Assert.True(win.rankPlates[0].activeSelf);
		Assert.False(win.rankPlates[1].activeSelf || win.rankPlates[2].activeSelf);
		Assert.Equal("1", win.rankLabels[0].text);
		Assert.Equal("5000", win.rewardLabels[0].text);
		Assert.Equal(0, Launch.Player.PLAYER_STATS["hourly_leaderboard_amount"]);

		int credits = Launch.Player.credits;
		win.CollectHourly();
		Assert.Equal(credits + 5000, Launch.Player.credits);
		Assert.Equal(credits + 5000, PlayerPrefs.GetInt("player_credits"));
		Assert.False(win.rankPlates[0].activeSelf);
	}
}
