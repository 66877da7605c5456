/// <summary>
/// The explicit ints are meant to stay stable, so new conditions go at the end.
/// </summary>
public enum ContributionCondition:int
{
	LEVEL_UP = 0,
	PURCHASE_PACKAGE,
	BONUS_COLLECT,
	FLUSH_OR_BETTER
}



/*
LEVEL_UP - fires when a player levels up
PURCHASE_PACKAGE - fires when a player purchases a credit package
BONUS_COLLECT - fires when a player collects the hourly bonus
FLUSH_OR_BETTER - fires when a player gets a flush or better in a play
 */
