// Stand-in for NGUI 2.x's inventory example: UIItemSlot, the base of a slot widget that shows an item and swaps it on a click.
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

	// The item picked up from a slot and not yet put down.
	static InvGameItem mDraggedItem;

	/// <summary>
	/// A click picks up the slot's item, or puts the held one down and picks up what the slot gives back.
	/// </summary>
	void OnClick()
	{
		if (mDraggedItem != null || observedItem != null) mDraggedItem = Replace(mDraggedItem);
	}
}
