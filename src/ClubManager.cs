using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using pririto.storage;

public static class ClubManager
{
	/// <summary>
	/// Start time of the request in flight; a pending sync blocks new ones until 20 seconds after
	/// this.
	/// </summary>
	private static DateTime syncTime;
	private static bool synching = false;
	/// <summary>
	/// Lowered by the amount sent only after a successful response, so failed or skipped syncs keep
	/// accumulating and are resent on the next successful PUT.
	/// </summary>
	private static int contributionToSync = 0; // accrued internal contribution over 20-second cooldown
	private static int contributionSent = 0; // part of contributionToSync in the request in flight
	private static bool ClubsReadyForLive = true;

	private static string _clubName;
	private static int _clubUserCount;
	private static int _clubScore;

	private static int _totalClubRankBonus;
	private static int _availableClubRankBonus;

	private static int _totalClubMilestoneBonus;
	private static int _availableClubMilestoneBonus;

    private static int _totalYesterdayClubMilestoneBonus;
    private static int _availableYesterdayClubMilestoneBonus;

	private static int _clubUserRank;
	private static int _clubUserContribution;

	private static int  _totalClubMvpBonus;
	private static int _availableClubMvpBonus;

	private static List<Dictionary<string, object>> _rankedClubUsers;
	private static List<int> _milestoneThresholds;
	private static List<int> _milestoneRewards;

	private static int _clubRank;
	private static List<ClubStat> _leaderboard;
	private static List<ClubStat> _leaderboardTop;

	// ui events
	private static UIClubButton _uiClubButton;
	private static Action<bool> _uiCallback;

	public static string clubName { get { return _clubName; } }
	public static int clubUserCount { get { return _clubUserCount; } }
	public static int clubScore { get { return _clubScore; } }
	public static int availableClubRankBonus { get { return _availableClubRankBonus; } }
	public static int availableClubMilestoneBonus { get { return _availableClubMilestoneBonus; } }
    public static int availableYesterdayClubMilestoneBonus { get { return _availableYesterdayClubMilestoneBonus; } }
	public static int clubUserRank { get { return _clubUserRank; } }
	public static int clubUserContribution{ get { return _clubUserContribution; } }
	public static int availableClubMvpBonus { get { return _availableClubMvpBonus; } }
	public static List<Dictionary<string, object>> rankedClubUsers { get { return _rankedClubUsers; } }

	// points gained when playing slots
	public static int ClubPointsEarned_CollectBonus = 10; // each time you collect a bonus
	public static int ClubPointsEarned_LevelUp = 50; // each time you level up
	public static int ClubPointsEarned_BigWin = 100; // when you pull a flush or better
	public static int ClubPointsEarned_PurchaseMultiplier = 50; // multiplied - $0.99 gets 50 points ($0.49 also gets 50), $10.99 gets 500 points

	/// <summary>
	/// Highest threshold not above clubScore; with thresholds 500, 1000, 2000 and a score of 1500
	/// this gives 1000. A score below 500 gives 0.
	/// </summary>
	public static int lastThreshold
	{
		get {
			// sorts in reverse order to find last threshold passed
			List<int> sortedList = new List<int>(_milestoneThresholds);
			sortedList.Reverse();
			foreach(int threshold in sortedList) {
				// find last highest threshold, or last reward if over everything
				if (threshold <= clubScore) {
					return threshold;
				}
			}
			// default to 0 threshold if no thresholds are lower than score (shouldn't happen)
			return 0; 
		}
	}

	/// <summary>
	/// First threshold above clubScore, or the last one once the score passes every threshold; a
	/// score of 1500 gives 2000. Reading it before the first successful sync throws, because the
	/// list is still null.
	/// </summary>
	public static int nextThreshold
	{
		get {
			// find next highest threshold, or last reward if over everything
			foreach(int threshold in _milestoneThresholds) {
				if (threshold > clubScore) {
					return threshold;
				}
			}
			// default to last threshold if nothing greater
			return _milestoneThresholds[_milestoneThresholds.Count - 1];
		}
	}

