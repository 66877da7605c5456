using System;
using System.Collections.Generic;
using System.Collections;

using pririto.storage.utils;
using pririto.plugins;

using UnityEngine;
using MiniJSON;

/**
 * The DefaultDataHandler is the common handler for all data. It implements methods and do some distribution of the data from the StorageManager model
 * into whatever config is needed in a specific game.
 * <p>
 * The handlers here makes it easier to extend the game as needed, and still implement the same handling for similar games, and making each of those games
 * only be dependable on the handler that is specific for that game.
 * </p>
 * <p>
 * Each game might still have its own specific handling of events and what not, but common data handling is located here. This is bad for the conceptual design of MVC (Beware!)
 * </p>
 * 
 * @see StorageManager
 * 
 * @version 1.0
 */
namespace pririto.storage {
	public class DefaultDataHandler {
		public const string COUPON_BOGO = "bogo";
		public const string COUPON_DISCOUNT = "discount";
		public const string COUPON_FIRST_TIME = "firstTime";
		public const string COUPON_BONUS = "bonus";
		/**
		 * The storage manager keeping the data.
		 */
		protected StorageManager manager;

		/**
		 * The config used by this handler. If not specified on construction, a default (empty config) is used.
		 */
		protected Dictionary<string, object> gameConfig;

		/**
		 * The name of the game (used for notifications).
		 */
		private string gameName = "Game";

		/**
		 * The random generator used when forcing a type of coupon.
		 */
		private System.Random generator = new System.Random();

		/**
		 * The required level to receive coupons.
		 */
		private int couponLevelReq = 5;

		/**
		 * The coupon the current player is trying to use. This can only be one at a time.
		 */
		private CurrentCoupon currentCoupon;

		/**
		 * Callback delegate for when the player completes a successful purchase.
		 *  The first item is a dictionary, with the amount, 
         *  int where it indicates the purchase index, 
         *  string is the purchase kind and int is the additional amount
		 */
		private Action<Dictionary<string, int>, int, string, int> purchaseCallback;

		/**
		 * Callback delegate for when a purchase went wrong.
		 */
		private Action<string> onErrorPurchaseCallback;

		/**
		 *  Callback delegate for When a purchase occured in game
		 */
		private Action<string> inGamePurchaseCallback;

		/**
		 * <code>True</code> if we initialized the purchase event listener (we must only do it once).
		 * 
		 * @see DefaultDataHandler.setPurchaseCallbacks()
		 * @see DefaultDataHandler.OnPurchaseComplete()
		 * @see DefaultDataHandler.OnPlayerCancelledPurchase()
		 */
		private bool purchasesInitialized = false;

		private Action<String, JsonDictionary> bundlePurchaseCallback;

		private DataStoring storer;
		private Dictionary<string, object> bundleData = null;
		/**
		 * Create the DefaultDataHandler.
		 * 
		 * @param manager The storage manager, providing the data.
		 * @param gameConfig This is a dictionary that contains the game configuration. Right now this is not really functioning as the configuration is loaded from the game specific storage manager.
		 */
		public DefaultDataHandler( StorageManager manager, Dictionary<string, object> gameConfig = null ) {
			this.manager = manager;

			this.manager.AddDataObserver( OnServerUpdatedData );

			if( gameConfig == null ) {
				this.gameConfig = loadDefaultConfig();
			} else {
				this.gameConfig = gameConfig;
			}

			currentCoupon = new CurrentCoupon();
			storer = new DataStoring();
		}

		public void setBundlePurchaseCallback( Action<String, JsonDictionary> callback ) {
			bundlePurchaseCallback = callback;
		}

		private void processBundlePurchase( String packageId ) {
			JsonDictionary package = GetBundleById( packageId );
			JsonDictionary rewards = package.getJsonDictionary( "rewards");
			Dictionary<string, int> rewardsResult = GiveRewardsToPlayer( rewards );
			// The same first-purchase rule as regular purchases. It must run before TotalPurchase
			// changes, because it tests for zero.
			if ( getPlayer().TotalPurchase == 0 && package.getFloat( "price", 0 ) < 49) {
				getPlayer().TotalPurchase += package.getFloat( "price", 0 ) + 50;
			} else {
				getPlayer().TotalPurchase += package.getFloat( "price", 0 );
			}
			// Bundles store their "id" here, whereas regular purchases store the package "tag".
			// Coupon scaling later parses the last character of this value as a package index.
			getPlayer().MaxItemPurchased = package.getString( "id", string.Empty );
			getPlayer().last_purchase = System.DateTime.UtcNow;
			getPlayer().saveState();
			if ( purchaseCallback != null ) {
				// The purchase index is the last character of the bundle ID, so it must end in a
				// digit.
				purchaseCallback( rewardsResult, int.Parse( packageId.Substring( packageId.Length - 1, 1 ) ), "bundle", 0 );
			}
		}

		private Dictionary<string, int> GiveRewardsToPlayer( JsonDictionary rewards ) {
			Dictionary<string, int> rewardsResult = new Dictionary<string, int>() {
				{ "credits", 0 },
				{ "powerups", 0 },
				{ "keys", 0 },
				{ "eggs", 0 }
			};

			int credits = rewards.getInt( "credits", 0 );
			rewardsResult[ "credits" ] = credits;
			int eggs = rewards.getInt( "eggs", 0 );
			rewardsResult[ "eggs" ] = eggs;
			int powerups = rewards.getInt( "powerups", 0 );
			rewardsResult[ "powerups" ] = powerups;
			int keys = rewards.getInt( "keys", 0 );
			rewardsResult[ "keys" ] = keys;

			getPlayer().AddCredits( credits );
			getPlayer().keys += keys;
			getPlayer().addEgg( eggs, false );
			return rewardsResult;
		}

		public JsonDictionary GetBundleByIndex( int index ) {
			return PackagesManager.GetBundleByIndex( index );
		}

		public JsonDictionary GetBundleById( string bundleId ) {
			return PackagesManager.GetBundleById( bundleId );
		}

		public String[] GetBundlesIds() {
			// The bundles come from PackagesManager, like the other bundle lookups here.
			IList bundles = PackagesManager.GetPackages( PackagesManager.BUNDLES );
			String[] result = new String[ bundles.Count ];
			int index = 0;
			foreach ( object b in bundles ) {
				IDictionary bun = ( b as JsonDictionary ).getData();
				result[ index ] = bun[ "id" ].ToString();
				index = index + 1;
			}
			return result;
		}

		public int GetBundlesCount() {
			return PackagesManager.GetBundlesCount();
		}

