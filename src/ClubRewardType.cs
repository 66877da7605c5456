/// <summary>
/// Kinds of club reward, backed by int, with MILESTONE as zero.
/// </summary>
public enum ClubRewardType:int
{
	MILESTONE = 0,
	TOP_CLUB_RANK,
	MVP,
	YESTERDAY
}
