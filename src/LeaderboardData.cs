/*
 * Keeps one named leaderboard: a set of simulated players plus the user's credits for the current
 * period. The player count comes from LeaderboardLogic.POSITIONS, so the board's name must already
 * be configured there before the constructor runs. update advances every player and reports a
 * period rollover by comparing the clock-derived period index with the one LeaderboardLogic holds.
 * On a rollover it ranks the user through awardWinner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using pririto;
using pririto.storage;

public class LeaderboardData
{
    private string _name;
    private int _userCredits;

    private List<LeaderboardPlayer> _players = new List<LeaderboardPlayer>();

    /// <param name="name">Name of the leaderboard.</param>
    public LeaderboardData(string name, int restoreCredits = 0)
    {
        _name = name;
        // Each player gets its position i, which LeaderboardPlayer uses both in its random seed
        // and in its credit multiplier.
        for (int i = 0; i < positions; i++)
        {
            LeaderboardPlayer player = new LeaderboardPlayer(i, this);
            _players.Add(player);
        }
        _userCredits = restoreCredits;
    }

    /// <summary>The name of the leaderboard.</summary>
    public string name
    {
        get
        {
            return _name;
        }
    }

    /// <summary>Amount of credits player has gained.</summary>
    public int userCredits
    {
        get
        {
            return _userCredits;
        }
    }

    /// <param name="minutes">The amount of minutes elapsed to count.</param>
    public bool update(int minutes)
    {
        try
        {
            bool hasUpdate = false;

            // Weeks are whole days divided by 7, so 20 elapsed days give week 2.
            TimeSpan mDif = DateTime.UtcNow - LeaderboardLogic.DAWN_OF_TIME;
            int daysSinceDawn = (int)Math.Floor(mDif.TotalDays);
            int weeksSinceDawn = Mathf.FloorToInt((float)daysSinceDawn / (float)7);
            int hoursSinceDawn = (int)Math.Floor(mDif.TotalHours);

            // Only the check for this board's own name can fire, so the all-time board never
            // reports a rollover.
            if (this.name == LeaderboardLogic.HOURLY && hoursSinceDawn != LeaderboardLogic.hoursSinceDawn)
            {
                hasUpdate = true;
            }
            else if (this.name == LeaderboardLogic.DAILY && daysSinceDawn != LeaderboardLogic.daysSinceDawn)
            {
                hasUpdate = true;
            }
            else if (this.name == LeaderboardLogic.WEEKLY && weeksSinceDawn != LeaderboardLogic.weeksSinceDawn)
            {
                hasUpdate = true;
            }

            // Update leaders.
            foreach (LeaderboardPlayer entry in _players)
            {
                entry.update(minutes);
            }

            if (hasUpdate)
            {
                awardWinner();
            }

            return hasUpdate;
        }

        catch (Exception e)
        {
            UnityEngine.Debug.LogException(e);
            // A failure is logged and reported as no rollover, so the caller does not replace the
            // board.
            return false;
        }
    }

    public void playerWin(int winAmount)
    {
        try
        {
            // The stored amount is replaced by removing and re-adding the key, then saved.
            // NewLeaderboard can then restore it after a restart within the same period.
            _userCredits += winAmount;
            PlayerData player = App.DataHandler.getPlayer();
            player.PLAYER_STATS.Remove(name + "_leaderboard_amount");
            player.PLAYER_STATS.Add(name + "_leaderboard_amount", _userCredits);
            player.saveState();
        }
        
        catch (Exception e)
        {
            UnityEngine.Debug.LogException(e);
        }
    }

    /// <summary>
    /// The rank is the first sorted position whose credits the user meets or beats, so a tie goes
    /// to the user. 21 means the user is below every player.
    /// </summary>
    private void awardWinner()
    {
        int userRank = 21;
        int rankCount = 1;
        
        foreach (LeaderboardPlayer entry in getLeaders())
        {
            bool meetsCondition = _userCredits >= entry.credits;
            
            if (meetsCondition)
            {
                userRank = rankCount;
                break;
            }

            rankCount++;
        }
        
        UnityEngine.Debug.Log("LEADERBOARD " + name + " AWARD WINNER! RANK: " + userRank + " - CREDITS: " + _userCredits);

        // Only ranks 1 to 20 post OnLeaderboardWin, which LeaderboardHandler turns into the win
        // pop-up.
        if (userRank <= 20)
        {
            Hashtable note = new Hashtable();
            note.Add("LeaderboardName", name);
            note.Add("UserRank", userRank);
            NotificationCenter.DefaultCenter.PostNotification(null, "OnLeaderboardWin", note);
        }
    }

    public List<LeaderboardPlayer> getLeaders()
    {
        // Sorting happens on a copy, so _players keeps its index order. The result is in
        // descending credit order, for example 500, 900, 700 become 900, 700, 500.
        List<LeaderboardPlayer> sorted = new List<LeaderboardPlayer>(_players);
        sorted.Sort(delegate(LeaderboardPlayer x, LeaderboardPlayer y)
        {
            return y.credits.CompareTo(x.credits);
        });

        return sorted;
    }

    /// <summary>
    /// These lookups throw for any name missing from the dictionaries. The all-time board only has
    /// a POSITIONS entry.
    /// </summary>
    public int positions { get { return LeaderboardLogic.POSITIONS[_name]; } }
    public int lowThreshold { get { return LeaderboardLogic.LOW_THRESHOLDS[_name]; } }
    public int highThreshold { get { return LeaderboardLogic.HIGH_THRESHOLDS[_name]; } }
    public int minutes { get { return LeaderboardLogic.MINUTES[_name]; } }
}