		public float GetPriceOfBundleByIndex( int index ) {
			JsonDictionary package = GetBundleByIndex( index );
			return package.getFloat( "price", 0 );
		}

		public float GetCreditsOfBundleByIndex( int index ) {
			JsonDictionary package = GetBundleByIndex( index );
			JsonDictionary rewards = package.getJsonDictionary( "rewards");
			return rewards.getInt( "credits", 0 );
		}

		public float GetKeysOfBundleByIndex( int index ) {
			JsonDictionary package = GetBundleByIndex( index );
			JsonDictionary rewards = package.getJsonDictionary( "rewards" );
			return rewards.getInt( "keys", 0 );
		}

		public float GetPowerupsOfBundleByIndex( int index ) {
			JsonDictionary package = GetBundleByIndex( index );
			JsonDictionary rewards = package.getJsonDictionary( "rewards" );
			return rewards.getInt( "powerups", 0 );
		}

		public float GetEggsOfBundleByIndex( int index ) {
			JsonDictionary package = GetBundleByIndex( index );
			JsonDictionary rewards = package.getJsonDictionary( "rewards");
			return rewards.getInt( "eggs", 0 );
		}
		/**
		 * Handler for when the server fires an event that player data was updated. Specific game handlers must implement this depending on the data updates from the server they use.
		 */
		public virtual void OnServerUpdatedData() {
		}

		/**
		 * The method that loads a default configuration. This configuration to be passed to this handler must be supplied as a dictionary with properties:
		 * <ul>
		 * 	<li>coupons : true/false defining wheter the game has coupons or not</li>
		 * </ul>
		 * 
		 * @return A dictionary that represents the default configuration.
		 */
		private Dictionary<string, object> loadDefaultConfig() {
			Dictionary<string, object> config = new Dictionary<string, object>() {
				{ "coupons", true }
			};

			return config;
		}

		/**
		 * Getter for the email prefix. The email prefix indicates the platform, e.g. ios or android.
		 * 
		 * @return The email prefix.
		 */
		public string getEmailPrefixByPlatform() {
			return "vpha";
		}

		/**
		 * Getter for the support email address. The support email address consists of the email prefix and the global support email.
		 * 
		 * @return The support email address.
		 */
		public string getSupportEmailAddress() {
			
			// Lifetime spend of 90 or more, including any first-purchase bonus points, switches to
			// the VIP address.
			if(getPlayer().TotalPurchase >= VPokerApp.WHALE_AMOUNT){ //Premium player
				return getKnobs().getVipEmailAddress();
			}

			return getEmailPrefixByPlatform() + App.SUPPORT_EMAIL;
		}

		/**
		 * Get the name of the game. This is set by the setGameName. Used when doing notifications with local notification trigger in LocalNotificationsPlugin.
		 * 
		 * @return Name of the game, formatted into a string.
		 * @see LocalNotificationsPlugin
		 */
		public string GameName() {
			return gameName;
		}

		/**
		 * Setter for the name of the game, used when issuing notifications using the local notification trigger in LocalNotificationsPlugin.
		 * 
		 * @param val The name of the game.
		 * @see LocalNotificationsPlugin
		 */
		public void SetGameName( string val ) {
			gameName = val;
		}

		/**
		 * Setting the callback methods for purchases. These are used in this and specific game handlers to set callbacks that game specific code use.
		 * 
		 * @param purchaseCallback Callback for when a successful purchase was made.
		 * @param onErrorPurchaseCallback Callback for when a purchase error occurred.
		 */
		public void setPurchaseCallbacks( Action<Dictionary<string, int>, int, string, int> purchaseCallback, Action<string> onErrorPurchaseCallback ) {
			// The store listener is registered only once. Later calls only replace the callbacks,
			// which keeps completions from being handled twice.
			if( !purchasesInitialized ) {
				App.Purchases.addPurchaseListener( OnPurchaseComplete, OnPlayerCancelledPurchase );
			}
			this.purchaseCallback = purchaseCallback;
			this.onErrorPurchaseCallback = onErrorPurchaseCallback;
			purchasesInitialized = true;
		}

		public  void setIngamePurchaseCallback( Action<string> callback ) {
			// Handlers are combined, not replaced, so each one must be removed with
			// unSetIngamePurchaseCallback.
			inGamePurchaseCallback += callback;
		}

		public  void unSetIngamePurchaseCallback( Action<string> callback ) {
			inGamePurchaseCallback -= callback;
		}

		/**
		 * The method to save both players and meta data.
		 * 
		 * @see StorageManager.saveAllData()
		 */
		public void saveAll() {
			manager.saveAllData();
		}

		/**
		 * Save the current player.
		 * 
		 * @see PlayerData.saveState()
		 */
		public void savePlayer() {
			manager.Player.saveState();
		}
		
		/**
		 * Convenience method that returns the player from the storage manager.
		 * 
		 * @see PlayerData
		 */
		public PlayerData getPlayer() {
			return manager.Player;
		}

		/**
		 * Convenience method that returns the knobs model from the storage manager.
		 */
		public KnobsModel getKnobs() {
			return (KnobsModel)manager.getData( "knobs" );
		}

		/**
		 * Convenience method that returns the locations model from the storage manager.
		 */
		public LocationsModel getLocations() {
			return (LocationsModel)manager.getData( "locations" );
		}

		/**
		 * Convenience method that returns the store items model from the storage manager.
		 */
		public StoreItemsModel getStoreItems() {
			return (StoreItemsModel)manager.getData( "store_items" );
		}
		/**
		 * Convenience method that returns the power items model from the storage manager.
		 */
		public PowerItemsModel getPowerItems() {
			return (PowerItemsModel)manager.getData( "power_items" );
		}

		/**
		 * Convenience method that returns the items model from the storage manager.
		 */
		public ItemsModel getItems() {
			return (ItemsModel)manager.getData( "items" );
		}

