/*
 * Egg item view that spawns eggs through the required StoreEggs and hides its panel when
 * collected.
 */
using UnityEngine;

[RequireComponent(typeof(StoreEggs))]
public class ItemViewEggs : ItemView
{
	public int defaultPackage = 2;
	private StoreEggs storeEggs;
	private const int DEFAULT_PACKAGE = -1;
	
	private void Awake ()
	{
		storeEggs = this.gameObject.GetComponent<StoreEggs>();
	}
	
	public override void PlayPresetEffect (int packageNumber)
	{
		base.PlayPresetEffect(packageNumber);
		
		Debug.Log("packageNumber = " + packageNumber);
		// -1 spawns as package 2; other numbers pass to SpawnEggs unclamped.
		if (packageNumber == DEFAULT_PACKAGE)
		{
			storeEggs.SpawnEggs(2);
		} else {
			storeEggs.SpawnEggs(packageNumber);
		}
	}
	
	public override void PlayerCollected ()
	{
		NGUITools.SetActive(this.panel.gameObject, false);
	}
}
