// Stand-in for the platform's achievements service: records unlocked ids and how often the list was shown.
using System.Collections.Generic;
using UnityEngine;

public static class DeviceAchievements
{
	public static List<string> Unlocked = new List<string>();
	public static int Displayed;

	public static void Unlock(string id)
	{
		if (!Unlocked.Contains(id))
		{
			Unlocked.Add(id);
		}
	}

	public static void Display()
	{
		Displayed++;
		Debug.Log("[DeviceAchievements] achievements shown");
	}
}
