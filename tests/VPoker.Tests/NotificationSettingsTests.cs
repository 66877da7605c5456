// Local notifications and their settings (LocalNotificationsComponent, LocalNotificationsPlugin, PushNotificationSliders, UIPushSlider, ToggleableButton, PushNotifier).
using System;
using System.IO;
using System.Linq;
using pririto.plugins;
using UnityEngine;
using UI_PUSH_TYPE = PushNotificationSliders.UI_PUSH_TYPE;

public class NotificationSettingsTests
{
	// The settings screen as the scene holds it: the grid on the sliders' own object and a slider row prefab (kept out of
	// the live scene) whose slider reports to its row.
	static PushNotificationSliders OpenSettings()
	{
		GameObject assets = new GameObject("assets");
		assets.SetActive(false);
		UIPushSlider row = EngineHost.Load<UIPushSlider>(r =>
		{
			r.transform.parent = assets.transform;
			r.slider.eventReceiver = r.gameObject;
		});
		PushNotificationSliders screen = EngineHost.Load<PushNotificationSliders>(p =>
		{
			p.grid = p.gameObject.AddComponent<UIGrid>();
			p.prefab = row.gameObject;
			p.pushList.AddRange(new[] { UI_PUSH_TYPE.ALL, UI_PUSH_TYPE.BONUS_CREDITS, UI_PUSH_TYPE.COUPON_EXPIRATION, UI_PUSH_TYPE.EGG_HATCH, UI_PUSH_TYPE.HAPPY_HOUR });
		});
		EngineHost.Step();
		EngineHost.Step();
		return screen;
	}

	static UIPushSlider Row(PushNotificationSliders screen, UI_PUSH_TYPE type)
	{
		return screen.SliderList.Single(s => s.type == type);
	}

	static bool Schedules(NotificationType type)
	{
		LocalNotificationsPlugin.PostNotification(type, DateTime.UtcNow.AddHours(1));
		return DeviceNotifications.Pending.Any(n => n.type == (int)type);
	}

	[Fact]
	public void ATapOnASliderSwitchesItsTypeWhichStaysOffAcrossLaunches()
	{
		string folder = Path.Combine(Path.GetTempPath(), "vpoker-tests", Guid.NewGuid().ToString("N"));
		Launch.Start(folder: folder);
		PushNotificationSliders screen = OpenSettings();
		UIPushSlider coupons = Row(screen, UI_PUSH_TYPE.COUPON_EXPIRATION);
		Assert.Equal("Coupon Expiration", coupons.name.text);
		Assert.Equal(1f, coupons.slider.sliderValue);
		Assert.True(Schedules(NotificationType.COUPON_EXPIRATION));

		// One tap: off, the pending coupon reminder cancelled, no new one scheduled; other types go on.
		EngineHost.Tap(coupons.gameObject);
		Assert.Equal(0f, coupons.slider.sliderValue);
		Assert.False(coupons.light.activeSelf);
		Assert.False(LocalNotificationsPlugin.IsNotificationEnabled(NotificationType.COUPON_EXPIRATION));
		Assert.False(Schedules(NotificationType.COUPON_EXPIRATION));
		Assert.True(Schedules(NotificationType.EGG_HATCH));
		EngineHost.Tap(Row(screen, UI_PUSH_TYPE.HAPPY_HOUR).gameObject);
		Assert.False(Schedules(NotificationType.HAPPY_HOUR));

		// Kept: the next launch's sliders and a notification switch show it off.
		Launch.Start(folder: folder);
		screen = OpenSettings();
		Assert.Equal(0f, Row(screen, UI_PUSH_TYPE.COUPON_EXPIRATION).slider.sliderValue);
		Assert.Equal(1f, Row(screen, UI_PUSH_TYPE.EGG_HATCH).slider.sliderValue);
		Assert.Equal(0f, Row(screen, UI_PUSH_TYPE.HAPPY_HOUR).slider.sliderValue);
		Assert.Equal(0f, Row(screen, UI_PUSH_TYPE.ALL).slider.sliderValue);
		ToggleableButton toggle = EngineHost.Load<ToggleableButton>(t => t.gameObject.AddComponent<PushNotifier>().PushType = NotificationType.COUPON_EXPIRATION);
		EngineHost.Step();
		Assert.False(toggle.transform.Find("OnButton").gameObject.activeSelf);
		Assert.True(toggle.transform.Find("OffButton").gameObject.activeSelf);

		// A tap on "All" switches everything on again; a second tap switches everything off and cancels what is pending.
		EngineHost.Tap(Row(screen, UI_PUSH_TYPE.ALL).gameObject);
		Assert.True(LocalNotificationsPlugin.AllOn());
		Assert.True(screen.SliderList.All(s => s.slider.sliderValue == 1f));
		Assert.True(Schedules(NotificationType.COUPON_EXPIRATION));
		EngineHost.Tap(Row(screen, UI_PUSH_TYPE.ALL).gameObject);
		Assert.True(screen.SliderList.All(s => s.slider.sliderValue == 0f));
		Assert.False(Row(screen, UI_PUSH_TYPE.ALL).light.activeSelf);
		Assert.Empty(DeviceNotifications.Pending);
		Assert.False(Schedules(NotificationType.BONUS_CREDITS));
	}
}
