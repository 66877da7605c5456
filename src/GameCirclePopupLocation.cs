/// <summary>
/// Six popup anchor positions: the bottom row is zero to two, the top row three to five.
/// </summary>
public enum GameCirclePopupLocation:int
{
	BOTTOM_LEFT=0,
	BOTTOM_CENTER,
	BOTTOM_RIGHT,
	
	TOP_LEFT,
	TOP_CENTER,
	TOP_RIGHT
}
