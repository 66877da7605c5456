/*
 * Supplies video poker details to the shared tracking component: economy version, ad reward, debug
 * device ids, the game count for ads, a level gate on ads, and the events routed to the currency
 * tracker and to amplitude. postTrackerLogic then hands the amplitude tracker to the property and
 * button log managers.
 */
using System.Collections.Generic;
using UnityEngine;

public class VPokerTrackingComponent : TrackingComponent {
    public VPokerTrackingComponent (string gameName, string gameObjectName) : base (gameName, gameObjectName) {
        componentName = "VPokerTrackingComponent";
    }
    
    override protected int EconomyVersion
    {
        get { return 2; } 
    }

    override protected int VungleReward
    {
        get { return 10; }
    }
    
    /// <summary>
    /// Returns the virtual currencies string from VPokerApp.Data.
    /// </summary>
    override protected string PlayerCurrencies () {
        return VPokerApp.Data.getPlayerVirtualCurrencies();
    }
    
    override protected List<string> DebugIds 
    {
        get {
            return new List<string>() { 
                "<DEBUG_DEVICE_ID_1>", 
                "<DEBUG_DEVICE_ID_2>",
                "<DEBUG_DEVICE_ID_3>"
            };
        }
    }
    
    /// <summary>
    /// All three branches return 40, so the game name does not change the result.
    /// </summary>
    override protected int GamesToShowAds
    {
        get 
        {
            if (gameName == "Video Poker") {
                return 40;
            } else if (gameName == "Video Poker - Jacks or Better") {
                return 40;
            } else {
                return 40;
            } 
        }
    }
    
    /// <summary>
    /// Ads are allowed only once the player reaches the unlock level of the ADS feature; level 1 is
    /// used when the locker or the feature is missing. Example: unlock level 5 with player level 3
    /// gives false, player level 5 gives true.
    /// </summary>
    override protected bool GameSpecificAdLogic() {
        int unlockLevel = 1;
        if (FeatureLocker.Instance != null) 
        {
            FeatureLocker.LockedFeature lockedFeature = FeatureLocker.Instance.GetFeatureFromName("ADS");
            if (lockedFeature != null) 
            {
                unlockLevel = lockedFeature.unlockLevel;
            }
        }
        
        if (App.DataHandler.getPlayer().level < unlockLevel) {
            return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// Currency events are registered with a field name: Quantity for the key and egg purchases,
    /// Amount for the rest.
    /// </summary>
    override protected void initializeSpecificEvents() {
        // CURRENCY CALLS
        currencyTracker.AddEvent(Events.PURCHASE_KEYS, "Quantity");
        currencyTracker.AddEvent(Events.PURCHASE_EGGS, "Quantity");
        currencyTracker.AddEvent(Events.EGG_CREDITS, "Amount");
        currencyTracker.AddEvent(Events.SCRAPBOOK_CREDITS_WIN, "Amount");
        currencyTracker.AddEvent(Events.SCRAPBOOK_CREDITS_SELLBACK, "Amount");
        currencyTracker.AddEvent(Events.LEVELUP_KEYS, "Amount");
        currencyTracker.AddEvent(Events.HAND_SPEND, "Amount");
        currencyTracker.AddEvent(Events.HAND_WIN, "Amount");
        currencyTracker.AddEvent(Events.KEY_WIN, "Amount");
        currencyTracker.AddEvent(Events.KEY_USED, "Amount");
        currencyTracker.AddEvent(Events.HOURLY_LEADERBOARD_REWARD, "Amount");
        currencyTracker.AddEvent(Events.DAILY_LEADERBOARD_REWARD, "Amount");
        currencyTracker.AddEvent(Events.WEEKLY_LEADERBOARD_REWARD, "Amount");
        
        // AMPLITUDE CALLS
        amplitude.AddEvent(Events.LEVEL_UP_2_FTUX);
        amplitude.AddEvent(Events.LEVEL_UP_3_FTUX);
        amplitude.AddEvent(Events.LEVEL_UP_4_FTUX);
        amplitude.AddEvent(Events.LEVEL_UP_5_FTUX);
        amplitude.AddEvent(Events.LEVEL_UP_6_FTUX);
        amplitude.AddEvent(Events.LEVEL_UP_7_FTUX);
        amplitude.AddEvent(Events.LEVEL_UP_8_FTUX);
        amplitude.AddEvent(Events.LEVEL_UP_9_FTUX);
        amplitude.AddEvent(Events.LEVEL_UP_10_FTUX);

        amplitude.AddEvent(Events.COUPONS_RECEIVE_COUPONS);
        amplitude.AddEvent(Events.BRIBES_BRIBE_1);
        amplitude.AddEvent(Events.BRIBES_BRIBE_2);
        amplitude.AddEvent(Events.BRIBES_BRIBE_3);
        amplitude.AddEvent(Events.BRIBES_BRIBE_4);
        amplitude.AddEvent(Events.LEVEL_GIFT);
        amplitude.AddEvent(Events.BET_TIP_1);
        amplitude.AddEvent(Events.BET_TIP_2);

        amplitude.AddEvent(Events.STORE_PACK_SELECTED);
        amplitude.AddEvent(Events.STORE_PURCHASE_SUCCESS);
        amplitude.AddEvent(Events.STORE_PURCHASE_FAILED);

        amplitude.AddEvent(Events.HELP_NOTIFICATION_ALL_CHANGED);
        amplitude.AddEvent(Events.HELP_NOTIFICATION_BONUS_CREDITS_CHANGED);
        amplitude.AddEvent(Events.HELP_NOTIFICATION_BRIBES_CHANGED);
        amplitude.AddEvent(Events.HELP_NOTIFICATION_COUPONS_CHANGED);
        amplitude.AddEvent(Events.HELP_NOTIFICATION_HAPPY_HOUR_CHANGED);
        amplitude.AddEvent(Events.HELP_NOTIFICATION_SCRAPBOOKS_CHANGED);
        amplitude.AddEvent(Events.HELP_NOTIFICATION_EGGS_CHANGED);

        // The three leaderboard rewards are registered with both the currency tracker and
        // amplitude.
        amplitude.AddEvent(Events.HOURLY_LEADERBOARD_REWARD);
        amplitude.AddEvent(Events.DAILY_LEADERBOARD_REWARD);
        amplitude.AddEvent(Events.WEEKLY_LEADERBOARD_REWARD);
    }
    
    /// <summary>
    /// Both log managers get the same amplitude instance that initializeSpecificEvents filled.
    /// </summary>
    override protected void postTrackerLogic() {
        PropertyLogManager.Init(amplitude);
        UIButtonLogManager.Init(amplitude);
    }
}