	public static int nextReward
	{
		get {
			int next = nextThreshold;
			// if last reward has already been gotten, return same again
			if (_milestoneThresholds.IndexOf(next) + 1 > _milestoneRewards.Count) {
				return _milestoneRewards[_milestoneRewards.Count - 1];
			}
			// Rewards pair with thresholds by index, so 2000 at index 2 pays 50.
			return _milestoneRewards[_milestoneThresholds.IndexOf(next)];
		}
	}
	public static int clubRank { get { return _clubRank; } }

	#region Leaderboards
	public static List<ClubStat> leaderboard {
		get{return _leaderboard;}
	}

	public static List<ClubStat> leaderboardTop {
		get{return _leaderboardTop;}
	}

	public static List<ClubStat> getLeaderboardTop(int limit = 10){
		// Count is clamped so GetRange never runs past the end; an empty list returns an empty
		// range.
		return leaderboardTop.GetRange(0, Math.Min(leaderboardTop.Count, limit));
	}
	#endregion

	// Sends a contibution request, which will get called in 20 sec by the sync method (if game is left for 20 sec)
	public static void contribute(int contribution, ContributionCondition condition)
	{
		// Used when FeatureLocker or its CLUBS entry is absent. sync itself only checks level 10,
		// so players at level 10 can sync but never contribute.
		int CLUB_UNLOCK_LEVEL = 11;
        if(null != FeatureLocker.Instance) {
            FeatureLocker.LockedFeature lockedClub = FeatureLocker.Instance.GetFeatureFromName("CLUBS");
            if(lockedClub != null) {
                CLUB_UNLOCK_LEVEL = lockedClub.unlockLevel;
            }
        }
		if(App.DataHandler.getPlayer().level < CLUB_UNLOCK_LEVEL) {
			return;
		}
		
		// Added even when no request goes out, so points earned during the 20-second wait are kept
		// for a later sync.
		contributionToSync += contribution;

        Hashtable note = new Hashtable();
        note.Add("Contribution", contribution);
        note.Add("Context", condition);
        NotificationCenter.DefaultCenter.PostNotification(null, "ClubContribution", note);

        // The null callback clears any stored UI callback, so a screen waiting on an earlier sync
        // gets no response.
        sync(null, null, false);
	}

	// Sends a contribution bundle to club every 20 seconds, or if uiCallback==null, immediately
	public static void sync(Action<bool> uiCallback = null, UIClubButton uiClubButton = null, bool sceneChanged = false)
	{
		if(!ClubsReadyForLive) {
			return;
		}
		if(App.DataHandler.getPlayer().level < 10) {
			return;
		}

		if(uiClubButton != null) {
			_uiClubButton = uiClubButton;
		}

		if(uiCallback != null) {
			_uiCallback = uiCallback;
		}

		if(sceneChanged) {
			synching = false;
		}

		if(synching)
		{
			// A pending request older than 20 seconds counts as lost, and a new one is sent over
			// it.
			if((DateTime.UtcNow - syncTime).TotalSeconds < 20.0) // wait 20 seconds between pending requests
			{
				return;
			}
		}
		
		// Always overwrites the callback stored above, so a null argument here clears it as well.
		_uiCallback = uiCallback;
		
		// An unreachable server returns before synching is set, so the next call tries again
		// straight away.
		if(!App.ApiRequester.Reachable())
		{
			return;
		}
		
		syncTime = DateTime.UtcNow;
		synching = true;
		
		PlayerData player = App.DataHandler.getPlayer();

		string route = "/api/clubs/" + player.id;
		Dictionary<string, object> opts = new Dictionary<string, object>();

		opts.Add("name", player.profile_name);
		opts.Add("avatar", player.profile_avatar_id);

		contributionSent = contributionToSync;
		if(contributionToSync > 0) {
			opts.Add("contribution", contributionToSync); // if we have contributed, send it
		}

		App.ApiRequester.DoPut(route, opts, onRequestResponse);
	}

