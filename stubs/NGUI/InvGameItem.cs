// Stand-in for NGUI 2.x's inventory example: InvGameItem, one item a character owns, made from an item definition.
[System.Serializable]
public class InvGameItem
{
	/// <summary>
	/// Twelve grades, 0 (lowest) to 11 (highest).
	/// </summary>
	public enum Quality
	{
		Grade0,
		Grade1,
		Grade2,
		Grade3,
		Grade4,
		Grade5,
		Grade6,
		Grade7,
		Grade8,
		Grade9,
		Grade10,
		Grade11,
	}

	public Quality quality = Quality.Grade0;
	public int itemLevel = 1;

	InvBaseItem mBaseItem;

	public InvGameItem(int id, InvBaseItem bi)
	{
		mBaseItem = bi;
	}

	/// <summary>
	/// The definition the item was made from.
	/// </summary>
	public InvBaseItem baseItem
	{
		get { return mBaseItem; }
	}
}
