using pririto;

/// <summary>
/// The game's economy: the starting wallet, the periodic bonus and the level-up credit bonus.
/// </summary>
public static class Economy
{
	public const int initialCoins = 0;
	public const int initialCredits = 1000;
	public const int initialKeys = 3;

	// Base credits of the periodic bonus; callers triple it on every 5th collect and double it in
	// the double-bonus happy hour.
	private const int PERIODIC_CREDITS_BONUS = 100;
	// Four hours between two collects. The countdowns drop days, so this must stay under 24 hours.
	private const double PERIODIC_INTERVAL_SECONDS = 4 * 60 * 60;
	// Level-up credit bonus by level, from level 1; later levels go on by the last step.
	private static readonly int[] LEVEL_CREDIT_BONUS = new int[] { 500, 600 };

	// 0 until setLevel is called; the player's stored level is used until then.
	private static int level = 0;

	public static void setLevel(int newLevel)
	{
		level = newLevel;
	}

	private static int CurrentLevel
	{
		get
		{
			if (level > 0)
			{
				return level;
			}
			if (App.DataHandler != null && App.DataHandler.getPlayer() != null)
			{
				return App.DataHandler.getPlayer().level;
			}
			return 1;
		}
	}

	/// <summary>
	/// E.g. 500 credits at level 1, 600 at level 2, 1400 at level 10.
	/// </summary>
	public static int getLevelCreditBonus()
	{
		int index = CurrentLevel < 1 ? 0 : CurrentLevel - 1;
		return PririToUtils.ExtendIntegerTable(LEVEL_CREDIT_BONUS, index);
	}

	public static int getPeriodicCreditsBonus()
	{
		return PERIODIC_CREDITS_BONUS;
	}

	public static double getPeriodicIntervalSeconds()
	{
		return PERIODIC_INTERVAL_SECONDS;
	}
}
