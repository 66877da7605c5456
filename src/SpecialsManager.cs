using MiniJSON;
using System;
using System.Collections.Generic;
using System.Globalization;
using pririto.plugins;
using UnityEngine;


public class SpecialsManager {
    /**
     * The ID for each happy hour offer
     **/
    public static int happyHoursInAdvance = 7;
    public static string bonus_each_2_hours = "bonus_each_2_hours";
    public static string double_xp = "2x_xp";
    public static string triple_xp = "3x_xp";
    public static string double_bonus_collect = "2x_bonus_collect";
    public static string half_extra_on_purchase = "50percent_extra_on_purchase";
    public static string double_levelup_reward = "2x_levelup_reward";
    public static string double_vip_points_purchase = "2x_vip_points_with_purchase";
    public static string quarter_extra_on_purchase = "25percent_extra_on_purchase";
    private static Dictionary<string, object> currentHappyHour = null;
    
    /// <summary>
    /// regular_specials and vip_specials must stay the same length, because BelongsToQueue and
    /// GetRandomHH index both with one shared index.
    /// </summary>
    private static string[] regular_specials = new string[] {
        bonus_each_2_hours, 
        triple_xp, 
        double_bonus_collect, 
        double_xp, 
        half_extra_on_purchase,
        double_levelup_reward
    };
    private static string[] vip_specials = new string[] {
        double_vip_points_purchase, 
        triple_xp, 
        double_bonus_collect, 
        double_xp, 
        quarter_extra_on_purchase, 
        double_levelup_reward
    };

    /**
     * Used to retrieve the current happy hour if any
     **/
    public static Dictionary<string, object> GetCurrentHappyHour() {
        if (currentHappyHour == null) {
            /*
             * What this method does is to progress the queue if necessary. Thus, there's a 
             * subtle design discrepancy: the ProgressQueue() method is called inside this method.
             * Couple that with the fact that ProgressQueue() is also called from within IsActive,
             * and the fact that IsActive calls GetCurrentHappyHour and things get a little hairy.
             * Here we just ignore the return value of IsActive since we'll be getting the 
             * currentHappyHour value right after
             */
            SpecialsManager.IsActive("none");
            // The cached happy hour is reloaded or rebuilt through IsActive. "none" is passed only
            // to trigger that.
            return currentHappyHour;
        }

        return currentHappyHour;
    }

    /**
     * Checks if the current happy hour is active
     **/
    public static bool IsActive(string hhId) {
		// While the feature is locked nothing is loaded or scheduled, so currentHappyHour can stay
		// null.
		if (!FeatureLocker.IsFeatureUnlocked("HAPPY HOUR", 1)) {
			return false;
		}
        /**
         * If we already have happy hours going on, then let's return the value right away
         **/
        if (currentHappyHour != null) {
            // A happy hour lasts the whole calendar day of its start date. Once the day changes,
            // the queue moves on and the check runs again.
            if (TimesMatch(DateTime.Now, (DateTime) currentHappyHour["starting"])) {
                if (hhId == currentHappyHour["id"].ToString()) {
                    return true;
                } else {
                    return false;
                }
            } else {
                ProgressQueue();
                return IsActive(hhId);
            }
        } else {
            // starting is stored as text, so it is parsed back into a DateTime before the cached
            // copy is used.
            Dictionary<string, object> current = Json.Deserialize(PlayerPrefs.GetString("current_happy_hour", "{}")) as Dictionary<string, object>;

            if (current.Keys.Count == 0) {
                // The recursion ends once ProgressQueue sets currentHappyHour. A freshly scheduled
                // queue starts with an entry for today that fits the player's tier.
                ProgressQueue();
                return IsActive(hhId);
            }else {
                current["starting"] = DateTime.Parse(current["starting"].ToString(), CultureInfo.InvariantCulture);
                currentHappyHour = current;

                return IsActive(hhId);
            }  
        }    
    }

