// Scene navigation, quit, the drop-down list and a fired message (LoadSceneButton, QuitGameButton,
// DropDownButtonList, GenericMessageScript).
using System.Reflection;
using UnityEngine;

public class NavigationTests
{
	[Fact]
	public void LoadSceneButtonLoadsItsSceneAfterTheDelayUnlessDisabled()
	{
		Launch.Start();
		LoadSceneButton off = EngineHost.Load<LoadSceneButton>(b => { b.sceneName = "Lobby"; b.enabled = false; });
		EngineHost.Tap(off.gameObject);
		LoadSceneButton button = EngineHost.Load<LoadSceneButton>(b => { b.sceneName = "Table"; b.delay = 0.5f; });
		EngineHost.Tap(button.gameObject);
		EngineHost.Run(0.4f);
		Assert.NotEqual("Table", Application.loadedLevelName);
		EngineHost.Run(0.2f);
		Assert.Equal("Table", Application.loadedLevelName);
		Assert.True(button == null);
		EngineHost.Run(0.5f);
		Assert.Equal("Table", Application.loadedLevelName);
	}

	[Fact]
	public void QuitButtonTracksFlushesAndQuits()
	{
		Launch.Start();
		QuitGameButton quit = EngineHost.Load<QuitGameButton>();
		EngineHost.Tap(quit.gameObject);
		Assert.True(Application.quitRequested);
		Assert.Equal(1, Amplitude.Instance.FlushCount);
		Assert.Equal(0, Amplitude.Instance.Unsent);
	}

	[Fact]
	public void DropDownListFitsItsBackgroundToTheActiveButtons()
	{
		Launch.Start();
		DropDownButtonList list = EngineHost.Load<DropDownButtonList>(d => d.yOffset = 20f);
		foreach (string name in new[] { "B", "A", "C" })
		{
			GameObject button = new GameObject(name);
			button.transform.parent = list.table.transform;
			button.transform.localScale = new Vector3(100f, 30f, 1f);
			button.AddComponent<UISprite>();
			button.AddComponent<BoxCollider>();
			button.SetActive(name != "C");
		}
		EngineHost.Run(0.2f);
		// A then B stacked from the top; the background reaches B's bottom (30 + its 30 height) plus the offset.
		Assert.Equal(-30f, list.table.transform.Find("B").localPosition.y);
		Assert.Equal(-30f, list.scaleNode.transform.localPosition.y);
		Assert.Equal(80f, list.background.transform.localScale.y, 3);
	}

	static GenericMessageScript Message(params (string, object)[] settings)
	{
		return EngineHost.Load<GenericMessageScript>(m =>
		{
			foreach (var setting in settings)
				typeof(GenericMessageScript).GetField(setting.Item1, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m, setting.Item2);
		});
	}

	[Fact]
	public void FiredMessageCarriesItsNumberToTheReceiver()
	{
		Launch.Start();
		StoreTests.NoHappyHour();
		StoreService.PaysPurchases = true;
		int credits = Launch.Player.credits;
		// As the inspector wires it: the store window buys credit pack 1 (1000, and the card's 10%).
		Message(("eventReceiver", GeneralPurchaseWindow.Instance.gameObject), ("methodName", "PurchaseMiniWindow"), ("argumentValue", "1"), ("argumentIsInt", true)).Fire();
		Assert.Equal(credits + 1100, Launch.Player.credits);

		// With no number flag (the default) the message still goes: here to a list that hides its items.
		GameObject item = new GameObject("item");
		DisableItems items = EngineHost.Load<DisableItems>(d => d.List = new System.Collections.Generic.List<GameObject> { item });
		Message(("eventReceiver", items.gameObject), ("methodName", "Disable")).Fire();
		Assert.False(item.activeSelf);
	}
}
