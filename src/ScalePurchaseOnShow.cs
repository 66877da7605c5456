/*
 * Fills three BuyItem containers with credit packages or bundles on every enable and turns their
 * clicks into purchases or free grants. OnEnable calls DoInitialize, which creates missing
 * containers from BuyItemPrefab and subscribes once to their clicks and to App.Purchases results,
 * then chooses offers from the player's MaxItemPurchased. A paid click records its id and waits
 * for a matching PurchaseSuccess; a free click credits the player at once. Both paths raise
 * ItemCollected.
 */
using UnityEngine;
using System;
using pririto.storage;

public class ScalePurchaseOnShow : MonoBehaviour 
{
	#region Fields/Properties
	
	/// <summary>
	/// Chooses bundles from App.DataHandler instead of credit packages from PackagesManager.
	/// </summary>
	[SerializeField]
	private bool isBundles;
	/// <summary>
	/// When true, a click locks all three containers until a purchase fails or the object is
	/// enabled again.
	/// </summary>
	[SerializeField]
	private bool lockContainers;
	/// <summary>
	/// Pins containerOne to index 0 and fills only the other two containers from the player's
	/// progress.
	/// </summary>
	[SerializeField]
	private bool containerOneAlwaysZeroIndex;
	/// <summary>
	/// Bundle mode only: shifts the default start index by one and serves as the fallback when the
	/// computed index is 0.
	/// </summary>
	[SerializeField]
	private bool skipZeroIndex;
	[SerializeField]
	private GameObject BuyItemPrefab;
	[SerializeField]
	private GameObject ParentOfBuyItems;
	public BuyItem containerOne;
	public BuyItem containerTwo;
	public BuyItem containerThree;
	
	private bool isAnticipatingPurchaseResult = false;
	private bool hasInitialized = false;
	private string lastClickedItemId = string.Empty;

	public event EventHandler ItemCollected;
	#endregion
	
	#region Methods

	/// <summary>
	/// Runs on every enable; the subscriptions happen once, but unlocking all three containers
	/// repeats each time.
	/// </summary>
	private void DoInitialize()
	{
		if (!this.hasInitialized)
		{
			if (null != this.BuyItemPrefab)
			{
				if (null == this.containerOne)
				{
					GameObject generatedContainerOne = NGUITools.AddChild(this.ParentOfBuyItems, this.BuyItemPrefab);
					this.containerOne = generatedContainerOne.GetComponent<BuyItem>();
				}
				
				if (null == this.containerTwo)
				{
					GameObject generatedContainerTwo = NGUITools.AddChild(this.ParentOfBuyItems, this.BuyItemPrefab);
					this.containerTwo = generatedContainerTwo.GetComponent<BuyItem>();
				}
				
				if (null == this.containerThree)
				{
					GameObject generatedContainerThree = NGUITools.AddChild(this.ParentOfBuyItems, this.BuyItemPrefab);
					this.containerThree = generatedContainerThree.GetComponent<BuyItem>();
				}
			}

			Debug.LogWarning(">>>>>> First time ScalePurchaseOnShow initializing...");
			
			this.containerOne.ItemClicked += this.HandleContainerClicked;
			this.containerTwo.ItemClicked += this.HandleContainerClicked;
			this.containerThree.ItemClicked += this.HandleContainerClicked;

			App.Purchases.addPurchaseListener(this.PurchaseSuccess, this.PurchaseFailed);
			this.hasInitialized = true;
		}
		
		this.containerOne.SetLocked(false);
		this.containerTwo.SetLocked(false);
		this.containerThree.SetLocked(false);
	}
	
	void PurchaseSuccess(string packageId)
	{
		// The three leading characters are dropped before comparing with the id stored on click; a
		// success for another id is ignored but still clears the waiting flag.
		packageId = packageId.Substring(3); // strip the crap off the front
		if ((packageId == this.lastClickedItemId) && this.isAnticipatingPurchaseResult)
		{
			this.RaiseItemCollected();
		}
		
		this.isAnticipatingPurchaseResult = false;
	}
	
