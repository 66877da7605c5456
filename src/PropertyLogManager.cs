/*
 * Records before-and-after values of named properties as analytics events prefixed with
 * PropertyLog_. Names passed to Register before Init are queued without duplicates. Init then
 * replays them to the tracker's AddEvent, and later registrations go straight to it. TrackProperty
 * builds a startValue/endValue dictionary and adds an int delta when it can. It sends the result
 * through App.Tracker, not the tracker stored by Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PropertyLogManager
{
	// Call PropertyLogManager.Register(nameof()) in Awake()
	private const bool LOGGING = false; // if true, output debug logging messages
	
    private const string EVENT_PREFIX = "PropertyLog_";

    private static List<string> _preRegistrationProperties = new List<string>();
    private static Tracker _tracker = null;

    /// <summary>
    /// The tracker must not be null, because its type name is read for the log message. It is
    /// stored before the replay, so any Register call after this point bypasses the queue.
    /// </summary>
    public static void Init(Tracker tracker)
    {
        Log("PropertyLogManager::Init - " + tracker.GetType().ToString());
        _tracker = tracker;
        foreach (string eachProperty in _preRegistrationProperties)
        {
            RegisterEvent(eachProperty);
        }
    }

    public static void Register(string property)
    {
        Log("PropertyLogManager::Register - " + property);
        if (_tracker == null)
        {
            // tracker isn't ready yet, queue this property
            if (!_preRegistrationProperties.Contains(property))
            {
                _preRegistrationProperties.Add(property);
            }
        }
        else
        {
            RegisterEvent(property);
        }
    }

    private static void RegisterEvent(string property)
    {
        Log("PropertyLogManager::RegisterEvent - " + property);
        _tracker.AddEvent(EVENT_PREFIX + property);
    }

    public static void TrackProperty(string property, object startValue, object endValue)
    {
        var properties = new Dictionary<string, object>();
        properties.Add("startValue", startValue);
        properties.Add("endValue", endValue);

        // if int, track delta for ease of reporting. It's easier to report for chants than A/B, especially when server config could be in play
        if (startValue.GetType() == typeof(int) && endValue.GetType() == typeof(int))
        {
            int delta = (int) endValue - (int) startValue;
            properties.Add("deltaValue", delta);
        }

        // string version of above dictionary
        string str = string.Empty;
        foreach (var entry in properties)
        {
            str += entry.Key + ": " + entry.Value + ", ";
        }
        // Drops the trailing comma and space. The dictionary always holds at least two entries, so
        // the string is never shorter than two characters.
        str = str.Substring(0, str.Length - 2);

        Log("PropertyLogManager::TrackProperty - " + property + "(" + str + ")");

        if (App.Tracker != null)
        {
            App.Tracker.track(EVENT_PREFIX + property, properties);
        }
    }

    private static void Log(string message)
    {
        if (LOGGING)
        {
            Debug.Log(message);
        }
    }
}
