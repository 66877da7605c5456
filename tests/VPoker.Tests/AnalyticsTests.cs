// Analytics (TrackerManager, Tracker, CurrencyTracker, AmplitudeTracker, VPokerTrackingComponent, UIButtonLog(Manager), PropertyLogManager).
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;

public class AnalyticsTests
{
	static T Tracker<T>() where T : Tracker
	{
		return TrackerManager.Instance.Trackers.OfType<T>().Single();
	}

	// The stand-in server's kept totals for a bucket (an empty post adds nothing).
	static double ServerTotal(string bucket, string eventName)
	{
		using (HttpClient http = new HttpClient())
		{
			string body = "{\"data\":{},\"bucket\":\"" + bucket + "\"}";
			string answer = http.PostAsync(Launch.Server + "/api/events", new StringContent(body, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
			JsonNode total = JsonNode.Parse(answer)["totals"][eventName];
			return total == null ? 0 : total.GetValue<double>();
		}
	}

	[Fact]
	public void EventsReachTheirTrackersAndCurrencyTotalsAreKeptThenPosted()
	{
		string folder = Path.Combine(Path.GetTempPath(), "vpoker-tests", Guid.NewGuid().ToString("N"));
		Launch.Start(serverUrl: Launch.Server, folder: folder);
		CurrencyTracker currency = Tracker<CurrencyTracker>();
		AmplitudeTracker amplitude = Tracker<AmplitudeTracker>();
		string bucket = Launch.Player.playerBucket;
		double before = ServerTotal(bucket, Events.KEY_USED);

		// A currency event goes to the currency totals only, an Amplitude one to Amplitude only, an unregistered one nowhere.
		App.Tracker.track(Events.KEY_USED, "Amount", 1);
		App.Tracker.track(Events.KEY_USED, "Amount", 2);
		App.Tracker.track(Events.STORE_PACK_SELECTED, "vpoker_credits1");
		App.Tracker.track("Not An Event", "Amount", 5);
		Assert.Equal(2, currency.EventCounter[Events.KEY_USED]);
		Assert.Equal(1, amplitude.EventCounter[Events.STORE_PACK_SELECTED]);
		Assert.False(amplitude.EventCounter.ContainsKey(Events.KEY_USED));
		Assert.Single(Amplitude.Instance.Logged, e => e.Key == Events.STORE_PACK_SELECTED);
		Assert.DoesNotContain(Amplitude.Instance.Logged, e => e.Key == Events.KEY_USED || e.Key == "Not An Event");

		// A logged button registers by its object's name and reports each press.
		UIButtonLog button = EngineHost.Load<UIButtonLog>(b => b.gameObject.name = "PlayButton");
		EngineHost.Tap(button.gameObject);
		Assert.Equal(1, amplitude.EventCounter["UIButtonLog_PlayButton"]);
		Assert.Contains(Amplitude.Instance.Logged, e => e.Key == "UIButtonLog_PlayButton");

		// A player property change goes out with its values and the change.
		int level = Launch.Player.level;
		Launch.Player.level = level + 2;
		Assert.Equal(2, Amplitude.Instance.Logged.Last(e => e.Key == "PropertyLog_level").Value["deltaValue"]);

		// Within 3 minutes of the last post the totals stay on the device.
		string file = Path.Combine(folder, "config_files", "CurrencyTracker.txt");
		Assert.Contains("\"Key Used\":3", File.ReadAllText(file));

		// Next launch, 10 minutes later: the kept totals and the new event go to the server, and the device copy keeps
		// only what was tracked while the post was on its way.
		Launch.Start(serverUrl: Launch.Server, folder: folder,
			scene: () => PlayerPrefs.SetString("CurrencyTrackerLastUpdate", DateTime.UtcNow.AddMinutes(-10).ToString(System.Globalization.CultureInfo.InvariantCulture)));
		App.Tracker.track(Events.KEY_USED, "Amount", 4);
		App.Tracker.track(Events.KEY_USED, "Amount", 5);
		Assert.True(EngineHost.RunUntil(() => !File.ReadAllText(file).Contains(":12")));
		Assert.Equal("{\"Key Used\":5}", File.ReadAllText(file).Trim());
		Assert.Equal(before + 7, ServerTotal(bucket, Events.KEY_USED));
	}
}
