/*
 * Collects the event and property names the app hands to its trackers as public static string
 * fields of one class, plus Bet, which builds a name from a bet label at call time. Callers read
 * these fields instead of typing the text, so each name is spelled in one place. The fields are
 * not readonly, so assigning one changes the name every later reader sees. Several fields share
 * the same text, and any store keyed by name treats those fields as one event. CurrencyTracker's
 * per-name totals are one such store.
 */
using System;

/// <summary>
/// Every member is static, so nothing here needs an instance; code reads the names as Events.NAME.
/// </summary>
public class Events
{
	//FTUX Events
	public static string PLAY_PORTRAIT = "Play Portrait";
	public static string PLAY_LANDSCAPE = "Play Landscape";
	/// <summary>
	/// Count and cash spent are separate names, so each keeps its own entry. If both go to
	/// CurrencyTracker.trackEvent, which parses the value with decimal.Parse and adds it to that
	/// name's total, sending "1" and "2500" gives separate totals of 1 and 2500.
	/// </summary>
	public static string LOCATION_PURCHASE_COUNT = "Location Purchase Count";
	public static string LOCATION_PURCHASE_CASH_SPENT = "Location Purchase Cash Spent";
	public static string APP_OPENED = "App Opened";
	public static string SIGN_UP_FTUX = "Sign Up";
	public static string BUCKET = "Bucket";
	public static string PROCESSOR_TYPE = "Processor Type";
	public static string PROCESSOR_COUNT = "Processor Count";
	public static string SYSTEM_MEMORY_SIZE = "System Memory Size";
    public static string GRAPHICS_MEMORY_SIZE = "Graphics Memory Size";
    public static string GRAPHICS_DEVICE_NAME = "Graphics Device Name";
    public static string GRAPHICS_DEVICE_VENDOR = "Graphics Device Vendor";
    public static string FRAMES_PER_SECOND = "Frames Per Second";
    public static string WELCOME_INITIATED_FTUX = "Welcome Initiated";
    public static string WELCOME_FINISHED_FTUX = "Welcome Finished";
    public static string COLLECT_CREDITS_FTUX = "Collect Credits";
    public static string GET_MORE_BUTTON_CLICKED_FTUX = "Get More Button Clicked";
    public static string GAME_INITIATED_FTUX = "Game Initiated";
    /// <summary>
    /// FTUX_LEVEL_UP holds "Level Up", the same text as LEVEL_UP and GAMEPLAY_LEVEL_UP. A receiver
    /// keyed by name sees all three as one event. The numbered LEVEL_UP_n_FTUX fields carry an
    /// "FTUX" prefix and stay distinct.
    /// </summary>
    public static string FTUX_LEVEL_UP = "Level Up";
    public static string LEVEL_UP_2_FTUX = "FTUX Level Up 2";
    public static string LEVEL_UP_3_FTUX = "FTUX Level Up 3";
    public static string LEVEL_UP_4_FTUX = "FTUX Level Up 4";
    public static string LEVEL_UP_5_FTUX = "FTUX Level Up 5";
    public static string LEVEL_UP_6_FTUX = "FTUX Level Up 6";
    public static string LEVEL_UP_7_FTUX = "FTUX Level Up 7";
    public static string LEVEL_UP_8_FTUX = "FTUX Level Up 8";
    public static string LEVEL_UP_9_FTUX = "FTUX Level Up 9";
    public static string LEVEL_UP_10_FTUX = "FTUX Level Up 10";
    /// <summary>
    /// Out-of-credits has several spellings here: "First out of credits", "FTUX Out of Credits",
    /// "First time out of credits", "Out of credits" and "Out of Credits". Dictionary keys compare
    /// exact text by default, case included, so each of these is a separate key.
    /// </summary>
    public static string FTUX_OUT_OF_CREDITS = "First out of credits";
    /// <summary>
    /// "Level 2" here and "FTUX Level 2" in GAMEPLAY_LEVEL_2_FTUX differ in text, so they are
    /// recorded as different events.
    /// </summary>
    public static string FTUX_LEVEL_2 = "Level 2";
    public static string FTUX_LEVEL_3 = "Level 3";
    public static string FTUX_LEVEL_4 = "Level 4";
    public static string FTUX_LEVEL_5 = "Level 5";
    public static string STORE_OPEN_STORE_FTUX = "First open store";
    public static string STORE_PACKAGE_BOUGHT_FTUX = "First package";
	/// <summary>
	/// Spend and win are separate names rather than one signed amount. Under CurrencyTracker each
	/// name sums only its own values, for example "100" then "50" under HAND_SPEND gives 150. A
	/// value that is not a decimal makes decimal.Parse throw.
	/// </summary>
	public static string HAND_SPEND = "Hand Spend";
	public static string HAND_WIN = "Hand Win";
	public static string LEVELUP_CREDITS = "Levelup Credits";
	public static string PURCHASE_CREDITS = "Purchase Credits";
	public static string PERIODIC_CREDITS = "Periodic Credits";
	public static string MEGABONUS_CREDITS = "Megabonus Credits";
    /// <summary>
    /// Same text as FTUX_LEVEL_UP and GAMEPLAY_LEVEL_UP.
    /// </summary>
    public static string LEVEL_UP = "Level Up";
    public static string BOGO = "Bogo";
    public static string BONUS = "Bonus";
    public static string DISCOUNT = "Discount";
    public static string FIRST_TIME_BUYER = "First Time Buyer";
    public static string BRIBES_CREDITS = "Bribe credit";
    /// <summary>
    /// These values are short camel-case words, unlike the title-case names around them. "levelUp"
    /// and "Level Up" are therefore different keys.
    /// </summary>
    public static string SOGAMO_LEVELUP = "levelUp";
    public static string SOGAMO_PURCHASE = "payment";
    public static string SOGAMO_PLAYER_ACTION = "playerAction";
    public static string SOGAMO_TOPUP = "playerTopUp";
    public static string MAX_BET_FTUX = "Max Bet";
    public static string CHANGE_BET_FTUX = "+/ Button Clicked";
    public static string CURRENT_LEVEL = "Current Level";
    public static string OUT_OF_CREDITS_FTUX = "FTUX Out of Credits";
    public static string OUT_OF_CREDITS = "Out of Credits";
    public static string PURCHASE_INTENT_FTUX = "FTUX Purchase Intent";
    public static string PURCHASE_INTENT = "Purchase Intent";
    public static string PURCHASE_SUCCESSFUL_FTUX = "FTUX Real Purchase";
    public static string REAL_PURCHASE = "Real Purchase";
    public static string MOST_RECENT_PURCHASE = "Most Recent Purchase";
    public static string LIFETIME_REVENUE = "Lifetime Revenue";
    public static string APPLICATION_VERSION = "Application Version";
    public static string USE_CONSUMABLE = "Use Consumable";
    public static string CURRENT_CREDITS =  "Current Credits";
    /// <summary>
    /// The numbered tips are distinct from BET_TIP, whose text "Showing bet tip" has no number.
    /// </summary>
    public static string BET_TIP_1 =  "Showing bet tip 1";
    public static string BET_TIP_2 =  "Showing bet tip 2";
    public static string BRIBES_BRIBE_1 =  "Bribes Bribe 1";
    public static string BRIBES_BRIBE_2 =  "Bribes Bribe 2";
    public static string BRIBES_BRIBE_3 =  "Bribes Bribe 3";
    public static string BRIBES_BRIBE_4 =  "Bribes Bribe 4";
	/// <summary>
	/// These values use lower-case words joined by underscores, the same form as the names in the
	/// block below.
	/// </summary>
	public static string SPENDS_COUNT = "spends_count_value";
	public static string SALES_COUNT = "sales_count";
	public static string SALES_VALUE = "sales_value";
	public static string SALE = "sale";
	