		/**
		 * Retrieving data for a key. This is useful for notifications, where the data might be specific or change depending on what happens in a game.
		 * 
		 * @param key The key to retrieve is basically either a format class for the data, or an identifier that relate to specific data (like {player_credits} or something).
		 * @param index Indicating the index for the key, if any.
		 * @return The result data, formatted as a string.
		 */
		public virtual string getDataForKey( string key, string index, string innerIndex ) {
			string ret;

			switch( key ) {
				case "clubpoints_bonus": {
					ret = ClubManager.ClubPointsEarned_CollectBonus.ToString();
					break;
				}
				case "clubpoints_levelup": {
					ret = ClubManager.ClubPointsEarned_LevelUp.ToString();
					break;
				}
				case "clubpoints_bigwin" :{
					ret = ClubManager.ClubPointsEarned_BigWin.ToString();
					break;
				}
				case "player_credits": {
					// Credits that are still pending in the UI are subtracted from the display.
					float val = getPlayer().credits - PlayerStatsUIDeductibles.credits;

					if( index != null ) {
						// index divides the credits, for example 1000 for thousands. The value
						// must parse as a non-zero integer.
						val /= int.Parse( index );
					}
					if( innerIndex != null ) {
						// innerIndex is used as a numeric format string, such as "n0".
						ret = val.ToString( innerIndex );
					} else {
						ret = val.ToString();
					}

					break;
				}
				case "player_eggs": {
					ret = getPlayer().Eggs.Count.ToString( "n0" );
					break;
				}
				case "player_keys": {
                    int keysVariable = getPlayer().keys - PlayerStatsUIDeductibles.keys ;
					ret = ( keysVariable ).ToString( "n0" );
					break;
				}
				case "player_support_email": {
					ret = App.Config.GetSupportEmail( ( int )getPlayer().TotalPurchase );
					break;
				}
				case "player_id": {
					ret = getPlayer().id;
					break;
				}
				case "player_support": {
					ret = getPlayer().support;
					break;
				}
				case "coupons_count": {
					if( getPlayer().coupons.Count > 0 ) {
						ret = string.Format( Localization.Localize( "have_coupons" ), getPlayer().coupons.Count );
					} else {
						ret = "Win Coupons with any winning hand of Video Poker!";
					}
					break;
				}
				case "version_number": {
					ret = DeviceIdPlugin.GetClientVersion();
					break;
				}
				default: {
					ret = "No data!";
					break;
				}
			}

			return ret;
		}


		/**
		 * Returning the virtual currencies for the player.
		 * 
		 * @return A string formatted as a number, containing the current virtual currencies for the player.
		 */
		public virtual string getPlayerVirtualCurrencies() {
			return string.Empty;
		}
		/**
		 * Callback for when a purchase has completed.
		 * <p>
		 * This specific method is used by subclasses for handling in game purchases as well as regular active coupon or store purchases.
		 * </p>
		 * 
		 * @param packageId The package ID for the package that was purchased.
		 */
		public void OnPurchaseComplete( string packageId ) {
			// Drops the first three characters of the store product ID, so every check below,
			// including the kind and index parsing, works on the shortened ID.
			packageId = packageId.Substring( 3 );

			// In-game purchases return here, before the coupon check, so a pending coupon stays
			// set through them.
			if( IsInGamePurchase( packageId ) ) {
				if( inGamePurchaseCallback != null ) {
					inGamePurchaseCallback( packageId );
				}
				return;
			}

			if( currentCoupon.CouponId != null ) {
				Coupon coup = findCoupon( currentCoupon.CouponId );
				// The package index is the single last character of the ID, so only indexes 0 to 9
				// parse. It must match the coupon caller for the coupon to be consumed; otherwise
				// the pending coupon is cleared and the purchase is handled as a regular one.
				int packageIndex = int.Parse( packageId.Substring( packageId.Length - 1, 1 ) );
				int cName = int.Parse( coup.Caller );
				if( packageIndex == cName ) {
					useCoupon();
					return;
				} else {
					currentCoupon = new CurrentCoupon();
				}
			}

			regularPurchase( packageId );
		}

		/**
		 * Indenitfies if a purchase was an in game purchase (did not come from the store or a coupon).
		 * 
		 * @return <code>True</code> if it was in game, false if it's store or coupon.
		 */
		private bool IsInGamePurchase( string packageId ) {
			string packageType = getPackageKind( packageId );
			bool inGame = true;

			switch( packageType ) {
				case "credits":
				case "eggs":
				case "keys":
				case "powerups":
				case "bundle":
					inGame = false;
				break;
			}
			return inGame;
		}

		/**
		 * Handling of getting a regular (i.e. not coupon, not ingame) purchase.
		 * @see DefaultDataHandler.purchaseCallback
		 * 
		 * @param packageId The identifier for the package that was purchased.
		 */
		private void regularPurchase( string packageId ) {
			if ( getPackageKind( packageId ) == "bundle") {
				processBundlePurchase( packageId );
				return;
			}
			JsonDictionary package = PackagesManager.GetPackageById( packageId );
			string packageType = getPackageKind( packageId );
			int amount = PackagesManager.GetTotalAmountByPackage( package );
			float price = package.getFloat( "price", 0f );
			// The doubling only raises the loyalty total; the player is still charged the store
			// price and the purchase log keys on the base price.
			if ( SpecialsManager.IsActive( SpecialsManager.double_vip_points_purchase ) ) {
				price = price * 2;
			}
			// A first purchase under 49 adds 50 extra loyalty points, so a 4.99 first buy counts
			// as 54.99 toward the card level. The check uses the base price, so the doubled VIP
			// price above has no effect on it.
			if( getPlayer().TotalPurchase == 0 && package.getFloat( "price", 0 ) < 49) {
				price += 50;
			}
			getPlayer().TotalPurchase += price;
			getPlayer().MaxItemPurchased = package.getString( "tag", string.Empty );
			getPlayer().last_purchase = System.DateTime.UtcNow;
			
			// Computed before awardPlayerAmount so the callback can report the card bonus
			// separately. awardPlayerAmount adds the same bonus again by itself, so both values
			// come from the same card level.
			int additionalAmount = ( packageType == "credits" ) ? getAdditionalAmountByPlayerCard( amount ) : 0;
			getPlayer().NumPurchase++;

			int itemAmount = 1;
			// The log keys on the price as a float, so two packages with the same price share one
			// count. The entry is removed and added again because Add throws on a key that already
			// exists.
			if( getPlayer().PurchaseLog.ContainsKey( package.getFloat( "price", 0 ) ) ) {
				itemAmount = getPlayer().PurchaseLog[ package.getFloat( "price", 0 ) ] + 1;
			}

			getPlayer().PurchaseLog.Remove( package.getFloat( "price", 0 ) );
			getPlayer().PurchaseLog.Add( package.getFloat( "price", 0 ), itemAmount );
			Dictionary<string, int> rewardsCollected = awardPlayerAmount( amount, packageType );

			savePlayer();

			if( purchaseCallback != null ) {
				purchaseCallback( rewardsCollected, int.Parse( packageId.Substring( packageId.Length - 1, 1 ) ), packageType, additionalAmount );
			}
		}

