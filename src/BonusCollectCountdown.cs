/*
 * Shows how long until the periodic bonus can be collected again, or an out-of-time text and the
 * collect button once the interval has passed. OnEnable reads the player's last collection time,
 * refreshes the display once and then sets the flag that lets Update refresh again every twentieth
 * frame. Each refresh rereads the timestamp from the player data.
 */
using UnityEngine;

public class BonusCollectCountdown : MonoBehaviour 
{
	
	[SerializeField]
	private GameObject BonusCollectButton;

	[SerializeField]
	private UILabel timerLabel;
	
	private System.DateTime lastCollected;

	private int currentFrame = 0;
	private bool initialized = false;

	[SerializeField]
	private string timePrefix = "more_in";
	[SerializeField]
	private string OutOfTimeText = "OUT OF TIME";

	private int frameSkipper = 20;


	void Start () 
	{
		
	}
	
	public void OnEnable()
	{
		lastCollected = App.DataHandler.getPlayer().last_daily_credits;
		UpdateTimer();
		initialized = true;		
	}

	void Update () 
	{
		// Update does nothing until OnEnable has run at least once.
		if( !initialized ) {
			return;
		}

		currentFrame++;
		if( currentFrame%frameSkipper==0 ) {
			UpdateTimer();
			currentFrame = 0;
		}
	}

	private void UpdateTimer()
	{
		lastCollected = App.DataHandler.getPlayer().last_daily_credits;
		// The stored time is subtracted from UtcNow, so it is treated as a UTC timestamp.
		System.TimeSpan ts = System.DateTime.UtcNow - lastCollected;
		// A positive value means the interval has passed: with an interval of 86400 and 90000
		// seconds elapsed, this gives 3600 and the button is shown.
		double secsSince = ts.TotalSeconds - Economy.getPeriodicIntervalSeconds();

		if (secsSince > 0) {
			NGUITools.SetActive(BonusCollectButton, true);	
			timerLabel.text = OutOfTimeText;
			return;
		}
		else
		{
			NGUITools.SetActive(BonusCollectButton, false);
			System.DateTime nextCollect = lastCollected.AddSeconds(Economy.getPeriodicIntervalSeconds());
			System.TimeSpan diff = nextCollect - System.DateTime.UtcNow;
			// Days are not included in the text, so it reads correctly only for waits under a day;
			// 3725 seconds left shows as "1:02:05".
			timerLabel.text = Localization.Localize(timePrefix) + " " + diff.Hours + ":" + diff.Minutes.ToString("00") + ":" + diff.Seconds.ToString("00");	
		}
	}
}
