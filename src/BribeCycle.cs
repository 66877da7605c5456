/*
 * Sets up the bribe cycle once player data is ready. It reads the interval and prize settings from
 * the knobs model into static fields, then stops if the cycle is disabled. A player with total
 * purchases of at least 90 and no bribe gets one due FirstInterval seconds from now. An existing
 * bribe whose check-in returns a prize index is replaced by one due RepeatInterval seconds later.
 * A local notification is posted for each new due time.
 */
using System;
using System.Collections.Generic;

using pririto.storage;
using pririto.plugins;

public static class BribeCycle {
	
	
	static int FirstInterval;
	static int RepeatInterval;
	
	public static Dictionary<string, object> Prizes;
	
	public static void OnDataReady() {
		// Bribe disables on Friday morning.
		if(VipRecognitionFriday.IsFridayMorning)
			return;
		
		var knobs = (KnobsModel)App.Storage.getData("knobs");
		JsonDictionary config = knobs.getBribeCycleConfiguration();
		
		FirstInterval = config.getInt("first_interval", 0);
		RepeatInterval = config.getInt("repeat_interval", 0);
		
		Prizes = config.getDictionary("prizes");
		
		// Intervals and prizes are stored before this check, so they are loaded even when the
		// cycle is disabled.
		if(config.getBool("enabled") == false)
			return;
		PlayerData player = App.DataHandler.getPlayer();
		
		if(player.TotalPurchase>=90) {
			if(player.bribe == null) {
				DateTime nextCycle = DateTime.UtcNow.AddSeconds(FirstInterval);
				var bribe = new Bribe(nextCycle, 0);
				player.setBribe(bribe);
				// local notification.
				LocalNotificationsPlugin.PostNotification(NotificationType.BRIBE_CYCLE, nextCycle);

			} else {
				// A result of -1 leaves the stored bribe and its notification as they are; any
				// other value becomes the prize index of the next bribe.
				int prizeIndex = player.bribe.checkIn();
				if(prizeIndex!=-1) {
					DateTime nextCycle = DateTime.UtcNow.AddSeconds(RepeatInterval);
					var bribe = new Bribe(nextCycle, prizeIndex);
					player.setBribe(bribe);
					LocalNotificationsPlugin.PostNotification(NotificationType.BRIBE_CYCLE, nextCycle);
				}
			}
		}
	}
}
