/*
 * Coin item view driving the required GeneralCoinStackManager: presets on show, cash-out when
 * collected.
 */
using UnityEngine;

[RequireComponent(typeof(GeneralCoinStackManager))]
public class ItemViewCoins : ItemView
{
	private const int DEFAULT_PACKAGE = -1;
	private GeneralCoinStackManager coinStackManager;
	
	void Awake ()
	{
		coinStackManager = this.gameObject.GetComponent<GeneralCoinStackManager>();
	}
	
	public override void PlayPresetEffect (int packageNumber)
	{
		base.PlayPresetEffect(packageNumber);
		// -1 builds preset 2; other values are clamped to 1..6, so 9 builds 6 and 0 builds 1.
		if (packageNumber == DEFAULT_PACKAGE)
		{
			coinStackManager.BuildStacksPreset(2);
		} else {
			coinStackManager.BuildStacksPreset(Mathf.Clamp(packageNumber, 1, 6));
		}
	}
	
	public override void PlayerCollected ()
	{
		coinStackManager.CashOutStacks();
	}
}