	// after sync, if response, post it
	private static void onRequestResponse(string method, Dictionary<string, object> clubData)
	{
		// Cleared before any checks so that a failed reply does not hold back the next sync.
		synching = false;
		if(clubData == null || !clubData.ContainsKey("success"))
		{
			if(_uiCallback != null)
			{
				_uiCallback(false); // UI update
			}
			return;
		}
		
		// Only "success" is checked for presence. The other fields are cast directly, so a missing
		// key or a non-int value throws here.
		bool success = (bool)clubData["success"];
		
		if(!success)
		{
			//if we don't succeed, tell the UI that we didn't succeed
			if(_uiCallback != null)
			{
				_uiCallback(false); // UI update
			}
			return;
		}

		_clubName = (string)clubData["name"];
		_clubScore = (int)clubData["score"];

		_totalClubRankBonus = (int)clubData["rank_bonus"];
		_totalClubMilestoneBonus = (int)clubData["current_bonus"];
		_totalYesterdayClubMilestoneBonus = (int)clubData["previous_bonus"];

		List<object> membersList = (List<object>)clubData["members"];
		_rankedClubUsers = new List<Dictionary<string, object>>();

		// Members arrive in rank order, so their position in the list, starting at 1, is the rank.
		int rank = 0;
		foreach(object thing in membersList) {
			rank++;
			Dictionary<string, object> member = (Dictionary<string, object>)thing;
			_rankedClubUsers.Add(member);
			if((bool)member["me"]) {
				_clubUserRank = rank;
				_clubUserContribution = (int)member["contribution"];
				_totalClubMvpBonus = (int)member["mvp_bonus"];
			}
		}

		_clubUserCount = _rankedClubUsers.Count;

		///// Threshold / reward stuff /////
		_milestoneThresholds = new List<int>();
		_milestoneRewards = new List<int>();

		_milestoneThresholds.Add(500);
		_milestoneThresholds.Add(1000);
		_milestoneThresholds.Add(2000);
		_milestoneThresholds.Add(5000);
		_milestoneThresholds.Add(10000);
		_milestoneThresholds.Add(20000);
		_milestoneThresholds.Add(50000);
		_milestoneThresholds.Add(100000);
		_milestoneThresholds.Add(200000);
		_milestoneThresholds.Add(500000);
		_milestoneThresholds.Add(1000000);
		_milestoneThresholds.Add(2000000);

		_milestoneRewards.Add(15);
		_milestoneRewards.Add(25);
		_milestoneRewards.Add(50);
		_milestoneRewards.Add(75);
		_milestoneRewards.Add(125);
		_milestoneRewards.Add(250);
		_milestoneRewards.Add(750);
		_milestoneRewards.Add(1250);
		_milestoneRewards.Add(2500);
		_milestoneRewards.Add(7500);
		_milestoneRewards.Add(12500);
		_milestoneRewards.Add(25000);

		///// rollover /////
		string[] rankedOnRaw = clubData["ranked_on"].ToString().Split("-".ToCharArray());
		int rankedY = int.Parse(rankedOnRaw[0]);
		int rankedM = int.Parse(rankedOnRaw[1]);
		int rankedD = int.Parse(rankedOnRaw[2]);

		string[] lastRankedOnRaw = PlayerPrefs.GetString("lastClubRankedOn", "0-0-0").Split("-".ToCharArray());
		int lastY = int.Parse(lastRankedOnRaw[0]);
		int lastM = int.Parse(lastRankedOnRaw[1]);
		int lastD = int.Parse(lastRankedOnRaw[2]);

		if(rankedY != lastY || rankedM != lastM || rankedD != lastD) {
			// Counts as yesterday when the stored date is one calendar day before, across a change of
			// month or year too; no stored date (first run) never does.
			bool lastDateWasYesterday = (lastY != 0 && new DateTime(rankedY, rankedM, rankedD) == new DateTime(lastY, lastM, lastD).AddDays(1));
			rollover(lastDateWasYesterday);
		}
		// No stored date means first run. Today's milestone bonus is marked as collected, so a new
		// player starts with nothing available.
		if(lastY == 0) { // fresh play
			PlayerPrefs.SetInt("collectedClubMilestoneBonus", _totalClubMilestoneBonus);
		}
		// Must be stored after the rollover comparison, or a day change would never be detected.
		PlayerPrefs.SetString("lastClubRankedOn", clubData["ranked_on"].ToString()); // for detecting changes

		///// calculating the remainder of milestones /////
		calculateRewards();

		///// server time offset for timers /////
		if(clubData.ContainsKey("server_epoch")){
			calculateServerOffsetTime((int)clubData["server_epoch"]);
		}

		// Points earned while the request was pending stay for the next sync.
		contributionToSync -= contributionSent;
		contributionSent = 0;
        // Called before _clubRank is read below, so the UI still shows the rank from the earlier
        // response.
        if(_uiCallback != null) {
            _uiCallback(true);
        }
        if(_uiClubButton != null) {
            // if the new button system for notifications is in place, set it to the current style
            bool rewardsAvailable = ( ( UIClub.UserIsClubsNoob || availableYesterdayClubMilestoneBonus > 0 ) 
            						||  availableClubRankBonus > 0 
            						||  availableClubMilestoneBonus > 0 
            						||  availableClubMvpBonus > 0);
            _uiClubButton.callback(rewardsAvailable);
        }

       	_clubRank = (int)clubData["leaderboard_rank"];
	}

