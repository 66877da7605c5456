/*
 * Once player data is ready, listens for in-game purchases. When one names removeads, it records
 * the no-ads state in prefs, player data and server data, then raises RemoveAdsPurchased and shows
 * a receipt window. PlayerSeesAds returns false in every case.
 */
using UnityEngine;
using System;

public class NoAdsPurchaseManager : MonoBehaviour {
	
	public static event EventHandler RemoveAdsPurchased;
	
	private bool initialized = false;
		
	public static bool PlayerSeesAds {
		get { 
			return false;
		}
	}
	
	private void Awake(){
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
	}
	
	private void OnDataReady() {
		Debug.LogWarning("Initializing no ads purchases manager");
		Initialize();
	}
	
	private void Initialize(){
		// Stops a later OnDataReady notification from registering the purchase callback a second
		// time.
		if( initialized ) { return; }
		App.DataHandler.setIngamePurchaseCallback(this.PurchasedInGame);
		initialized = true;
	}
	
	public void PurchasedInGame(string purchased){
		
		// Any purchase string containing removeads anywhere passes, such as removeads1; all others
		// are ignored.
		if(purchased.LastIndexOf("removeads") == -1)
			return;

		Debug.Log("PURCHASED NO ADS");
		PlayerPrefs.SetInt("player_no_ads", 2);
		PlayerPrefs.Save();

		App.DataHandler.getPlayer().MaxItemPurchased = "removeads1";
		App.Storage.Player.no_ads = 2;
		App.Storage.Player.MaxItemPurchased = "removeads1";
		App.Storage.UpdateServerData();
		
		RaiseRemoveAdsPurchased();
		RemoveAdsReceipt window = ConnectionlessPopupManager.GetWindow<RemoveAdsReceipt>();
		NGUITools.SetActive(window.gameObject, true);
	}
	
	private void RaiseRemoveAdsPurchased ()
	{
		// Taking a local copy means the null check and the call use the same delegate.
		var handler = RemoveAdsPurchased;
		if ( null != handler ) { handler(this, EventArgs.Empty); }
	}
}
