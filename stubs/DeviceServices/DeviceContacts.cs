// Stand-in for the device's contact picker / share sheet: records the texts of each share it was asked to send.
using System.Collections.Generic;
using UnityEngine;

public static class DeviceContacts
{
	/// <summary>One entry per Select: { title, prompt, sms, shortText, longText }.</summary>
	public static List<string[]> Sent = new List<string[]>();

	public static void Select(bool multiple, int min, int max, string title, string prompt, string sms, string shortText, string longText)
	{
		Sent.Add(new string[] { title, prompt, sms, shortText, longText });
		Debug.Log("[DeviceContacts] share sent: " + title + " / " + sms);
	}
}