	void PurchaseFailed(string message)
	{
		this.containerOne.SetLocked(false);
		this.containerTwo.SetLocked(false);
		this.containerThree.SetLocked(false);
	
		this.lastClickedItemId = string.Empty;
		this.isAnticipatingPurchaseResult = false;
	}
	
	private void HandleContainerClicked(object sender, EventArgs e)
	{
		Debug.Log("Handling Click of " + sender);
		this.containerOne.SetLocked(this.lockContainers);
		this.containerTwo.SetLocked(this.lockContainers);
		this.containerThree.SetLocked(this.lockContainers);
		
		// Paid items wait for PurchaseSuccess; free items add credits, keys and eggs to the
		// player, save, post UpdatePlayerStats and raise ItemCollected at once.
		BuyItem buyItem = sender as BuyItem;
		if (!buyItem.isFree)
		{
			this.lastClickedItemId = buyItem.id;
			this.isAnticipatingPurchaseResult = true;
			App.Purchases.Purchase(buyItem.id);
		}
		else
		{
			App.DataHandler.getPlayer().AddCredits(buyItem.CreditsAmount);
			App.DataHandler.getPlayer().keys += buyItem.KeysAmount;
			
			for (int i = 0; i < buyItem.EggsAmount; i++)
			{
				App.DataHandler.getPlayer().addEgg();
			}
			
			App.DataHandler.savePlayer();
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
			
			this.RaiseItemCollected();
		}
	}
	
	private void OnEnable()
	{
		this.DoInitialize();
		
		// i is 1 with skipZeroIndex, moving the default bundle range from 0..2 to 1..3 and so past
		// the free bundle at index 0.
		int i = this.skipZeroIndex ? 1 : 0;		
		if (this.isBundles)
		{
			if (App.DataHandler.getPlayer().MaxItemPurchased == " ")
			{
				this.PopulateBundle(this.containerOne, (0 + i));
				this.PopulateBundle(this.containerTwo, (1 + i));
				this.PopulateBundle(this.containerThree, (2 + i));
			}
			else
			{
				string maxItemPurchased = App.DataHandler.getPlayer().MaxItemPurchased;
				// Only the last character of MaxItemPurchased is parsed, so it must end in a
				// digit; a value ending in 7 gives 7.
				int maxIndex = int.Parse(maxItemPurchased.Substring(maxItemPurchased.Length-1, 1));
				
				// Values above 1 drop by one, so 7 becomes 6 while 1 and 0 stay.
				if(maxIndex > 1)
					maxIndex--;
					
				int totalBundles = App.DataHandler.GetBundlesCount();
				int deductBy = (this.containerOneAlwaysZeroIndex) ? 2 : 3;
				
				// Keeps the last index read within range: with 8 bundles and deductBy 3, maxIndex
				// 6 becomes 5, filling 5, 6, 7. A result of 0 falls back to i instead.
				if ((maxIndex + deductBy) > (totalBundles - 1))
				{
					maxIndex = totalBundles - deductBy;
				}
				else if(maxIndex == 0)
				{
					maxIndex = i;
				}

				if (this.containerOneAlwaysZeroIndex)
				{
					this.PopulateBundle(this.containerOne, 0);
					this.PopulateBundle(this.containerTwo, maxIndex);
					this.PopulateBundle(this.containerThree, ++maxIndex);
				}
				else
				{
					this.PopulateBundle(this.containerOne, maxIndex);
					this.PopulateBundle(this.containerTwo, ++maxIndex);
					this.PopulateBundle(this.containerThree, ++maxIndex);
				
				}
			}
		}
		else
		{
			if (App.DataHandler.getPlayer().MaxItemPurchased == " ")
			{
				// Without a recorded purchase, credit packages 1, 2 and 3 go to containers three,
				// two and one, so container one gets the highest index.
				this.PopulateGroup(this.containerThree, PackagesManager.GetPackageByIndex("credits", 1));
				this.PopulateGroup(this.containerTwo, PackagesManager.GetPackageByIndex("credits", 2));
				this.PopulateGroup(this.containerOne, PackagesManager.GetPackageByIndex("credits", 3));
			}
			else
			{
				string maxItemPurchased = App.DataHandler.getPlayer().MaxItemPurchased;
				int maxIndex = int.Parse(maxItemPurchased.Substring(maxItemPurchased.Length-1, 1));
				int totalOffers = PackagesManager.GetPackages("credits").Count;
				int deductBy = (this.containerOneAlwaysZeroIndex) ? 2 : 3;
			
				Debug.Log("max: " + maxIndex + " deduct: " + deductBy);
			
				// Caps the start so the last index read is totalOffers - 1: with 6 offers and
				// deductBy 3, a parsed 5 becomes 3, filling containers three, two, one with 3, 4,
				// 5.
				if (maxIndex > (totalOffers - deductBy))
				{
					maxIndex = totalOffers - deductBy;
				}
				
				Debug.Log("max = " + maxIndex);

				if (this.containerOneAlwaysZeroIndex)
				{
					this.PopulateGroup(this.containerOne, PackagesManager.GetPackageByIndex("credits", 0));
					this.PopulateGroup(this.containerTwo, PackagesManager.GetPackageByIndex("credits", maxIndex));
					this.PopulateGroup(this.containerThree, PackagesManager.GetPackageByIndex("credits", ++maxIndex));
				}
				else
				{
					this.PopulateGroup(this.containerThree, PackagesManager.GetPackageByIndex("credits", maxIndex));
					this.PopulateGroup(this.containerTwo, PackagesManager.GetPackageByIndex("credits", ++maxIndex));
					this.PopulateGroup(this.containerOne, PackagesManager.GetPackageByIndex("credits", ++maxIndex));
				}
			}
		}
	}
	