		/**
		 * Method that awards the player purchase.
		 * 
		 * @param amount The amount the player gets.
		 * @param packageKind The kind of package - credits, keys, powerups, eggs...
		 * 
		 * @return A dictionary of how much of what the player got is then returned (still needs to be awarded, but the dictionary can carry the total stuff the player got).
		 */
		private Dictionary<string, int> awardPlayerAmount( int amount, string packageKind ) {
			Dictionary<string, int> result = new Dictionary<string, int>() {
				{ "credits", 0 },
				{ "powerups", 0 },
				{ "keys", 0 },
				{ "eggs", 0 }
			};
			switch( packageKind ) {
				case "credits":
				// The special multipliers apply after the card bonus and stack. For example, 1000
				// credits with a 10% card bonus and both specials give (int)((int)(1100 * 1.5) *
				// 1.25) = 2062.
				int totalValue = amount + getAdditionalAmountByPlayerCard( amount );
				if( SpecialsManager.IsActive( SpecialsManager.half_extra_on_purchase ) ) {
					totalValue = ( int )( totalValue * 1.5f );
				}
				if( SpecialsManager.IsActive( SpecialsManager.quarter_extra_on_purchase ) ) {
					totalValue = ( int )( totalValue * 1.25f );
				}
				getPlayer().AddCredits( totalValue );
				result[ "credits" ] = totalValue;
				break;
				case "keys":
				getPlayer().keys += amount;
				result[ "keys" ] = amount;
				break;
				// Powerups are reported as zero and nothing is added to the player.
				case "powerups":
				result[ "powerups" ] = 0;
				break;
				case "eggs":
				getPlayer().addEgg( amount, false );
				result[ "eggs" ] = amount;
				break;
			}

			return result;
		}

		/**
		 * Finds the package kind by a given tag.
		 * 
		 * @paran packageTag The tag to use when doing the search.
		 * @return The guessed package kind.
		 * @see DefaultDataHandler.purchaseCallback
		 */
		public string getPackageKind( string packageTag ) {
			int ix = packageTag.LastIndexOf( "_" );
			// The kind is the text between the last '_' and the final character, which is dropped
			// as the package index. For example "store_credits3" gives "credits". With no '_', ix
			// is -1 and the kind is every character but the last.
			return packageTag.Substring( ix + 1, packageTag.Length - ix - 2 );
		}

		/**
		 * Called when the player cancelled a purchase. This method resets current coupons and calls any callbacks.
		 * @see DefaultDataHandler.onErrorPurchaseCallback
		 * 
		 * @param The error message.
		 */
		public void OnPlayerCancelledPurchase( string message ) {
			currentCoupon = new CurrentCoupon();
			// The error callback is invoked without a null check, so setPurchaseCallbacks must
			// have been given a non-null handler.
			onErrorPurchaseCallback( message );
		}

		/**
		 * Called when a purchase went wrong. This method resets current coupons.
		 * 
		 * @param errorMessage The error message.
		 */
		public void OnPurchaseError( string errorMessage ) {
			currentCoupon = new CurrentCoupon();
		}

		/**
		 * Adding a coupon to a player.
		 * <p>
		 * This works on the basis that coupons has to be enabled (from the server configuration). This function then checks if the player is eligible for receiving coupons. If the player is,
		 * a type of coupon is determined based on player data (first time buyer? regular buyer?) and the player gets a coupon.
		 * </p>
		 * 
		 * @return The added coupon is returned. This is <code>null</code> if no coupon could be issued.
		 */
		public Coupon addCouponToPlayer() {



			if( !getKnobs().getCouponsEnabled() ) {
				return null;
			}
			
			if( FeatureLocker.Instance != null ) {
				FeatureLocker.LockedFeature couponFeature = FeatureLocker.Instance.GetFeatureFromName( "COUPONS" );
				if( couponFeature != null ) {
					// The unlock level from the feature locker replaces the default of 5 and stays
					// in the field for later calls.
					couponLevelReq = couponFeature.unlockLevel;
				}
			}
			
			if( getPlayer().level < couponLevelReq ) {
				return null;
			}

			if( getPlayer().Coupons.Count >= getKnobs().getMaximumCoupons() ) {
				return null;
			}

			string couponId = getTypeOfCoupon();

			// Scaling returns a message with no '_' when no coupon is due. The underscore is the
			// only thing that tells a real coupon ID from that message, so messages must never
			// contain '_'.
			if( couponId.IndexOf( '_' ) > -1 ) {
				Coupon coup = addCoupon( couponId );

				// Hours left until expiry, rounded down, plus one. Above 10 hours, two reminders
				// are scheduled: at half the remaining time and at 3/4 of it.
				int hours = ( int )( coup.ExpirationDate - DateTime.UtcNow ).TotalHours + 1;

				if( hours > 10 ) {
					LocalNotificationsPlugin.PostNotification( NotificationType.COUPON_EXPIRATION, DateTime.UtcNow.AddSeconds( ( ( coup.ExpirationDate - DateTime.UtcNow ).TotalSeconds / 2 ) ) );
					LocalNotificationsPlugin.PostNotification( NotificationType.COUPON_EXPIRATION, DateTime.UtcNow.AddSeconds( ( ( coup.ExpirationDate - DateTime.UtcNow ).TotalSeconds * 3f / 4f ) ) );
				} else {
					LocalNotificationsPlugin.PostNotification( NotificationType.COUPON_EXPIRATION, DateTime.UtcNow.AddSeconds( ( ( coup.ExpirationDate - DateTime.UtcNow ).TotalSeconds / 2 ) ) );
				}
				return coup;
			} 

			return null;
		}

		/**
		 * Forcefully adding a coupon to the player.
		 * <p>
		 * This method works different from the regular coupon method called by the timer in the menu - this one takes the received date as an argument. Further, this method just scale a coupon,
		 * and does not take into account the player level or anything. This is used for crediting coupons for referrals etc.
		 * </p>
		 * 
		 * @param received The Date to be used for checking when the player last received a player-to-player coupon (maybe not supported yet?).
		 * @return The you know... coupon! Or <code>null</code> if no coupon is added/available.
		 */
		public Coupon forceCouponToPlayer( DateTime received ) {
			// The last coupon time is stored in UTC, so it is converted to local time before the
			// comparison. The received date is therefore expected to be local time as well.
			DateTime lastGiven = getPlayer().last_coupon.ToLocalTime();
			if( lastGiven > received ) {
				return null;
			}
			
			// Forced scaling always gives a regular coupon, whatever the player type, and skips
			// the level, coupon limit and enabled checks.
			string couponId = scaleRegularCoupon( true );
			
			if( couponId.IndexOf( '_' ) > - 1 ) {
				Coupon coup = addCoupon( couponId );
				
				int hours = ( int )( coup.ExpirationDate - DateTime.UtcNow ).TotalHours + 1;
				// With more than 4 hours left, the reminder fires 4 hours before expiry; otherwise
				// it fires 40 minutes before.
				if( hours > 4 ) {
					LocalNotificationsPlugin.PostNotification( NotificationType.COUPON_EXPIRATION, coup.ExpirationDate.AddSeconds( - 4 * 60 * 60 ) );
				} else {
					LocalNotificationsPlugin.PostNotification( NotificationType.COUPON_EXPIRATION, coup.ExpirationDate.AddSeconds( - 40 * 60 ) );
				}
				return coup;
			} 
			
			return null;
		}
		
