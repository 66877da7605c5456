using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sets up the game's trackers at start: Amplitude and the currency totals, both registered with
/// TrackerManager. Game subclasses register their events and add their own settings.
/// </summary>
public class TrackingComponent : AppComponent {
    protected Tracker amplitude;
    protected CurrencyTracker currencyTracker;

    public TrackingComponent (string gameName, string gameObjectName) : base (gameName, gameObjectName) {
        componentName = "TrackingComponent";
    }

    public override void onStartApp () {
        Log ("InitTrackers!");
        amplitude = new AmplitudeTracker ();
        currencyTracker = new CurrencyTracker ();
        currencyTracker.initEconomyVersion (EconomyVersion);

        TrackerManager.Instance.AddTracker (amplitude);
        TrackerManager.Instance.AddTracker (currencyTracker);

        // Events are registered once both trackers exist; the game logic runs once they are
        // registered.
        initializeSpecificEvents ();
        postTrackerLogic ();
    }

    // Sent with the currency totals; 0 leaves the version out.
    virtual protected int EconomyVersion
    {
        get { return 0; }
    }

    virtual protected int VungleReward
    {
        get { return 0; }
    }

    virtual protected string PlayerCurrencies () {
        return App.DataHandler.getPlayerVirtualCurrencies ();
    }

    virtual protected List<string> DebugIds
    {
        get { return new List<string> (); }
    }

    virtual protected int GamesToShowAds
    {
        get { return 0; }
    }

    virtual protected bool GameSpecificAdLogic () {
        return true;
    }

    virtual protected void initializeSpecificEvents () {
    }

    virtual protected void postTrackerLogic () {
    }
}
