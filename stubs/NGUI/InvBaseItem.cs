// Stand-in for NGUI 2.x's inventory example: InvBaseItem, an item definition held by an item database.
[System.Serializable]
public class InvBaseItem
{
	/// <summary>
	/// The place on a character where an item is equipped; one item per place.
	/// </summary>
	public enum Slot
	{
		None,
		Head,
		Body,
	}

	/// <summary>
	/// The id that InvDatabase.FindByID looks for.
	/// </summary>
	public int id;
	public Slot slot = Slot.None;

	/// <summary>
	/// The range (both ends included) that a new game item's level is drawn from.
	/// </summary>
	public int minItemLevel = 1;
	public int maxItemLevel = 10;
}
