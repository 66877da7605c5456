// Coupons (grant, list, expiry, reminder, redeem) and server awards (award coupons and their window).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using pririto.plugins;
using pririto.storage;
using pririto.storage.utils;
using UnityEngine;

public class CouponTests
{
	static GameObject Hidden(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static GameObject Label(string name)
	{
		return new GameObject(name).AddComponent<UILabel>().gameObject;
	}

	// A stand-in game server of its own, whose data folder holds these pending awards beside the bundled files.
	static string AwardServer(string awards)
	{
		string data = Path.Combine(Path.GetTempPath(), "vpoker-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data")))
			File.Copy(file, Path.Combine(data, Path.GetFileName(file)));
		File.WriteAllText(Path.Combine(data, "awards.json"), "{\"awards\":" + awards + "}");
		return Launch.NewServer(data);
	}

	// The coupon list with its row prefab as the scene holds them (the redeem button's label and background under it),
	// then its first row after 1.5 seconds.
	static CouponInfo CouponList()
	{
		CouponInfo prefab = EngineHost.Load<CouponInfo>(c =>
		{
			c.gameObject.SetActive(false);
			c.redeemButton = new GameObject("redeemButton");
			c.redeemButton.transform.parent = c.transform;
			new GameObject("redeem").AddComponent<UILabel>().transform.parent = c.redeemButton.transform;
			new GameObject("background").AddComponent<UISprite>().transform.parent = c.redeemButton.transform;
		});
		CouponTable table = EngineHost.Load<CouponTable>(t =>
		{
			t.couponPrefab = prefab.gameObject;
			t.couponTable = t;
			t.scoreContainer = null;
		});
		EngineHost.Run(1.5f);
		return table.GetComponentInChildren<CouponInfo>();
	}

	[Fact]
	public void GrantedCouponIsListedWithItsExpiryAndItsPaidRedemptionUsesIt()
	{
		Launch.Start();
		StoreTests.NoHappyHour();
		PlayerData player = Launch.Player;
		player.level = 50;
		int credits = player.credits;

		// A player who never bought gets the first first-time coupon: pack 4 for the price of pack 2, 72 hours.
		Coupon coupon = App.DataHandler.addCouponToPlayer();
		Assert.Equal("firstTime", coupon.CouponType);
		Assert.Equal("2", coupon.Caller);
		Assert.Equal("4", coupon.Target);
		Assert.Single(player.Coupons);
		// Two reminders, both before the expiry.
		Assert.Equal(2, DeviceNotifications.Pending.FindAll(n => n.type == (int)NotificationType.COUPON_EXPIRATION && n.fireUtc < coupon.ExpirationDate).Count);

		CouponInfo row = CouponList();
		Assert.Contains("17500", row.totalAmounLabel.text);
		Assert.Contains("\n71:59:", row.expirationLabel.text);
		Assert.True(row.redeemButton.activeSelf);

		// Redeeming buys pack 2; paid, the coupon's pack 4 is credited with the card bonus that the purchase reached.
		StoreService.PaysPurchases = true;
		row.Redeem();
		Assert.Empty(player.Coupons);
		Assert.Equal(credits + 17500 + 1750, player.credits);
		Assert.Equal(54.99f, player.TotalPurchase, 2);
		Assert.Equal("vpoker_credits2", player.MaxItemPurchased);
	}

	[Fact]
	public void UnderACommaLocaleARowShowsItsAmountAndRedeemsAsAPlainPurchaseOnceItsCouponIsGone()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			Launch.Start();
			StoreTests.NoHappyHour();
			Launch.Player.level = 50;
			Coupon coupon = App.DataHandler.addCouponToPlayer();
			CouponInfo row = CouponList();
			Assert.Contains("(17500 ", row.totalAmounLabel.text);

			// The coupon is gone (used or expired elsewhere) while the list still shows it: pack 2 is bought as it is.
			int credits = Launch.Player.credits;
			Launch.Player.deleteCoupon(coupon.Id);
			StoreService.PaysPurchases = true;
			row.Redeem();
			Assert.Equal("vpoker_credits2", Launch.Player.MaxItemPurchased);
			Assert.Equal(credits + 2500 + 250, Launch.Player.credits);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	// The reminder with its popup panel, checking one second after it starts.
	static GameObject Checker(string popupName)
	{
		GameObject popup = Hidden(popupName);
		EngineHost.Load<CouponChecker>(c =>
		{
			typeof(CouponChecker).GetField("popupPanel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, popup);
			typeof(CouponChecker).GetField("checkAfterStartupSeconds", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, 1f);
		});
		return popup;
	}

	[Fact]
	public void ReminderLooksAtTheExpiringCouponNotAtAnAward()
	{
		Launch.Start(serverUrl: AwardServer("[{\"kind\":\"credits\",\"amount\":500}]"));
		PlayerData player = Launch.Player;
		player.level = 50;
		Assert.True(EngineHost.RunUntil(() => player.Coupons.Count == 1));
		App.DataHandler.addCouponToPlayer();

		// The award is the soonest to expire, but the purchase coupon has 72 hours: no reminder.
		GameObject popup = Checker("popup");
		EngineHost.Run(2f);
		Assert.False(popup.activeSelf);

		// A coupon with 10 hours left is reminded of.
		player.addCoupon(Bogo("bogo_3", "10"));
		GameObject popup2 = Checker("popup2");
		EngineHost.Run(2f);
		Assert.True(popup2.activeSelf);
	}

	static Coupon Bogo(string id, string hours)
	{
		return new Coupon(new Dictionary<string, object> { { "id", id }, { "type", "bogo" }, { "caller", "3" }, { "targetPackage", "2" }, { "expiration", hours } });
	}

	[Fact]
	public void TheNewCouponWindowTrashesAnExpiredCouponAndThenOffersTheNextOne()
	{
		Launch.Start();
		PlayerData player = Launch.Player;
		Coupon expired = Bogo("bogo_2", "0"), valid = Bogo("bogo_3", "10");
		player.addCoupon(expired);
		player.addCoupon(valid);
		// The window as the scene holds it: its labels, and the save button's background and caption.
		NewCouponWindow window = EngineHost.Load<NewCouponWindow>(w =>
		{
			w.currentCoupon = expired;
			w.couponTitleLabel = Label("title");
			w.descriptionLabel = Label("description");
			w.expirationLabel = Label("expiration");
			w.totalAmountLabel = Label("total");
			new GameObject("background").AddComponent<UISprite>().transform.parent = w.saveButton.transform;
			new GameObject("x").AddComponent<UILabel>().transform.parent = w.saveButton.transform;
		});
		EngineHost.Run(1.5f);
		Assert.False(window.redeemButton.activeSelf);
		window.SendMessage("Save");
		Assert.Equal(new[] { valid }, player.Coupons);

		// Shown again for the valid coupon, it offers the redeem and its save keeps the coupon.
		window.currentCoupon = valid;
		window.gameObject.SetActive(true);
		EngineHost.Run(1.5f);
		Assert.True(window.redeemButton.activeSelf);
		window.SendMessage("Save");
		Assert.Equal(new[] { valid }, player.Coupons);
	}

	[Fact]
	public void ServerAwardsBecomeCouponsAndTheirWindowPaysOncePerSession()
	{
		NewAwardWindow window = null;
		Launch.Start(serverUrl: AwardServer("[{\"kind\":\"credits\",\"amount\":500},{\"kind\":\"keys\",\"amount\":3}]"), scene: () =>
		{
			window = EngineHost.Load<NewAwardWindow>(w =>
			{
				w.gameObject.SetActive(false);
				w.couponTitleLabel = Label("title");
				w.descriptionLabel = Label("description");
				w.totalAmountLabel = Label("total");
			});
			EngineHost.Load<AwardPopupChecker>(a => typeof(AwardPopupChecker).GetField("Window", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(a, window.gameObject));
		});
		PlayerData player = Launch.Player;
		int credits = player.credits, keys = player.keys;

		// The new player's first answer carries both awards.
		Assert.True(EngineHost.RunUntil(() => window.gameObject.activeSelf));
		Assert.Equal(2, player.Coupons.Count);
		Assert.Equal("credits", window.currentCoupon.CouponType);
		Assert.Contains("500", window.descriptionLabel.GetComponent<UILabel>().text);

		window.SendMessage("Redeem");
		Assert.False(window.gameObject.activeSelf);
		Assert.Equal(credits + 500, player.credits);
		Assert.Single(player.Coupons);

		// The next answer sends no award again, and the window is not queued again this session; the keys award waits
		// in the coupon list, which keeps it (awards have no expiry) and pays it on redeem.
		int answers = DeviceNotifications.ClearedCount;
		EngineHost.Pause();
		EngineHost.Resume();
		Assert.True(EngineHost.RunUntil(() => DeviceNotifications.ClearedCount > answers));
		EngineHost.Run(0.5f);
		Assert.False(window.gameObject.activeSelf);
		CouponInfo row = CouponList();
		Assert.Single(player.Coupons);
		Assert.True(row.gameObject.activeSelf);
		row.Redeem();
		Assert.Equal(keys + 3, player.keys);
		Assert.Empty(player.Coupons);
	}
}