		/**
		 * Determine the type of coupon to of the player.
		 * <p>
		 * This version of the method is forcing the coupon to be of any type (different from the regular method below, that takes the normal probabilities into account).
		 * </p>
		 * 
		 * @ return The coupon type.
		 */
		private string forceGetTypeOfCoupon() {
			int val = generator.Next( 0, 10000 ) % 4;
			
			switch( val) {
				case 0: {
					return "discount_" + ( generator.Next( 0, 100 ) % 3 + 1 );
				}
				case 1: {
					return "bogo_" + ( generator.Next( 0, 100 ) % 3 + 2 );
				}
				case 2: {
					return "firstTime_" + ( generator.Next( 0, 100 ) % 3 + 1 );
				}
				default: {
					return "bonus_" + ( generator.Next( 0, 100 ) % 3 + 2 );
				}
			}
		}

		/**
		 * Find a coupon with a given ID.
		 * 
		 * @paran id The ID of the coupon we want to find.
		 * @return The coupon if found, <code>null</code> otherwise.
		 */
		public Coupon findCoupon( string id ) {
			foreach( Coupon coup in getPlayer().Coupons ) {
				if( id == coup.Id ) {
					return coup;
				}
			}

			return null;
		}

		/**
		 * Set the coupon that will be tested if it's used in a purchase.
		 * 
		 * @param coup The coupon that is being tested.
		 */
		public void setCurrentCoupon( string couponId ) {
			Coupon coup = findCoupon( couponId );
			if ( coup != null ) {
				Debug.Log("New current coupon is " + coup.Id);
			}
			currentCoupon = new CurrentCoupon();
			// A coupon the player no longer has leaves no current coupon, so the purchase is a
			// regular one.
			if ( coup == null ) {
				return;
			}
			currentCoupon.CouponId = coup.Id;
			currentCoupon.ExpirationTime = coup.ExpirationDate;
			currentCoupon.usgTime = DateTime.UtcNow;
		}

		/**
		 * Reset the current coupon. This is done if a player cancels a current coupon purchase, or otherwise decides to not use a current coupon. If no current coupon is active, this function has no effect.
		 */
		public void resetCurrentCoupon() {
			currentCoupon = new CurrentCoupon();
		}

		/**
		 * Applying and verifying a coupon. This function also calls the executeCouponAction() that does the actual administration of the coupon (a coupon may be controlling the eggs stuff!).
		 * <p>
		 * This function is called to verify that a coupon has been used in a purchase. This indicates that the coupon discount, BOGO, whatever is fulfillled.
		 * </p>
		 */
		public void useCoupon() {
			// Relies on setCurrentCoupon having run. A coupon that has been deleted since then
			// makes findCoupon return null and the next line throw.
			Coupon coup = findCoupon( currentCoupon.CouponId );
			executeCouponAction( coup );

			getPlayer().deleteCoupon( coup.Id );
			savePlayer();

			currentCoupon = new CurrentCoupon();
		}

		/**
		 * Executing the action that the player gets by using a coupon. This is called for discount coupons, BOGO coupons as well as the more special coupons like first time purchase coupons
		 * and bonus coupons.
		 * <p>
		 * This method sets the credits accordingly, and performs appropriate callbacks if a callback was set.
		 * </p>
		 * 
		 * @param coup The coupon that belongs to the executed action.
		 */
		private void executeCouponAction( Coupon coup ) {
			int amount = 0;
			// Parsed before the switch, so a coupon whose Target is not numeric throws even for a
			// type with no handler.
			int packageChild = int.Parse( coup.Target );
			string evt = null;
			string eventPar = null;
			
			switch( coup.CouponType ) {
				case COUPON_BOGO:
				case COUPON_BONUS: {
					if( coup.CouponType == COUPON_BONUS )
						evt = Events.BONUS;
					else
						evt = Events.BOGO;
					eventPar = coup.Caller;
					
					// For BOGO and bonus coupons the player receives both packages' totals. The
					// credited package index is the caller.
					int a = getTotalAmountByPackageIndex( int.Parse( coup.Caller ) - 1 );
					int b = getTotalAmountByPackageIndex( int.Parse( coup.Target ) - 1 );
					
					amount = a + b;
					packageChild = int.Parse( coup.Caller );

					break;
				}
				case COUPON_DISCOUNT: {
					evt = Events.DISCOUNT;
					eventPar = coup.Caller;
					amount = getTotalAmountByPackageIndex( int.Parse( coup.Target ) - 1 );
					packageChild = int.Parse( coup.Target );
					break;
				}
				case COUPON_FIRST_TIME: {
					evt = Events.FIRST_TIME_BUYER;
					// Appends the last two characters of the coupon ID, "_n", to the target, for
					// use in the tracking event name.
					eventPar = coup.Target + coup.Id.Substring( coup.Id.Length - 2 ); //The number of the coupon from the server 'firstTime_n'
					amount = getTotalAmountByPackageIndex( int.Parse( coup.Target ) - 1 );
					packageChild = int.Parse( coup.Target );
					break;
				}
				default: {
					Debug.Log( "DataHandler. Trying to use coupon " + coup.Id + " but no handler for type " + coup.CouponType + " was found." );
					break;
				}
			}
			
			// Price and kind always come from the caller's credit package, even for discount
			// coupons where the amount comes from the target.
			JsonDictionary package = PackagesManager.GetPackageByIndex( "credits", int.Parse( coup.Caller ) - 1 );
			string packageType = getPackageKind( package.getString( "tag", string.Empty ) );
			
			getPlayer().MaxItemPurchased = PackagesManager.GetIdByIndex( "credits", int.Parse( coup.Caller ) - 1 );
			if( coup.CouponType != COUPON_FIRST_TIME ) {
				getPlayer().last_used_coupon = currentCoupon.CouponId;
			} 
			// The same first-time +50 rule as other purchases, checked before the total changes.
			if( getPlayer().TotalPurchase == 0 && package.getFloat( "price", 0 ) < 49 ) {
				getPlayer().TotalPurchase += package.getFloat( "price", 0 ) + 50;
			} else {
				getPlayer().TotalPurchase += package.getFloat( "price", 0 );
			}
			
			Dictionary<string, int> rewardsCollected = awardPlayerAmount( amount, packageType );
			
			int additionalAmount = ( packageType == "credits" ) ? getAdditionalAmountByPlayerCard( amount ) : 0;
			
			getPlayer().last_purchase = System.DateTime.UtcNow;
			
			if( purchaseCallback != null ) {
				purchaseCallback( rewardsCollected, packageChild, packageType, additionalAmount );
			}
			
			if( evt == null ) {
				return;
			}
			
			Dictionary<string, object> evtData = new Dictionary<string, object>() {
				{ "Amount", "1" }
			};
			App.Tracker.track( evt + " " + eventPar, evtData, false );
		}
		
