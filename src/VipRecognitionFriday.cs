using System;

/// <summary>
/// Friday morning is the VIP recognition time; the bribe cycle pauses then.
/// </summary>
public static class VipRecognitionFriday
{
	// Morning runs from midnight to noon, on the player's local clock.
	private const int MORNING_END_HOUR = 12;

	public static bool IsFridayMorning
	{
		get
		{
			DateTime now = DateTime.Now;
			return now.DayOfWeek == DayOfWeek.Friday && now.Hour < MORNING_END_HOUR;
		}
	}
}
