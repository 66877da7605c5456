// Stand-in for NGUI 2.x's inventory example: UIItemSlot, the base of a slot widget that shows an item and swaps it.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour
{
	/// <summary>
	/// The item the slot shows.
	/// </summary>
	protected abstract InvGameItem observedItem { get; }

	/// <summary>
	/// Puts the item in the slot and returns the one it held.
	/// </summary>
	protected abstract InvGameItem Replace(InvGameItem item);
}
