/*
 * Key item view that spawns keys through the required storeKeys and hides its panel when
 * collected.
 */
using UnityEngine;

[RequireComponent(typeof(storeKeys))]
public class ItemViewKeys : ItemView
{
	public int defaultPackage = 2;
	private storeKeys storeKeysManager;
	private const int DEFAULT_PACKAGE = -1;
	
	void Awake ()
	{
		storeKeysManager = this.gameObject.GetComponent<storeKeys>();
	}
	
	public override void PlayPresetEffect (int packageNumber)
	{
		base.PlayPresetEffect(packageNumber);
		// -1 maps to package 2; other values go to SpawnKeys unchanged.
		if (packageNumber == DEFAULT_PACKAGE)
		{
			storeKeysManager.SpawnKeys(2);
		} else {
			storeKeysManager.SpawnKeys(packageNumber);
		}
	}
	
	public override void PlayerCollected ()
	{
		NGUITools.SetActive(this.panel.gameObject, false);
	}
}
