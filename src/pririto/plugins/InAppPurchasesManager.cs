using System;
using System.Collections.Generic;
using UnityEngine;

namespace pririto.plugins
{
	/// <summary>
	/// The game's door to the platform store (App.Purchases). The game names products by their
	/// package tag, e.g. "vpoker_credits1"; the store knows them with a 3-character store prefix,
	/// "gp.vpoker_credits1", and reports completed purchases under that id, which the listeners
	/// strip with Substring(3).
	/// </summary>
	public class InAppPurchasesManager
	{
		private const string STORE_PREFIX = "gp.";

		private static InAppPurchasesManager instance;

		private List<Action<string>> completedListeners = new List<Action<string>>();
		private List<Action<string>> failedListeners = new List<Action<string>>();
		private string initializedKey = null;

		public static InAppPurchasesManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new InAppPurchasesManager();
				}
				return instance;
			}
		}

		/// <summary>
		/// Called at start and on every resume: the store is set up again only when the key changes.
		/// </summary>
		public void Init(string publicKey)
		{
			if (initializedKey != null && initializedKey == publicKey)
			{
				return;
			}
			initializedKey = publicKey;
			StoreService.Init(publicKey);
		}

		public bool Logging
		{
			set { StoreService.Logging = value; }
		}

		public void QueryInventory(string[] productIds)
		{
			if (productIds == null)
			{
				productIds = new string[0];
			}
			string[] storeIds = new string[productIds.Length];
			for (int i = 0; i < productIds.Length; i++)
			{
				storeIds[i] = STORE_PREFIX + productIds[i];
			}
			StoreService.QueryInventory(storeIds);
		}

		public void Purchase(string productId)
		{
			Debug.Log("InAppPurchasesManager: purchasing " + productId);
			StoreService.Purchase(STORE_PREFIX + productId, onPurchaseCompleted, onPurchaseFailed);
		}

		/// <summary>
		/// Every listener is kept: each completed or failed purchase goes to all of them.
		/// </summary>
		public void addPurchaseListener(Action<string> completed, Action<string> failed)
		{
			if (completed != null)
			{
				completedListeners.Add(completed);
			}
			if (failed != null)
			{
				failedListeners.Add(failed);
			}
		}

		private void onPurchaseCompleted(string storeId)
		{
			Debug.Log("InAppPurchasesManager: purchase completed " + storeId);
			notify(completedListeners, storeId);
		}

		private void onPurchaseFailed(string message)
		{
			Debug.Log("InAppPurchasesManager: purchase failed " + message);
			notify(failedListeners, message);
		}

		// A listener that throws is logged and does not keep the others from hearing.
		private void notify(List<Action<string>> listeners, string value)
		{
			foreach (Action<string> listener in listeners.ToArray())
			{
				try
				{
					listener(value);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
	}
}
