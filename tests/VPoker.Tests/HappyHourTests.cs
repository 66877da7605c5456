// Happy hour (SpecialsManager, HappyHourManager) and its calendar (UICalendar, UICalendarDay, UICalendarBlock, UICalendarEvent).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MiniJSON;
using pririto.plugins;
using UnityEngine;

public class HappyHourTests
{
	/// <summary>
	/// Ids drawn only for players who never paid (RegularOnly) or only for purchasers (VipOnly).
	/// Each list must be absent from the other tier's week.
	/// </summary>
	static readonly string[] RegularOnly = { "bonus_each_2_hours", "50percent_extra_on_purchase" };
	static readonly string[] VipOnly = { "2x_vip_points_with_purchase", "25percent_extra_on_purchase" };

	static List<DeviceNotifications.Scheduled> HappyHourNotes
	{
		// The pending device notifications of the happy-hour type.
		get { return DeviceNotifications.Pending.Where(n => n.type == (int)NotificationType.HAPPY_HOUR).ToList(); }
	}

	[Fact]
	public void TheScheduleIsBuiltShownKeptAndMovesOnWithANewNotification()
	{
		// A fixed folder makes each later Launch.Start reopen the same saved data, as a relaunch
		// on the same device.
		string folder = Path.Combine(Path.GetTempPath(), "vpoker-tests", Guid.NewGuid().ToString("N"));
		Launch.Start(folder: folder);
		HappyHourManager manager = EngineHost.Load<HappyHourManager>();
		EngineHost.Step();
		// The mini display shows the localized name of today's happy hour id.
		string today = SpecialsManager.GetCurrentHappyHour()["id"].ToString();
		Assert.Equal(Localization.Localize(today), manager.miniDisplay.text);
		List<string> week = SpecialsManager.GetAllHappyHours();
		// The week holds 8 entries: today plus seven days ahead.
		Assert.Equal(8, week.Count);
		Assert.Empty(week.Intersect(VipOnly));
		// Each coming happy hour is announced at 9:00 local time on its day.
		List<DeviceNotifications.Scheduled> notes = HappyHourNotes;
		// The check allows 7 or 8 pending notes. The latest falls seven days from today and
		// carries the last entry's localized name.
		Assert.InRange(notes.Count, 7, 8);
		Assert.All(notes, n => Assert.Equal(9, n.fireUtc.ToLocalTime().Hour));
		Assert.Equal(DateTime.Now.Date.AddDays(7), notes.Max(n => n.fireUtc.ToLocalTime().Date));
		Assert.Equal(Localization.Localize(week[7]), notes.OrderBy(n => n.fireUtc).Last().message);

		// The next launch keeps the schedule.
		Launch.Start(folder: folder);
		Assert.Equal(week, SpecialsManager.GetAllHappyHours());

		// A day later the next one is current, and one more is added to the end of the week with its notification.
		foreach (string key in new[] { "current_happy_hour", "happy_hour_queue" })
			PlayerPrefs.SetString(key, ShiftDays(PlayerPrefs.GetString(key), -1));
		// The shifted values are written out before the relaunch so that it reads them.
		PlayerPrefs.Save();
		Launch.Start(folder: folder);
		List<string> next = SpecialsManager.GetAllHappyHours();
		// Entries 1 to 7 of the old week become entries 0 to 6 of the new one, and a single new
		// entry is appended.
		Assert.Equal(week.Skip(1), next.Take(7));
		Assert.Equal(8, next.Count);
		// Exactly one happy-hour notification is pending after this launch: the one for the newly
		// added day.
		DeviceNotifications.Scheduled added = Assert.Single(HappyHourNotes);
		Assert.Equal(DateTime.Now.Date.AddDays(7), added.fireUtc.ToLocalTime().Date);
		Assert.Equal(Localization.Localize(next[7]), added.message);
	}

	[Fact]
	public void APurchaserDrawsTheVipHappyHours()
	{
		Launch.Start();
		// Any non-zero purchase total puts the player in the VIP tier.
		Launch.Player.TotalPurchase = 4.99f;
		List<string> week = SpecialsManager.GetAllHappyHours();
		Assert.Equal(8, week.Count);
		Assert.Empty(week.Intersect(RegularOnly));
	}

