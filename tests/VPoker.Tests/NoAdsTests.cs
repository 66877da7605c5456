// The remove-ads purchase (NoAdsPopupButton, NoAdsPurchaseManager, DisableOnNoAds/EnableOnNoAds, RemoveAdsReceipt).
using pririto.storage;
using UnityEngine;

public class NoAdsTests
{
	[Fact]
	public void PaidRemoveAdsMarksThePlayerAdFreeAndTheAdObjectsReact()
	{
		// Declared outside the scene callback so the callback can hand the loaded objects to the
		// test body.
		DisableOnNoAds adObject = null;
		EnableOnNoAds noAdObject = null;
		RemoveAdsReceipt receipt = null;
		Launch.Start(scene: () =>
		{
			EngineHost.Load<NoAdsPurchaseManager>();
			adObject = EngineHost.Load<DisableOnNoAds>();
			noAdObject = EngineHost.Load<EnableOnNoAds>();
			receipt = EngineHost.Load<RemoveAdsReceipt>(r => r.gameObject.SetActive(false));
			// The receipt starts hidden under the connection-less popup manager.
			receipt.transform.parent = ((ConnectionlessPopupManager)Object.FindObjectOfType(typeof(ConnectionlessPopupManager))).transform;
		});
		PlayerData player = Launch.Player;
		NoAdsPopupButton button = Launch.Open<NoAdsPopupButton>();
		// The ad object as it shows while ads play, the no-ads one hidden.
		adObject.gameObject.SetActive(true);
		noAdObject.gameObject.SetActive(false);

		// Without a paid purchase the tap only moves no_ads to 1, and no receipt shows.
		EngineHost.Tap(button.gameObject);
		Assert.Equal(1, player.no_ads);
		Assert.False(receipt.gameObject.activeSelf);

		// Once purchases pay, a second tap sets no_ads to 2 and saves it to prefs. It also records
		// removeads1 as the top item, swaps the ad objects and shows the receipt.
		StoreService.PaysPurchases = true;
		EngineHost.Tap(button.gameObject);
		Assert.Equal(2, player.no_ads);
		Assert.Equal(2, PlayerPrefs.GetInt("player_no_ads"));
		Assert.Equal("removeads1", player.MaxItemPurchased);
		Assert.False(adObject.gameObject.activeSelf);
		Assert.True(noAdObject.gameObject.activeSelf);
		Assert.True(receipt.gameObject.activeSelf);
	}
}
