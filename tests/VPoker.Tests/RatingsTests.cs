// Ratings, recommend and update prompts (RatingsFlow, AppRaterComponent, VPokerAppRaterComponent, UpdatePrompt, UpdateAppPrompt).
using System;
using System.Linq;
using UnityEngine;

public class RatingsTests
{
	/// <summary>
	/// Searches inactive children too and returns the first transform with the name. First throws
	/// if none matches.
	/// </summary>
	static GameObject Child(Component c, string name)
	{
		return c.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
	}

	/// <summary>
	/// Turning the object off and on again reruns the flow's enable step, which picks the window to
	/// show.
	/// </summary>
	static void Open(RatingsFlow flow)
	{
		flow.gameObject.SetActive(false);
		flow.gameObject.SetActive(true);
	}

	[Fact]
	public void RatingThenRecommendPromptFollowLevelsDatesAndCancels()
	{
		Launch.Start();
		// Waits out startup until device notifications have been cleared twice. The update test
		// below uses the same wait.
		Assert.True(EngineHost.RunUntil(() => DeviceNotifications.ClearedCount >= 2));
		Launch.Player.level = 10;
		// The level-up notice at level 10 is what the flow records as last_lvl_shown when it
		// opens.
		NotificationCenter.DefaultCenter.PostNotification(null, "OnLevelUp");
		// The popup sits hidden under the connection-less popup manager, as in the scene.
		RatingsFlow flow = EngineHost.Load<RatingsFlow>(r =>
		{
			r.transform.parent = ConnectionlessPopupManager.Instance.transform;
			r.gameObject.SetActive(false);
		});
		GameObject enjoying = Child(flow, "AreYouEnjoyingWindow");
		GameObject recommend = Child(flow, "WouldYouRecommendWindow");

		flow.gameObject.SetActive(true);
		Assert.True(enjoying.activeSelf);
		Assert.False(recommend.activeSelf);
		Assert.Equal(10, PlayerPrefs.GetInt("last_lvl_shown"));
		// SendMessage calls the flow's handler by name, as the popup's buttons would.
		flow.SendMessage("cancel");
		Assert.False(flow.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("ratings_times_canceled"));

		// Five levels on, the rating prompt waits for its 3 days, so the recommend prompt comes.
		Launch.Player.level = 15;
		NotificationCenter.DefaultCenter.PostNotification(null, "OnLevelUp");
		Open(flow);
		Assert.True(recommend.activeSelf);
		Assert.False(enjoying.activeSelf);
		flow.SendMessage("clickedRecommend");
		Assert.Equal(1, PlayerPrefs.GetInt("inviter_has_rated"));

		// Four days later the rating prompt is back; after the third cancel it never returns.
		PlayerPrefs.SetString("ratings_last_prompted", DateTime.UtcNow.AddDays(-4).ToString(System.Globalization.CultureInfo.InvariantCulture));
		Open(flow);
		Assert.True(enjoying.activeSelf);
		flow.SendMessage("cancel");
		PlayerPrefs.SetString("ratings_last_prompted", DateTime.UtcNow.AddDays(-4).ToString(System.Globalization.CultureInfo.InvariantCulture));
		Open(flow);
		flow.SendMessage("cancel");
		// The window is hidden by hand before the last open. The false check then shows the flow
		// did not bring it back after three cancels.
		NGUITools.SetActive(enjoying, false);
		PlayerPrefs.SetString("ratings_last_prompted", DateTime.UtcNow.AddDays(-4).ToString(System.Globalization.CultureInfo.InvariantCulture));
		Open(flow);
		Assert.False(enjoying.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("ratings_times_canceled"));
	}

	/// <summary>
	/// Doubled braces are literal braces for string.Format. {0} is the minimum version and is
	/// reused in the message, so "1.10" gives "Version 1.10 is out".
	/// </summary>
	const string Knob = "{{\"enabled\":true,\"min_version\":\"{0}\",\"message\":\"Version {0} is out\",\"button\":\"Get it\",\"url\":\"http://store.example/vpoker\"}}";

	[Fact]
	public void UpdatePromptShowsWhenTheKnobAsksForANewerVersion()
	{
		// The knob is stored in prefs inside the scene callback, before startup reads it.
		Launch.Start(scene: () => PlayerPrefs.SetString("update_prompt", string.Format(Knob, "1.10")));
		UpdateAppPrompt prompt = ConnectionlessPopupManager.GetWindow<UpdateAppPrompt>();
		Assert.True(EngineHost.RunUntil(() => prompt.gameObject.activeSelf));
		Assert.Equal("Version 1.10 is out", Child(prompt, "message").GetComponent<UILabel>().text);
		Assert.Equal("Get it", Child(prompt, "clickButton").GetComponent<UILabel>().text);

		// Launch.Logged returns the log lines written during the action, and the open-URL line
		// shows the button's link was followed.
		Assert.Contains("Application.OpenURL: http://store.example/vpoker", Launch.Logged(() => prompt.SendMessage("updateClicked")));
		Assert.False(prompt.gameObject.activeSelf);

		// The running client (1.0) is not older than 1.0: no prompt after the server's answer.
		Launch.Start(scene: () => PlayerPrefs.SetString("update_prompt", string.Format(Knob, "1.0")));
		// After the same startup wait plus one step, a min_version of 1.0 leaves the prompt
		// hidden.
		Assert.True(EngineHost.RunUntil(() => DeviceNotifications.ClearedCount >= 2));
		EngineHost.Step();
		Assert.False(ConnectionlessPopupManager.GetWindow<UpdateAppPrompt>().gameObject.activeSelf);
	}
}
