using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps one running total per event name, saved on the device after every change, and posts the
/// totals together, at most one request at a time.
/// </summary>
public class CurrencyTracker : Tracker  {

	string fileName = "CurrencyTracker";
	int minutesToUpdate = 3;
	int lastEconomyVersion = -1;
	int ECONOMY_VERSION = -1;
	
	int count;
	IDictionary<string, object> tracking;
	DataStoring dataStoring;
	DateTime lastUpdate;
	bool synching;
	
	public CurrencyTracker() : base()  	{
		dataStoring = new DataStoring();
		count = 0;
		tracking = getLocalEvents();
		lastUpdate = getLastUpdate();
		lastEconomyVersion = getLastEconomyVersion();
	}
	
	/// <summary>
	/// The stored version starts at -1, so the first version set other than -1 drops any totals
	/// loaded from the device; totals are never mixed across versions.
	/// </summary>
	public void initEconomyVersion(int economyVersion){
		ECONOMY_VERSION = economyVersion;
		if(lastEconomyVersion != ECONOMY_VERSION){
			tracking.Clear();
			dataStoring.SaveData(tracking, fileName);
			saveEconomyVersion();
		}
	}
	
	public override void identify (string id) {}

	public override void increment (string eventName, string eventValue) {}

	public override void peopleIncrement (string eventName, string eventValue){}

	public override void trackCharge (string quantity, Dictionary<string, object> data) {}

	public override void trackEvent (string eventName, Dictionary<string, object> data) {}

	public override void peopleProperty (string propertyName, string propertyValue){}

	public override void superProperty (string propertyName, string propertyValue){} 
	
	public override void trackEvent (string eventName, string propertyName, string propertyValue) {
		Log("CurrencyTracker: Tracking " + eventName + " : " + propertyValue);
		add(eventName, propertyValue);
	}
	
	void add(string eventName, string delta){
		// Throws before anything is stored if the value is null or not numeric in the current
		// culture; negative values lower the total.
		decimal amount = decimal.Parse(delta);
		if (tracking.ContainsKey(eventName)){
			// The stored value goes through its text so any number type read back from the device
			// adds in, e.g. 10 then "-2.5" gives 7.5.
			decimal alreadyCount = decimal.Parse(tracking[eventName].ToString());
			tracking[eventName]= alreadyCount + amount;
		} else {
			tracking.Add(eventName, amount);
		}
		// Saving on every add keeps totals across a restart that comes before the next sync.
		dataStoring.SaveData(tracking, fileName);
		count++;
		sync();
	}
	
    IDictionary<string, object> getLocalEvents()
    {
        // Returns null when nothing is saved yet, which starts an empty table; stored data of
        // another type makes the cast throw.
        IDictionary<string, object> _ret =
            (Dictionary<string, object>)dataStoring.LoadData(fileName, null);

        if (_ret == null){
            _ret = new Dictionary<string, object>();
		}
		
		return _ret;
    }
	
	DateTime getLastUpdate(){
        DateTime _ret = DateTime.UtcNow;
        string str = PlayerPrefs.GetString("CurrencyTrackerLastUpdate", string.Empty);
        if (str == string.Empty)
        {
            // Storing the current time on first run makes the first sync wait the full interval.
            PlayerPrefs.SetString("CurrencyTrackerLastUpdate", _ret.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return _ret;
        }
        _ret = DateTime.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
        return _ret;
	}
	
    int getLastEconomyVersion()
    {
        return PlayerPrefs.GetInt("CurrencyTrackerLastEconomyVersion", -1);
    }
	
	void saveEconomyVersion(){
        PlayerPrefs.SetInt("CurrencyTrackerLastEconomyVersion", ECONOMY_VERSION);
		lastEconomyVersion = ECONOMY_VERSION;
	}
	
    // Posts the tracked totals when more than minutesToUpdate minutes have elapsed since the
    // last sync, at least one event was tracked and the server is reachable.
    void sync()
    {
        // Only the response callback clears this, so while a request is outstanding no further
        // posts start.
        if (synching)
        {
            return;
        }
        if (count <= 0)
        {
            return;
        }
        if (!App.ApiRequester.Reachable())
        {
            return;
        }
        TimeSpan timeSinceSync = DateTime.UtcNow - lastUpdate;
        // With 3 minutes set, 3.5 minutes since the last sync gives 0.5 and posts; exactly 3 gives
        // 0 and waits.
        double numMin = timeSinceSync.TotalMinutes - minutesToUpdate;		
        if (numMin <= 0)
        {
            return;
        }		
        synching = true;	
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("data", tracking);
		// Events tracked while the post is on its way go to a new table, so the response drops only what was sent.
		tracking = new Dictionary<string, object>();
		data.Add("bucket", App.Storage.Player.playerBucket);
		
		// The economy field is left out while the version is unset (-1) or 0.
		if(ECONOMY_VERSION > 0){
			data.Add("economy", ECONOMY_VERSION);			
		}
			
		App.ApiRequester.DoPost("/api/events", data, onRequestResponse);		
    }

	/// <summary>
	/// The totals sent are dropped on any response passed here; its content is not checked.
	/// </summary>
	void onRequestResponse(string method, Dictionary<string, object> response){	
			synching = false;
			cleanup();
	}
	
    // Called when the sync request has returned
    void cleanup()
    {
        count = 0;
        // The next interval counts from when the response arrived, not from when the request was
        // sent.
        lastUpdate = System.DateTime.UtcNow;
        PlayerPrefs.SetString("CurrencyTrackerLastUpdate", lastUpdate.ToString(System.Globalization.CultureInfo.InvariantCulture));
        try
        {
            dataStoring.SaveData(tracking, fileName);
        }
        catch (Exception ex)
        {
            // By now the in-memory totals hold only what was tracked after the post, even if the saved file does not.
            Debug.LogException(ex);
        }
    }
}
