/*
 * Lets a UI control switch local notifications on or off through LocalNotificationsPlugin, for the
 * notification type set in the inspector. Both NotifyOn and NotifyOff log the change before
 * acting.
 */
using UnityEngine;
using pririto.plugins;

public class PushNotifier : MonoBehaviour {
	[SerializeField] public NotificationType PushType;
	
	public void NotifyOn(){
		Debug.Log("NOTIFY " + PushType + " TURNED ON");
		
		// ALL switches all local notifications; any other type switches only that one.
		if(PushType == NotificationType.ALL) {
			LocalNotificationsPlugin.EnableNotifications();
		} else {
			LocalNotificationsPlugin.EnableNotification(PushType);
		}
	}
	
	public void NotifyOff(){
		Debug.Log("NOTIFY " + PushType + " TURNED OFF");
		
		// Mirrors NotifyOn, with ALL disabling every local notification.
		if(PushType == NotificationType.ALL) {
			LocalNotificationsPlugin.DisableNotifications();
		} else {
			LocalNotificationsPlugin.DisableNotification(PushType);
		}
	}
}
