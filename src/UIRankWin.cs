/*
 * Shows rewards won on the hourly, daily or weekly leaderboard and pays them out. ShowWinner shows
 * only the plate matching the leaderboard name and fills it with the rank and prize from
 * LeaderboardLogic's table for that period. It then queues the window through
 * AbstractWindowsManager or activates it directly. Each Collect method hides its plate, adds the
 * stored reward to the player's credits, saves and tracks an event. The plate, label and reward
 * arrays share indexes: 0 is hourly, 1 daily, 2 weekly.
 */
using UnityEngine;
using System.Collections;

public class UIRankWin : MonoBehaviour 
{
	public UIGrid grid;
	public UILabel[] rewardLabels;
	public UILabel[] rankLabels;
	public GameObject[] rankPlates;

	/// <summary>
	/// SetPlate fills these slots and the Collect methods read them; a slot never filled stays 0.
	/// </summary>
	private int[] rewards = new int[3];

	

	#region Functions
	void OnEnable()
	{
        grid.Reposition();
	}

	public void ShowWinner (string leaderboardName, int userRank)
	{
        Debug.Log(string.Format("ShowWinner({0},{1})", leaderboardName, userRank));

		// Any other name hides all three plates and sets no reward, but the window is still
		// opened.
		bool isHourly = leaderboardName == "hourly";
		bool isDaily = leaderboardName == "daily";
		bool isWeekly = leaderboardName == "weekly";

        SetPlate(UILeaderboard.E_TIME_UNIT.HOURLY, isHourly);
        SetPlate(UILeaderboard.E_TIME_UNIT.DAILY, isDaily);
        SetPlate(UILeaderboard.E_TIME_UNIT.WEEKLY, isWeekly);

        if (isHourly)
        {
            SetPlate(UILeaderboard.E_TIME_UNIT.HOURLY, userRank, LeaderboardLogic.prizesHourly[GetRewardIndexFromRank(userRank)], true);
        }
        else if (isDaily)
        {
            SetPlate(UILeaderboard.E_TIME_UNIT.DAILY, userRank, LeaderboardLogic.prizesDaily[GetRewardIndexFromRank(userRank)], true);

        }
        else if (isWeekly)
        {
            SetPlate(UILeaderboard.E_TIME_UNIT.WEEKLY, userRank, LeaderboardLogic.prizesWeekly[GetRewardIndexFromRank(userRank)], true);
        }


        TurnOnWindow();
	}

    private void TurnOnWindow()
    {
        Debug.Log("Queue Leaderboard RankWin pop up");
        if (AbstractWindowsManager.Instance != null)
        {
            AbstractWindowsManager.Instance.AddToQueue(gameObject);
        }
        else
        {
            NGUITools.SetActive(gameObject, true);
        }
    }

	/// <summary>
	/// Rank 1 maps to 0, 2 to 1, 3 to 2, and rank 4 or worse to 3, so each prize table needs at
	/// least four entries; ranks of 0 or below map to 0.
	/// </summary>
	private int GetRewardIndexFromRank(int rank)
	{
		return Mathf.Clamp(rank - 1, 0, 3);
	}

    /// <summary>
    /// A time unit not listed falls back to index 0.
    /// </summary>
    private int GetIndexFromTimeUnit(UILeaderboard.E_TIME_UNIT timeUnit)
    {
        int index_ = 0;
        switch(timeUnit)
        {
            case UILeaderboard.E_TIME_UNIT.HOURLY:
                index_ = 0;
                break;
            case UILeaderboard.E_TIME_UNIT.DAILY:
                index_ = 1;
                break;
            case UILeaderboard.E_TIME_UNIT.WEEKLY:
                index_ = 2;
                break;
        }

        return index_;
    }

    /// <summary>
    /// This overload only toggles the plate's visibility and leaves its labels and reward
    /// unchanged.
    /// </summary>
    public void SetPlate(UILeaderboard.E_TIME_UNIT timeUnit, bool isActive)
	{
        int index_ = GetIndexFromTimeUnit(timeUnit);
        rankPlates[index_].SetActive(isActive);
	}

    public void SetPlate(UILeaderboard.E_TIME_UNIT timeUnit, int rank, int reward, bool isActive)
	{
        int index_ = GetIndexFromTimeUnit(timeUnit);
        rankPlates[index_].SetActive(isActive);
        rewardLabels[index_].text = reward.ToString();
        rewards[index_] = reward;
        rankLabels[index_].text = rank.ToString();
	}

	public void CollectHourly()
	{
        int index_ = GetIndexFromTimeUnit(UILeaderboard.E_TIME_UNIT.HOURLY);
        NGUITools.SetActive(rankPlates[index_], false);
        // Credits are added before saving, so the saved state includes the reward.
        App.DataHandler.getPlayer().AddCredits(rewards[index_]);
        App.DataHandler.getPlayer().saveState();
        App.Tracker.track(Events.HOURLY_LEADERBOARD_REWARD, "Amount", rewards[index_]);
	}
	
	public void CollectDaily()
	{
        int index_ = GetIndexFromTimeUnit(UILeaderboard.E_TIME_UNIT.DAILY);
        NGUITools.SetActive(rankPlates[index_], false);
        App.DataHandler.getPlayer().AddCredits(rewards[index_]);
        App.DataHandler.getPlayer().saveState();
        App.Tracker.track(Events.DAILY_LEADERBOARD_REWARD, "Amount", rewards[index_]);
	}
	
	public void CollectWeekly()
	{
        int index_ = GetIndexFromTimeUnit(UILeaderboard.E_TIME_UNIT.WEEKLY);
        NGUITools.SetActive(rankPlates[index_], false);
        App.DataHandler.getPlayer().AddCredits(rewards[index_]);
        App.DataHandler.getPlayer().saveState();
        App.Tracker.track(Events.WEEKLY_LEADERBOARD_REWARD, "Amount", rewards[index_]);
	}
	#endregion
}