		/**
		 * Determine if the player can receive a regular coupon based upon the refresh timer for such coupon.
		 */
		private bool canReceiveCouponByRefresh() {
			System.TimeSpan toNextRevealTime = new System.TimeSpan( getKnobs().getCouponsRefreshTime(), 0, 0 );
			System.DateTime lastReceived = getPlayer().last_coupon;
			System.DateTime nextRevealTime = lastReceived.Add( toNextRevealTime );

			if( System.DateTime.UtcNow < nextRevealTime ) {
				return false;
			}

			return true;
		}

		/**
		 * Determine if the player can receive a coupon as a result of not buying anything new for a certain amount of time.
		 */
		private bool canReceiveCouponByPurchaseTimeout() {
			System.TimeSpan toNextRevealTime = new System.TimeSpan( getKnobs().getPurchaseCouponRefreshTime(), 0, 0 );
			System.DateTime lastPurchase = getPlayer().last_purchase;
			System.DateTime nextRevealTime = lastPurchase.Add( toNextRevealTime );
			
			if( System.DateTime.UtcNow < nextRevealTime ) {
				return false;
			}
			return true;
		}


		/**
		 * Determine the type of coupon to give to a player by a status of the player depending on the player data.
		 * 
		 * @param force <code>True</code> if we want to force a given type of coupon to be scaled, <code>false</code> if this method should be all legit.
		 * @return The coupon type, formatted as the id of the coupon (type + '_' + id). Will be the empty string if player can't receive any coupons at that time.
		 */
		private string getTypeOfCoupon( bool force = false  ) {
			string couponId = string.Empty;
			PlayerType pt = determinePlayerType();
			
			switch( pt) {
				case PlayerType.FirstTimeBuyer: {
					couponId = scaleFirstTimeCoupon( force  );
					break;
				}
				case PlayerType.RegularBuyer: {
					couponId = scaleRegularCoupon( force );
					break;
				}
			}
			
			return couponId;
		}

		private int getFinalRefreshCouponTime() {
			return 72;
		}

		/**
		 * Scale the kind of coupon for regular buyers.
		 * <p>
		 * This methos is forcing or not forcing a coupon depending on what the caller passes as an argument. By default, the coupon is not forced, and a coupon will only be given
		 * if the player hasn't received one in the last N hours.
		 * </p>
		 * 
		 * @param force <code>True</code> if we want to force giving a coupon.
		 * @return Coupon type formatted as the coupon ID (refer to Coupon(id) constructor for formatting details).
		 */
		private string scaleRegularCoupon( bool force = false ) {
			if( !force ) {
				// A fixed 72-hour cooldown, counted from the last coupon received.
				int refreshTime = getFinalRefreshCouponTime();
				System.TimeSpan toNextRevealTime = new System.TimeSpan( refreshTime , 0, 0 );
				System.DateTime lastReceived = getPlayer().last_coupon;
				System.DateTime nextRevealTime = lastReceived.Add( toNextRevealTime );
				
				if( System.DateTime.UtcNow < nextRevealTime) {
					// Must contain no '_', because callers use the underscore to tell a coupon ID
					// from a refusal.
					return "DataHandler. Can't give new first time coupon yet.";
				}
			}
			
			// The local generator hides the class field. New instances created in quick succession
			// can share a time-based seed and give the same type.
			System.Random generator = new System.Random();
			// Picks discount, bogo or bonus with roughly equal odds, since 10000 is not a multiple
			// of 3 and the bias is tiny.
			int type = generator.Next( 0, 10000 ) % 3;
			string types = type == 0 ? "discount_" : ( type == 1 ? "bogo_" : "bonus_" );
			
			int max;
			// " " (a single space) marks a player who has never bought anything. Otherwise the
			// last character of the last purchased item is read as its package index.
			if( getPlayer().MaxItemPurchased != " " ) {
				max = int.Parse( getPlayer().MaxItemPurchased.Substring( getPlayer().MaxItemPurchased.Length-1, 1 ) );
			} else {
				max = 3;
			}
			
			// The offer targets one package above the last one bought, capped at the number of
			// credit packages. Discount coupons are capped one lower, because a discount points at
			// the package after the caller.
			max += 1;
			int maxPackages = PackagesManager.GetPackages( "credits" ).Count;
			if( types.IndexOf( COUPON_DISCOUNT ) > -1 ) {
				maxPackages -= 1;
			}
			if( max > maxPackages ) {
				max = maxPackages;
			}
			
			return types + max;
		}
		
		/**
		 * Return the total coupon given a coupon type and some parameters.
		 * 
		 * @param coupType Coupon type as formatted in the coupon ID.
		 * @param par1 Parameter 1 from coupon.
		 * @param par2 Parameter 2 from coupon.
		 * @return The total amount to receive from the coupon.
		 */
		public int getTotalAmountByCoupon( string coupType, string par1, string par2 ) {
			int total = 1;
			switch( coupType ) {
				case COUPON_BOGO:
				case COUPON_BONUS: {
					int a = getTotalAmountByPackageIndex( int.Parse( par1 ) - 1 );
					int b = getTotalAmountByPackageIndex( int.Parse( par2 ) - 1 );

					total = a + b;
					break;
				}
				case COUPON_DISCOUNT: {
					total = getTotalAmountByPackageIndex( int.Parse( par2 ) - 1 );
					break;
				}
				case COUPON_FIRST_TIME: {
					total = getTotalAmountByPackageIndex( int.Parse( par2 ) - 1 );
					break;
				}
			}

			return total;
		}


