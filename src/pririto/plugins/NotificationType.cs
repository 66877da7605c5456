/*
 * Local notification categories, with ALL as zero followed by specific kinds.
 */
namespace pririto.plugins
{
	public enum NotificationType:int
	{
		ALL = 0,
		BONUS_CREDITS,
		COUPON_EXPIRATION,
		NEW_SCRAPBOOK,
		EGG_HATCH,
		BRIBE_CYCLE,
		HAPPY_HOUR
	}
}