    /**
     * Returns all the happy hours that are coming up
     **/
    public static List<string> GetAllHappyHours() {
        List<string> eventIds = new List<string>();
        // Loads or advances the current happy hour first. The result lists the current id, then
        // the queued ids in order.
        SpecialsManager.IsActive("none");

        // While the feature is locked there is no current happy hour, so none is listed.
        if (currentHappyHour == null) {
            return eventIds;
        }

        eventIds.Add(currentHappyHour["id"].ToString());

        List<object> upcoming = Json.Deserialize(PlayerPrefs.GetString("happy_hour_queue", "[]")) as List<object>;

        foreach(Dictionary<string, object> hhd in upcoming) {
            eventIds.Add(hhd["id"].ToString());
        }

        return eventIds;
    }

    /**
     * Checks the queue for the next HH to take place, given that the current 
     * one already expired. If nothing else is in the queue, then let's schedule
     * a whole bunch of them.
     **/
    private static void ProgressQueue() {
        // Cleared first so an expired entry is never reloaded.
        PlayerPrefs.DeleteKey("current_happy_hour");

        Dictionary<string, object> nextHappyHour = null;
        List<object>    queueHappyHour = Json.Deserialize(PlayerPrefs.GetString("happy_hour_queue", "[]")) as List<object>;

        if (queueHappyHour.Count == 0) {
            ScheduleNewHappyHours();
        } else {
            // Entries are popped from the front until one falls on today and fits the player's
            // tier. Every skipped entry is dropped.
            do {
                Dictionary<string, object> next = queueHappyHour[0] as Dictionary<string, object>;
                queueHappyHour.RemoveAt(0);

                if (TimesMatch(DateTime.Parse(next["starting"].ToString(), CultureInfo.InvariantCulture), DateTime.Now) && BelongsToQueue(next["id"].ToString())) {
                    nextHappyHour = next;
                    nextHappyHour["starting"] = DateTime.Parse(nextHappyHour["starting"].ToString(), CultureInfo.InvariantCulture);
                }

            } while(nextHappyHour == null && queueHappyHour.Count > 0);

            // With no usable entry for today, the queue is replaced, and this method runs again
            // through ScheduleNewHappyHours.
            if (nextHappyHour == null) {
                ScheduleNewHappyHours();
            } else {
                currentHappyHour = nextHappyHour;

                PlayerPrefs.SetString("current_happy_hour", Serialize(currentHappyHour));

                if (queueHappyHour.Count == 0) {
                    ScheduleAdvanceHappyHours();
                } else {
                    ProcessExistingList(queueHappyHour);
                }

                PlayerPrefs.Save();
            }
        }
    }

    /**
     * Verifies if the list of Happy Hours contained belongs to the current user
     **/
    private static bool ListBelongsToUser(List<object> happyHours) {
        foreach(Dictionary<string, object> hh in happyHours) {
            if (!BelongsToQueue(hh["id"].ToString())) {
                return false;
            }
        }

        return true;
    }

    private static bool BelongsToQueue(string id) {
        // Purchasers draw from vip_specials and others from regular_specials. An id present in
        // both arrays fits either.
        var isPlayerPurchaser = AdsWrapper.IsPurchaser ();

        for (int i = 0; i < regular_specials.Length; i++) {
            if (id == regular_specials[i] && !isPlayerPurchaser) {
                return true;
            }

            if (id == vip_specials[i] && isPlayerPurchaser) {
                return true;
            }
        }

        return false;
    }

    /**
     * Processes the existing list of HHs by verifying it if the list belongs to the
     * current user. If not, then it's scheduled a complete different list of HHs. 
     * If so, it manages the list to finalize it with until it reaches 
     * the total set
     **/
    private static void ProcessExistingList(List<object> happyHours) {
        if (ListBelongsToUser(happyHours)) {
            // Top-up example: with 3 left and the last starting on day D, 4 new entries are added
            // on D+1 through D+4. With more than happyHoursInAdvance entries nothing is added. The
            // list must not be empty.
            int missing = happyHoursInAdvance - happyHours.Count;
            Dictionary<string, object> lastInTheQueue = happyHours[happyHours.Count -1] as Dictionary<string, object>;

            for (int i = 0; i < missing; i++) {
                Dictionary<string, object> hhDefinition = new Dictionary<string, object> () {
                    { "id", GetRandomHH() },
                    { "starting", DateTime.Parse(lastInTheQueue["starting"].ToString(), CultureInfo.InvariantCulture).AddDays(i + 1) }
                };

                happyHours.Add(hhDefinition);

                PostNotification(hhDefinition);
            }
        } else {
            // A queue built for the other tier is replaced outright, along with its notifications;
            // the replacement is already saved.
            ScheduleAdvanceHappyHours();
            return;
        }

        PlayerPrefs.SetString("happy_hour_queue", Serialize(happyHours));
    }

