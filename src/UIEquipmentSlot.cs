using UnityEngine;

/// <summary>
/// Slot that stores the equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	// Can't be changed in this example, but might be useful in your game
	protected override InvGameItem observedItem { get { return equipment != null ? equipment.GetItem(slot) : null; } }
	protected override InvGameItem Replace (InvGameItem item)
	{
		// Give the item to the currently observed player
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
