/*
 * Runs the simulated leaderboards as static state shared by every caller. OnDataReady must come
 * first: it derives the period counters from the UTC time elapsed since DAWN_OF_TIME, loads
 * per-board sizes and credit thresholds from the knobs configuration, builds the hourly, daily,
 * weekly and all-time boards, and sets initialized. Update then advances all boards by the whole
 * minutes since the last advance. For each board whose period has rolled over, it refreshes that
 * board's counter and replaces the board through NewLeaderboard. The user's credits and period
 * index per board persist in PLAYER_STATS, so the next launch resumes a board or plays out its
 * missed period.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using pririto;
using pririto.storage;

public static class LeaderboardLogic
{
    /// <summary>
    /// Parsed with the invariant culture (month first), so every device counts from 1 June 2013.
    /// </summary>
    public static DateTime DAWN_OF_TIME = DateTime.Parse("06/01/2013 06:00:00", System.Globalization.CultureInfo.InvariantCulture);

    public const string HOURLY = "hourly";
    public const string DAILY = "daily";
    public const string WEEKLY = "weekly";
    public const string ALL_TIME = "all_time";

    /// <summary>
    /// This is the point in time up to which the boards have been advanced. It moves only in whole
    /// minutes.
    /// </summary>
    private static DateTime _lastUpdate;

    private static Dictionary<string, LeaderboardData> _leaderboards = new Dictionary<string, LeaderboardData>();

    public static bool initialized = false;

    /// <summary>
    /// These tables are keyed by board name. LeaderboardData and LeaderboardPlayer read their size,
    /// threshold range and period length from them.
    /// </summary>
    public static Dictionary<string, int> POSITIONS = new Dictionary<string, int>();
    public static Dictionary<string, int> LOW_THRESHOLDS = new Dictionary<string, int>();
    public static Dictionary<string, int> HIGH_THRESHOLDS = new Dictionary<string, int>();
    public static Dictionary<string, int> MINUTES = new Dictionary<string, int>();

    /// <summary>
    /// These are the period indexes and the offsets within the current periods.
    /// LeaderboardData.update compares against them, LeaderboardPlayer derives its seeds and
    /// fast-forward minutes from them, and NewLeaderboard temporarily rewinds them.
    /// </summary>
    public static int weeksSinceDawn;
    public static int daysSinceDawn;
    public static int hoursSinceDawn;
    public static int currentDay;
    public static int currentHour;
    public static int currentMinute;

    /// <summary>
    /// These arrays are index-aligned: the last entry of each prize array pays every rank from 4 to
    /// 20.
    /// </summary>
    public static string[] ranks = new string[] { "1", "2", "3", "4-20" };
    public static int[] prizesHourly = new[] { 5000, 2000, 750, 500 };
    public static int[] prizesDaily = new[] { 150000, 60000, 23000, 15000 };
    public static int[] prizesWeekly = new[] { 1500000, 600000, 225000, 150000 };

    public static void OnDataReady()
    {
        try
        {
            _lastUpdate = DateTime.UtcNow;
            TimeSpan mDif = DateTime.UtcNow - DAWN_OF_TIME;
            daysSinceDawn = (int)Math.Floor(mDif.TotalDays);
            weeksSinceDawn = Mathf.FloorToInt((float)daysSinceDawn / (float)7);
            hoursSinceDawn = (int)Math.Floor(mDif.TotalHours);
            // currentDay is the day within the week, 0 to 6. For example, day 20 since dawn is
            // week 2, day 6.
            currentDay = daysSinceDawn - (weeksSinceDawn * 7);
            // The hour and minute parts of the span count from the dawn time of day, so they line
            // up with the board boundaries rather than with midnight.
            currentHour = mDif.Hours;
            currentMinute = mDif.Minutes;

            var jsonData = App.DataHandler.getKnobs().getLeaderboardConfiguration();
            // Both early returns leave initialized as it was and create no boards.
            if (jsonData.getData() == null)
            {
                /// Keep the leaderboards disabled
                return;
            }
            if (!jsonData.getBool("enabled"))
            {
                /// Leaderboards are disabled intentionally, not an error
                return;
            }

            // The tables are cleared so that a repeated call can Add the same keys again.
            POSITIONS.Clear();
            LOW_THRESHOLDS.Clear();
            HIGH_THRESHOLDS.Clear();
            MINUTES.Clear();

            // Find leaderboards and parameters from knobs.
            List<int> hourlyThreshold = jsonData.getList("hourly_threshold").ConvertAll(new Converter<object, int>((object obj) => { return int.Parse(obj.ToString()); }));
            POSITIONS.Add(HOURLY, jsonData.getInt("hourly_positions"));
            // Element 0 is the low threshold and element 1 the high one. A list with fewer than
            // two entries throws, and the catch below then leaves the system uninitialized.
            LOW_THRESHOLDS.Add(HOURLY, hourlyThreshold[0]);
            HIGH_THRESHOLDS.Add(HOURLY, hourlyThreshold[1]);
            // Period lengths in minutes: an hour is 60, a day 1440, a week 10080.
            MINUTES.Add(HOURLY, 60);

            List<int> dailyThreshold = jsonData.getList("daily_threshold").ConvertAll(new Converter<object, int>((object obj) => { return int.Parse(obj.ToString()); }));
            POSITIONS.Add(DAILY, jsonData.getInt("daily_positions"));
            LOW_THRESHOLDS.Add(DAILY, dailyThreshold[0]);
            HIGH_THRESHOLDS.Add(DAILY, dailyThreshold[1]);
            MINUTES.Add(DAILY, 1440);

            List<int> weeklyThreshold = jsonData.getList("weekly_threshold").ConvertAll(new Converter<object, int>((object obj) => { return int.Parse(obj.ToString()); }));
            POSITIONS.Add(WEEKLY, jsonData.getInt("weekly_positions"));
            LOW_THRESHOLDS.Add(WEEKLY, weeklyThreshold[0]);
            HIGH_THRESHOLDS.Add(WEEKLY, weeklyThreshold[1]);
            MINUTES.Add(WEEKLY, 10080);

			// The all-time board has zero positions, so it holds only the user's running total and
			// no simulated players.
			POSITIONS.Add(ALL_TIME, 0);

            // These calls run after the counters are set, because NewLeaderboard and the player
            // constructors read them.
            NewLeaderboard(HOURLY);
            NewLeaderboard(DAILY);
            NewLeaderboard(WEEKLY);
			NewLeaderboard(ALL_TIME);

            initialized = true;
        }
        
        catch (Exception e)
        {
            UnityEngine.Debug.LogException(e);
            initialized = false;
        }
    }

    /// <summary>
    /// This returns true only when the boards were actually advanced. force lets PlayerWin advance
    /// even when less than a minute has passed, in which case minutes is 0.
    /// </summary>
    public static bool Update(bool force = false) 
    {
        if (!initialized)
        {
            return false;
        }
        
        try 
        {
            // determine the minutes that have elapsed since the last update.
            TimeSpan minutesDif = DateTime.UtcNow - _lastUpdate;
            // For example, 150 seconds since the last update give 2 minutes here; the remaining 30
            // seconds carry over to a later call.
            if (minutesDif.TotalMinutes < 1 && !force)
            {
                return false;
            }
            
            // The fraction of a minute is left for a later update: _lastUpdate below moves on by
            // the whole minutes only.
            int minutes = (int)Math.Floor(minutesDif.TotalMinutes);
            // Rollovers are collected first, because NewLeaderboard replaces entries in
            // _leaderboards. A Dictionary cannot be modified while a foreach is enumerating it.
            Dictionary<string, bool> periodUpdates = new Dictionary<string, bool>();
            
            // update all of the leaderboards and note which ones had period updates
            foreach (KeyValuePair<string, LeaderboardData> pair in _leaderboards) 
            {
                // update player credit gains
                bool hasUpdate = pair.Value.update(minutes);
                periodUpdates[pair.Key] = hasUpdate;
            }
            
            // Check to see if any leaderboards had period updates so they can be recycled.
            foreach (KeyValuePair<string, bool> pair in periodUpdates) 
            {
                if (pair.Value)
                {
                    // Only the rolled board's counter is refreshed, and this happens before
                    // NewLeaderboard, so the new board and its players are seeded for the new
                    // period.
                    TimeSpan mDif = DateTime.UtcNow - DAWN_OF_TIME;
                    if (pair.Key == HOURLY)
                    {
                        hoursSinceDawn = (int)Math.Floor(mDif.TotalHours);
                        currentMinute = mDif.Minutes;
                    }
                    else if (pair.Key == DAILY)
                    {
                        daysSinceDawn = (int)Math.Floor(mDif.TotalDays);
                        currentHour = mDif.Hours;
                    }
                    else if (pair.Key == WEEKLY)
                    {
                        int dayCount = (int)Math.Floor(mDif.TotalDays);
                        weeksSinceDawn = Mathf.FloorToInt((float)dayCount / (float)7);
                        currentDay = dayCount - (weeksSinceDawn * 7);
                    }

                    // Replaces the finished leaderboard; its winner was already awarded inside
                    // update, so its saved period is dropped and NewLeaderboard starts the new one
                    // without playing the old one out again.
                    App.DataHandler.getPlayer().PLAYER_STATS.Remove(pair.Key + "_leaderboard_index");
                    // With both keys gone, NewLeaderboard takes its first-run path and records the
                    // current period with zero credits.
                    App.DataHandler.getPlayer().PLAYER_STATS.Remove(pair.Key + "_leaderboard_amount");
                    NewLeaderboard(pair.Key);
                }
            }

            // The clock moves on by whole minutes from its own previous value rather than to
            // UtcNow, which keeps the leftover seconds.
            _lastUpdate = _lastUpdate.AddMinutes(minutes);
            
            Hashtable note = new Hashtable();
            // LeaderboardHandler and UILeaderboard listen for this notification to redraw.
            note.Add("PlayerHourlyRank", getPlayerRank(HOURLY));
            NotificationCenter.DefaultCenter.PostNotification(null, "OnLeaderboardLogicUpdate", note);
        } 
        catch (Exception e) 
        {
            UnityEngine.Debug.LogException(e);
            return false;
        }
        return true;
    }

    /// <summary>
    /// This returns 21 when the system is not initialized, on any failure, or when the user trails
    /// every player. For example, with players at 900, 700 and 500 and the user at 600, the rank is
    /// 3.
    /// </summary>
    public static int getPlayerRank(string name) 
    {
        if (!initialized)
        {
            return 21;
        }
        
        try
        {
            LeaderboardData data = GetLeaderboard(name);
            int userRank = 21;
            int rankCount = 1;
            foreach (LeaderboardPlayer player in data.getLeaders()) 
            {
                if (data.userCredits >= player.credits) 
                {
                    userRank = rankCount;
                    break;
                } 
                rankCount++;
            }

            return userRank;
        } 
        catch (Exception e) 
        {
            UnityEngine.Debug.LogException(e);
            return 21;
        }
    }

    /// <summary>
    /// Builds and registers a board for the current period, restoring the user's saved credits when
    /// the stored period matches. The all-time board always has period 0, so its amount keeps
    /// accumulating across launches.
    /// </summary>
    public static LeaderboardData NewLeaderboard(string name) 
    {
        int userCredits = 0;
        int currentTimePeriod = 0;

        if (name == HOURLY) 
        {
            currentTimePeriod = hoursSinceDawn;
        } 
        else if (name == DAILY) 
        {
            currentTimePeriod = daysSinceDawn;
        } 
        else if (name == WEEKLY) 
        {
            currentTimePeriod = weeksSinceDawn;
        }
        
        PlayerData player = App.DataHandler.getPlayer();
        if (player.PLAYER_STATS.ContainsKey(name + "_leaderboard_index")) 
        {
            int storedTimePeriod = player.PLAYER_STATS[name + "_leaderboard_index"];
            // A differing index means the saved period ended while the app was not running.
            if (storedTimePeriod == currentTimePeriod) 
            {
                userCredits = player.PLAYER_STATS[name + "_leaderboard_amount"];
            } 
            else 
            {
                // Restore the leaderboard.
                int storedCredits = 0;
                
                if (name == HOURLY) 
                {
                    storedCredits = player.PLAYER_STATS[name + "_leaderboard_amount"];
                    // The shared counter is set to the stored period so the rebuilt players get
                    // that period's seeds. update runs a full period, which
                    // LeaderboardPlayer.update caps at what is left, and because the counter
                    // differs from the clock it also calls awardWinner. The counter is then put
                    // back.
                    hoursSinceDawn = storedTimePeriod;
                    LeaderboardData recoverHourly = new LeaderboardData(name, storedCredits);
                    // update all of the leaderboards' player credit gains with full period minutes.
                    recoverHourly.update(MINUTES[name]);
                    hoursSinceDawn = currentTimePeriod;
                } 
                else if (name == DAILY) 
                {
                    storedCredits = player.PLAYER_STATS[name + "_leaderboard_amount"];
                    daysSinceDawn = storedTimePeriod;
                    LeaderboardData recoverDaily = new LeaderboardData(name, storedCredits);
                    recoverDaily.update(MINUTES[name]);
                    daysSinceDawn = currentTimePeriod;
                }
                else if (name == WEEKLY)
                {
                    storedCredits = player.PLAYER_STATS[name + "_leaderboard_amount"];
                    weeksSinceDawn = storedTimePeriod;
                    LeaderboardData recoverWeekly = new LeaderboardData(name, storedCredits);
                    recoverWeekly.update(MINUTES[name]);
                    weeksSinceDawn = currentTimePeriod;
                }
                
                // After a missed period is played out, the user starts the current period at zero;
                // userCredits stays 0.
                player.PLAYER_STATS.Remove(name + "_leaderboard_index");
                player.PLAYER_STATS.Add(name + "_leaderboard_index", currentTimePeriod);
                player.PLAYER_STATS.Remove(name + "_leaderboard_amount");
                player.PLAYER_STATS.Add(name + "_leaderboard_amount", 0);
            }
        } 
        else 
        {
            // First run for this board, or a period that Update has just closed: the current
            // period is recorded with zero credits.
            player.PLAYER_STATS.Add(name + "_leaderboard_index", currentTimePeriod);
            player.PLAYER_STATS.Add(name + "_leaderboard_amount", 0);
        }
        // The stats are saved in every path, so the recorded period index survives a restart.
        player.saveState();
        
        LeaderboardData leaderboard = new LeaderboardData(name, userCredits);
        // Remove then Add replaces any earlier board of the same name.
        _leaderboards.Remove(name);
        _leaderboards.Add(name, leaderboard);
        
        return leaderboard;
    }

    /// <summary>
    /// An unknown name falls back to the first existing board in the order all-time, weekly, daily,
    /// hourly. It returns null only when no board exists, for example before OnDataReady or when
    /// leaderboards are disabled.
    /// </summary>
    public static LeaderboardData GetLeaderboard(string name) 
    {
        if (_leaderboards.ContainsKey(name)) 
        {
            return _leaderboards[name];
        }
        
        if (_leaderboards.ContainsKey(ALL_TIME)) 
        {
            return _leaderboards[ALL_TIME];
        }
		
		if (_leaderboards.ContainsKey(WEEKLY)) 
		{
			return _leaderboards[WEEKLY];
		}
		
        if (_leaderboards.ContainsKey(DAILY)) 
        {
            return _leaderboards[DAILY];
        }
        
        if (_leaderboards.ContainsKey(HOURLY)) 
        {
            return _leaderboards[HOURLY];
        }
        
        UnityEngine.Debug.LogError("NO LEADERBOARD DATA EXISTS, WILL GET AN NPE NOW");
        return null;
    }

    /// <summary>
    /// This does nothing before initialization.
    /// </summary>
    public static void PlayerWin(int winAmount)
    {
        if (!initialized)
        {
            return;
        }
        
        // The win is added to every board, the all-time one included. The forced Update then runs
        // the rollover checks and posts a fresh hourly rank without waiting a minute.
        foreach (KeyValuePair<string, LeaderboardData> pair in _leaderboards) 
        {
            // store the user's credits win amount
            pair.Value.playerWin(winAmount);
        }

        // This update will force an award winner check on all leaderboards
        Update(true);
    }
}
