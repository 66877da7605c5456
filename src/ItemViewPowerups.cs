/*
 * Power-up item view resetting the required storePowerUps per package and hiding its panel when
 * collected.
 */
using UnityEngine;

[RequireComponent(typeof(storePowerUps))]
public class ItemViewPowerups : ItemView
{
	public int defaultPackage = 2;
	private storePowerUps storePowerUpsManager;
	private const int DEFAULT_PACKAGE = -1;
	
	void Awake ()
	{
		storePowerUpsManager = this.gameObject.GetComponent<storePowerUps>();
	}
	
	public override void PlayPresetEffect (int packageNumber)
	{
		base.PlayPresetEffect(packageNumber);
		// -1 resets with 2, which storePowerUps turns into 6 items; other values pass through.
		if (packageNumber == DEFAULT_PACKAGE)
		{
			storePowerUpsManager.Reset(2);
		} else {
			storePowerUpsManager.Reset(packageNumber);
		}
	}
	
	public override void PlayerCollected ()
	{
		NGUITools.SetActive(this.panel.gameObject, false);
	}
}
