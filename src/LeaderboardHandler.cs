using UnityEngine;

public class LeaderboardHandler : MonoBehaviour
{
	// The win notification pop-up, if one is declared.
	public UIRankWin rankWin;

	// The display that shows on the GUI, if one is declared.
	public UIRankNotification miniDisplay;
  
    // Skipping indices
    private int currentFrame = 0;
    /// <summary>
    /// At 60 fps, 120 frames is about two seconds between logic updates.
    /// </summary>
    private int frameSkipper = 120;
	
	void Awake()
	{
		// Register to receive events.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLeaderboardWin");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLeaderboardLogicUpdate");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
    }

    private void OnDataReady()
    {
        LeaderboardLogic.OnDataReady();
    }
	
	void Update()
	{
        currentFrame++;
        // Nothing is updated until OnDataReady has succeeded and set initialized.
        if (currentFrame % frameSkipper == 0 && LeaderboardLogic.initialized)
        {
            LeaderboardLogic.Update();
            currentFrame = 0;
        }
	}
	
	void Start()
	{
		// Fire off an update just in case.
		if (miniDisplay != null)
		{
			// Before initialization getPlayerRank returns 21, which means unranked.
			miniDisplay.ShowRankChange(LeaderboardLogic.getPlayerRank(LeaderboardLogic.HOURLY));
		}
	}
	
	public void OnLeaderboardWin(Notification note) 
	{
		if (rankWin != null)
		{
			rankWin.ShowWinner(note.data["LeaderboardName"].ToString(), (int)note.data["UserRank"]);
		}
	}
	
	public void OnLeaderboardLogicUpdate(Notification note) 
	{
		if (miniDisplay != null)
		{
			miniDisplay.ShowRankChange((int)note.data["PlayerHourlyRank"]);
		}
	}
}
