using UnityEngine;

public class UIClubButton : MonoBehaviour {
	// shows on the clubs button whether club rewards are available,
	// syncing with the club every 5 minutes once data is ready

    [SerializeField]
    private GameObject RewardsAvailableStuff;
    [SerializeField]
    private GameObject NoRewardsAvailableStuff;

    private bool _dataReady;
    private System.DateTime _lastSync;

    private void Awake() {
    	NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
    }

    private void Update() {
    	if(_dataReady) {
	        // _lastSync starts at its default value, so the first sync runs as soon as data is
	        // ready.
	        if((System.DateTime.UtcNow - _lastSync).TotalMinutes >= 5.0) {
	        	_lastSync = System.DateTime.UtcNow;
	            // Registers this button to receive the rewards flag after the sync succeeds.
	            ClubManager.sync(null, this);
	        }
    	}
    }

    private void OnDataReady() {
    	_dataReady = true;
    }

    public void callback(bool rewards) {
        NGUITools.SetActive(RewardsAvailableStuff, rewards);
        NGUITools.SetActive(NoRewardsAvailableStuff, !rewards);
    }
}
