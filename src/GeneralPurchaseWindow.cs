using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The store. It sits on an object of the scene that stays active (so FindObjectOfType finds it),
/// holds the store window object, opens it through the windows manager on the tab that was asked
/// for, and is the caller that receives a purchase's result from the data handler.
/// </summary>
public class GeneralPurchaseWindow : MonoBehaviour
{
	/// <summary>
	/// Who opened the store. Mirrors PurchaseWithCaller.PurchaseCaller.
	/// </summary>
	public enum CALLER_CONTEXT
	{
		CollectBonus,
		Store,
		OutOfCredits,
		LevelUpWindow
	}

	// The window shown as the store; its tabs are chosen through the TabWindowManager under it.
	[SerializeField]
	private GameObject buyWindow;

	// Tab names in the order of the TabWindowManager's tabWindows, named after the package kinds.
	[SerializeField]
	private string[] tabNames = new string[] { PackagesManager.CREDITS, PackagesManager.KEYS, PackagesManager.EGGS, PackagesManager.POWERUPS };

	// The rows of the keys and eggs tabs, one per pack in PackagesManager's order.
	[SerializeField]
	private PurchaseItem[] keyItems = new PurchaseItem[0];
	[SerializeField]
	private PurchaseItem[] eggItems = new PurchaseItem[0];

	/// <summary>
	/// Set by the caller before ShowBuyWindow; it holds for that one opening and goes back to Store
	/// when the window closes.
	/// </summary>
	public CALLER_CONTEXT context = CALLER_CONTEXT.Store;

	private const string CURRENCY_SPRITE = "coins";
	private const string BLUE_SPRITE_SUFFIX = "_blue";

	private int pendingTab = -1;
	private bool wasShown = false;

	private static GeneralPurchaseWindow _Instance = null;
	public static GeneralPurchaseWindow Instance
	{
		get
		{
			if( null == _Instance )
			{
				_Instance = FindObjectOfType(typeof(GeneralPurchaseWindow)) as GeneralPurchaseWindow;
			}
			return _Instance;
		}
	}

	private GameObject Window
	{
		get
		{
			// Without a window object of its own, the component's object is the window.
			return (null != buyWindow) ? buyWindow : gameObject;
		}
	}

	void Awake()
	{
		// The store starts closed; ShowBuyWindow opens it.
		if (null != buyWindow && buyWindow != gameObject)
		{
			NGUITools.SetActive(buyWindow, false);
		}
	}

	void Start()
	{
		// The data handler only hands a purchase's result to the callbacks set here; nothing
		// else registers them. The cancel callback is called without a null check, so both are
		// always given.
		if (App.DataHandler != null)
		{
			App.DataHandler.setPurchaseCallbacks(OnPurchaseSucceeded, OnPurchaseCancelled);
		}
		SetupItems(keyItems, PackagesManager.KEYS);
		SetupItems(eggItems, PackagesManager.EGGS);
	}

	void Update()
	{
		bool shown = Window.activeInHierarchy;

		// The tab is chosen again once the window has been up for a frame, since the tab manager
		// selects its first tab in its own Start, on the window's first showing.
		if (shown && wasShown && pendingTab >= 0)
		{
			SelectTab(pendingTab);
			pendingTab = -1;
		}

		// Closed from anywhere (its close button, the windows manager, CloseBuyWindow).
		if (!shown && wasShown)
		{
			context = CALLER_CONTEXT.Store;
			pendingTab = -1;
		}
		wasShown = shown;
	}

	/// <summary>
	/// Opens the store. The argument is the object that asks for it (a GameObject), a tab name
	/// ("credits", "keys", "eggs", "powerups") or null; anything but a tab name opens the credits.
	/// </summary>
	public void ShowBuyWindow(object callerOrTab)
	{
		string tab = callerOrTab as string;
		GameObject caller = callerOrTab as GameObject;
		if (string.IsNullOrEmpty(tab))
		{
			tab = PackagesManager.CREDITS;
		}

		Debug.Log("GeneralPurchaseWindow: opening the store on " + tab + " for " + context + (null != caller ? " (" + caller.name + ")" : string.Empty));

		int tabIndex = System.Array.IndexOf(tabNames, tab);
		if (tabIndex >= 0)
		{
			SelectTab(tabIndex);
		}

		if (Window.activeInHierarchy)
		{
			// Already up: the tab switch above is all there is to do.
			return;
		}

		pendingTab = tabIndex;
		if (AbstractWindowsManager.Instance != null)
		{
			AbstractWindowsManager.Instance.AddToQueue(Window);
		}
		else
		{
			NGUITools.SetActive(Window, true);
		}
	}

