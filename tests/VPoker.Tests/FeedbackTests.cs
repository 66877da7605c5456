// Result and level-up feedback (FeedbackOverlay, ItemsGrantedWindow, Level5Award, PlayerStatsUIDeductibles).
using System.Reflection;
using UnityEngine;

public class FeedbackTests
{
	static WindowsManager Windows
	{
		// The singleton is cast to the concrete manager, which exposes the queue lookups.
		get { return (WindowsManager)AbstractWindowsManager.Instance; }
	}

	static bool Queued(GameObject window)
	{
		// A window counts as queued when the manager holds an attribute record for it.
		return Windows.FindWindowAttributeFromObject(window) != null;
	}

	static string Credits()
	{
		// Reads credits as the display shows them, formatted with "n0", so any amount held back by
		// a granted-items window is reflected.
		return App.DataHandler.getDataForKey("player_credits", null, "n0");
	}

	// Under the popup manager, beside the scene's out-of-credits popup: the granted-items window, whose
	// amount labels each sit in their own group.
	static ItemsGrantedWindow StartWithPopups()
	{
		ItemsGrantedWindow granted = null;
		Launch.Start(scene: () =>
		{
			Transform popups = ConnectionlessPopupManager.Instance.transform;
			granted = EngineHost.Load<ItemsGrantedWindow>(w =>
			{
				// Private fields are adjusted through reflection. GroupPositions becomes five
				// points along x, the Window object is hidden, and each amount label except
				// _MessageLabel is moved under its own new group object.
				foreach (FieldInfo f in typeof(ItemsGrantedWindow).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
				{
					if (f.Name == "GroupPositions") f.SetValue(w, new[] { Vector3.zero, new Vector3(1f, 0f, 0f), new Vector3(2f, 0f, 0f), new Vector3(3f, 0f, 0f), new Vector3(4f, 0f, 0f) });
					if (f.Name == "Window") ((GameObject)f.GetValue(w)).SetActive(false);
					if (f.FieldType != typeof(UILabel) || f.Name == "_MessageLabel") continue;
					GameObject group = new GameObject(f.Name + "Group");
					group.transform.parent = w.transform;
					((UILabel)f.GetValue(w)).transform.parent = group.transform;
				}
			});
			// Placing the window under the popup manager puts it beside the scene's out-of-credits
			// popup.
			granted.transform.parent = popups;
		});
		return granted;
	}

	[Fact]
	public void EachResultGoesToTheWindowQueueAndALevelUpPostsTheUnlockCheck()
	{
		StartWithPopups();
		FeedbackOverlay overlay = EngineHost.Load<FeedbackOverlay>();
		GameObject ooc = ConnectionlessPopupManager.GetWindow<OutOfCreditsPopup>().gameObject;

		// A winning result with a hand name and amount queues the redeem-hand window and shows the
		// coin sprite.
		overlay.showMessage("Four of a kind", "250", true, false, false);
		Assert.True(Queued(overlay.redeemHandGameobject));
		Assert.Equal("250", overlay.amountLabel.text);
		Assert.Equal("coins", overlay.coinSprite.spriteName);
		// Empty text and amount with every flag false queues the try-again window.
		overlay.showMessage("", "", false, false, false);
		Assert.True(Queued(overlay.tryAgainGameobject));
		// The fourth flag alone queues the key window with the amount shown as keys.
		overlay.showMessage("", "1", false, true, false);
		Assert.True(Queued(overlay.getKeyGameobject));
		Assert.Equal("1", overlay.keyAmount.text);

		// A level-up: its window at 126, the out-of-credits popup dropped, the feature locker told; at level 12 the
		// clubs intro (a new club member) and the club profile.
		Windows.AddToQueue(ooc);
		// The "yes" flag is consumed by the level-up: the profile window is queued and the flag is
		// cleared to "".
		PlayerPrefs.SetString("changeProfile", "yes");
		Launch.Player.level = 12;
		overlay.showMessage("", "1", false, true, true);
		// The level-up window is queued at priority 126.
		Assert.Equal(126, Windows.FindWindowAttributeFromObject(overlay.levelUpPopup.gameObject).priorityIndex);
		Assert.False(Queued(ooc));
		Assert.Equal(12, FeatureLocker.Instance.PlayerLevel);
		Assert.True(Queued(overlay.ClubProfileWindow));
		// The clubs intro popup is a private field, so it is read through reflection.
		Assert.True(Queued((GameObject)typeof(FeedbackOverlay).GetField("ClubsIntroPopup", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(overlay)));
		Assert.Equal("", PlayerPrefs.GetString("changeProfile"));
	}

	[Fact]
	public void GrantedItemsAreHeldBackFromTheShownTotalsUntilCollected()
	{
		ItemsGrantedWindow granted = StartWithPopups();
		EngineHost.Step();
		string before = Credits();
		int keys = Launch.Player.keys;

		Launch.Player.AddCredits(500);
		// The 500 credits were added first and then shown as granted along with 2 keys. The
		// display keeps showing the old credits and two fewer keys until collection.
		ItemsGrantedWindow.Show("Award", 500, 2, 0, 0);
		Assert.Equal(before, Credits());
		Assert.Equal((keys - 2).ToString("n0"), App.DataHandler.getDataForKey("player_keys", null, null));
		UILabel[] labels = granted.GetComponentsInChildren<UILabel>(true);
		// Each amount label is checked for its text and for its group being active, since the
		// window shows an amount by enabling that label's group.
		Assert.Contains(labels, l => l.text == "+500" && l.transform.parent.gameObject.activeSelf);
		Assert.Contains(labels, l => l.text == "+2" && l.transform.parent.gameObject.activeSelf);
		Assert.Contains(labels, l => l.text == "Award");

		// Collecting releases what was held back, so the display matches the real totals again.
		granted.CollectButtonPressed();
		Assert.Equal((Launch.Player.credits).ToString("n0"), Credits());
		Assert.Equal(keys.ToString("n0"), App.DataHandler.getDataForKey("player_keys", null, null));

		// A deduction larger than the credits is taken as a fault and cleared.
		ItemsGrantedWindow.Show(Launch.Player.credits + 1);
		Assert.Equal(Launch.Player.credits.ToString("n0"), Credits());
		Assert.Equal(0, PlayerStatsUIDeductibles.credits);

		// The level-5 award's tween end releases the 2,000 held back and hides the award.
		Level5Award award = EngineHost.Load<Level5Award>();
		EngineHost.Step();
		Assert.Contains(award.GetComponentsInChildren<UILabel>(), l => l.text == "+2,000");
		// The 2000 credits are added and then held back, so the award's own count-up is the only
		// display of them until it finishes.
		Launch.Player.AddCredits(2000);
		ItemsGrantedWindow.Show(2000);
		Assert.Equal(2000, PlayerStatsUIDeductibles.credits);
		// OnFinished is sent as the award's tween end would send it.
		award.SendMessage("OnFinished");
		Assert.Equal(0, PlayerStatsUIDeductibles.credits);
		Assert.False(award.gameObject.activeSelf);

		// Powerups and clubs granted together take the first two slots.
		ItemsGrantedWindow.Show("Club prize", 0, 0, 0, 3, 4);
		labels = granted.GetComponentsInChildren<UILabel>(true);
		Assert.Equal(Vector3.zero, System.Array.Find(labels, l => l.text == "+3").transform.parent.localPosition);
		Assert.Equal(new Vector3(1f, 0f, 0f), System.Array.Find(labels, l => l.text == "+4").transform.parent.localPosition);
	}
}
