/// <summary>
/// Leaderboard scopes: three global time windows from zero, then friends all-time.
/// </summary>
public enum LeaderboardScope:int
{
	GlobalAllTime = 0,
	GlobalWeek,
	GlobalDay,
	FriendsAllTime
}
