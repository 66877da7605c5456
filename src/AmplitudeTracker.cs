using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tracker that logs its events to Amplitude. The other calls of the Tracker interface are not
/// made by TrackerManager, so, as in AdXTracking, they do nothing.
/// </summary>
public class AmplitudeTracker : Tracker
{
	public AmplitudeTracker()
	{
	}

	public override void trackEvent(string eventName, string propertyName, string propertyValue)
	{
		Log("AmplitudeTracker: Tracking " + eventName + " : " + propertyValue);
		Dictionary<string, object> properties = new Dictionary<string, object>();
		if (propertyName != null)
		{
			properties.Add(propertyName, propertyValue);
		}
		Amplitude.Instance.logEvent(eventName, properties);
	}

	public override void trackEvent(string eventName, Dictionary<string, object> data)
	{
		Log("AmplitudeTracker: Tracking " + eventName);
		Amplitude.Instance.logEvent(eventName, data ?? new Dictionary<string, object>());
	}

	public override void increment(string eventName, string eventValue){}

	public override void peopleIncrement(string eventName, string eventValue){}

	public override void trackCharge(string quantity, Dictionary<string, object> data){}

	public override void peopleProperty(string propertyName, string propertyValue){}

	public override void superProperty(string propertyName, string propertyValue){}

	public override void identify(string id){}
}