	// if we just changed days, move money around
	private static void rollover(bool lastDateWasYesterday)
	{
		if(lastDateWasYesterday) {
			PlayerPrefs.SetInt("collectedYesterdayMilestoneBonus", PlayerPrefs.GetInt("collectedClubMilestoneBonus", 0));
		} else {
			PlayerPrefs.SetInt("collectedYesterdayMilestoneBonus", 0);
		}
		PlayerPrefs.SetInt("collectedClubMilestoneBonus", 0);
		// Falls back to the current total only when the key is missing. Once it exists, the stored
		// collected value carries across days unchanged.
		PlayerPrefs.SetInt("collectedClubRankBonus", PlayerPrefs.GetInt("collectedClubRankBonus", _totalClubRankBonus));
		PlayerPrefs.SetInt("collectedClubMvpBonus", PlayerPrefs.GetInt("collectedClubMvpBonus", _totalClubMvpBonus));
	}

	// After getting a fresh set of rewards and the collected day's played,
	// figure out how to give the remainder of today's rewards.
	private static void calculateRewards()
	{
		int clubRankBonusCollected = PlayerPrefs.GetInt("collectedClubRankBonus", 0);
		int clubMilestoneBonusCollected = PlayerPrefs.GetInt("collectedClubMilestoneBonus", 0);
		int clubMvpBonusCollected = PlayerPrefs.GetInt("collectedClubMvpBonus", 0);
		int yesterdayClubMilestoneBonusCollected = PlayerPrefs.GetInt("collectedYesterdayMilestoneBonus", 0);
		// available = total minus collected. A total of 300 with 100 collected leaves 200. A
		// negative result counts as nothing available, since the UI only tests for > 0.
		_availableClubRankBonus = _totalClubRankBonus - clubRankBonusCollected;
		_availableClubMilestoneBonus = _totalClubMilestoneBonus - clubMilestoneBonusCollected;
		_availableClubMvpBonus = _totalClubMvpBonus - clubMvpBonusCollected;
		_availableYesterdayClubMilestoneBonus = _totalYesterdayClubMilestoneBonus - yesterdayClubMilestoneBonusCollected;
	}

	#region RewardButtonHandling

		#region Collectables
		// once collected, modify total reward string
		public static void collectedClubRankBonus() {
			_availableClubRankBonus = 0;
			// Saves the total, not the available part, so later growth in the total shows up again
			// as available.
			PlayerPrefs.SetInt("collectedClubRankBonus", _totalClubRankBonus);
		}
		// once collected, modify total reward string
		public static void collectedClubMilestoneBonus() {
			_availableClubMilestoneBonus = 0;
			PlayerPrefs.SetInt("collectedClubMilestoneBonus", _totalClubMilestoneBonus);
		}
		// once collected, modify total reward string
		public static void collectedClubMvpBonus() {
			_availableClubMvpBonus = 0;
			PlayerPrefs.SetInt("collectedClubMvpBonus", _totalClubMvpBonus);
		}
		// once collected, modify total reward string
		public static void collectedYesterdayClubMilestoneBonus() {
			_availableYesterdayClubMilestoneBonus = 0;
			PlayerPrefs.SetInt("collectedYesterdayMilestoneBonus", _totalYesterdayClubMilestoneBonus);
		}
		#endregion
	#endregion


