using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// An analytics back-end. It forwards only the events registered with AddEvent, and counts each
/// one it gets (AuditTracker shows the counts).
/// </summary>
public abstract class Tracker
{
	// Registered event name -> the property whose value goes to the one-property trackEvent when
	// the event comes with several properties; null for none.
	private Dictionary<string, string> events = new Dictionary<string, string>();
	private Dictionary<string, int> eventCounter = new Dictionary<string, int>();

	protected Tracker()
	{
	}

	public abstract void trackEvent(string eventName, string propertyName, string propertyValue);

	public abstract void trackEvent(string eventName, Dictionary<string, object> data);

	public abstract void increment(string eventName, string eventValue);

	public abstract void peopleIncrement(string eventName, string eventValue);

	public abstract void trackCharge(string quantity, Dictionary<string, object> data);

	public abstract void peopleProperty(string propertyName, string propertyValue);

	public abstract void superProperty(string propertyName, string propertyValue);

	public abstract void identify(string id);

	public Dictionary<string, int> EventCounter
	{
		get { return eventCounter; }
	}

	/// <summary>
	/// Registering again keeps the count and replaces the property name.
	/// </summary>
	public void AddEvent(string eventName, string propertyName = null)
	{
		events[eventName] = propertyName;
		if (!eventCounter.ContainsKey(eventName))
		{
			eventCounter.Add(eventName, 0);
		}
	}

	public void ClearCounters()
	{
		foreach (string eventName in new List<string>(eventCounter.Keys))
		{
			eventCounter[eventName] = 0;
		}
	}

	/// <summary>
	/// Called by TrackerManager for every event: an unregistered one is ignored. A number goes
	/// out as invariant text, e.g. 1.5 as "1.5".
	/// </summary>
	public void Receive(string eventName, string propertyName, object value)
	{
		if (!count(eventName))
		{
			return;
		}
		trackEvent(eventName, propertyName, ValueText(value));
	}

	/// <summary>
	/// When the event was registered with a property that the data holds, that value goes to the
	/// one-property trackEvent (so CurrencyTracker adds it up); otherwise the whole data is passed.
	/// </summary>
	public void Receive(string eventName, Dictionary<string, object> data)
	{
		if (!count(eventName))
		{
			return;
		}
		string propertyName = events[eventName];
		if (propertyName != null && data != null && data.ContainsKey(propertyName))
		{
			trackEvent(eventName, propertyName, ValueText(data[propertyName]));
		}
		else
		{
			trackEvent(eventName, data);
		}
	}

	protected void Log(string message)
	{
		Debug.Log(message);
	}

	private bool count(string eventName)
	{
		if (eventName == null || !events.ContainsKey(eventName))
		{
			return false;
		}
		eventCounter[eventName]++;
		return true;
	}

	private static string ValueText(object value)
	{
		if (value == null)
		{
			return null;
		}
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
