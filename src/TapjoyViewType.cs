/// <summary>
/// Four int-backed view kinds, numbered zero to three from OFFERWALL.
/// </summary>
public enum TapjoyViewType:int
{
	OFFERWALL = 0,
	FULL_SCREEN_AD,
	DAILY_REWARD_AD,
	VIDEO_AD
}