	private static TimeSpan _serverOffsetTime = new TimeSpan(0, 0, 0);
	// server gives us epoch seconds for when its done, which tells us the remainder of the day.
	// calculate offset for local timer
	private static void calculateServerOffsetTime(int serverEpoch)
	{
		// Unix epoch seconds converted to a UTC DateTime.
		DateTime serverDayEnd = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(serverEpoch);
		// Positive when the server's end of day is ahead of local UTC now.
		_serverOffsetTime = serverDayEnd - DateTime.UtcNow;
	}

	// get midnight, add 24 hours, subtract UtcNow, add server offset
	public static TimeSpan clubDayCountdown
	{
		get {
			// Next UTC midnight; the offset is then added on top of the time left until it.
			DateTime midnight = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 0,0,0).AddDays(1);
			return midnight - DateTime.UtcNow + _serverOffsetTime;
		}
	}
	#region GetLeaderboards
	// ui events
	private static Action<bool>_uiLeaderboardCallback;

	// Requests the club leaderboards
	public static void GetLeaderboards(Action<bool> uiLeaderboardCallback = null){
		_uiLeaderboardCallback = uiLeaderboardCallback;

		PlayerData player = App.DataHandler.getPlayer();

		string route = "/api/clubs/" + player.id;

		App.ApiRequester.DoGet(route, onLeaderboardRequestResponse);
	}
	//leaderboard response
	private static void onLeaderboardRequestResponse(string method, Dictionary<string, object> leaderboardData){
		if(leaderboardData == null || !leaderboardData.ContainsKey("success")) {
			//UI update
			if(_uiLeaderboardCallback != null) {
				_uiLeaderboardCallback(false); 
			}
			return;
		}
		
		bool success = (bool)leaderboardData["success"];
		
		if(!success) {
			//UI update
			if(_uiLeaderboardCallback != null) {
				_uiLeaderboardCallback(false); 
			}
			return;
		}
		
		_clubRank = (int)leaderboardData["leaderboard_rank"];
		Debug.Log(_clubRank + "!!!!!!!!!!!!!!!!!!!!");

		List<int> rewardByRank = new List<int>();
		rewardByRank.Add(100000);
		rewardByRank.Add(50000);
		rewardByRank.Add(25000);
		rewardByRank.Add(15000);
		rewardByRank.Add(10000);
		rewardByRank.Add(5000);
		rewardByRank.Add(5000);
		rewardByRank.Add(5000);
		rewardByRank.Add(5000);
		rewardByRank.Add(5000);

		List<object> leaderboardList = (List<object>)leaderboardData["leaderboard"];
		_leaderboard = new List<ClubStat>();

		// The window is taken to start 51 places above the club's rank, with rank counted from 0
		// before each increment.
		int rank = Math.Max(_clubRank - 51, 0);

		foreach(object thing in leaderboardList) {
			// Reward is taken before the increment, so 0-based positions 0 to 9 map to ranks 1 to
			// 10 and any later rank gets 0.
			int reward = rank <= 9 ? rewardByRank[rank] : 0;
			rank++;
			Dictionary<string, object> stats = (Dictionary<string, object>)thing;
			ClubStat clubStat = new ClubStat(rank, (string)stats["name"], (int)stats["score"], rank == _clubRank, reward);
			_leaderboard.Add(clubStat);
		}

		List<object> leaderboardTopList = (List<object>)leaderboardData["leaderboard_top"];
		_leaderboardTop = new List<ClubStat>();
		rank = 0;
		foreach(object thing in leaderboardTopList) {
			int reward = rank <= 9 ? rewardByRank[rank] : 0;
			rank++;
			Dictionary<string, object> stats = (Dictionary<string, object>)thing;
			ClubStat clubStat = new ClubStat(rank, (string)stats["name"], (int)stats["score"], rank == _clubRank, reward);
			_leaderboardTop.Add(clubStat);
		}

		// one callback for leaderboards, one for scores (so we can nab club score on leaderboard load)
		if(_uiLeaderboardCallback != null) {
			_uiLeaderboardCallback(true);
		}
	}
	#endregion
}
