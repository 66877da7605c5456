/*
 * Reward chest pop-up: SetUp shows the closed icon and a "+" amount, ShowOpen swaps to the open
 * icon, and DestroyPopUp credits the stored amount to the player before removing the chest.
 */
using UnityEngine;

public class ChestMilestone : MonoBehaviour {

	public UILabel rewardLabel;
	public UISprite chestIcon;
	public UIAtlas atlas;
	public string closedSpriteName = "gift2";
	private string openSpriteName = "sprite_store_credits_6";

	private int rewardAmount;

	public void SetUp(int reward){

		rewardAmount = reward;
		// With Game.numberFormat, a reward of 2000 reads "+2,000.00".
		rewardLabel.text = "+" + reward.ToString(Game.numberFormat);
		chestIcon.atlas = atlas;
		chestIcon.spriteName = closedSpriteName;
		chestIcon.MakePixelPerfect();

	}

	public void DestroyPopUp(){

		App.DataHandler.getPlayer ().AddCredits (rewardAmount);
		NGUITools.SetActive(gameObject, false);
		NGUITools.Destroy (gameObject);
	}

	public void ShowOpen(){

		chestIcon.spriteName = openSpriteName + GeneralPurchaseWindow.Instance.CurrencySpriteSuffix();
		chestIcon.MakePixelPerfect();
	}
}
