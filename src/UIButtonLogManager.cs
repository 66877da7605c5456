/*
 * Turns button presses into analytics events named UIButtonLog_ plus the button's GameObject name.
 * Buttons that register before Init are queued without duplicates and replayed to the tracker's
 * AddEvent, and afterwards registration goes straight through. TrackPress gathers the enabled flag
 * and any label text. It sends them through App.Tracker, which is separate from the tracker given
 * to Init.
 */
using UnityEngine;
using System.Collections.Generic;

public static class UIButtonLogManager
{
	// Call UIButtonLogManager.Register() in Awake()
	private const bool LOGGING = false; // if true, output debug logging messages

    private const string EVENT_PREFIX = "UIButtonLog_";

    private static List<UIButtonLog> _preRegistrationButtons = new List<UIButtonLog>();
    private static Tracker _tracker = null;

    /// <summary>
    /// Replays every queued button that still exists; the list is kept and holds references to
    /// buttons that may since have been destroyed.
    /// </summary>
    public static void Init(Tracker tracker)
    {
        Log("UIButtonLogManager::Init - " + tracker.GetType().ToString());
        _tracker = tracker;
        foreach (UIButtonLog eachButton in _preRegistrationButtons)
        {
            if (eachButton != null) RegisterEvent(eachButton);
        }
    }

    /// <summary>
    /// Queued entries are deduplicated by reference. Once a tracker exists, each call reaches
    /// AddEvent with no such check.
    /// </summary>
    public static void Register(UIButtonLog button)
    {
        Log("UIButtonLogManager::Register - " + button.gameObject.name);
        if (_tracker == null)
        {
            // tracker isn't ready yet, queue this button
            if (!_preRegistrationButtons.Contains(button))
            {
                _preRegistrationButtons.Add(button);
            }
        }
        else
        {
            RegisterEvent(button);
        }
    }

    private static void RegisterEvent(UIButtonLog button)
    {
        Log("UIButtonLogManager::RegisterEvent - " + button.gameObject.name);
        // Buttons whose GameObjects share a name also share one event name.
        _tracker.AddEvent(EVENT_PREFIX + button.gameObject.name);
    }

    public static void TrackPress(UIButtonLog button)
    {
        if (button == null)
        {
            Debug.LogError("Attempting to TrackPress of a button that no longer exists. Possibly a scene change happened?");
            return;
        }

		var properties = new Dictionary<string, object>();
        properties.Add("Enabled", button.isEnabled);
		// A label on the button itself wins over one on a child. With neither, only Enabled is
		// sent.
		if (button.GetComponent<UILabel>() != null)
		{
			properties.Add("Label", button.GetComponent<UILabel>().text);
		}
        else if (button.GetComponentInChildren<UILabel>() != null)
		{
			properties.Add("Label", button.GetComponentInChildren<UILabel>().text);
		}

		// string version of above
		string str = string.Empty;
		foreach (var property in properties)
		{
			str += property.Key + ": " + property.Value + ", ";
		}
		// Enabled is always present, so a trailing ", " always exists to trim.
		str = str.Substring(0, str.Length - 2);

		Log("UIButtonLogManager::TrackPress - " + button.gameObject.name + "(" + str + ")");

        // A missing App.Tracker is logged as an error and the press is dropped, whereas
        // PropertyLogManager skips quietly.
        if (App.Tracker == null) {
            Debug.LogError("Attempting to TrackPress of a button while App.Tracker is null.");
			return;
		}

		App.Tracker.track(EVENT_PREFIX + button.gameObject.name, properties);
    }

	private static void Log(string message)
	{
		if (LOGGING)
		{
			Debug.Log(message);
		}
	}
}
