// Stand-in for the Amplitude analytics plugin: logEvent queues events, flush() marks the queue as sent.
using System.Collections.Generic;
using UnityEngine;

public class Amplitude
{
	private static Amplitude instance;

	public static Amplitude Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Amplitude();
			}
			return instance;
		}
	}

	/// <summary>Every logged event with its properties, in order.</summary>
	public List<KeyValuePair<string, Dictionary<string, object>>> Logged = new List<KeyValuePair<string, Dictionary<string, object>>>();
	/// <summary>Events logged since the last flush.</summary>
	public int Unsent;
	/// <summary>How many times flush() was called.</summary>
	public int FlushCount;

	public void logEvent(string eventName, Dictionary<string, object> properties)
	{
		Logged.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, properties));
		Unsent++;
	}

	public void flush()
	{
		Debug.Log("[Amplitude] flush: " + Unsent + " events sent");
		Unsent = 0;
		FlushCount++;
	}
}
