// Debug panels, shown only on the company's devices; their buttons change the player as labelled.
using System.Linq;
using pririto.storage;
using UnityEngine;

public class DebugTests
{
	/// <summary>
	/// Device id that makes the debug panels show; on any other id they hide themselves.
	/// </summary>
	const string CompanyDevice = "<DEBUG_DEVICE_ID_1>";

	/// <summary>
	/// A trigger box whose debug object is a DebugGame panel parented under it, with one togglable
	/// named Paytable.
	/// </summary>
	static DebugGameTriggerBox OpenTriggerBox()
	{
		return EngineHost.Load<DebugGameTriggerBox>(box =>
		{
			DebugGame panel = EngineHost.Load<DebugGame>(d => d.togglables = new[] { new GameObject("Paytable") });
			panel.transform.parent = box.transform;
			box.debugObject = panel.gameObject;
		});
	}

	[Fact]
	public void CompanyDeviceOpensThePanelWhoseButtonsChangeThePlayer()
	{
		Launch.Start();
		DebugGameTriggerBox hidden = OpenTriggerBox();
		EngineHost.Step();
		// On the default device, both the box and its panel are deactivated after the first frame.
		Assert.False(hidden.gameObject.activeSelf);
		Assert.False(hidden.debugObject.activeSelf);

		EngineHost.SetDevice(CompanyDevice);
		DebugGameTriggerBox box = OpenTriggerBox();
		EngineHost.Step();
		Assert.True(box.gameObject.activeSelf);
		// A double click on the box opens its panel.
		box.SendMessage("OnDoubleClick");
		Assert.True(box.debugObject.activeSelf);

		PlayerData player = Launch.Player;
		int credits = player.credits, level = player.level, keys = player.keys, eggs = player.Eggs.Count, coupons = player.coupons.Count;
		// +1000 then -500 leaves a net gain of 500.
		EngineHost.Click("+1000 Credits");
		EngineHost.Click("-500 Credits");
		Assert.Equal(credits + 500, player.credits);
		EngineHost.Click("Add Level");
		EngineHost.Click("Add Keys");
		EngineHost.Click("Add Egg");
		EngineHost.Click("Give Coupon");
		// The four buttons are checked together: one more level, ten more keys, one more egg and
		// one more coupon.
		Assert.Equal(new[] { level + 1, keys + 10, eggs + 1, coupons + 1 }, new[] { player.level, player.keys, player.Eggs.Count, player.coupons.Count });
		// Make Purchaser sets TotalPurchase to 90; Reset Purchaser sets it back to 0.
		EngineHost.Click("Make Purchaser");
		Assert.Equal(90f, player.TotalPurchase);
		EngineHost.Click("Reset Purchaser");
		Assert.Equal(0f, player.TotalPurchase);
		EngineHost.Click("Out of Credits");
		Assert.Equal(0, player.credits);
		player.profile_name = "Ace";
		// Reset Player restores level 1, the initial credits and keys, and the name "Player".
		EngineHost.Click("Reset Player");
		Assert.Equal(new[] { 1, Economy.initialCredits, Economy.initialKeys }, new[] { player.level, player.credits, player.keys });
		Assert.Equal("Player", player.profile_name);

		EngineHost.Click("Show");
		Assert.True(box.FPSPanel.activeSelf);
		EngineHost.Click("Hide");
		Assert.False(box.FPSPanel.activeSelf);
		GameObject togglable = box.debugObject.GetComponent<DebugGame>().togglables[0];
		// The caption shows the current state, so pressing "Paytable: on" hides the togglable.
		EngineHost.Click("Paytable: on");
		Assert.False(togglable.activeSelf);
		// The quality button steps to the next level and wraps: at the last of six levels, index
		// 5, the next is index 0.
		string quality = QualitySettings.names[(QualitySettings.GetQualityLevel() + 1) % QualitySettings.names.Length];
		EngineHost.Click("Quality: " + QualitySettings.names[QualitySettings.GetQualityLevel()]);
		Assert.Equal(quality, QualitySettings.names[QualitySettings.GetQualityLevel()]);

		// The caption names the game's app class; pressing it activates DebugBackend.
		EngineHost.Click("Debug Backend (" + App.DataHandler.GameName() + "App)");
		DebugBackend backend = Object.FindObjectOfType<DebugBackend>();
		Assert.True(backend.activate);
		// X closes the panel.
		EngineHost.Click("X");
		Assert.False(box.debugObject.activeSelf);
	}

	[Fact]
	public void EventsPanelClearsTheTrackersCounts()
	{
		Launch.Start();
		EngineHost.SetDevice(CompanyDevice);
		DebugGameTriggerBox box = OpenTriggerBox();
		EngineHost.Step();
		box.SendMessage("OnDoubleClick");
		// Registers debug_test on the first tracker with a count of 3, so Clear has a nonzero
		// count to reset.
		App.Tracker.Trackers[0].AddEvent("debug_test");
		App.Tracker.Trackers[0].EventCounter["debug_test"] = 3;
		EngineHost.Click("Debug Events");
		// Debug Events closes the panel and activates AuditTracker; Clear then zeroes every
		// tracker's counts.
		Assert.False(box.debugObject.activeSelf);
		Assert.True(Object.FindObjectOfType<AuditTracker>().activate);
		EngineHost.Click("Clear");
		Assert.All(App.Tracker.Trackers.SelectMany(t => t.EventCounter.Values), count => Assert.Equal(0, count));
	}

	[Fact]
	public void RightSwipeShowsTheDebugObjectOnlyOnACompanyDevice()
	{
		Launch.Start();
		DebugGameSwipeGesture elsewhere = EngineHost.Load<DebugGameSwipeGesture>();
		EngineHost.Step();
		Assert.False(elsewhere.gameObject.activeSelf);

		EngineHost.SetDevice(CompanyDevice);
		DebugGameSwipeGesture swipe = EngineHost.Load<DebugGameSwipeGesture>();
		EngineHost.Step();
		Assert.False(swipe.debugObject.activeSelf);
		// Each drag is a full press, drag and release. -20 (leftward) and 10 (too short) leave the
		// panel hidden; 20 reaches the 16 threshold and shows it.
		foreach (Vector2 drag in new[] { new Vector2(-20, 0), new Vector2(10, 0), new Vector2(20, 0) })
		{
			swipe.SendMessage("OnPress", true);
			swipe.SendMessage("OnDrag", drag);
			swipe.SendMessage("OnPress", false);
			Assert.Equal(drag.x >= 16, swipe.debugObject.activeSelf);
		}
	}
}