	//AdSparx Events
	public static string ADX_SIGNUP = "signup";	
	public static string APP_LAUNCHED = "app_launched";
	public static string FTUX_COMPLETED = "ftux_completed";
	public static string CREDITS_VALUE = "credits_value";

    public static string GAMEPLAY_LEVEL_2_FTUX = "FTUX Level 2";
    public static string GAMEPLAY_LEVEL_3_FTUX =  "FTUX Level 3";
    public static string GAMEPLAY_LEVEL_4_FTUX =  "FTUX Level 4";
    public static string GAMEPLAY_LEVEL_5_FTUX =  "FTUX Level 5";
    public static string GAMEPLAY_LEVEL_6_FTUX =  "FTUX Level 6";
    public static string GAMEPLAY_LEVEL_7_FTUX =  "FTUX Level 7";
    public static string GAMEPLAY_LEVEL_8_FTUX =  "FTUX Level 8";
    public static string GAMEPLAY_LEVEL_9_FTUX =  "FTUX Level 9";
    public static string GAMEPLAY_LEVEL_10_FTUX = "FTUX Level 10";
    /// <summary>
    /// "Out of credits" differs from OUT_OF_CREDITS's "Out of Credits" only by case, which is still
    /// a separate key.
    /// </summary>
    public static string GAMEPLAY_OUT_OF_CREDITS = "Out of credits";
    public static string LEVEL_GIFT = "Received Level Gift";
    public static string COUPONS_RECEIVE_COUPONS = "Coupon Received Coupons";
	public static string BRIBES_BRIBE_CHIPS = "Bribes Bribe Chips";
    public static string BET_TIP = "Showing bet tip";
    /// <summary>
    /// Third field holding "Level Up".
    /// </summary>
    public static string GAMEPLAY_LEVEL_UP = "Level Up";
    public static string STORE_PACK_SELECTED = "Pack clicked";
    public static string STORE_PURCHASE_SUCCESS = "Purchase successful";
    public static string STORE_PURCHASE_FAILED = "Purchase failed";
    /// <summary>
    /// The bonus credits, bribes, coupons, happy hour and scrapbooks fields here hold the same text
    /// as the matching HELP_NOTIFICATION_*_CHANGED fields below. The all-notifications pair differs
    /// by one letter ("notification" against "notifications"), so that pair stays separate.
    /// </summary>
    public static string NOTIFICATAION_ALL = "All notification changed";
    public static string NOTIFICATAION_BRIBES = "Bribes notification changed";
    public static string NOTIFICATAION_SCRAPBOOKS = "Scrapbooks notification changed";
    public static string NOTIFICATAION_COUPONS = "Coupons notification changed";
    public static string NOTIFICATAION_BONUS_CREDITS = "Bonus credits notification changed";
    public static string NOTIFICATAION_HAPPY_HOUR = "Happy hour notification changed";
    /// <summary>
    /// These differ from MISSING_CREDITS and CONTACT_US further down only by letter case ("Missing
    /// Credits" against "Missing credits", "Contact us" against "Contact Us"), so each pair gives
    /// two keys.
    /// </summary>
    public static string HELP_MISSING_CREDITS = "Missing Credits";
    public static string HELP_CONTACT_US = "Contact us";
    public static string HELP_NOTIFICATION_ALL_CHANGED = "All notifications changed";
    public static string HELP_NOTIFICATION_BONUS_CREDITS_CHANGED = "Bonus credits notification changed";
    public static string HELP_NOTIFICATION_BRIBES_CHANGED = "Bribes notification changed";
    /// <summary>
    /// Eggs has only this HELP_ field, with no NOTIFICATAION_ counterpart.
    /// </summary>
    public static string HELP_NOTIFICATION_EGGS_CHANGED = "Eggs notification changed";
    public static string HELP_NOTIFICATION_COUPONS_CHANGED = "Coupons notification changed";
    public static string HELP_NOTIFICATION_HAPPY_HOUR_CHANGED = "Happy hour notification changed";
    public static string HELP_NOTIFICATION_SCRAPBOOKS_CHANGED = "Scrapbooks notification changed";    
    public static string EGG_COOP_OPEN_COOP = "Egg Coop Open Coop";    
    public static string EGG_COOP_HATCH_EGG = "Egg Coop Hatch Egg";
    public static string EGG_COOP_GET_MORE_EGGS = "Egg Coop Get More Eggs";
    public static string EGG_COOP_HELP_CLICK = "Egg Coop Help Click";
    /// <summary>
    /// The recorded text is the value, "Egg Coop Exit Click", not the field name. Reports show that
    /// wording.
    /// </summary>
    public static string EGG_COOP_EXIT_COOP = "Egg Coop Exit Click";
    public static string PLAYER_CARD_OPEN = "Opened player card";
    public static string PLAYER_CARD_HELP = "Showed help pop up";
    public static string PLAYER_CARD_STORE = "Clicked player card in store";
    public static string PLAYER_CARD_POST_PURCHASE_1 =  "Clicked player card post purchase 1";
    public static string PLAYER_CARD_POST_PURCHASE_2 =  "Clicked player card post purchase 2";
    public static string PLAYER_CARD_POST_PURCHASE_3 =  "Clicked player card post purchase 3";
    /// <summary>
    /// "Pack selected" is distinct from STORE_PACK_SELECTED ("Pack clicked") and PACKAGE_SELECTED
    /// ("Package Selected"). Picking a pack in these places is recorded under three different
    /// names.
    /// </summary>
    public static string BONUS_COLLECT_OPEN = "Opened bonus collect";
    public static string BONUS_COLLECT_CLOSED = "Closed bonus collect";
    public static string BONUS_COLLECT_PACK = "Pack selected";
    public static string LEADERBOARDS_OPENED = "Opened leaderboards";
    public static string LEADERBOARDS_CLOSED = "Closed leaderboards";
    /// <summary>
    /// Each reward period has its own name, so hourly, daily and weekly rewards can be counted
    /// apart.
    /// </summary>
    public static string HOURLY_LEADERBOARD_REWARD = "Hourly leaderboard reward";
    public static string DAILY_LEADERBOARD_REWARD = "Daily leaderboard reward";
    public static string WEEKLY_LEADERBOARD_REWARD = "Weekly leaderboard reward";
    public static string PROFILE_OPENED = "Opened profiles";
    public static string PROFILE_CLOSED = "Closed profiles";
    public static string HAPPY_HOUR_OPENED = "Opened happy hour";
    public static string HAPPY_HOUR_CLOSED = "Closed happy hour";
    public static string HAPPY_HOUR_CURRENT = "Current happy hour";
    public static string HELP_MENU_OPEN = "Help menu open";
    public static string HELP_MENU_CLOSED = "Help menu closed";
    public static string FIRST_TIME_OUT_OF_CREDITS = "First time out of credits";
    /// <summary>
    /// Keys and eggs have both purchase and grant names, so the ways an amount enters can be told
    /// apart by name alone.
    /// </summary>
    public static string PURCHASE_KEYS = "Purchase Keys";
    public static string PURCHASE_EGGS = "Purchase Eggs";
    public static string EGG_CREDITS = "Egg Credits";
    public static string SCRAPBOOK_CREDITS_WIN = "Scrapbook Credits Win";
    public static string SCRAPBOOK_CREDITS_SELLBACK = "Scrapbook Credits Sellback";
    public static string LEVELUP_KEYS = "Levelup Keys";
    public static string KEY_WIN = "Key Win";
    public static string KEY_USED = "Key Used";
    public static string SOGAMO_SESSION = "session";
    public static string SCRAPBOOKS_OPEN_SCRAPBOOKS = "Scrapbooks Open Scrapbooks";
    /// <summary>
    /// The value reads "Scrapbooks Exit Chests", and that text is what gets recorded for this
    /// field.
    /// </summary>
    public static string SCRAPBOOKS_EXIT_SCRAPBOOKS = "Scrapbooks Exit Chests";
    public static string SCRAPBOOKS_MORE_KEYS = "Scrapbooks More Keys";
    public static string SCRAPBOOKS_MORE_CREDITS = "Scrapbooks More Credits";
    public static string SCRAPBOOKS_MORE_CHESTS = "Scrapbooks More Chests";
    public static string SCRAPBOOKS_PIECE_WON = "Scrapbooks Piece Won";
    public static string SCRAPBOOKS_COMPLETED = "Scrapbooks Completed";
    public static string SCRAPBOOKS_OUT_OF_KEYS = "Scrapbooks Out of Keys";
    public static string SCRAPBOOKS_OPEN_CHESTS = "Scrapbooks Open Chests";  
    /// <summary>
    /// STORE_OPENED and the STORE_OPENED_* variants hold different text, so a single opening can be
    /// recorded generally, by the section it opened to, or both.
    /// </summary>
    public static string STORE_OPENED = "Store Opened";
    public static string STORE_OPENED_CREDITS = "Store Opened More Credits";
    public static string STORE_OPENED_KEYS = "Store Opened More Keys";
    public static string STORE_OPENED_EGGS = "Store Opened More Eggs";
    public static string STORE_OPENED_BUY_MORE = "Store Opened Buy More";
    public static string STORE_CLOSED = "Store Closed";
    public static string XP_GAINED = "XP Gained";
    /// <summary>
    /// Button names end in "clicked" or "button", while outcome names such as GAMEPLAY_LOSE do not.
    /// A press and its result are therefore recorded under different names.
    /// </summary>
    public static string GAMEPLAY_DEAL = "Deal button clicked";
    public static string GAMEPLAY_DRAW = "Draw button clicked";
    public static string GAMEPLAY_LOSE = "Lose Hand";
    public static string GAMEPLAY_DOUBLE_BET = "Double bet button clicked";
    public static string GAMEPLAY_CHANGE_BET_BUTTON = "Change bet clicked";
    public static string GAMEPLAY_CHANGE_BET = "Bet amount changed";
    public static string GAMEPLAY_BET_ALL = "Bet all button clicked";
    public static string GAMEPLAY_QUIT = "Quit pop up open";
    public static string GAMEPLAY_QUIT_BUTTON_YES = "Yes quit button";
    public static string GAMEPLAY_QUIT_BUTTON_NO = "No quit button";
    public static string GAMEPLAY_EXIT_APP = "App closed";
    public static string GAMEPLAY_GET_KEY = "Received Free Key";
    public static string GAMEPLAY_DROPDOWN = "Dropdown";
    public static string COUPONS_INSTANT_RECEIVE_COUPON = "Coupon Instant Receive Coupons";
    public static string COUPONS_SAVE_FOR_LATER = "Coupon Save for Later Coupons";
    public static string COUPONS_OPEN_COUPONS = "Coupon Open Coupons";
    public static string COUPONS_EXIT_COUPONS = "Coupon Exit Coupons";
    public static string COUPONS_REDEEM_COUPONS = "Coupon Redeem Coupons";
    public static string LEVEL_TIP = "Showing level up tip";
    public static string GAMEPLAY_RANK_UP = "Rank Up";
    /// <summary>
    /// GAMEPLAY_SIDEBET records a change of the side bet, while GAMEPLAY_SIDEBET_SPENT records what
    /// was spent on it, under a name of its own.
    /// </summary>
    public static string GAMEPLAY_SIDEBET = "Side bet changed";   
    public static string GAMEPLAY_SIDEBET_SPENT = "Side bet spent";   
    public static string GAMEPLAY_STAND = "Stand button press";   
    public static string GAMEPLAY_DOUBLE_DOWN = "Double down button press";   
    public static string GAMEPLAY_HIT = "Hit button press";   
    public static string GAMEPLAY_SPLIT = "Split button press";
    public static string GAMEPLAY_WIN = "Win";
    public static string GAMEPLAY_PUSH = "Push";
    public static string GAMEPLAY_BLACKJACK = "BlackJack";
    public static string GAMEPLAY_BUST = "Bust";
    public static string STORE_TAB_CHANGED = "Changed tab";
    public static string PLAYER_CARD_EXIT = "Closed player card";  
    public static string BONUS_COLLECTED = "Collected Bonus";
    public static string MISSING_CREDITS = "Missing credits";
    public static string CONTACT_US = "Contact Us";
    public static string EXIT_AD_SHOWN = "Exit Ad Shown";
    public static string CARD_NEXT_SWIPE = "Card Next Swipe";
    public static string CARD_WIN = "Card Win";
    public static string CARD_NO_WIN = "Card No Win";
    /// <summary>
    /// These "First ..." names hold text distinct from their regular gameplay counterparts, so a
    /// first occurrence is recorded as a separate event rather than filtered out of the regular
    /// one.
    /// </summary>
    public static string GAMEPLAY_DEAL_FTUX = "First deal";
    public static string GAMEPLAY_CHANGE_BET_FTUX = "First bet change";
    public static string GAMEPLAY_BET_ALL_FTUX = "First bet all";
    public static string GAMEPLAY_DOUBLE_FTUX = "First double";
    public static string GAMEPLAY_WIN_FTUX = "First win";
    public static string GAMEPLAY_OUT_OF_CHIPS_FTUX = "First out of chips";
    public static string GAMEPLAY_PLAYING = "Playing game";
    public static string SLOT_SELECTED_FTUX = "Slot Selected";
    /// <summary>
    /// Same spend-and-win split as HAND_SPEND and HAND_WIN, under different text.
    /// </summary>
    public static string SPIN_SPEND = "Spin Spend";
    public static string SPIN_WIN = "Spin Win";
    public static string FREE_SPINS_FTUX = "Free Spins";
    public static string STAIRWAY_FTUX = "Stairway";
    public static string STAIRWAY_WIN = "Stairway Win";
    public static string PACKAGE_SELECTED = "Package Selected";

    
    /// <summary>
    /// Builds the name at each call by putting "Bet " in front of the label, so Bet("500") returns
    /// "Bet 500" and every distinct label becomes its own event name. A null label gives just "Bet
    /// ", because string concatenation treats null as empty.
    /// </summary>
    public static string Bet(string betSelected)
    {
        return "Bet " + betSelected;
    }

}
