/*
 * At Start, looks up each configured item ID in InvDatabase and builds a game item with a random
 * quality and level. Each item is equipped on this object's InvEquipment, which is added if
 * missing, and then the component removes itself.
 */
using UnityEngine;

/// <summary>
/// This script will equip the selected character with any specified items and completely destroy itself afterwards.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equipment = GetComponent<InvEquipment>();
			if (equipment == null) equipment = gameObject.AddComponent<InvEquipment>();

			// Random.Range with int arguments excludes the maximum, so qualities 0 through 11 are
			// possible.
			int qualities = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(itemID);

				if (bi != null)
				{
					InvGameItem gi = new InvGameItem(itemID, bi);
					gi.quality = (InvGameItem.Quality)Random.Range(0, qualities);
					gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					equipment.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}
		// Runs even when itemIDs is empty, so the component never stays past Start.
		Object.Destroy(this);
	}
}
