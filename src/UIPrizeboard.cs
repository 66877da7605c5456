using System;
using System.Collections.Generic;
using UnityEngine;
using pririto;

public class UIPrizeboard : MonoBehaviour
{
	public UILeaderboard Leaderboard;
	public UIGrid Grid;
	public GameObject prizePlate;

    /// <summary>
    /// Matches the four rows of LeaderboardLogic.ranks and the prize arrays; a larger number would
    /// go past the ends of those arrays.
    /// </summary>
    private int displayAmount = 4;
    private List<UIPrizePlate> plateList = new List<UIPrizePlate>();
	
	void OnEnable()
	{
		if (plateList.Count <= 0)
		{
			CreatePlates(displayAmount);
		}
		else
		{
			RefreshDisplay();
		}
	}
	
	public void CreatePlates(int num)
	{
        Debug.Log("Creating " + num + " plates");
		// create a few of these puppies to be used repeatedly
		for (int i = 0; i < num; i++) 
		{
			GameObject go = NGUITools.AddChild(Grid.gameObject, prizePlate);
			UIPrizePlate plate = go.GetComponent<UIPrizePlate>();
			go.name = "UIPP" + i;
			plateList.Add(plate);
		}
		// New plates are filled at once, because the OnEnable that created them does not refresh
		// them itself.
		RefreshDisplay();
	}
	
	public void RefreshDisplay()
	{
		for (int i = 0; i < plateList.Count; i++)
		{
			// grab the corresponding plate and player
			UIPrizePlate nextPlate = plateList[i];
			nextPlate.SetParams(LeaderboardLogic.ranks[i], LeaderboardLogic.prizesHourly[i], LeaderboardLogic.prizesDaily[i], LeaderboardLogic.prizesWeekly[i]);
		}
		
		// reposition the grid since we just changed the inner values
		Grid.Reposition();
	}
}
