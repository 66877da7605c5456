using System;
using pririto;
using pririto.storage;

/// <summary>
/// Asks the player to update when the update_prompt knob says the running client is too old:
/// { "enabled": true, "min_version": "1.2", "message": ..., "button": ..., "url": ... }.
/// </summary>
public static class UpdatePrompt
{
	/// <summary>
	/// Shows UpdateAppPrompt when the prompt is enabled and the client version is below min_version.
	/// An empty config shows nothing.
	/// </summary>
	public static void Init(JsonDictionary config)
	{
		if (config == null || !config.getBool("enabled", false))
		{
			return;
		}

		string minVersion = config.getString("min_version", string.Empty);
		if (CompareVersions(DeviceIdPlugin.GetClientVersion(), minVersion) >= 0)
		{
			return;
		}

		UpdateAppPrompt.Show(config.getString("message", "A new version is available!"),
		                     config.getString("button", "Update"),
		                     config.getString("url", string.Empty));
	}

	/// <summary>
	/// Compares dotted versions part by part as numbers, so "1.10" is newer than "1.9"; a missing or
	/// unreadable part counts as 0.
	/// </summary>
	private static int CompareVersions(string a, string b)
	{
		string[] partsA = a.Split('.');
		string[] partsB = b.Split('.');
		int count = Math.Max(partsA.Length, partsB.Length);
		for (int i = 0; i < count; i++)
		{
			int numberA = i < partsA.Length ? ParsePart(partsA[i]) : 0;
			int numberB = i < partsB.Length ? ParsePart(partsB[i]) : 0;
			if (numberA != numberB)
			{
				return numberA.CompareTo(numberB);
			}
		}
		return 0;
	}

	private static int ParsePart(string part)
	{
		int number;
		return int.TryParse(part.Trim(), out number) ? number : 0;
	}
}
