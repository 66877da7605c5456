using UnityEngine;

/// <summary>
/// A click starts a purchase of the product configured under noAdsUpgrade.
/// </summary>
public class NoAdsPopupButton : MonoBehaviour {

	private void OnClick(){
		App.Purchases.Purchase(App.Config.Key("noAdsUpgrade"));
	}
}
