// Feature unlocks by level (FeatureLocker, FeatureCreeper, FeaturePopUp, FeatureTimeLine, TimelineItem).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FeatureUnlockTests
{
	/// <summary>
	/// spriteName is the lowercased feature name; the pop-up check expects "coupons" for COUPONS.
	/// </summary>
	static FeatureLocker.LockedFeature Feature(string name, int level, bool popUp, bool launch, bool timeline)
	{
		return new FeatureLocker.LockedFeature { featureName = name, spriteName = name.ToLower(), unlockLevel = level, displaysPopUp = popUp, launchOptions = launch, onTimeLine = timeline };
	}

	// A prefab as the scene holds it: a loaded, inactive object.
	static GameObject Prefab<T>() where T : Component
	{
		GameObject prefab = EngineHost.Load<T>().gameObject;
		// Deactivating the loaded object makes it behave like a prefab that is only copied, never
		// run itself.
		prefab.SetActive(false);
		return prefab;
	}

	// The scene's locker with its inspector table, pop-up and chest prefabs and the timeline; the level-up popups under
	// the popup manager.
	static FeatureLocker Open(bool continuous)
	{
		FeatureLocker locker = null;
		// The scene callback runs after the scene is loaded and before its first frame. It
		// replaces the locker's table with three features unlocking at 2, 5 and 11.
		Launch.Start(scene: () =>
		{
			locker = FeatureLocker.Instance;
			locker.featureList = new List<FeatureLocker.LockedFeature>
			{
				Feature("HAPPY HOUR", 2, true, false, true),
				Feature("COUPONS", 5, true, true, true),
				Feature("CLUBS", 11, false, true, true),
			};
			// With the continuous timeline, the milestone test expects the timeline to list chest
			// levels 30 to 60 after the listed features are all unlocked.
			locker.continuousTimeLine = continuous;
			locker.featurePopUpPrefab = Prefab<FeaturePopUp>();
			locker.milestonePrefab = Prefab<ChestMilestone>();
			GameObject item = Prefab<TimelineItem>();
			locker.featureTimeLine = EngineHost.Load<FeatureTimeLine>(t => t.timeLinePrefab = item);
		});
		return locker;
	}

	static void LevelUp(int level)
	{
		Launch.Player.level = level;
		FeedbackOverlay overlay = Object.FindObjectOfType(typeof(FeedbackOverlay)) as FeedbackOverlay ?? EngineHost.Load<FeedbackOverlay>();
		// The last argument marks the result as a level-up, which is what passes the player's new
		// level to FeatureLocker.
		overlay.showMessage("", "1", false, true, true);
	}

	static string[] Timeline(FeatureLocker locker)
	{
		// Each timeline entry is read as "level feature". A milestone entry has an empty feature
		// label, which is why those strings end in a space.
		return locker.featureTimeLine.GetComponentsInChildren<TimelineItem>().Select(i => i.levelLabel.text + " " + i.featureLabel.text).ToArray();
	}

	[Fact]
	public void TheLobbysTimelineShowsANewPlayerTheFeaturesStillLocked()
	{
		Launch.Start();
		// Without Open, the scene's own feature table is in use, and a new player sees its first
		// two locked entries.
		Assert.Equal(new[] { "3 BONUS BONUS", "8 RATING PROMPT" }, Timeline(FeatureLocker.Instance).Take(2));
		Assert.Equal("", FeatureLocker.Instance.featureTimeLine.completeLabel.text);
	}

	[Fact]
	public void ALevelUpShowsReachedCreepersQueuesTheUnlockPopUpAndFillsTheTimeline()
	{
		FeatureLocker locker = Open(false);
		FeatureCreeper coupons = EngineHost.Load<FeatureCreeper>(c => c.featureName = "COUPONS");
		FeatureCreeper clubs = EngineHost.Load<FeatureCreeper>(c => c.featureName = "CLUBS");
		// One frame lets each creeper compare its feature's unlock level with the player's level,
		// so COUPONS (level 5) starts hidden.
		EngineHost.Step();
		Assert.False(coupons.gameObject.activeSelf);
		Assert.Equal(new[] { "2 HAPPY HOUR", "5 COUPONS", "11 CLUBS" }, Timeline(locker));

		// Level 5 reveals the COUPONS creeper but not CLUBS (level 11). The timeline drops both
		// features already reached and keeps only CLUBS.
		LevelUp(5);
		Assert.Equal(5, locker.PlayerLevel);
		Assert.True(coupons.gameObject.activeSelf);
		Assert.False(clubs.gameObject.activeSelf);
		Assert.Equal(new[] { "11 CLUBS" }, Timeline(locker));

		// The launchable pop-up waits in the queue at 128 + 4, behind the level-up window.
		WindowsManager windows = (WindowsManager)AbstractWindowsManager.Instance;
		// Exactly one feature pop-up exists under the windows manager after this level-up; it is
		// searched for including inactive objects.
		FeaturePopUp popUp = windows.GetComponentsInChildren<FeaturePopUp>(true).Single();
		Assert.Equal(132, windows.FindWindowAttributeFromObject(popUp.gameObject).priorityIndex);
		Assert.Equal("Go to COUPONS", popUp.buttonLabel.text);
		Assert.Equal("coupons", popUp.featureIcon.spriteName);

		// Once the level-up window is closed it shows its message; the warning and options that SetUp hid stay hidden.
		EngineHost.Step();
		((FeedbackOverlay)Object.FindObjectOfType(typeof(FeedbackOverlay))).levelUpPopup.gameObject.SetActive(false);
		EngineHost.Run(0.1f);
		Assert.True(popUp.gameObject.activeSelf && popUp.mainMessage.activeSelf);
		Assert.False(popUp.warningMessage.activeSelf || popUp.optionGroup.activeSelf);
	}

	[Fact]
	public void PastThePopUpLevelsEachTenthLevelQueuesAMilestoneChestThatPaysWhenDismissed()
	{
		FeatureLocker locker = Open(true);
		EngineHost.Step();
		// Jumping straight to level 20 passes all three feature levels. The only pop-up queued is
		// the milestone chest, at 130.
		LevelUp(20);
		WindowsManager windows = (WindowsManager)AbstractWindowsManager.Instance;
		ChestMilestone chest = windows.GetComponentsInChildren<ChestMilestone>(true).Single();
		Assert.Equal(130, windows.FindWindowAttributeFromObject(chest.gameObject).priorityIndex);
		Assert.Equal(new[] { "30 ", "40 ", "50 ", "60 " }, Timeline(locker));

		int credits = Launch.Player.credits;
		chest.DestroyPopUp();
		// Dismissing the chest adds exactly 2000 credits.
		Assert.Equal(credits + 2000, Launch.Player.credits);

		// Level 21 is no milestone.
		EngineHost.Step();
		LevelUp(21);
		Assert.Empty(windows.GetComponentsInChildren<ChestMilestone>(true));
	}
}
