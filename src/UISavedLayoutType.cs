/// <summary>
/// Two saved layouts: Landscape as zero, Portrait as one.
/// </summary>
public enum UISavedLayoutType:int
{
	Landscape = 0,
	Portrait
}
