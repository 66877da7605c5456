using UnityEngine;

/// <summary>
/// Example script showing how to equip a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Uses only the first database, so InvDatabase.list must hold at least one.
		var database = InvDatabase.list[0];
		var items = database.items;
		
		// Returns early so that Random.Range(0, 0) is never called on an empty list.
		if (items.Count == 0) return;
		
		// Totally random item
		int itemIndex = Random.Range(0, items.Count);
		var bi = items[itemIndex];
		
		// Insert what we need to equip
		int qualities = 12;
		InvGameItem gi = new InvGameItem(itemIndex, bi);
		// Quality is drawn from 0 to 11, because the upper bound 12 is excluded.
		gi.quality = (InvGameItem.Quality)Random.Range(0, qualities);
		gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(gi);
	}
}
