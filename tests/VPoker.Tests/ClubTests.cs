// Clubs (ClubManager, UIClub, UIClubsBoard, UIClubCompetitiveRanking, ClubBonusPlate, ClubScoreNotificationManager).
using System.Linq;
using System.Reflection;
using UnityEngine;

public class ClubTests
{
	[Fact]
	public void ClubSyncsFillsItsScreensTakesContributionsAndPaysItsBonuses()
	{
		Launch.Start(serverUrl: Launch.Server);
		// Waits until the launch's sync has replaced the one-space player id, so the club requests
		// below go out for a synced player.
		Assert.True(EngineHost.RunUntil(() => Launch.Player.id != " "));
		// Both tests set level 12 before any club screen loads, so what each one sees turns on the
		// server alone.
		Launch.Player.level = 12;
		// Eight sprites, avatar0 to avatar7, give AvatarManager an atlas to take member avatars
		// from.
		UIAtlas atlas = EngineHost.Load<UIAtlas>(a =>
		{
			for (int i = 0; i < 8; i++) a.spriteList.Add(new UIAtlas.Sprite { name = "avatar" + i });
		});
		EngineHost.Load<AvatarManager>(m => m.avatarAtlas = atlas);
		ClubScoreNotificationManager notes = EngineHost.Load<ClubScoreNotificationManager>();

		// The club screen syncs as it opens, then shows the club, its members and the welcome bonus.
		UIClub club = EngineHost.Load<UIClub>(c =>
		{
			// The reward plate, XP label and XP slider are wired inside the load callback, before
			// the screen's own start runs.
			c.clubReward = EngineHost.Load<ClubBonusPlate>();
			c.xpLabel = EngineHost.Load<CountUpLabel>();
			c.xpSlider = EngineHost.Load<TweenSlider>();
		});
		// Waits for both the synced name and the label showing it. The emptiness check keeps an
		// unsynced null or empty name from matching the label.
		Assert.True(EngineHost.RunUntil(() => !string.IsNullOrEmpty(ClubManager.clubName) && club.clubNameLabel.text == ClubManager.clubName));
		Assert.Contains(ClubManager.clubUserCount.ToString(), club.membersLabel.text);
		// Thresholds of 10000 or more show in whole thousands by integer division: 25000 gives
		// "25K" and 12500 gives "12K". A threshold of 9000 shows as "9000".
		Assert.Equal(ClubManager.nextThreshold < 10000 ? ClubManager.nextThreshold.ToString() : ClubManager.nextThreshold / 1000 + "K", club.xpEndRangeLabel.text);
		int credits = Launch.Player.credits;
		// The second collect finds the welcome bonus already taken, so 500 is paid once;
		// afterwards the player no longer counts as new to clubs.
		club.welcomeBonusCollect();
		club.welcomeBonusCollect();
		Assert.Equal(credits + 500, Launch.Player.credits);
		Assert.False(UIClub.UserIsClubsNoob);

		// A contribution that reaches the next milestone: the points popup is queued and the server adds it to the club.
		int score = ClubManager.clubScore, points = ClubManager.nextThreshold - score, reward = ClubManager.nextReward;
		ClubManager.contribute(points, ContributionCondition.BONUS_COLLECT);
		// The queued popup is searched among inactive children too, by its clubPointsAmount label.
		Assert.Contains(points.ToString(), notes.GetComponentsInChildren<UILabel>(true).First(l => l.name == "clubPointsAmount").text);
		// A point earned while that request is pending goes with the next sync.
		ClubManager.contribute(1, ContributionCondition.BONUS_COLLECT);
		// Waits only for the first contribution; the extra point is checked after the next sync.
		Assert.True(EngineHost.RunUntil(() => ClubManager.clubScore >= score + points));

		// Reopened, the screen offers the milestone bonus; its plate pays it once.
		club.gameObject.SetActive(false);
		// Turning the screen off and on again makes it sync and refill, which brings in the
		// milestone bonus.
		club.gameObject.SetActive(true);
		// The reward shows with thousands grouping, e.g. 1500 as "+1,500" under an English
		// culture.
		Assert.True(EngineHost.RunUntil(() => club.clubReward.gameObject.activeSelf && club.clubReward.amountLabel.text == "+" + reward.ToString("#,##0")));
		Assert.Equal(score + points + 1, ClubManager.clubScore);
		credits = Launch.Player.credits;
		// Two presses pay the milestone reward once and clear availableClubMilestoneBonus; credits
		// are checked after a second of frames.
		club.clubReward.CollectBonus();
		club.clubReward.CollectBonus();
		EngineHost.Run(1f);
		Assert.Equal(credits + reward, Launch.Player.credits);
		Assert.Equal(0, ClubManager.availableClubMilestoneBonus);

		// The members board and the clubs' ranking.
		UIClubPlate plate = EngineHost.Load<UIClubPlate>();
		// Kept hidden so it serves only as the template the board clones, one plate per club
		// member.
		plate.gameObject.SetActive(false);
		UIClubsBoard board = EngineHost.Load<UIClubsBoard>(b => b.clubPlate = plate.gameObject);
		EngineHost.Step();
		UIClubPlate[] members = board.Grid.GetComponentsInChildren<UIClubPlate>(true);
		Assert.Equal(ClubManager.clubUserCount, members.Length);
		// The player's own plate carries their profile name in its clubName label.
		Assert.Contains(members, m => m.clubName.text == Launch.Player.profile_name);

		UIClubRankPlate rankPlate = EngineHost.Load<UIClubRankPlate>();
		rankPlate.gameObject.SetActive(false);
		// The ranking sits under a panel named RankingPanel, and its non-public plate prefab field
		// is set by reflection.
		GameObject panel = new GameObject("RankingPanel");
		UIClubCompetitiveRanking ranking = EngineHost.Load<UIClubCompetitiveRanking>(r =>
		{
			r.transform.parent = panel.transform;
			typeof(UIClubCompetitiveRanking).GetField("ClubRankPlatePrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(r, rankPlate.gameObject);
		});
		// The leaderboard must include the player's own club with a rank of at least 1.
		Assert.True(EngineHost.RunUntil(() => ClubManager.leaderboardTop != null));
		Assert.True(ClubManager.clubRank >= 1);
		Assert.Contains(ClubManager.leaderboard, s => s.myClub);
	}

	[Fact]
	public void WithoutTheServerTheClubScreenShowsItsFailure()
	{
		// No server URL is given, so the club sync cannot succeed.
		Launch.Start();
		Launch.Player.level = 12;
		UIClub club = EngineHost.Load<UIClub>();
		// The failed sync hides the club group, shows the couldNotReachNetwork child and leaves
		// clubName null.
		Assert.True(EngineHost.RunUntil(() => !club.clubGroup.activeSelf));
		Assert.True(club.GetComponentsInChildren<Transform>(true).First(t => t.name == "couldNotReachNetwork").gameObject.activeSelf);
		Assert.Null(ClubManager.clubName);
	}
}
