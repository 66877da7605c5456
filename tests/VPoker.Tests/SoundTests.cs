// The sound setting switches the sound and is kept; a clip plays.
using System.IO;
using System.Reflection;
using UnityEngine;

public class SoundTests
{
	/// <summary>
	/// Writes a private instance field by reflection; GetField returns null when no non-public
	/// instance field has that name, so a misspelled name fails at SetValue with a
	/// NullReferenceException.
	/// </summary>
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	// The settings' sound toggle as the scene holds it: its On and Off sprites are buttons, and it tells the
	// SoundButtonManager and keeps its state under "AudioPlaybackEnabled".
	static ToggleableButton OpenSoundToggle()
	{
		SoundButtonManager manager = EngineHost.Load<SoundButtonManager>();
		return EngineHost.Load<ToggleableButton>(t =>
		{
			foreach (string side in new[] { "OnButton", "OffButton" })
			{
				ButtonClickedEvent button = EngineHost.Load<ButtonClickedEvent>();
				// The UIButtonMessage turns a tap on this side into the RaiseClicked message,
				// which is how a tap on either sprite reaches the toggle.
				button.gameObject.AddComponent<UIButtonMessage>().functionName = "RaiseClicked";
				button.transform.parent = t.transform;
				Set(t, side, button);
			}
			Set(t, "followers", new ToggleableButton[0]);
			Set(t, "sendNotifications", true);
			Set(t, "functionName", "OnSoundOnOffPressed");
			Set(t, "objectsToNotify", new[] { manager.gameObject });
			Set(t, "isSavedState", true);
			Set(t, "savedStateKey", "AudioPlaybackEnabled");
		});
	}

	/// <summary>
	/// Reads the private OnButton or OffButton field back by reflection and returns its game
	/// object, so the test can check which side is shown and tap it.
	/// </summary>
	static GameObject Side(ToggleableButton toggle, string side)
	{
		return ((ButtonClickedEvent)toggle.GetType().GetField(side, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(toggle)).gameObject;
	}

	[Fact]
	public void SoundToggleSwitchesTheSoundAndTheChoiceIsKeptForTheNextStart()
	{
		// A new folder under the temp path is passed to both starts, so the second Launch.Start
		// reads back what the first one stored.
		string folder = Path.Combine(Path.GetTempPath(), "vpoker-tests", System.Guid.NewGuid().ToString("N"));
		Launch.Start(folder: folder);
		ToggleableButton toggle = OpenSoundToggle();
		EngineHost.Step();
		// Nothing is stored yet, so sound starts on: the On side shows and the listener volume is
		// 1.
		Assert.True(Side(toggle, "OnButton").activeSelf);
		Assert.False(Side(toggle, "OffButton").activeSelf);
		Assert.Equal(1f, AudioListener.volume);

		// Tapping the shown On side turns sound off: the volume becomes 0, the Off side shows, and
		// 0 is stored under AudioPlaybackEnabled.
		EngineHost.Tap(Side(toggle, "OnButton"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Side(toggle, "OffButton").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("AudioPlaybackEnabled"));

		// On a second start in the same folder, the stored 0 is read back, so the volume is 0 and
		// the Off side shows before any tap.
		Launch.Start(folder: folder);
		toggle = OpenSoundToggle();
		EngineHost.Step();
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Side(toggle, "OffButton").activeSelf);
		EngineHost.Tap(Side(toggle, "OffButton"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(Side(toggle, "OnButton").activeSelf);
	}

	[Fact]
	public void TheScenesSoundManagerPlaysAClip()
	{
		Launch.Start();
		AudioClip win = new AudioClip();
		SoundManager.Instance.bigWin = win;
		// A null clip plays nothing, so the last clip played at a point stays null.
		SoundManager.Instance.playSound(null);
		Assert.Null(AudioSource.lastPlayedAtPoint);
		// Given the bigWin clip assigned above, playSound plays that same clip object at a point.
		SoundManager.Instance.playSound(SoundManager.Instance.bigWin);
		Assert.Same(win, AudioSource.lastPlayedAtPoint);
	}
}
