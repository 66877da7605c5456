// The window queue (WindowsManager, AbstractWindowsManager, ConnectionlessPopupManager, CameraManager, CameraOperator, CameraButtonActivate, TabWindowManager).
using System.Linq;
using UnityEngine;

public class WindowQueueTests
{
	/// <summary>
	/// Windows start inactive, so only the queue's activation makes them visible.
	/// </summary>
	static GameObject Window(string name)
	{
		GameObject window = new GameObject(name);
		window.SetActive(false);
		return window;
	}

	[Fact]
	public void QueuedWindowsShowOneAtATimeLowestPriorityIndexFirst()
	{
		Launch.Start();
		GameObject late = Window("late"), first = Window("first");
		AbstractWindowsManager.Instance.AddToQueue(late, 130);
		// The popup manager's prompt competes in the same queue as the plain windows.
		ConnectionlessPopupManager.EnableWindow<UpdateAppPrompt>();
		AbstractWindowsManager.Instance.AddToQueue(first, -4);
		// late is queued a second time with index 1, yet the prompt still shows before it.
		AbstractWindowsManager.Instance.AddToQueue(late, 1);
		GameObject prompt = ConnectionlessPopupManager.GetWindow<UpdateAppPrompt>().gameObject;

		EngineHost.Step();
		Assert.True(first.activeSelf);
		Assert.False(prompt.activeSelf || late.activeSelf);
		Assert.Equal(3, AbstractWindowsManager.Instance.DebugGetQueuedWindowsCount());

		// The player closes it (the window hides itself): the next one, by priority, shows.
		first.SetActive(false);
		EngineHost.Step();
		// Two steps give the manager time to notice the closed window and show the next one.
		EngineHost.Step();
		Assert.True(prompt.activeSelf);
		Assert.False(first.activeSelf || late.activeSelf);

		// A window taken out of the queue before its turn never shows.
		AbstractWindowsManager.Instance.RemoveFromQueue(late);
		// The prompt is already showing, and removing it hides it and empties the queue, as
		// checked after 0.2 s.
		AbstractWindowsManager.Instance.RemoveFromQueue(prompt);
		EngineHost.Run(0.2f);
		Assert.False(prompt.activeSelf || late.activeSelf);
		Assert.Equal(0, AbstractWindowsManager.Instance.DebugGetQueuedWindowsCount());
	}

	[Fact]
	public void AnOverlayHidesTheOtherCamerasAndBringsThemBack()
	{
		Launch.Start();
		EngineHost.Load<CameraManager>();
		Camera lobby = new GameObject("lobby camera").AddComponent<Camera>();
		CameraOperator overlay = EngineHost.Load<CameraOperator>(o =>
		{
			GameObject own = new GameObject("overlay camera");
			own.transform.parent = o.transform;
			own.AddComponent<Camera>();
			o.gameObject.SetActive(false);
		});
		// Passing true finds the camera even though its operator starts inactive.
		Camera overlayCamera = overlay.GetComponentInChildren<Camera>(true);
		CameraButtonActivate open = new GameObject("open").AddComponent<CameraButtonActivate>();
		open.cameraOperator = overlay;
		open.state = true;
		// close leaves state unset, unlike open, and tapping it closes the overlay.
		CameraButtonActivate close = new GameObject("close").AddComponent<CameraButtonActivate>();
		close.cameraOperator = overlay;

		EngineHost.Tap(open.gameObject);
		Assert.True(overlay.gameObject.activeSelf);
		// The test waits a full second before it expects the lobby camera to be off.
		EngineHost.Run(1f);
		Assert.False(lobby.enabled);
		Assert.True(overlayCamera.enabled);

		EngineHost.Tap(close.gameObject);
		// The lobby camera returns within one step, while the overlay object itself hides within a
		// further 0.5 s.
		EngineHost.Step();
		Assert.True(lobby.enabled);
		EngineHost.Run(0.5f);
		Assert.False(overlay.gameObject.activeSelf);

		// Opened again, it hides them again.
		EngineHost.Tap(open.gameObject);
		EngineHost.Run(1f);
		Assert.False(lobby.enabled);
	}

	[Fact]
	public void TabsShowOneWindowAtATime()
	{
		Launch.Start();
		GameObject[] tabs = { new GameObject("tab0"), new GameObject("tab1"), new GameObject("tab2") };
		TabWindowManager manager = EngineHost.Load<TabWindowManager>(t =>
			typeof(TabWindowManager).GetField("tabWindows", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(t, tabs));
		EngineHost.Step();
		Assert.Equal(new[] { true, false, false }, tabs.Select(t => t.activeSelf));
		manager.TabSelected(2);
		// TabSelected switches tabs at once, without a step.
		Assert.Equal(new[] { false, false, true }, tabs.Select(t => t.activeSelf));
	}
}