		/**
		 * Scale the kind of coupon for a first time buyer.
		 * <p>
		 * This methos is forcing or not forcing a coupon depending on what the caller passes as an argument. By default, the coupon is not forced, and a coupon will only be given
		 * if the player hasn't received one in the last N hours (defined from the server configuration).
		 * </p>
		 * 
		 * @param force <code>True</code> if we want to force giving a coupon.
		 * @return Coupon type formatted as the coupon ID (refer to Coupon(id) constructor for formatting details).
		 */
		private string scaleFirstTimeCoupon( bool force = false ) {
			if( !force ) {
				// The first-time cooldown counts from its own timestamp, separately from the
				// regular coupon timer.
				int refreshTime = getKnobs().getFirstTimeBuyerCouponRefresh();
				
				System.TimeSpan toNextRevealTime = new System.TimeSpan( refreshTime, 0, 0 );
				System.DateTime lastReceived = getPlayer().last_fresh_player_coupon;
				System.DateTime nextRevealTime = lastReceived.Add( toNextRevealTime );
				
				if( System.DateTime.UtcNow < nextRevealTime ) {
					return "DataHandler. Can't give new first time coupon yet.";
				}
			}

			string ffpCoupon = getPlayer().fresh_player_coupon;
			switch( ffpCoupon ) {
				case " ": {
					// fresh_player_coupon moves through " ", "1", "2", "3". Each step gives the
					// next first-time coupon, and "3" refuses unless forced. Any other value
					// returns null, which makes the caller's IndexOf throw.
					return "firstTime_1";
				}
					
				case "1": {
					return "firstTime_2";
				}
					
				case "2": {
					return "firstTime_3";
				}
				case "3": {
					if( !force ) {
						return "DataHandler. Player can't receive anymore first time coupons, already has max number of them.";
					}
					return "firstTime_3";
				}
			}
			return null;
		}

		/**
		 * Determine the player type. This is needed for scaling the right coupons, and for making players receive the right bonuses.
		 * 
		 * @return The player type (based on data).
		 */
		private PlayerType determinePlayerType() {
			// A single space, not an empty string, marks a player with no purchase. Purchases
			// overwrite it with a package tag or ID.
			if( getPlayer().MaxItemPurchased == " " ) {
				return PlayerType.FirstTimeBuyer;
			}
			return PlayerType.RegularBuyer;
		}

		/**
		 * Adding a coupon to the player. When a coupon is added, the player will save the state of the coupon too.
		 * 
		 * @param couponId The ID of the coupon we want to add.
		 * @return Coupon The coupon that was added to the player.
		 */
		private Coupon addCoupon( string couponId ) {
			Dictionary<string, object> couponDef = getCouponDefinitionById( couponId );
			
			Coupon coup = new Coupon( couponDef );
			
			getPlayer().addCoupon( coup );
			
			return coup;
		}

		/**
		 * Get the definition of a coupon.
		 * 
		 * @param couponId The ID of the coupon.
		 * @return The dictionary of data as read from the coupon storage file.
		 */
		private Dictionary<string, object> getCouponDefinitionById( string couponId ) {
			Dictionary<string, object> possibleCoupon = new Dictionary<string, object>();
			// Coupon IDs are type + '_' + one digit. Dropping the last two characters gives the
			// type, and the last character is the caller. IDs with more than one digit would be
			// cut wrongly.
			string type = couponId.Substring( 0, couponId.Length - 2 );
			JsonDictionary couponByType = getCouponDefinition( type );
			string caller = couponId.Substring( couponId.Length - 1, 1 );
			
			string couponName = couponByType.getString( "name", string.Empty );
			string couponDescription = string.Empty;
			
			int targetPackage = 0;
			int couponIndex = 0;

			switch( type ) {
				case COUPON_BONUS: {
					targetPackage = int.Parse( caller ) - 1;
					couponIndex = targetPackage;
					// The second argument uses targetPackage - 1, which is the caller index minus
					// two, so for caller 1 it reads index -1.
					couponDescription = string.Format( couponByType.getString( "description", string.Empty), getTotalAmountByPackageIndex( int.Parse( caller ) - 1).ToString(), getTotalAmountByPackageIndex( targetPackage - 1 ).ToString() );
					break;
				}
				case COUPON_BOGO: {
					targetPackage = int.Parse( caller ) - 1;
					couponIndex = targetPackage;
					couponDescription = string.Format(  couponByType.getString( "description", string.Empty), getTotalAmountByPackageIndex( int.Parse( caller ) - 1).ToString(), getTotalAmountByPackageIndex( targetPackage - 1 ).ToString() );
					break;
				}
				case COUPON_DISCOUNT: {
					int packageLength = PackagesManager.GetPackages( "credits" ).Count;
					// A discount targets the package after the caller, clamped to the last
					// package. The percentage is the caller price over the target price; for
					// example, 4.99 / 9.99 gives 50.
					targetPackage = ( ( ( int.Parse( caller ) + 1 ) <= packageLength ) ? ( int.Parse( caller ) + 1) : packageLength );
					couponIndex = targetPackage - 1;

					int cCaller = int.Parse(caller);
					int discountPercentage = ( int )Math.Round( ( float.Parse( getPackage( cCaller - 1 ).getString( "price", string.Empty ), System.Globalization.CultureInfo.InvariantCulture ) / float.Parse( getPackage( targetPackage - 1 ).getString( "price", string.Empty ), System.Globalization.CultureInfo.InvariantCulture ) * 100 ) );
					couponDescription = string.Format( couponByType.getString( "description", string.Empty ), discountPercentage, getPackage( targetPackage - 1 ).getString( "price", string.Empty ) );
					break;
				}
				case COUPON_FIRST_TIME: {
					targetPackage = 0;
					string cCaller = "1";
					// First-time coupon N picks a fixed target package and an expiry slot. Coupon
					// 1 also raises its caller from "1" to "2"; coupons 2 and 3 keep caller "1".
					switch( caller ) {
						case "1": {
							targetPackage = 4;
							couponIndex = 0;
							cCaller = "2";
							break;
						} 
						case "2":  {
							targetPackage = 4;
							couponIndex = 1;
							break;
						}	
						case "3": {
							targetPackage = 5;
							couponIndex = 2;
							break;
						}
					}
					caller = cCaller;
					couponDescription = string.Format( couponByType.getString( "description", string.Empty ), getPackage( targetPackage - 1 ).getString( "price", string.Empty ), getPackage( int.Parse(caller) - 1 ).getString(  "price", string.Empty ) );
					break;
				}
			
			}

			possibleCoupon.Add( "targetPackage", targetPackage );
			possibleCoupon.Add( "id", couponId );
			possibleCoupon.Add( "type", couponId.Substring( 0, couponId.Length - 2 ) );
			possibleCoupon.Add( "spriteName", "someSprite" );
			possibleCoupon.Add( "caller", caller );
			possibleCoupon.Add( "name", couponName );
			possibleCoupon.Add( "description", couponDescription );
			// expirationDate is a JSON array string, indexed by couponIndex, so it needs at least
			// as many entries as the highest index in use.
			IList dateArray = ( IList )Json.Deserialize( couponByType.getString( "expirationDate", string.Empty ) );

			// The stored ID keeps the original caller digit, while "caller" can differ for
			// first-time coupons. Code that parses the ID and code that reads Caller can therefore
			// see different numbers.
			possibleCoupon.Add( "expiration", dateArray[ couponIndex ] );

			return possibleCoupon;
		}

