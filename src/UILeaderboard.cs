/*
 * Shows one simulated leaderboard, hourly, daily or weekly, as a grid of 20 reusable rank plates
 * with the user placed at their rank, plus a countdown to the next reset. Start initializes
 * LeaderboardLogic, loads the user's name and all-time total, and opens the hourly view. Every
 * frame Update asks LeaderboardLogic to advance; that call returns early within a minute. The
 * OnLeaderboardLogicUpdate notification then redraws the current view. The countdown label is
 * refreshed every 30 frames.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using pririto;
using pririto.storage;

public class UILeaderboard : MonoBehaviour
{
	public enum E_TIME_UNIT {HOURLY, DAILY, WEEKLY}

	public UIGrid Grid;
	public GameObject rankPlate;
	public UILabel timeLeft;
	public UICheckbox dailyOverlay;
	public UICheckbox hourlyOverlay;
	public UICheckbox weeklyOverlay;
	public UILabel dailyLabel;
	public UILabel hourlyLabel;
	public UILabel weeklyLabel;
	public UIProfile profileGroup;
	public UILabel totalEarnedLabel;
	public UILabel nameLabel;

	private DateTime refreshDate;
    /// <summary>
    /// RefreshDisplay reads one player per plate, so each board needs at least this many positions.
    /// </summary>
    private int displayAmount = 20;

    private int currentFrame = 1;
    private int frameSkipper = 30;

	private string totalEarnedMetric = string.Empty;
    private E_TIME_UNIT currentTimeUnit = E_TIME_UNIT.DAILY;
    private List<UIRankPlate> plateList = new List<UIRankPlate>();
	private string playerName = "Player";

    public DateTime RefreshDate
	{
		get
		{
			return refreshDate;
		}
		set
		{
			refreshDate = value;
			RefreshTimeLeft();
		}
	}

    public E_TIME_UNIT CurrentTimeUnit
	{
        get
        {
			return currentTimeUnit;
        }
        set
        {
            currentTimeUnit = value;
        }
	}

	public string TotalEarnedMetric
	{
		get
		{
			return totalEarnedMetric;
		}
	}

	public string PlayerName
	{
		get
		{
			return playerName;
		}
		set
		{
			playerName = value;
			nameLabel.text = playerName;
		}
	}

    void Awake()
    {
        // Register to receive events.
        NotificationCenter.DefaultCenter.AddObserver(this, "OnLeaderboardLogicUpdate");
    }

	void OnEnable() 
	{
		// If enabled already, just refresh the display.
		if (plateList.Count <= 0)
		{
			// On first enable the plates are only created; Start draws them through PressHourly.
			CreatePlates(displayAmount);
		}
		else
		{
			RefreshDisplay(currentTimeUnit);
        }
	}

    void Start()
    {
        LeaderboardLogic.OnDataReady();
		LoadProfile();

		PressHourly();
    }

   	void Update() 
   	{
   		// do time refreshing
        currentFrame++;
        if (currentFrame % frameSkipper == 0)
        {
            RefreshTimeLeft();
            currentFrame = 0;
        }

        LeaderboardLogic.Update();
   	}

	public void CreatePlates(int num) 
	{
		UnityEngine.Debug.Log("Creating " + num + " plates");
		// create a few of these puppies to be used repeatedly
		for (int i = 0; i < num; i++) 
		{
			GameObject go = NGUITools.AddChild(Grid.gameObject, rankPlate);
			UIRankPlate plate = go.GetComponent<UIRankPlate>();
			plateList.Add(plate);
		}
	}

	private void OnLeaderboardLogicUpdate() 
    {
        this.RefreshDisplay(currentTimeUnit);
    }

	private void LoadProfile()
	{
		int playerId = -1;

		/// Retrieve player profile from service.
		UnityEngine.Debug.Log("Loading Player ID " + playerId + ": stats");

        PlayerProfile profile = null;
		if (playerId == -1)
		{
            // This path needs a board from GetLeaderboard. If leaderboards are disabled, it
            // returns null and the call throws.
            profile = new PlayerProfile(true);
			// Calculate Total Credits Earned		
			totalEarnedMetric = UIRankPlate.ConvertToMetric(LeaderboardLogic.GetLeaderboard(LeaderboardLogic.ALL_TIME).userCredits);
			totalEarnedLabel.text = totalEarnedMetric;
		}
		else
		{
            profile = new PlayerProfile(false, playerId);
		}

		playerName = profile.name;
		nameLabel.text = playerName;
	}
	
	public void RefreshDisplay(E_TIME_UNIT timeUnit) 
	{
        CurrentTimeUnit = timeUnit;

		// Set the reset time for this leaderboard.
		if (timeUnit == E_TIME_UNIT.HOURLY) 
		{
			// For example, 14:37:20 becomes 15:37:20 and then 15:00:20, and the seconds step
			// brings it to 15:00:00.
			DateTime cur = DateTime.UtcNow;
			cur = cur.AddHours(1);
			cur = cur.AddMinutes(cur.Minute * -1);
			cur = cur.AddSeconds(cur.Second * -1);
			RefreshDate = cur;
		}
		else if (timeUnit == E_TIME_UNIT.DAILY) 
		{
			DateTime cur = DateTime.UtcNow;
			// For example, 14:37:20 becomes the same time tomorrow and is then cut back to
			// midnight.
			cur = cur.AddDays(1);
			cur = cur.AddHours(cur.Hour * -1);
			cur = cur.AddMinutes(cur.Minute * -1);
			cur = cur.AddSeconds(cur.Second * -1);
			RefreshDate = cur;
		}
        else if (timeUnit == E_TIME_UNIT.WEEKLY)
        {
            DateTime cur = DateTime.UtcNow;
            // The week ends after 7 minus the day within the week, so day 2 adds 5 days, then the
            // time is cut to midnight.
            cur = cur.AddDays(7 - LeaderboardLogic.currentDay);
            cur = cur.AddHours(cur.Hour * -1);
            cur = cur.AddMinutes(cur.Minute * -1);
            cur = cur.AddSeconds(cur.Second * -1);
            RefreshDate = cur;
        }

		// next update the grid with the players we just pulled down
		bool previousMatch = false;
		// Plate i shows sorted player i until the user fits in. From there each plate shows the
		// player one place above, so the list shifts down and the last player drops off. For
		// example, with players at 900, 700 and 500 and the user at 600, plate 3 shows the user
		// and plate 4 shows the 500 player.
		for (int i = 0; i < plateList.Count; i++) 
		{
			// grab the corresponding plate and player
			UIRankPlate currPlate = plateList[i];
            LeaderboardData data = null;
			if (timeUnit == E_TIME_UNIT.HOURLY) 
            {
                data = LeaderboardLogic.GetLeaderboard(LeaderboardLogic.HOURLY);
            }
            else if (timeUnit == E_TIME_UNIT.DAILY) 
            {
                data = LeaderboardLogic.GetLeaderboard(LeaderboardLogic.DAILY);
            }
            else if (timeUnit == E_TIME_UNIT.WEEKLY) 
            {
                data = LeaderboardLogic.GetLeaderboard(LeaderboardLogic.WEEKLY);
            }

            List<LeaderboardPlayer> players = data.getLeaders();
            LeaderboardPlayer currPlayer = players[i];
			
			// if we inserted the player already, just use the previous player.
			if (previousMatch)
			{
				currPlayer = players[i - 1];
			}
			// if the current player has more credits, just override it.
            else if (data.userCredits >= currPlayer.credits)
			{
                PlayerData player = App.DataHandler.getPlayer();

				// The first argument is -1 for the user's own plate and the fake player's seed
				// otherwise. The same seed rebuilds that player's name, level and avatar through
				// PlayerProfile.
				currPlate.SetParams(-1, i + 1, player.level, player.profile_name, data.userCredits, this);
                currPlate.SetAvatarSprite(AvatarManager.Instance.PlayerAvatar, false);
				
				// until we sort the list and remove the last spot, just add a bool.
				previousMatch = true;

                continue;
			}
			
			// Build a profile from the seed that the player generated.
            // In a real game, this would call the service.
            PlayerProfile profile = new PlayerProfile(false, currPlayer.seed);

			// Use the params to display the information gathered.
			currPlate.SetParams(currPlayer.seed, i + 1, profile.level, profile.name, currPlayer.credits, this);
            currPlate.SetAvatarSprite(AvatarManager.Instance.GetSpriteFromIndex(profile.avatarId), false);
		}
		
		// reposition the grid since we just changed the inner values
		Grid.Reposition();
	}
	
	public void RefreshTimeLeft() 
	{
		TimeSpan timeSpan = RefreshDate - DateTime.UtcNow;
		// Once the reset time has passed, the label keeps its last text until the view is
		// refreshed.
		if (timeSpan.TotalSeconds > 0) 
		{
			// The format is days:hh:mm:ss, for example 0:00:22:40.
			timeLeft.text = timeSpan.Days.ToString() + ":" + timeSpan.Hours.ToString("00") + ":" + timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00") + string.Empty;
		}
	}
	
	public void PressDaily() 
	{
		ControlButtonVisibility();
		RefreshDisplay(E_TIME_UNIT.DAILY);
	}

	public void PressHourly() 
	{
		ControlButtonVisibility();
		RefreshDisplay(E_TIME_UNIT.HOURLY);
	}

    public void PressWeekly() 
    {
        ControlButtonVisibility();
        RefreshDisplay(E_TIME_UNIT.WEEKLY);
    }
	
	public void OpenProfileWindow(int ID)
	{
        profileGroup.OpenProfile(ID);
	}
	
	private void ControlButtonVisibility()
	{
        // The checked tab's label is drawn at full alpha, the others at half.
        hourlyLabel.alpha = hourlyOverlay.isChecked ? 1.0f : 0.5f;
        dailyLabel.alpha = dailyOverlay.isChecked ? 1.0f : 0.5f;
        weeklyLabel.alpha = weeklyOverlay.isChecked ? 1.0f : 0.5f;
	}
}
