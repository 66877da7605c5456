/// <summary>
/// Gender values with None as -1, then Male as 0 and Female as 1.
/// </summary>
public enum VungleGender:int
{
	None = -1,
	Male,
	Female
}
