using System;
using UnityEngine;

/// <summary>
/// A simulated rival whose gains follow a fixed seed, so every launch in the same period gives the
/// same standings.
/// </summary>
public class LeaderboardPlayer
{
    private int _index;
    private int _seed;
    private int _credits;
    private int _minutes;
    private LeaderboardData _leaderboard;

    private System.Random _rand;

    public LeaderboardPlayer(int index, LeaderboardData leaderboard)
    {
        _index = index;
        _leaderboard = leaderboard;
        _seed = 54321;

        // Seed a built-in RNG per period and position so rankings are reproducible.
        if (leaderboard.name == LeaderboardLogic.HOURLY)
        {
            int hoursSince = LeaderboardLogic.hoursSinceDawn;
            // Example: hour 1000, index 5 gives seed 20005. The multiplier 20 keeps seeds unique
            // only while positions stays at 20 or fewer.
            _seed = (hoursSince * 20) + index;
        }
        else if (leaderboard.name == LeaderboardLogic.DAILY)
        {
            int daysSince = LeaderboardLogic.daysSinceDawn;
            _seed = (daysSince * 20) + index;
        }
        else if (leaderboard.name == LeaderboardLogic.WEEKLY)
		{
            int weeksSince = LeaderboardLogic.weeksSinceDawn;
			_seed = (weeksSince * 20) + index;
		}
        
        _rand = new System.Random(_seed);
        _credits = 0;

        // Calculate how many minutes have elapsed for this period.
        if (leaderboard.name == LeaderboardLogic.HOURLY)
        {
            _minutes = LeaderboardLogic.currentMinute;
        }
        else if (leaderboard.name == LeaderboardLogic.DAILY)
		{
            // Rivals created partway through a period are advanced to the current point in it.
            _minutes = (LeaderboardLogic.currentHour * 60) + LeaderboardLogic.currentMinute;
		}
        else if (leaderboard.name == LeaderboardLogic.WEEKLY)
		{
            int hoursSofar = (LeaderboardLogic.currentDay * 24) + LeaderboardLogic.currentHour;
            _minutes = (hoursSofar * 60) + LeaderboardLogic.currentMinute;
		}
        
        // fast forward the Players to know how many
        // credits they might currently have as we didn't have
        // a chance to update on this launch.
        gainCredits(_minutes);
    }

    /// <summary>Seed for RNG so that leaderboard rankings are consistent.</summary>
    public int seed 
    {
        get
        {
            return _seed;
        }
    }

    /// <summary>Credits earned for this leaderboard player.</summary>
    public int credits 
    {
        get
        {
            return _credits;
        }
    }

    /// <summary>Adds the credits earned over the given number of minutes.</summary>
    public void gainCredits(int minutes) 
    {
        // The multiplier runs from 0.5 at index 0 to 0.975 at index 19.
        float multiplyer = 0.5f + 0.5f * ((float)_index / (float)20);
        // Per-minute bounds. Example: a threshold of 3000 over 60 minutes gives 50 credits per
        // minute.
        int lowMinutes = Mathf.FloorToInt((float)_leaderboard.lowThreshold / (float)_leaderboard.minutes);
        int highMinutes = Mathf.FloorToInt((float)_leaderboard.highThreshold / (float)_leaderboard.minutes);
        for (int i = 0; i < minutes; i++)
        {
            // Next's upper bound is exclusive, hence the +1 so highMinutes can be drawn.
            int minuteGain = this._rand.Next(lowMinutes, highMinutes + 1);
            _credits += Mathf.FloorToInt((float)minuteGain * multiplyer);
        }
    }

    /// <param name="minutes">The amount of minutes elapsed to count.</param>
    public void update(int minutes)
    {
        // Caps gains at the end of the period; once the period is full, later calls add nothing.
        int minutesLeft = _leaderboard.minutes - _minutes;
        minutes = Math.Min(minutes, minutesLeft);
        gainCredits(minutes);
        _minutes += minutes;
    }
}