    /**
     * If the current Happy Hour is about to expire and the queue is empty, let's schedule
     * a lot more HHs (or reschedule them if they already exist.)
     **/
    private static void ScheduleAdvanceHappyHours() {
        // All happy hour notifications are cancelled before reposting, since the whole queue is
        // rebuilt.
        LocalNotificationsPlugin.KillNotification(NotificationType.HAPPY_HOUR);
        List<object> hhInQueue = new List<object>();

        // Days start at tomorrow because today's happy hour is already current.
        for (int i = 0; i < happyHoursInAdvance; i++) {
            Dictionary<string, object> hhDefinition = new Dictionary<string, object> () {
                { "id", GetRandomHH() },
                { "starting", DateTime.Now.AddDays(i + 1) }
            };

            hhInQueue.Add(hhDefinition);

            PostNotification(hhDefinition);
        }

        PlayerPrefs.SetString("happy_hour_queue", Serialize(hhInQueue));
        PlayerPrefs.Save();
    }

    /**
     * Creates a new list of HHs if we don't already have a queue (for example, this 
     * happens if when the App opens there is no HH stored in the local queue)
     **/
    private static void ScheduleNewHappyHours() {
        LocalNotificationsPlugin.KillNotification(NotificationType.HAPPY_HOUR);

        List<object> hhInQueue = new List<object>();

        // Days start at today. The ProgressQueue call below then takes today's entry as current
        // and tops the rest back up.
        for (int i = 0; i < happyHoursInAdvance; i++) {
            Dictionary<string, object> hhDefinition = new Dictionary<string, object> () {
                { "id", GetRandomHH() },
                { "starting", DateTime.Now.AddDays(i) }
            };

            hhInQueue.Add(hhDefinition);

            PostNotification(hhDefinition);
        }

        PlayerPrefs.SetString("happy_hour_queue", Serialize(hhInQueue));
        PlayerPrefs.Save();

        ProgressQueue();
    }

    /**
     * Writes happy hours with their starting dates in the invariant culture, so they still read
     * after the device locale changes.
     **/
    private static string Serialize(object happyHours) {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        try {
            return Json.Serialize(happyHours);
        } finally {
            CultureInfo.CurrentCulture = culture;
        }
    }

    /**
     * Sets a notification to occur on the specified date with a message
     **/
    private static void PostNotification(Dictionary<string, object> hhDefinition) {
        string hhMessage = Localization.Localize(hhDefinition["id"].ToString());
        string bannerMessage = string.Format(Localization.Localize("New Happy Hour!"));

        // Only freshly built definitions reach here, where starting is still a DateTime rather
        // than text.
        DateTime hhDate = (DateTime) hhDefinition["starting"];

        // The notification fires at 9am local time, converted to UTC for the plugin
        DateTime notifyInLocal = new DateTime(hhDate.Year, hhDate.Month, hhDate.Day, 9, 0, 0, DateTimeKind.Local);        
        DateTime ConvertedTimeToUtc = TimeZoneInfo.ConvertTimeToUtc(notifyInLocal);
		 
        LocalNotificationsPlugin.PostNotification(NotificationType.HAPPY_HOUR, ConvertedTimeToUtc, bannerMessage, hhMessage);
    }

    /**
     * Checks if the dates are equal (year, month and day)
     **/
    private static bool TimesMatch(DateTime previous, DateTime next) {
        // Time of day is ignored.
        return previous.Year == next.Year && 
                previous.Day == next.Day && 
                previous.Month == next.Month;
    }

    /**
     * Returns a random HH
     **/
    private static string GetRandomHH() {
        // The range comes from vip_specials but the index is also used on regular_specials.
        int index = UnityEngine.Random.Range(0, vip_specials.Length);
        
        if (AdsWrapper.IsPurchaser()) {
            return vip_specials[index];
        } else {
            return regular_specials[index];
        }
        
    }
}
