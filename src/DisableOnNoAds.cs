/*
 * Keeps its object active only while NoAdsPurchaseManager.PlayerSeesAds is true. This is checked
 * on Awake and on each OnDataReady notification, and the object is hidden when a remove-ads
 * purchase is announced.
 */
using UnityEngine;

public class DisableOnNoAds : MonoBehaviour {
	private void Awake(){
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		NGUITools.SetActive(this.gameObject, NoAdsPurchaseManager.PlayerSeesAds);
		NoAdsPurchaseManager.RemoveAdsPurchased += HandleRemoveAdsPurchased;
	}
	
	private void HandleRemoveAdsPurchased (object sender, System.EventArgs e)
	{
		NGUITools.SetActive(this.gameObject, false);
	}
	
	private void OnDataReady (){
		NGUITools.SetActive(this.gameObject, NoAdsPurchaseManager.PlayerSeesAds);
	}
}