	[Fact]
	public void AQueueKeptFromBeforeTheFirstPurchaseIsReplacedWithItsNotifications()
	{
		// Today's entry fits both tiers, tomorrow's only a player who never paid.
		List<object> kept = new List<object>
		{
			new Dictionary<string, object> { { "id", "3x_xp" }, { "starting", DateTime.Now.ToString(CultureInfo.InvariantCulture) } },
			new Dictionary<string, object> { { "id", RegularOnly[0] }, { "starting", DateTime.Now.AddDays(1).ToString(CultureInfo.InvariantCulture) } },
		};
		Launch.Start(scene: () =>
		{
			// The queue is stored before the first frame, together with the purchase, so the saved
			// regular-tier entry meets a player who has already paid.
			PlayerPrefs.SetString("happy_hour_queue", Json.Serialize(kept));
			Launch.Player.TotalPurchase = 4.99f;
		});
		List<string> week = SpecialsManager.GetAllHappyHours();
		// Today's entry is kept, while the entries after it are redrawn from the purchaser's tier.
		Assert.Equal("3x_xp", week[0]);
		Assert.Equal(8, week.Count);
		Assert.Empty(week.Intersect(RegularOnly));
		// The kept queue and the posted notifications agree.
		Assert.Equal(week.Skip(1).Select(Localization.Localize), HappyHourNotes.OrderBy(n => n.fireUtc).Select(n => n.message));
	}

	[Fact]
	public void TheCalendarLabelsSevenDaysFromTodayWithTheirHappyHours()
	{
		Launch.Start();
		UICalendarDay prefab = EngineHost.Load<UICalendarDay>();
		UICalendar calendar = EngineHost.Load<UICalendar>(c => c.dayPrefab = prefab.gameObject);
		List<string> week = SpecialsManager.GetAllHappyHours();
		// The seven day objects are sorted by name, which the index below treats as Monday first.
		UICalendarDay[] days = calendar.table.GetComponentsInChildren<UICalendarDay>(true).OrderBy(d => d.name).ToArray();
		Assert.Equal(7, days.Length);
		// DayOfWeek counts from Sunday = 0. Adding 6 mod 7 makes Monday 0 and Sunday 6; for
		// example, Sunday gives (0 + 6) % 7 = 6.
		int today = ((int)DateTime.Now.DayOfWeek + 6) % 7;
		for (int i = 0; i < 7; i++)
		{
			// Day i after today sits at (today + i) % 7. On a Saturday (5), i = 3 gives 8 % 7 = 1,
			// which is Tuesday.
			UICalendarDay day = days[(today + i) % 7];
			Assert.Equal(Localization.Localize(DateTime.Now.AddDays(i).DayOfWeek.ToString().ToLowerInvariant()), day.dayLabel.text);
			Assert.Equal(Localization.Localize(week[i]), day.detailLabel.text);
			// Only today's day carries the marker.
			Assert.Equal(i == 0, day.marker.activeSelf);
		}
	}

	[Fact]
	public void WhileHappyHourIsLockedTheCalendarOpensWithNoneListed()
	{
		// Raising the unlock level to 5 keeps happy hour locked for a new player.
		Launch.Start(scene: () => FeatureLocker.Instance.GetFeatureFromName("HAPPY HOUR").unlockLevel = 5);
		UICalendarDay prefab = EngineHost.Load<UICalendarDay>();
		UICalendar calendar = EngineHost.Load<UICalendar>(c => c.dayPrefab = prefab.gameObject);
		Assert.Empty(SpecialsManager.GetAllHappyHours());
		// Every day shows the localized "-----" placeholder.
		Assert.All(calendar.table.GetComponentsInChildren<UICalendarDay>(true), d => Assert.Equal(Localization.Localize("-----"), d.detailLabel.text));
		// Starting the manager with an empty schedule must write no exception to the log.
		Assert.DoesNotContain("Exception", Launch.Logged(() => { EngineHost.Load<HappyHourManager>(); EngineHost.Step(); }));
	}

	// The stored dates, as if the game were opened that many days later.
	static string ShiftDays(string json, int days)
	{
		object data = Json.Deserialize(json);
		// The stored value may be a single entry or a list, so a single entry is wrapped to use
		// one loop.
		List<object> list = data as List<object> ?? new List<object> { data };
		foreach (Dictionary<string, object> hh in list)
			hh["starting"] = DateTime.Parse(hh["starting"].ToString(), CultureInfo.InvariantCulture).AddDays(days).ToString(CultureInfo.InvariantCulture);
		// The original shape is serialized because the entries were changed in place.
		return Json.Serialize(data);
	}
}
