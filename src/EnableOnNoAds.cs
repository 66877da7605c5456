/*
 * Keeps its object active only while NoAdsPurchaseManager.PlayerSeesAds is false. This is checked
 * on Awake and on each OnDataReady notification, and the object is shown when a remove-ads
 * purchase is announced.
 */
using UnityEngine;

public class EnableOnNoAds : MonoBehaviour {
	private void Awake(){
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		NGUITools.SetActive(this.gameObject, !NoAdsPurchaseManager.PlayerSeesAds);
		NoAdsPurchaseManager.RemoveAdsPurchased += HandleRemoveAdsPurchased;
	}
	
	private void HandleRemoveAdsPurchased (object sender, System.EventArgs e)
	{
		NGUITools.SetActive(this.gameObject, true);
	}
	
	private void OnDataReady (){
		NGUITools.SetActive(this.gameObject, !NoAdsPurchaseManager.PlayerSeesAds);
	}
}
