// Stand-in for the device's local notification service: keeps the scheduled notifications and the badge.
using System;
using System.Collections.Generic;

public static class DeviceNotifications
{
	public class Scheduled
	{
		public int type;
		public DateTime fireUtc;
		public string title;
		public string message;
	}

	public static List<Scheduled> Pending = new List<Scheduled>();
	public static int Badge;
	public static int ClearedCount;

	public static void Schedule(int type, DateTime fireUtc, string title, string message)
	{
		Scheduled n = new Scheduled();
		n.type = type;
		n.fireUtc = fireUtc;
		n.title = title;
		n.message = message;
		Pending.Add(n);
	}

	/// <summary>Removes every pending notification of that type.</summary>
	public static void Cancel(int type)
	{
		Pending.RemoveAll(n => n.type == type);
	}

	/// <summary>Removes those already delivered (fire time reached), clears the badge and counts the call.</summary>
	public static void ClearDelivered()
	{
		DateTime now = DateTime.UtcNow;
		Pending.RemoveAll(n => n.fireUtc <= now);
		Badge = 0;
		ClearedCount++;
	}
}
