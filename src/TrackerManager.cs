using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Hands each tracked event to every registered tracker (App.Tracker). Each tracker keeps only the
/// events it registered. A tracker that throws is logged and does not stop the game code or the
/// other trackers.
/// </summary>
public class TrackerManager
{
	private static TrackerManager instance;

	private List<Tracker> trackers = new List<Tracker>();

	public static TrackerManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new TrackerManager();
			}
			return instance;
		}
	}

	public List<Tracker> Trackers
	{
		get { return trackers; }
	}

	public void AddTracker(Tracker tracker)
	{
		if (tracker != null && !trackers.Contains(tracker))
		{
			trackers.Add(tracker);
		}
	}

	// e.g. track(Events.KEY_USED, "Amount", 1), or a plain event with a null value.
	public void track(string eventName, string propertyName, object value = null)
	{
		foreach (Tracker tracker in trackers.ToArray())
		{
			try
			{
				tracker.Receive(eventName, propertyName, value);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}

	// The callers give no meaning to flag (DefaultDataHandler passes false), so it changes nothing.
	public void track(string eventName, Dictionary<string, object> properties, bool flag = false)
	{
		foreach (Tracker tracker in trackers.ToArray())
		{
			try
			{
				tracker.Receive(eventName, properties);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}
}
