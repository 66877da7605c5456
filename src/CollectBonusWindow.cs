/*
 * While the window is active, posts an update notification every frame. Opening and closing are
 * tracked, and closing also calls UIBonusBonus.Instance.ShowBonusBonus.
 */
using UnityEngine;

public class CollectBonusWindow : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		NotificationCenter.DefaultCenter.PostNotification(this, "BONUS_COLLECT_WINDOW_UPDATE");
		
	}
	
	void OnEnable(){
		App.Tracker.track(Events.BONUS_COLLECT_OPEN, "OpenedBonusCollect", null);
	}
	
	void OnDisable(){
		App.Tracker.track(Events.BONUS_COLLECT_CLOSED, "ClosedBonusCollect", null);
		UIBonusBonus.Instance.ShowBonusBonus();
	}
}
