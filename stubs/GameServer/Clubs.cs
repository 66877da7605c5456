// Stand-in for the game's server: the clubs it keeps (PUT and GET /api/clubs/{playerId}), their daily scores, members and bonuses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class Clubs
	{
		class Member
		{
			public string playerId;
			public string name = "Player";
			public int avatar;
			public int contribution;   // today
			public int mvpBonus;       // running total of MVP rewards
		}

		class Club
		{
			public int number;
			public string name;
			public int score;          // today
			public int rankBonus;      // running total of daily rank rewards
			public int previousBonus;  // yesterday's milestone total
			public List<Member> members = new List<Member>();
		}

		const int MembersPerClub = 20;
		static readonly string[] Names = { "The Royal Flushers", "Aces High", "Full House", "Jacks or Better", "Four of a Kind", "Straight Shooters" };
		// The same milestones and rank rewards the app shows (ClubManager).
		static readonly int[] MilestoneThresholds = { 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000, 1000000, 2000000 };
		static readonly int[] MilestoneRewards = { 15, 25, 50, 75, 125, 250, 750, 1250, 2500, 7500, 12500, 25000 };
		static readonly int[] RankRewards = { 100000, 50000, 25000, 15000, 10000, 5000, 5000, 5000, 5000, 5000 };
		// Yesterday's three best contributors of each club.
		static readonly int[] MvpRewards = { 1000, 500, 250 };

		readonly List<Club> clubs = new List<Club>();
		readonly Dictionary<string, Club> clubOfPlayer = new Dictionary<string, Club>();
		DateTime day = DateTime.UtcNow.Date;

		/// <summary>
		/// PUT: the player's name and avatar, and the contribution earned since its last successful sync (optional).
		/// </summary>
		public JsonObject Sync(string playerId, JsonObject body)
		{
			RollOver();
			Club club = ClubOf(playerId);
			Member member = club.members.First(m => m.playerId == playerId);
			if (body["name"] != null)
			{
				member.name = Json.Text(body["name"]);
			}
			member.avatar = Json.Int(body["avatar"], member.avatar);
			int contribution = Json.Int(body["contribution"], 0);
			if (contribution > 0)
			{
				member.contribution += contribution;
				club.score += contribution;
			}
			return Answer(club, playerId);
		}

		/// <summary>
		/// GET: the same answer, read only (a player without a club joins one).
		/// </summary>
		public JsonObject Get(string playerId)
		{
			RollOver();
			return Answer(ClubOf(playerId), playerId);
		}

		Club ClubOf(string playerId)
		{
			Club club;
			if (clubOfPlayer.TryGetValue(playerId, out club))
			{
				return club;
			}
			club = clubs.FirstOrDefault(c => c.members.Count < MembersPerClub);
			if (club == null)
			{
				club = new Club();
				club.number = clubs.Count + 1;
				club.name = club.number <= Names.Length ? Names[club.number - 1] : "Club " + club.number;
				clubs.Add(club);
			}
			club.members.Add(new Member { playerId = playerId });
			clubOfPlayer[playerId] = club;
			return club;
		}

		/// <summary>
		/// At the first call of a new UTC day: each club earns the reward of yesterday's rank, its best contributors earn
		/// MVP rewards, yesterday's milestone total is kept as previous_bonus, and the day's scores start again at 0.
		/// </summary>
		void RollOver()
		{
			DateTime today = DateTime.UtcNow.Date;
			if (today == day)
			{
				return;
			}
			bool yesterday = (today - day).TotalDays == 1;
			List<Club> ranked = Ranked();
			for (int i = 0; i < ranked.Count; i++)
			{
				Club club = ranked[i];
				if (club.score > 0 && i < RankRewards.Length)
				{
					club.rankBonus += RankRewards[i];
				}
				List<Member> best = club.members.Where(m => m.contribution > 0).OrderByDescending(m => m.contribution).ToList();
				for (int j = 0; j < best.Count && j < MvpRewards.Length; j++)
				{
					best[j].mvpBonus += MvpRewards[j];
				}
				club.previousBonus = yesterday ? MilestoneTotal(club.score) : 0;
				club.score = 0;
				foreach (Member member in club.members)
				{
					member.contribution = 0;
				}
			}
			day = today;
		}

		List<Club> Ranked()
		{
			return clubs.OrderByDescending(c => c.score).ThenBy(c => c.number).ToList();
		}

		static int MilestoneTotal(int score)
		{
			int total = 0;
			for (int i = 0; i < MilestoneThresholds.Length; i++)
			{
				if (score >= MilestoneThresholds[i])
				{
					total += MilestoneRewards[i];
				}
			}
			return total;
		}

		/// <summary>
		/// Every field ClubManager casts: success, name, score, rank_bonus, current_bonus, previous_bonus, ranked_on,
		/// server_epoch (end of the club day), members (by contribution), leaderboard_rank, leaderboard (from 50 places
		/// above the club) and leaderboard_top (the first 10).
		/// </summary>
		JsonObject Answer(Club club, string playerId)
		{
			List<Club> ranked = Ranked();
			int rank = ranked.IndexOf(club) + 1;

			JsonArray members = new JsonArray();
			foreach (Member member in club.members.OrderByDescending(m => m.contribution).ThenBy(m => club.members.IndexOf(m)))
			{
				members.Add(new JsonObject
				{
					["me"] = member.playerId == playerId,
					["name"] = member.name,
					["avatar"] = member.avatar,
					["contribution"] = member.contribution,
					["mvp_bonus"] = member.mvpBonus
				});
			}

			JsonArray leaderboard = new JsonArray();
			int first = Math.Max(rank - 51, 0);
			for (int i = first; i < ranked.Count && i < rank + 50; i++)
			{
				leaderboard.Add(Stat(ranked[i]));
			}
			JsonArray top = new JsonArray();
			for (int i = 0; i < ranked.Count && i < 10; i++)
			{
				top.Add(Stat(ranked[i]));
			}

			DateTime endOfDay = day.AddDays(1);
			return new JsonObject
			{
				["success"] = true,
				["name"] = club.name,
				["score"] = club.score,
				["rank_bonus"] = club.rankBonus,
				["current_bonus"] = MilestoneTotal(club.score),
				["previous_bonus"] = club.previousBonus,
				["ranked_on"] = day.Year + "-" + day.Month + "-" + day.Day,
				["server_epoch"] = (int)(endOfDay - DateTime.UnixEpoch).TotalSeconds,
				["members"] = members,
				["leaderboard_rank"] = rank,
				["leaderboard"] = leaderboard,
				["leaderboard_top"] = top
			};
		}

		static JsonObject Stat(Club club)
		{
			return new JsonObject { ["name"] = club.name, ["score"] = club.score };
		}
	}
}