	public void CloseBuyWindow()
	{
		if (AbstractWindowsManager.Instance != null)
		{
			// Takes it off the screen if it is the window shown, or out of the queue if it waits.
			AbstractWindowsManager.Instance.RemoveFromQueue(Window);
		}
		NGUITools.SetActive(Window, false);
		context = CALLER_CONTEXT.Store;
		pendingTab = -1;
	}

	/// <summary>
	/// Sent by PurchaseWithCaller with its package number, counted from 1: buys that credit pack.
	/// </summary>
	public void PurchaseMiniWindow(int packageNumber)
	{
		PurchasePackage(PackagesManager.GetIdByIndex(PackagesManager.CREDITS, packageNumber - 1));
	}

	// Buys the pack with that id; the keys and eggs rows hand it back on a click.
	private void PurchasePackage(string packageId)
	{
		App.Tracker.track(Events.STORE_PACK_SELECTED, packageId);
		App.Purchases.Purchase(packageId);
	}

	/// <summary>
	/// The currency icon of this edition, e.g. "coins" or "coins_blue".
	/// </summary>
	public string CurrencySpriteName()
	{
		return CURRENCY_SPRITE + CurrencySpriteSuffix();
	}

	/// <summary>
	/// Added to the credit sprite names: empty for Video Poker, "_blue" for Video Poker Blue, whose
	/// credit packs are tagged "vpoker_blue_credits".
	/// </summary>
	public string CurrencySpriteSuffix()
	{
		if (VPokerApp.getGame() == VPokerApp.GameNames.VideoPokerBlue)
		{
			return BLUE_SPRITE_SUFFIX;
		}
		return string.Empty;
	}

	private void SetupItems(PurchaseItem[] items, string packageType)
	{
		for (int i = 0; i < items.Length; i++)
		{
			items[i].Setup(PackagesManager.GetPriceByIndex(packageType, i), PackagesManager.GetCreditsAmountByIndex(packageType, i), PackagesManager.GetIdByIndex(packageType, i), PurchasePackage);
		}
	}

	private void SelectTab(int index)
	{
		TabWindowManager[] tabs = Window.GetComponentsInChildren<TabWindowManager>(true);
		if (tabs.Length > 0)
		{
			tabs[0].TabSelected(index);
		}
	}

	/// <summary>
	/// A purchase went through and the data handler granted it: the stats are refreshed and the
	/// store plays the bought package on its tab (the index is the package number).
	/// </summary>
	private void OnPurchaseSucceeded(Dictionary<string, int> rewards, int packageIndex, string packageType, int additionalAmount)
	{
		Debug.Log("GeneralPurchaseWindow: bought " + packageType + " " + packageIndex + ", card bonus " + additionalAmount);
		App.Tracker.track(Events.STORE_PURCHASE_SUCCESS, packageType);
		if (rewards["keys"] > 0)
		{
			App.Tracker.track(Events.PURCHASE_KEYS, "Quantity", rewards["keys"]);
		}
		if (rewards["eggs"] > 0)
		{
			App.Tracker.track(Events.PURCHASE_EGGS, "Quantity", rewards["eggs"]);
		}

		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");

		if (!Window.activeInHierarchy)
		{
			return;
		}

		int tabIndex = System.Array.IndexOf(tabNames, packageType);
		if (tabIndex >= 0)
		{
			SelectTab(tabIndex);
		}
		foreach (ItemView view in Window.GetComponentsInChildren<ItemView>(true))
		{
			if (ViewKind(view) == packageType)
			{
				view.PlayPresetEffect(packageIndex);
			}
		}
	}

	private void OnPurchaseCancelled(string message)
	{
		// The store stays open, so another package can be picked.
		Debug.Log("GeneralPurchaseWindow: purchase not completed: " + message);
		App.Tracker.track(Events.STORE_PURCHASE_FAILED, message);
	}

	private static string ViewKind(ItemView view)
	{
		if (view is ItemViewCoins) return PackagesManager.CREDITS;
		if (view is ItemViewKeys) return PackagesManager.KEYS;
		if (view is ItemViewEggs) return PackagesManager.EGGS;
		if (view is ItemViewPowerups) return PackagesManager.POWERUPS;
		return string.Empty;
	}
}
