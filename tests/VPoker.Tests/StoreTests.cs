// Store and purchases (InAppPurchasesManager, GeneralPurchaseWindow, ScalePurchaseOnShow, BuyItem, PackagesManager).
using System.Linq;
using pririto.storage;
using UnityEngine;

public class StoreTests
{
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
	}

	// The store window's bundle table, as the scene holds it: three rows, the free bundle skipped.
	static ScalePurchaseOnShow Table(bool bundles)
	{
		return EngineHost.Load<ScalePurchaseOnShow>(t =>
		{
			typeof(ScalePurchaseOnShow).GetField("isBundles", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(t, bundles);
			typeof(ScalePurchaseOnShow).GetField("skipZeroIndex", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(t, true);
		});
	}

	// Today's happy hour (stored as the game stores it) is none, so no purchase special doubles or adds.
	public static void NoHappyHour()
	{
		PlayerPrefs.SetString("current_happy_hour", MiniJSON.Json.Serialize(new System.Collections.Generic.Dictionary<string, object> { { "id", "none" }, { "starting", System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture) } }));
	}

	[Fact]
	public void BundleIsCancelledUnlessPaidThenCreditPackGetsCardBonus()
	{
		Launch.Start();
		NoHappyHour();
		PlayerData player = Launch.Player;
		int credits = player.credits, keys = player.keys, eggs = player.Eggs.Count;
		bool collected = false;
		ScalePurchaseOnShow bundles = Table(true);
		bundles.ItemCollected += (s, e) => collected = true;
		EngineHost.Step();
		Assert.Equal("vpoker_bundle3", bundles.containerTwo.id);

		// The store stand-in answers unpaid: nothing is granted.
		EngineHost.Tap(bundles.containerTwo.gameObject);
		Assert.Equal(credits, player.credits);
		Assert.Equal(0f, player.TotalPurchase);
		Assert.False(collected);

		// Paid: bundle 3 grants 6000 credits, 8 keys and its egg; a first buy under 49 counts 50 more toward the card.
		StoreService.PaysPurchases = true;
		EngineHost.Tap(bundles.containerTwo.gameObject);
		Assert.Equal(credits + 6000, player.credits);
		Assert.Equal(keys + 8, player.keys);
		Assert.Equal(eggs + 1, player.Eggs.Count);
		Assert.Equal(59.99f, player.TotalPurchase, 2);
		Assert.Equal("vpoker_bundle3", player.MaxItemPurchased);
		Assert.True(collected);

		// The credit table now offers from pack 4 on; card level 1 adds its 10% to the 17500 credits of pack 4.
		Assert.Equal(1, App.DataHandler.getCardLevel());
		ScalePurchaseOnShow packs = Table(false);
		EngineHost.Step();
		Assert.Equal("vpoker_credits4", packs.containerThree.id);
		EngineHost.Tap(packs.containerThree.gameObject);
		Assert.Equal(credits + 6000 + 17500 + 1750, player.credits);
		Assert.Equal(59.99f + 19.99f, player.TotalPurchase, 2);
		Assert.Equal(player.credits, PlayerPrefs.GetInt("player_credits"));
	}

	[Fact]
	public void MiniWindowButtonBuysItsCreditPackAndKeyPacksGetNoCardBonus()
	{
		Launch.Start();
		NoHappyHour();
		StoreService.PaysPurchases = true;
		PlayerData player = Launch.Player;
		int credits = player.credits, keys = player.keys;

		// A button that asks the store for pack 2: 2500 credits, and the 10% of the card level that this first buy reaches.
		PurchaseWithCaller button = EngineHost.Load<PurchaseWithCaller>(b =>
		{
			b.target = GeneralPurchaseWindow.Instance.gameObject;
			b.packageToBuy = 2;
		});
		EngineHost.Tap(button.gameObject);
		Assert.Equal(credits + 2750, player.credits);
		Assert.Equal("vpoker_credits2", player.MaxItemPurchased);

		// Key pack 2: 30 keys with its 10% pack bonus, no card bonus.
		App.Purchases.Purchase("vpoker_keys2");
		Assert.Equal(keys + 33, player.keys);
		Assert.Equal(credits + 2750, player.credits);
	}

	[Fact]
	public void KeysTabRowsOfferTheKeyPacksAndATapBuysOne()
	{
		ItemViewKeys view = null;
		PurchaseItem[] rows = null;
		Launch.Start(scene: () =>
		{
			// The store window as the scene holds it: four tabs, the keys tab holding its keys view and a row per key pack.
			GeneralPurchaseWindow store = GeneralPurchaseWindow.Instance;
			Transform window = store.GetComponentsInChildren<Transform>(true).First(t => t.name == "buyWindow");
			GameObject ring = EngineHost.Load<SpringPosition>().gameObject;
			view = EngineHost.Load<ItemViewKeys>(v => { v.transform.parent = window; v.GetComponent<storeKeys>().keyRing = ring; });
			EngineHost.Load<TabWindowManager>(m => { m.transform.parent = window; Set(m, "tabWindows", new[] { new GameObject(), view.gameObject, new GameObject(), new GameObject() }); });
			rows = Enumerable.Range(0, 4).Select(i => EngineHost.Load<PurchaseItem>(r => r.transform.parent = view.transform)).ToArray();
			Set(store, "keyItems", rows);
		});
		NoHappyHour();
		int keys = Launch.Player.keys;

		// As a chest without keys does; the rows show each pack's keys with its bonus, and its price.
		GeneralPurchaseWindow.Instance.ShowBuyWindow("keys");
		EngineHost.Run(0.2f);
		Assert.True(view.gameObject.activeInHierarchy);
		Assert.Equal(new[] { "11", "33", "66", "220" }, rows.Select(r => r.amountLabel.text));
		Assert.Equal(new[] { "$4.99", "$9.99", "$19.99", "$49.99" }, rows.Select(r => r.priceLabel.text));

		// The store pays: the second row's pack is bought and granted, and the keys view drops its three rings.
		StoreService.PaysPurchases = true;
		EngineHost.Tap(rows[1].gameObject);
		Assert.Equal(keys + 33, Launch.Player.keys);
		Assert.Equal(3, view.GetComponent<storeKeys>().keysRoot.childCount);
	}
}
