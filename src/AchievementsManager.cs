using UnityEngine;
using pririto.plugins;

/// <summary>
/// Unlocks and shows achievements on the platform's service: Game Center on iOS, GameCircle on a
/// Kindle build, Google Play Games on other Android builds.
/// </summary>
public static class AchievementsManager
{
	public const string VPOKER_COLLECT_DAILY_BONUS = "vpoker_collect_daily_bonus";

	// AndroidConfig.androidPlatform of a build for Amazon's store.
	private const string KINDLE_PLATFORM = "kindle";

	public static void UnlockAchievement(string achievementId)
	{
#if UNITY_IPHONE
		GameCenterPlugin.UnlockAchievement(achievementId);
#else
		if (IsKindleBuild())
		{
			GameCirclePlugin.UnlockAchievement(achievementId);
		}
		else
		{
			GameServicesPlugin.UnlockAchievement(achievementId);
		}
#endif
	}

	public static void DisplayAchievements()
	{
#if UNITY_IPHONE
		GameCenterPlugin.DisplayAchievements();
#else
		if (IsKindleBuild())
		{
			GameCirclePlugin.DisplayAchievements();
		}
		else
		{
			GameServicesPlugin.DisplayAchievements();
		}
#endif
	}

	private static bool IsKindleBuild()
	{
		return App.Config.Free_Android != null && App.Config.Free_Android.androidPlatform == KINDLE_PLATFORM;
	}
}
