// Stand-in for the platform's in-app store: it answers unpaid, a purchase ends cancelled unless a test sets PaysPurchases.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class StoreService
{
	/// <summary>Only a test's own code sets this to true; then purchases succeed.</summary>
	public static bool PaysPurchases;
	/// <summary>When set, each call writes a line to the log.</summary>
	public static bool Logging;
	/// <summary>The key of the last Init.</summary>
	public static string PublicKey;
	/// <summary>The product ids of the last inventory query.</summary>
	public static List<string> Products = new List<string>();

	public static void Init(string publicKey)
	{
		PublicKey = publicKey;
		Log("Init");
	}

	public static void QueryInventory(string[] productIds)
	{
		Products = productIds == null ? new List<string>() : new List<string>(productIds);
		Log("QueryInventory: " + string.Join(", ", Products));
	}

	/// <summary>Synchronous: succeeded(productId) when PaysPurchases, else failed("cancelled").</summary>
	public static void Purchase(string productId, Action<string> succeeded, Action<string> failed)
	{
		if (PaysPurchases)
		{
			Log("Purchase paid: " + productId);
			if (succeeded != null)
			{
				succeeded(productId);
			}
		}
		else
		{
			Log("Purchase cancelled: " + productId);
			if (failed != null)
			{
				failed("cancelled");
			}
		}
	}

	private static void Log(string message)
	{
		if (Logging)
		{
			Debug.Log("[StoreService] " + message);
		}
	}
}
