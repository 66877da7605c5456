/*
 * Keeps the local player's profile in PlayerPrefs. Each constructor first loads it: from the saved
 * keys when player_client_created is 1, otherwise by building a fresh profile. The JSON
 * constructor then applies a parsed object through reflection, and both constructors write
 * everything back. addCoupon, setBribe, update, receiveAward, setCoop and setGift persist at once;
 * addEgg, AddCredits, removeEgg, addScrapbook and the coupon removals change memory only until the
 * next save. update merges a server diff and replaces level, currencies and experience only when
 * the server's level, or its experience at the same level, is ahead.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;

using MiniJSON;
using UnityEngine;
using pririto.plugins;
using pririto.storage.utils;

namespace pririto.storage {

	public class PlayerData {
		
		/// <summary>
		/// Holds a single space until the server supplies an id; update replaces it only while it
		/// still equals that placeholder.
		/// </summary>
		public string id;
		/// <summary>
		/// Starts as "--"; update adopts the server value only while that placeholder is still in
		/// place.
		/// </summary>
		public string support;
		
		private int _level;
		public int coins;
		/// <summary>
		/// Publicly read-only through credits; only AddCredits, receiveAward, trustServerData and
		/// the two load paths write it.
		/// </summary>
		private int _credits;
		private int _keys;
		private int _experience;
		/// <summary>
		/// createNew sets this to 1 and save stores it as player_client_created, which load checks
		/// to choose loading over creating.
		/// </summary>
		public int clientCreated;
		public string dauber;
		
		public IDictionary powerups;
		public IDictionary items;
		public IList daubers;
		public int openCoop;
		public int levelGift;
		public bool didLevel;
		public int levelKeysCollected;
		/// <summary>
		/// Maps a scrapbook key to a dictionary holding "available" (a DateTime) and "scraps" (a
		/// List&lt;int&gt; of collected piece ids).
		/// </summary>
		private Dictionary<string, Dictionary<string, object>> scrapbooks;
		public List<Coupon> coupons;
		public DateTime last_coupon;
		public string fresh_player_coupon;
		public DateTime last_fresh_player_coupon;
		public string last_used_coupon;
		
		private Bribe _bribe;
		
		/// <summary>
		/// Egg id to hatch time; new ids are the current maximum plus one.
		/// </summary>
		private Dictionary<int, DateTime> eggs;
		
		private Dictionary<string, int> playerStats;
		private int rank;
		
		public DateTime last_purchase;
		private string max_item_purchased;
		private float total_purchased;
		private int num_purchase;
		/// <summary>
		/// Price to number of purchases at that price; ActualTotalPurchase is derived from it.
		/// </summary>
		private Dictionary<float, int> purchase_log;
		
		public string uuid;
		public DateTime created_at;
		public DateTime last_daily_credits;
		
		public bool isNew;
		public string playerBucket;
		public int bonuses_collected;
		
		/// <summary>
		/// Not written by save, so it starts empty on every new instance.
		/// </summary>
		public List<string> Locations = new List<string>();
		
		private string _profile_name;
		private int _profileAvatarId;
		
		/// <summary>
		/// Set by trustServerData and cleared by the first ReceivedHDGift call that follows.
		/// </summary>
		private bool receivedHDAward;
		
		public int timesShownAds;
		public int no_ads;
		
		/// <summary>
		/// Saving straight after load persists a freshly created profile, so the next launch takes
		/// the load path.
		/// </summary>
		public PlayerData() {
			load();
			save();
		}
		
		/// <summary>
		/// Keys that don't name a settable public property are logged and skipped by
		/// updateProperty; the result is saved either way.
		/// </summary>
		public PlayerData(IDictionary jsonParsedObject) {
			load();
			foreach (string key in jsonParsedObject.Keys) {
				updateProperty(key, jsonParsedObject[key]);
			}
			save();
		}
		
		/// <summary>
		/// Properties are registered with PropertyLogManager after the fields are filled, whichever
		/// branch ran.
		/// </summary>
		private void load() {
			if (PlayerPrefs.GetInt("player_client_created", 0) == 1) {
				loadFromLocalStorage();
			} else {
				createNew();
			}
			
			PropertyLogManager.Register("credits");
			PropertyLogManager.Register("level");
			PropertyLogManager.Register("keys");
		}
		
		/// <summary>
		/// free_item is reported only once the player_got_free_item key exists, which
		/// trustServerData sets when a server diff carries free_item.
		/// </summary>
		public object encode() {
			Dictionary<string, object> output = new Dictionary<string, object>();
			
			output.Add("coins", coins);
			output.Add("credits", credits);
			output.Add("level", level);
			output.Add("experience", experience);
			output.Add("keys", keys);
			output.Add("no_ads", no_ads);
			
			if (PlayerPrefs.HasKey("player_got_free_item")) {
				output.Add("free_item", 1);
			}
			
			return output;
		}
		
		public object getDeviceProperties() {
			Dictionary<string, object> output = new Dictionary<string, object>();
			
			output.Add("mac", DeviceProperties.MacAddress);
			output.Add("model", DeviceProperties.DeviceModel);
			output.Add("os", DeviceProperties.OSVersion);
			output.Add("language", DeviceProperties.LanguageCode);
			output.Add("platform", DeviceProperties.Platform);
			output.Add("idfa", DeviceProperties.Idfa);
			return output;
		}
		
		public void addCoupon(Coupon newCoupon) {
			coupons.Add(newCoupon);
			last_coupon = DateTime.UtcNow;
			if (newCoupon.CouponType == "firstTime") {
				// Keeps only the 11th character of the id, so a firstTime coupon id must be at
				// least 11 characters long or Substring throws.
				string trackingId = newCoupon.Id.Substring(10, 1);
				fresh_player_coupon = trackingId;
				last_fresh_player_coupon = DateTime.UtcNow;
			} else {
				last_used_coupon = string.Empty;
			}
			// Sorting and saving run after the new coupon is in the list, so the stored order is
			// soonest expiry first.
			sortCouponsByExpiration();
			save();
		}
		
		public void removeExpiredCoupon(string id) {
			// Removes only the first coupon with this id. The break right after Remove is needed,
			// because continuing a foreach over a List after changing it throws. Nothing is saved
			// here.
			foreach (Coupon coup in coupons) {
				if (coup.Id == id) {
					coupons.Remove(coup);
					break;
				}
			}
		}
		
		public void deleteCoupon(string id) {
			// Same first-match removal as removeExpiredCoupon; receiveAward calls it and then
			// saves.
			foreach (Coupon coup in coupons) {
				if(coup.Id == id) {
					coupons.Remove(coup);
					break;
				}
			}
		}
		
		private void sortCouponsByExpiration() {
			// Ascending by ExpirationDate, so the soonest-expiring coupon comes first; List.Sort
			// isn't stable, so coupons with equal dates may swap.
			coupons.Sort(delegate(Coupon a, Coupon b) {
				return DateTime.Compare(a.ExpirationDate, b.ExpirationDate);
			});
		}
		
		/// <summary>
		/// Turns each coupon into its Encode dictionary inside one JSON array; createCoupons reads
		/// that array back.
		/// </summary>
		private string encodeCoupons() {
			List<IDictionary> couponsList = new List<IDictionary>();
			foreach (Coupon coupon in coupons) {
				couponsList.Add(coupon.Encode());
			}
			return Json.Serialize(couponsList);
		}
		
		private List<Coupon> createCoupons(string encodedCoupons) {
			List<Coupon> output = new List<Coupon>();
			IList couponData = Json.Deserialize(encodedCoupons) as IList;
			// Each array element must be a Dictionary<string, object>, which is what MiniJSON
			// gives for objects; the cast in foreach throws otherwise.
			foreach (Dictionary<string, object> couponEntry in couponData) {
				Coupon tmp = new Coupon();
				tmp.Decode(couponEntry);
				output.Add(tmp);
			}
			return output;
		}
		
		/// <summary>
		/// Marks coupons whose expiry has passed as expired without removing them; the Expired
		/// check means ExpireCoupon runs at most once per coupon.
		/// </summary>
		private void processCoupons() {
			for (int i = 0; i < coupons.Count; i++) {
				if (coupons[i].Expired) continue;
				
				if (DateTime.UtcNow > coupons[i].ExpirationDate) {
					coupons[i].ExpireCoupon();
				}
			}
		}
		
		/// <summary>
		/// No bribe is stored as an empty string, which createBribe turns back into null.
		/// </summary>
		private string encodeBribe() {
			if (_bribe == null) {
				return string.Empty;
			}
			return Json.Serialize(_bribe.encode());
			
		}

		private Bribe createBribe(string encodedBribe) {
			if (string.IsNullOrEmpty(encodedBribe)) {
				return null;
			}
			Dictionary<string, object> bribeData = Json.Deserialize(encodedBribe) as Dictionary<string, object>;
			Bribe output = new Bribe();
			output.decode(bribeData);
			return output;
		}
		
		/// <summary>
		/// Persists at once; passing null clears the stored bribe.
		/// </summary>
		public void setBribe(Bribe newBribe) {
			_bribe = newBribe;
			save();
		}
		
		public void update(IDictionary diff) {
			if (diff.Contains("id") && id == " ") {
				id = diff["id"].ToString();
			}
			if (diff.Contains("support") && support == "--") {
				support = diff["support"].ToString();
			}
			if (diff.Contains("no_ads")) {
				// int.Parse throws on a non-numeric value. Only values above 1 replace the local
				// one: a server value of 2 is adopted, while 0 or 1 leaves no_ads unchanged.
				int newNoAds = int.Parse(diff["no_ads"].ToString());
				if (newNoAds > 1)
					no_ads = newNoAds;
			}
			if (diff.Contains("awards")) {
				// Awards are only appended as coupons here; the save at the end of update persists
				// them.
				processAwards(diff["awards"] as IList);
			}
			
			processRemainingAttributes(diff);
			save();
		}
		
		/// <summary>
		/// Example with a local level of 5 and 300 experience: a server level of 4 is ignored and a
		/// level of 6 is adopted. A server level of 5 is adopted only with more than 300
		/// experience, and an exact match changes nothing. When the levels are equal, the diff must
		/// also carry experience, because a missing entry reaches ToString on null and throws.
		/// </summary>
		private void processRemainingAttributes(IDictionary diff) {
			if (!diff.Contains("level")) {
				return;
			}
			int currentLevel = int.Parse(diff["level"].ToString());
			if (level > currentLevel) {
				return;
			} else if (level < currentLevel) {
				trustServerData (diff);
				return;
			}
			
			int currentExperience = int.Parse(diff["experience"].ToString());
			if (experience > currentExperience) {
				return;
			} else if (experience < currentExperience) {
				trustServerData(diff);
				return;
			}
		}
		
		/// <summary>
		/// A one-shot flag: it returns true once after trustServerData has run, then false until
		/// the next time.
		/// </summary>
		public bool ReceivedHDGift() {
			if (receivedHDAward) {
				receivedHDAward = false;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// A null entry keeps the local value, except credits: a missing credit count counts as 0,
		/// and the result is always the server count plus 2500 (1000 from the server gives 3500).
		/// level and keys go through their properties, so those changes are tracked. Nothing is
		/// saved here; update saves.
		/// </summary>
		private void trustServerData(IDictionary diff) {
			level = (diff["level"] == null)? level : int.Parse(diff["level"].ToString());
			coins = (diff["coins"] == null)? coins : int.Parse(diff["coins"].ToString());
			int credit_serv = (diff["credits"] == null)? 0 : int.Parse(diff["credits"].ToString());
			
			_credits = credit_serv + 2500;
			receivedHDAward = true;
			
			keys = (diff["keys"] == null)? keys : int.Parse(diff["keys"].ToString());
			experience = (diff["experience"] == null)? experience : int.Parse(diff["experience"].ToString());
			dauber = (diff["dauber"] == null)? dauber : diff["dauber"].ToString();
			
			if (diff.Contains("free_item")) {
				PlayerPrefs.SetInt("player_got_free_item", 1);
			}
			
		}
		
		/// <summary>
		/// Only the credits, keys and coins types add Amount. A coupon of any other type is still
		/// deleted and the profile saved, so it is consumed with no effect.
		/// </summary>
		public void receiveAward(Coupon coup) {
			switch(coup.CouponType) {
				case "credits":
					_credits += coup.Amount;
					break;
				case "keys":
					keys += coup.Amount;
					break;
				case "coins":
					coins += coup.Amount;
					break;
			}
			deleteCoupon(coup.Id);
			save();
		}
		
		public void setCoop(){
			// Moves the flag to 1 and saves only when it is below 1; once it is set, repeated
			// calls write nothing. setGift follows the same rule for levelGift.
			if (openCoop < 1) {
				openCoop = 1;
				saveState();
			}
		}
		
		public void setGift() {
			if (levelGift < 1) {
				levelGift = 1;
				saveState();
			}
		}
		
		public void saveState() {
			save();
		}
		
		/// <summary>
		/// Maps each award's "kind" and "amount" onto the "type" and "amount" keys the Coupon
		/// constructor takes. The coupons are appended unsorted and unsaved, and the list must not
		/// be null or foreach throws.
		/// </summary>
		public void processAwards (IList awards) {
			foreach (IDictionary award in awards) {
				Dictionary<string, object> tmp = new Dictionary<string, object>();
				tmp.Add("type", award["kind"]);
				tmp.Add("amount", award["amount"]);
				Coupon coup = new Coupon(tmp);
				coupons.Add(coup);
			}
		}
		
		// Scrapbooks
		public void addScrapbook(string key, DateTime availableWhen) {
			// Replaces any scrapbook with the same key and empties its scraps; the change reaches
			// storage only on the next save.
			scrapbooks[key] = new Dictionary<string, object>();
			scrapbooks[key].Add("available", availableWhen);
			scrapbooks[key].Add("scraps", new List<int>());
			Debug.LogWarning("Finished adding a scrapbook to the player " + Json.Serialize(scrapbooks[key]));
		}
		
		public void addScrapPiece(string scrapbookId, int piece) {
			// Duplicate pieces are ignored; an unknown scrapbookId throws KeyNotFoundException.
			// Nothing is saved here.
			if (!(Scrapbooks[scrapbookId]["scraps"] as IList).Contains(piece)) {
				(Scrapbooks[scrapbookId]["scraps"] as IList).Add(piece);
			}
		}
		
		/// <summary>
		/// Scans the available scrapbooks, keeping the one with the latest "available" time.
		/// Returns null when none is available yet.
		/// </summary>
		public string GetCurrentScrapbook() {
			// find all available scrapbooks
			IDictionary availableScrapbooks = GetAvailableScrapbooks();
			if (availableScrapbooks.Keys.Count == 0) return null;
			
			// Seeds latest with the first key so the loop always has a scrapbook to compare
			// against; revisiting that key in the loop is harmless.
			IEnumerator enumer = availableScrapbooks.Keys.GetEnumerator();
			enumer.MoveNext();
			string latest = enumer.Current as string;
			foreach (KeyValuePair<string, object> scrapbook in availableScrapbooks as Dictionary<string, object>) {
				Dictionary<string, object> newScrap = scrapbook.Value as Dictionary<string, object>;
				Dictionary<string, object> oldScrap = availableScrapbooks[latest] as Dictionary<string, object>;
				// The strict comparison keeps the earlier key on ties, so equal dates don't switch
				// the result.
				if ((DateTime)newScrap["available"] > (DateTime)oldScrap["available"]) {
					latest = scrapbook.Key;
				}
			}
			return latest;
		}
		
		/// <summary>
		/// A scrapbook runs for 7 days after it becomes available; the result goes negative once
		/// that has passed. With no available scrapbook, e.g. for a new player, no time is left.
		/// </summary>
		public TimeSpan GetRemainingTimeForScrapbook() {
			string current = GetCurrentScrapbook();
			if (current == null) return TimeSpan.Zero;
			Dictionary<string, object> scrapbook = Scrapbooks[current];
			// Example: a scrapbook available at noon on day 1 ends at noon on day 8, so at noon on
			// day 6 the result is two days.
			DateTime availableBy = ((DateTime)scrapbook["available"]).AddDays(7);
			TimeSpan difference = availableBy - DateTime.UtcNow;
			return difference;
		}
		
		public List<int> GetPlayerScrapsForScrapbook(string id) {
			// Returns the stored list itself, so changes made by a caller alter the player's
			// scraps; an unknown id gives null.
			if (scrapbooks.ContainsKey(id) && scrapbooks[id]["scraps"] as List<int> != null) {
				return scrapbooks[id]["scraps"] as List<int>;
			}
			return null;
		}
		
		public IDictionary GetAvailableScrapbooks() {
			IDictionary output = new Dictionary<string, object>();
			foreach (KeyValuePair<string, Dictionary<string, object>> pair in scrapbooks) {
				// Only scrapbooks whose available time is already past are included; the inner
				// dictionaries are shared with the stored ones.
				if (DateTime.UtcNow > (DateTime)pair.Value["available"]) {
					output.Add(pair.Key, pair.Value);
				}
			}
			return output;
		}
		
		/// <summary>
		/// The scrapbooks with their "available" dates as invariant-culture strings, as
		/// parseScrapbooks reads them.
		/// </summary>
		private Dictionary<string, object> encodeScrapbooks() {
			Dictionary<string, object> output = new Dictionary<string, object>();
			foreach (KeyValuePair<string, Dictionary<string, object>> pair in scrapbooks) {
				// Copies the inner dictionary so that swapping "available" for a string leaves the
				// in-memory DateTime untouched.
				Dictionary<string, object> scrapbookData = new Dictionary<string, object>(pair.Value);
				scrapbookData["available"] = ((DateTime)pair.Value["available"]).ToString(CultureInfo.InvariantCulture);
				output.Add(pair.Key, scrapbookData);
			}
			return output;
		}
		
		private void parseScrapbooks(IDictionary objects) {
			scrapbooks = new Dictionary<string, Dictionary<string, object>>();
			foreach (KeyValuePair<string, object> pair in objects as Dictionary<string, object>) {
				string id = pair.Key;
				List<int> scraps = new List<int>();
				Dictionary<string, object> scrapbookData = new Dictionary<string, object>();
				// The date string must parse in the invariant culture, matching what
				// encodeScrapbooks writes.
				DateTime availableDate = DateTime.Parse((pair.Value as IDictionary)["available"].ToString(), CultureInfo.InvariantCulture);
				scrapbookData.Add("scraps", scraps);
				scrapbookData.Add("available", availableDate);
				IList scrapData = (pair.Value as IDictionary)["scraps"] as IList;
				foreach (object scrapId in scrapData) {
					(scrapbookData["scraps"] as List<int>).Add(int.Parse(scrapId.ToString()));
				}
				this.scrapbooks[id] = scrapbookData;
			}
		}
		
		// Eggs		
		public void addEgg(int quantity, bool openNow = false) {
			// The seed of 7 days is above the longest random delay (264400 s, about 3.06 days), so
			// any egg added lowers it to the earliest hatch time. With a quantity of 0, the
			// notification is still posted 7 days ahead.
			DateTime soonest = DateTime.UtcNow.AddDays(7.0);
			for (int i = 0; i < quantity; i++) {
				DateTime tmp = addSingleEgg(openNow);
				if (tmp < soonest) soonest = tmp;
			}
			// Posted 10 seconds before the earliest new egg hatches.
			LocalNotificationsPlugin.PostNotification(NotificationType.EGG_HATCH, soonest.AddSeconds(-10), null);
		}
		
		/// <summary>
		/// Adds one egg with a random delay and posts no notification; createNew uses it for the
		/// starter egg.
		/// </summary>
		public void addEgg() {
			int newId = getMaxId(eggs);
			newId++;
			eggs.Add(newId, DateTime.UtcNow.AddSeconds(getRandomSeconds() ));
		}
		/// <summary>
		/// Negative amounts are allowed and the balance floors at 0: 100 credits with an amount of
		/// -250 leaves 0. Nothing is saved here.
		/// </summary>
		public void AddCredits(int amount) {
			_credits += amount;
			if (_credits < 0) _credits = 0;
		}
		
		
		private DateTime addSingleEgg(bool openNow = false) {
			int newId = getMaxId(eggs);
			newId++;
			if (openNow) {
				// An egg added with openNow hatches at the moment it is added.
				DateTime tmp = DateTime.UtcNow;
				eggs.Add(newId, tmp);
				return tmp;
			} else {
				DateTime tmp = DateTime.UtcNow.AddSeconds( getRandomSeconds() );
				eggs.Add(newId, tmp);
				return tmp;
			}
		}
		public int getRandomSeconds() {
			int seconds = 86400;
			// Random.value lies in 0 to 1 inclusive, so the delay ranges from 86400 to 264400
			// seconds; a value of 0.5 gives 86400 + 89000 = 175400.
			seconds += (int)(UnityEngine.Random.value * 89000f * 2f);
			return seconds;
		}
		
		
		/// <summary>
		/// Unknown ids are ignored; nothing is saved here.
		/// </summary>
		public void removeEgg(int id) {
			if (eggs.ContainsKey(id)) {
				eggs.Remove(id);
			}
		}
		
		/// <summary>
		/// Returns 0 for an empty collection, so the first egg gets id 1. Removing the highest id
		/// lets it be reused: after {1,2,3} loses 3, the next egg is 3.
		/// </summary>
		private int getMaxId(Dictionary<int, DateTime> collect) {
			int id = 0;
			foreach (KeyValuePair<int, DateTime> pair in collect) {
				if (pair.Key > id) id = pair.Key;
			}
			return id;
		}
		
		/// <summary>
		/// The hatch dates as invariant-culture strings, as parseEggs reads them.
		/// </summary>
		private Dictionary<int, string> encodeEggs() {
			Dictionary<int, string> output = new Dictionary<int, string>();
			foreach (KeyValuePair<int, DateTime> pair in eggs) {
				output.Add(pair.Key, pair.Value.ToString(CultureInfo.InvariantCulture));
			}
			return output;
		}
		
		/// <summary>
		/// The JSON object keys arrive as strings and int.Parse turns them back into egg ids; dates
		/// parse in the invariant culture, matching encodeEggs.
		/// </summary>
		private void parseEggs(IDictionary objects) {
			eggs = new Dictionary<int, DateTime>();
			foreach (KeyValuePair<string, object> pair in objects as Dictionary<string, object>) {
				int id = int.Parse(pair.Key);
				DateTime availableBy = DateTime.Parse(pair.Value.ToString(), CultureInfo.InvariantCulture);
				eggs.Add(id, availableBy);
			}
		}
		
		/// <summary>
		/// The log with its price keys as invariant-culture strings, as parsePurchaseLog reads them.
		/// </summary>
		private Dictionary<string, int> encodePurchaseLog() {
			Dictionary<string, int> output = new Dictionary<string, int>();
			foreach (KeyValuePair<float, int> pair in purchase_log) {
				// Invariant formatting keeps a period as the decimal separator: 4.99 becomes
				// "4.99" whatever the device locale.
				output.Add(pair.Key.ToString(CultureInfo.InvariantCulture), pair.Value);
			}
			return output;
		}
		
		/// <summary>
		/// A key that isn't an invariant-culture number makes float.Parse throw; counts go through
		/// ToString and int.Parse.
		/// </summary>
		private void parsePurchaseLog(IDictionary objects) {
			purchase_log = new Dictionary<float, int>();
			foreach (KeyValuePair<string, object> pair in objects as Dictionary<string, object>) {
				float price = float.Parse(pair.Key, CultureInfo.InvariantCulture);
				int amount = int.Parse(pair.Value.ToString());
				purchase_log.Add(price, amount);
			}
		}
		
		// PLAYER DATA
		private void loadFromLocalStorage() {
			level = PlayerPrefs.GetInt("player_level");
			experience = PlayerPrefs.GetInt("player_experience");
			coins = PlayerPrefs.GetInt("player_coins");
			_credits = PlayerPrefs.GetInt("player_credits");
			keys = PlayerPrefs.GetInt("player_keys");
			id = PlayerPrefs.GetString("player_id");
			support = PlayerPrefs.GetString("player_support", "--");
			powerups = Json.Deserialize(PlayerPrefs.GetString("player_powerups")) as IDictionary;
			items = Json.Deserialize(PlayerPrefs.GetString("player_items")) as IDictionary;
			dauber = PlayerPrefs.GetString("player_dauber");
			daubers = Json.Deserialize(PlayerPrefs.GetString("player_daubers")) as IList;
			uuid = PlayerPrefs.GetString("player_uuid");
			// These date strings are written in the invariant culture, so a profile saved under one
			// device locale loads under another.
			last_daily_credits = DateTime.Parse(PlayerPrefs.GetString("player_last_daily_credits"), CultureInfo.InvariantCulture);
			created_at = DateTime.Parse(PlayerPrefs.GetString("player_created_at"), CultureInfo.InvariantCulture);
			clientCreated = PlayerPrefs.GetInt("player_client_created");
			coupons = createCoupons(PlayerPrefs.GetString("player_coupons"));
			// The only loaded date whose Kind is set to UTC.
			last_coupon = DateTime.SpecifyKind(DateTime.Parse(PlayerPrefs.GetString("player_last_coupon"), CultureInfo.InvariantCulture), DateTimeKind.Utc);
			fresh_player_coupon = PlayerPrefs.GetString("player_fresh_coupon");
			last_fresh_player_coupon = DateTime.Parse(PlayerPrefs.GetString("player_last_fresh_coupon"), CultureInfo.InvariantCulture);
			last_used_coupon = PlayerPrefs.GetString("player_last_used_coupon", last_used_coupon);
			_bribe = createBribe(PlayerPrefs.GetString("player_bribe"));
			last_purchase = DateTime.Parse(PlayerPrefs.GetString("player_last_purchase"), CultureInfo.InvariantCulture);
			max_item_purchased = PlayerPrefs.GetString("player_max_item_purchased");
			total_purchased = PlayerPrefs.GetFloat("player_total_purchased");
			num_purchase = PlayerPrefs.GetInt("player_num_purchase");
			parsePurchaseLog(Json.Deserialize(PlayerPrefs.GetString("player_purchase_log")) as IDictionary);
			parseScrapbooks(Json.Deserialize(PlayerPrefs.GetString("player_scrapbooks")) as IDictionary);
			parseEggs(Json.Deserialize(PlayerPrefs.GetString("player_eggs")) as IDictionary);
			openCoop = PlayerPrefs.GetInt("player_openCoop");
			levelGift = PlayerPrefs.GetInt("player_levelGift");
			processPlayerStats(Json.Deserialize(PlayerPrefs.GetString("player_stats")) as IDictionary);
			rank = PlayerPrefs.GetInt("player_rank", 0);
			// Without a saved bucket, a new one is drawn: Range(1, 10) gives 1 to 9, and 1 to 5
			// map to "A", a 5 in 9 chance.
			playerBucket = PlayerPrefs.GetString("player_bucket", UnityEngine.Random.Range(1, 10) < 6? "A":"B");
			bonuses_collected = PlayerPrefs.GetInt("player_bonuses_collected", 0);
			_profile_name = PlayerPrefs.GetString("player_profile_name", "Player");
			profile_avatar_id = PlayerPrefs.GetInt("player_profile_avatar_id", 0);
			no_ads = PlayerPrefs.GetInt("player_no_ads", 1);
			timesShownAds = PlayerPrefs.GetInt("player_timesShownAds", 0);
		}
		/// <summary>
		/// Values go through ToString and int.Parse; the argument must be a Dictionary&lt;string,
		/// object&gt; or the loop throws.
		/// </summary>
		private void processPlayerStats(IDictionary definition) {
			playerStats = new Dictionary<string, int>();
			foreach (KeyValuePair<string, object> pair in definition as Dictionary<string, object>) {
				playerStats.Add(pair.Key, int.Parse(pair.Value.ToString()));
			}
		}
		
		/// <summary>
		/// Fills every field with a fresh default and adds one egg; the constructor saves
		/// afterwards. isNew is set to true only here.
		/// </summary>
		private void createNew() {
			level = 1;	
			Economy.setLevel(1);			
			experience = 0;
			coins = Economy.initialCoins;
			_credits = Economy.initialCredits;
			_credits = 2500;
			keys = Economy.initialKeys;
			dauber = "default";
			id = " ";
			support = "--";
			powerups = new Dictionary<string, object>();
			items = new Dictionary<string, object>();
			daubers = new List<string>();
			(daubers as List<string>).Add("default");
			uuid = createNewUserId();
			created_at = DateTime.UtcNow;
			// 86400 seconds is one day before creation.
			last_daily_credits = DateTime.UtcNow.AddSeconds(-86400);
			openCoop = 0;
			levelGift = 0;
			no_ads = 1;
			clientCreated = 1;
			coupons = new List<Coupon>();
			// 259200 seconds is three days back.
			last_coupon = DateTime.UtcNow.AddSeconds(-259200);
			fresh_player_coupon = " ";
			// 1209600 seconds is fourteen days back.
			last_fresh_player_coupon = DateTime.UtcNow.AddSeconds(-1209600);
			last_used_coupon = string.Empty;
			max_item_purchased = " ";
			// 172800 seconds is two days back.
			last_purchase = DateTime.UtcNow.AddSeconds(-172800);
			total_purchased = 0.0f;
			num_purchase = 0;
			purchase_log = new Dictionary<float, int>();
			scrapbooks = new Dictionary<string, Dictionary<string, object>>();
			eggs = new Dictionary<int, DateTime>();
			// The eggs dictionary has to exist before addEgg reads its ids.
			addEgg();
			playerStats = new Dictionary<string, int>();
			rank = 0;
			playerBucket = UnityEngine.Random.Range(1, 10) < 6? "A":"B";
			_profile_name = "Player";
			profile_avatar_id = 0;
			isNew = true;
			bonuses_collected = 0;
			timesShownAds = 0;
			
			Debug.Log("PlayerData.createNew(). Created new player. The UUID = " + uuid);
		}
		
		/// <summary>
		/// Rewrites every key each time and then flushes with PlayerPrefs.Save. isNew, didLevel,
		/// levelKeysCollected, Locations and receivedHDAward are not saved, so they reset on each
		/// load.
		/// </summary>
		private void save() {
			PlayerPrefs.SetInt("player_level", level);
			PlayerPrefs.SetInt("player_experience", experience);
			PlayerPrefs.SetInt("player_coins", coins);
			PlayerPrefs.SetInt("player_credits", _credits);
			PlayerPrefs.SetInt("player_keys", keys);
			PlayerPrefs.SetString("player_id", id);
			PlayerPrefs.SetString("player_support", support);
			PlayerPrefs.SetString("player_dauber", dauber);
			PlayerPrefs.SetString("player_powerups", Json.Serialize(powerups));
			PlayerPrefs.SetString("player_items", Json.Serialize(items));
			PlayerPrefs.SetString("player_daubers", Json.Serialize(daubers));
			PlayerPrefs.SetInt("player_client_created", clientCreated);
			PlayerPrefs.SetString("player_uuid", uuid);
			PlayerPrefs.SetString("player_created_at", created_at.ToString(CultureInfo.InvariantCulture));
			PlayerPrefs.SetString("player_last_daily_credits", last_daily_credits.ToString(CultureInfo.InvariantCulture));
			PlayerPrefs.SetString("player_coupons", encodeCoupons());
			PlayerPrefs.SetString("player_last_coupon", last_coupon.ToString(CultureInfo.InvariantCulture));
			PlayerPrefs.SetString("player_fresh_coupon", fresh_player_coupon);
			PlayerPrefs.SetString("player_last_fresh_coupon", last_fresh_player_coupon.ToString(CultureInfo.InvariantCulture));
			PlayerPrefs.SetString("player_last_used_coupon", last_used_coupon);
			PlayerPrefs.SetString("player_bribe", encodeBribe());
			PlayerPrefs.SetString("player_last_purchase", last_purchase.ToString(CultureInfo.InvariantCulture));
			PlayerPrefs.SetString("player_max_item_purchased", max_item_purchased);
			PlayerPrefs.SetFloat("player_total_purchased", total_purchased);
			PlayerPrefs.SetInt("player_num_purchase", num_purchase);
			PlayerPrefs.SetString("player_purchase_log", Json.Serialize(encodePurchaseLog()));
			PlayerPrefs.SetString("player_scrapbooks", Json.Serialize(encodeScrapbooks()));
			PlayerPrefs.SetString("player_eggs", Json.Serialize(encodeEggs()));
			PlayerPrefs.SetInt("player_openCoop", openCoop);
			PlayerPrefs.SetInt("player_levelGift", levelGift);
			PlayerPrefs.SetString("player_stats", Json.Serialize(playerStats));
			PlayerPrefs.SetInt("player_rank", rank);
			PlayerPrefs.SetInt("player_timesShownAds", timesShownAds);
			PlayerPrefs.SetString("player_bucket", playerBucket);
			PlayerPrefs.SetInt("player_bonuses_collected", bonuses_collected);
			PlayerPrefs.SetInt("player_no_ads", no_ads);
			
			PlayerPrefs.SetString("player_profile_name", profile_name);
			PlayerPrefs.SetInt("player_profile_avatar_id", profile_avatar_id);
			
			PlayerPrefs.Save();
		}
		
		private string createNewUserId() {
			// The player uuid is the device id reported by DeviceIdPlugin.
			return DeviceIdPlugin.GetDeviceId();
		}
		
		private void updateProperty(string key, object value) {
			try {
				// GetProperty finds only properties, so public fields such as coins give null and
				// throw. A read-only property such as credits, or a value of the wrong type, also
				// throws; each failure is logged and skipped.
				this.GetType().GetProperty(key).SetValue(this, value, null);
			} catch (Exception e) {
				Debug.Log("ERROR setting property " + key + " on the player.");
				Debug.Log(e.GetType().ToString());
			}
		}
		
		public int level {
			get { return _level; }
			
			set {
				// Reports the old and new values before storing; keys does the same, while
				// experience and credits aren't tracked.
				PropertyLogManager.TrackProperty("level", _level, value);
				_level = value;
			}
		}
		
		/// <summary>
		/// With no setter, credits can't be changed by name through updateProperty.
		/// </summary>
		public int credits {
			get { return _credits; }	
		}
		
		public int keys {
			get { return _keys; }
			set {
				PropertyLogManager.TrackProperty("keys", _keys, value);
				_keys = value;
			}
		}
		
		public int experience {
			get { return _experience; }
			set { _experience = value; }
		}
		
		public Dictionary<string, Dictionary<string, object>> Scrapbooks {
			get { return scrapbooks; }
		}
		
		public List<Coupon> Coupons {
			get {
				// Each read expires due coupons and re-sorts the list, then returns the stored
				// list itself.
				processCoupons();
				sortCouponsByExpiration();
				return coupons;
			}
		}
		
		public Bribe bribe {
			get { return _bribe; }
		}
		
		public Dictionary<int, DateTime> Eggs {
			get { return eggs; }
		}
		
		public Dictionary<string, int> PLAYER_STATS {
			get {
				return playerStats;
			}
			set {
				playerStats = value;
			}
		}
		
		public int Rank {
			get {
				return rank;
			}
			set {
				rank = value;
			}
		}
		
		public string MaxItemPurchased {
			get {
				return max_item_purchased;
			}
			set {
				max_item_purchased = value;
			}
		}
		
		public float TotalPurchase {
			get {
				return total_purchased;
			}
			set {
				total_purchased = value;
			}
		}
		
		/// <summary>
		/// Recomputed from the log on each read, apart from TotalPurchase: a log of {0.99: 2, 4.99:
		/// 1} gives 6.97.
		/// </summary>
		public float ActualTotalPurchase {
			get {
				float total = 0;
				foreach (KeyValuePair<float, int> pair in PurchaseLog) {
					total += (pair.Key * pair.Value);
				}
				return total;
			}
		}
		
		public int NumPurchase {
			get {
				return num_purchase;
			}
			set {
				num_purchase = value;
			}
		}
		
		public Dictionary<float, int> PurchaseLog {
			get {
				return purchase_log;
			}
		}
		
		public string profile_name {
			get {
				return _profile_name;
			}
			
			set {
				// Saves only when the name actually changes; unlike this, the avatar id setter
				// never saves.
				bool updated = _profile_name != value;
				_profile_name = value;
				if (updated) save();
			}
		}
		
		public int profile_avatar_id {
			get {
				return _profileAvatarId;
			}
			
			set {
				_profileAvatarId = value;
			}
		}
	}
}
