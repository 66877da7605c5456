// The start and the bundled data, both editions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MiniJSON;
using pririto.storage;
using UnityEngine;

public class StartTests
{
	[Fact]
	public void VideoPokerStartsWithItsComponentsAndBundledData()
	{
		// With no arguments, Launch.Start runs the plain Video Poker edition, whose bundled data
		// includes both the knobs and the scrapbooks.
		Launch.Start();
		Assert.NotNull(App.Storage.getData("knobs"));
		Assert.NotNull(App.Storage.getData(VPokerApp.SCRAPBOOKS));
		Assert.Contains(TrackerManager.Instance.Trackers, t => t is CurrencyTracker);
		Assert.Equal("English", Localization.instance.currentLanguage);
	}

	[Fact]
	public void BlueEditionHasNoScrapbooksAndNoLeaderboardComponent()
	{
		// The blue edition reads its data from the "vpokerblue" resources path, has knobs but no
		// scrapbooks, and leaves the native leaderboards component out.
		VPokerApp app = Launch.Start(VPokerApp.GameNames.VideoPokerBlue);
		Assert.Equal("vpokerblue", app.ResourcesDataPath);
		Assert.NotNull(App.Storage.getData("knobs"));
		Assert.Null(App.Storage.getData(VPokerApp.SCRAPBOOKS));
		Assert.DoesNotContain(app.GameComponents, t => t == typeof(NativeLeaderboardsComponent));
	}

	[Fact]
	public void DataReadyReachesItsObserversAtStart()
	{
		GameObject hidden = null;
		// The scene callback builds the hidden object and its ActivateAfterDataIsLoaded during
		// start, so the object can only be turned on by the data-ready notice that start sends.
		Launch.Start(scene: () =>
		{
			hidden = new GameObject("after data");
			hidden.SetActive(false);
			EngineHost.Load<ActivateAfterDataIsLoaded>(a => a.enableGameObject = new[] { hidden });
		});
		Assert.True(hidden.activeSelf);
	}

	[Fact]
	public void TheDataTheLastSyncSavedIsLoadedOnTheNextStart()
	{
		string folder = Path.Combine(Path.GetTempPath(), "vpoker-tests", Guid.NewGuid().ToString("N"));
		// The first start syncs with the server in a new folder; once the player has an id, the
		// specials the sync saved have a version other than "0".
		Launch.Start(serverUrl: Launch.Server, folder: folder);
		Assert.True(EngineHost.RunUntil(() => Launch.Player.id != " "));
		string specials = Json.Serialize(App.Storage.getData(VPokerApp.SPECIALS).getPersistentData());
		string scrapbooks = Json.Serialize(App.Storage.getData(VPokerApp.SCRAPBOOKS).getPersistentData());
		Assert.NotEqual("0", App.Storage.getData(VPokerApp.SPECIALS).getVersion());

		// Offline on the next start, the models are those the sync saved on the device, not the bundled ones.
		Launch.Start(folder: folder);
		// Both models are serialized to JSON strings, so the two starts are compared by content.
		Assert.Equal(specials, Json.Serialize(App.Storage.getData(VPokerApp.SPECIALS).getPersistentData()));
		Assert.Equal(scrapbooks, Json.Serialize(App.Storage.getData(VPokerApp.SCRAPBOOKS).getPersistentData()));
	}

	[Fact]
	public void TheProfileAndScheduleLoadAfterTheDeviceLocaleChanged()
	{
		string folder = Path.Combine(Path.GetTempPath(), "vpoker-tests", Guid.NewGuid().ToString("N"));
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			// Under en-US, the first start, the purchase and the saved dates are all written with
			// that culture's formatting.
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			Launch.Start(folder: folder);
			StoreService.PaysPurchases = true;
			// Buying pack 2 must leave one 4.99 entry in the purchase log, and the creation,
			// daily-credits and egg dates are taken here to compare after the restart.
			App.Purchases.Purchase("vpoker_credits2");
			DateTime created = Launch.Player.created_at, daily = Launch.Player.last_daily_credits, egg = Launch.Player.Eggs.Values.Single();

			List<string> week = SpecialsManager.GetAllHappyHours();
			// Restarting under de-DE, whose date and decimal formats differ from en-US, must log
			// no line containing "Exception".
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			Assert.DoesNotContain("Exception", Launch.Logged(() => Launch.Start(folder: folder)));
			Assert.Equal(week, SpecialsManager.GetAllHappyHours());
			// Each saved date must come back within one second of the value read before the
			// restart.
			Assert.Equal(created, Launch.Player.created_at, TimeSpan.FromSeconds(1));
			Assert.Equal(daily, Launch.Player.last_daily_credits, TimeSpan.FromSeconds(1));
			Assert.Equal(egg, Launch.Player.Eggs.Values.Single(), TimeSpan.FromSeconds(1));
			Assert.Equal(1, Launch.Player.PurchaseLog[4.99f]);
		}
		finally
		{
			// The culture is restored even when an assertion fails, so later tests run under the
			// culture they started with.
			CultureInfo.CurrentCulture = culture;
		}
	}
}