	private void PopulateGroup(BuyItem itemGroup, JsonDictionary itemDefinition)
	{
		int credits = PackagesManager.GetTotalAmountByPackage(itemDefinition);
		float price = itemDefinition.getFloat("price", 0.0f);
		string tag = itemDefinition.getString("tag", string.Empty);
		itemGroup.Setup(price, credits, tag);
	}
	
	private void PopulateBundle(BuyItem bundleGroup, int bundleIndex)
	{
		JsonDictionary itemDefinition = new JsonDictionary();
		
		// Index 0 is not read from data: it shows a zero-price package of the level credit bonus
		// and the player's level keys, with no eggs or power-ups.
		if(bundleIndex == 0)
		{
			int credits = Economy.getLevelCreditBonus();
			int keys = App.DataHandler.getPlayer().levelKeysCollected;
			
			bundleGroup.Setup(0.0f, credits, keys, 0, 0, "specialFreePackage");
			return;
		}
		
		itemDefinition = App.DataHandler.GetBundleByIndex(bundleIndex);
		JsonDictionary rewards = itemDefinition.getJsonDictionary("rewards");
		bundleGroup.Setup(itemDefinition.getFloat("price", 0.0f),
			rewards.getInt("credits", 0),
			rewards.getInt("keys", 0),
			rewards.getInt("eggs", 0),
			rewards.getInt("powerups", 0),
			itemDefinition.getString("id", string.Empty));
	}

	private void RaiseItemCollected()
	{
		Debug.LogWarning("################Raising Item Collected");
		EventHandler collectedEvent = this.ItemCollected;
		if (collectedEvent != null)
		{
			collectedEvent(this, EventArgs.Empty);
		}		
	}
	
	/// <summary>
	/// Index 0, 1 and 2 map to containers one, two and three; any other index changes nothing.
	/// </summary>
	public void SetCreditsAwarded(int amount, int index)
	{
		if (index == 0)
			this.containerOne.CreditsAmount = amount;
			
		if (index == 1)
			this.containerTwo.CreditsAmount = amount;
			
		if (index == 2)
			this.containerThree.CreditsAmount = amount;
	}
	
	public void SetBuyItemMultiplier(float multiplier, int index)
	{
		if (index == 0)
			this.containerOne.Multiplier = multiplier;
			
		if (index == 1)
			this.containerTwo.Multiplier = multiplier;
			
		if (index == 2)
			this.containerThree.Multiplier = multiplier;
	}
	
	#endregion
}