		/**
		 * Get the description for a coupon.
		 * 
		 * @param coup The coupon to get a description for.
		 * @return The description for the coupon.
		 */
		public string getCouponDescription( Coupon coup ) {
			string desc = getCouponDefinition( coup.CouponType ).getString( "description", string.Empty );

			desc = Localization.Localize( desc );

			string perc = string.Empty;
			string amount = string.Empty;

			switch( coup.CouponType ) {
				case COUPON_BONUS:
				case COUPON_BOGO:	{
					perc = getTotalAmountByPackageIndex( int.Parse( coup.Caller ) - 1 ).ToString();
					amount = getTotalAmountByPackageIndex( int.Parse( coup.Target ) - 1 ).ToString() ;
					break;
				}
				case COUPON_DISCOUNT: {
					perc =  ( ( int )Math.Round( ( float.Parse( getPackage( int.Parse( coup.Caller ) - 1 ).getString( "price", string.Empty ), System.Globalization.CultureInfo.InvariantCulture ) / float.Parse( getPackage( int.Parse( coup.Target ) - 1 ).getString( "price", string.Empty ), System.Globalization.CultureInfo.InvariantCulture ) * 100 ) ) ).ToString();
					amount = getPackage( int.Parse( coup.Target ) - 1 ).getString( "price", string.Empty );
					break;
				}
				case COUPON_FIRST_TIME: {
					perc = getPackage( int.Parse( coup.Target ) - 1 ).getString( "price", string.Empty );
					amount = getPackage( int.Parse( coup.Caller ) - 1 ).getString( "price", string.Empty ) ;
					break;
				}
			}

			desc = string.Format( desc, perc, amount );

			return desc;
		}

		private int getTotalAmountByPackageIndex( int index ) {
			JsonDictionary package = getPackage( index );
			// The bonus is a percent string turned into a multiplier by adding a "1." prefix. For
			// example, "5" becomes "05" and gives 1.05, and "25" gives 1.25. Three-digit bonuses
			// would read as 1.xxx, so 100 would give 1.1.
			string bonus = package.getString( "bonus", "0" );
			if( bonus.Length == 1) {
				bonus = "0" + bonus;
			}
			
			float bon = float.Parse(  "1." + bonus, System.Globalization.CultureInfo.InvariantCulture );
			// Rounds amount * multiplier to the nearest whole number. A package with no "amount"
			// counts as 100.
			return ( int )Math.Round( package.getInt( "amount", 100 ) * bon );
		}
		
		private JsonDictionary getPackage( int index ) {
			return PackagesManager.GetPackageByIndex( "credits", index );
		}

		public JsonDictionary getCouponDefinition( string type ) {
			IDictionary jsonDefinitions = storer.LoadFromResources( "vpoker/coupons");
			return new JsonDictionary( ( jsonDefinitions[ "coupons" ] as IDictionary )[ type ] as IDictionary );
		}
		
		
		public int getCardPercentageForIndex( int index ) {
			int cardIndex = getCardLevel();
			
			// Levels already passed show a full bar and later levels show an empty one. The
			// current level shows 100 minus the spend still missing. For level 1, once anything
			// has been bought, it shows a fixed 50.
			if( cardIndex > index - 1 ) {
				return 100;
			}
			if( cardIndex == index - 1 ) {
				if( index == 1 && getPlayer().MaxItemPurchased != " " ) {
					return 50;
				} else
					return 100 - ( getKnobs().getPlayerCardAmountByIndex( index - 1 ) - ( int )getPlayer().TotalPurchase );
			}
			return 0;
		}


		public int getAdditionalAmountByPlayerCard( int amount ) {
			if( !getKnobs().isPlayerCardEnabled() ) {
				return 0;
			}
			return ( int )( amount * getAdditionalPercentageByCardLevel() );
		}
		
		public float getAdditionalPercentageByCardLevel() {
			int cardLevel = getCardLevel();
			// Card level 0 means no card yet and gives no bonus. Level n reads the bonus at index
			// n - 1.
			cardLevel--;
			
			int percentAdditional = cardLevel >= 0 ? getKnobs().getPlayerCardBonusByIndex( cardLevel ) : 0;
			
			return ( percentAdditional ) / 100f;
		}

		public int getCardLevel() {
			List<object> cardSection = getKnobs().getPlayerCardConfiguration();

			// Spend is rounded up, so 49.01 counts as 50 toward a threshold.
			int amount = ( int )Mathf.Ceil( getPlayer().TotalPurchase );
			
			int cardLevel = 0;
			// Counts thresholds from the start until the first one not reached. The list must be
			// sorted by ascending amount, or later levels are never counted.
			foreach( object o in cardSection ) {
				JsonDictionary cardInfo = new JsonDictionary( o as IDictionary );

				if( amount >= cardInfo.getInt( "amount", 0 ) ) {
					cardLevel++;
				} else {
					break;
				}
			}
			return cardLevel;
		}
		/**
		 * A struct to keep track of a current coupon.
		 * <p>
		 * Current coupons are coupons that the player is currently evaluated for using.
		 * </p>
		 */
		private struct CurrentCoupon {
			/**
			 * Coupon ID (not the identifier but the ID in type_id format for every coupon).
			 */
			public string CouponId;

			/**
			 * Current coupon expiration time. Used for triggering notifications.
			 */
			public DateTime ExpirationTime;

			/**
			 * Last use time for the current coupon.
			 */
			public DateTime usgTime;
		}
		
		/**
		 * Player type enumerator for scaling coupons.
		 * @see DataHandler.scaleRegularCoupon()
		 */
		protected enum PlayerType  {
			FirstTimeBuyer,
			RegularBuyer
		}
	}
}
