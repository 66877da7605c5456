/*
 * Serves configuration sections from the knobs data: each getter wraps one top-level section in a
 * new JsonDictionary and reads a key from it. The leaderboard and update prompt getters first look
 * in PlayerPrefs for a copy that StorageManager.ParseSpecialKnobs stored as JSON under the knob's
 * id. They fall back to the loaded data when there is none.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace pririto.storage
{
    public class KnobsModel : DefaultModel
    {
        
        public KnobsModel(){}

        public KnobsModel(IDictionary data) : base(data){
            mainDataSource = data;
        }

        /// <summary>
        /// Only ids listed in StorageManager.RequiredUpdatedKnobs are looked up in PlayerPrefs; any
        /// other id yields null, so the caller uses the loaded section.
        /// </summary>
        private object FindDynamicKnob(string knobId){
            if(StorageManager.RequiredUpdatedKnobs.Contains(knobId)){
                return GetDynamicKnob(knobId);
            }
            return null;
        }

        /// <summary>
        /// A missing or empty PlayerPrefs entry yields null; otherwise the stored JSON text is
        /// parsed back with MiniJSON.
        /// </summary>
        private object GetDynamicKnob(string knobId){
            var maybeKnob = PlayerPrefs.GetString(knobId, null);
            if(maybeKnob != null && maybeKnob != string.Empty){
                return MiniJSON.Json.Deserialize(maybeKnob);
            }
            return null;
        }
        /// <summary>
        /// The coupon getters below all read the same "coupon" section, each taking one key from a
        /// fresh wrapper.
        /// </summary>
        public JsonDictionary getCouponsDefinition(){
            return new JsonDictionary(mainDataSource["coupon"] as IDictionary);
        }

        public string getVipEmailAddress(){
            return new JsonDictionary(mainDataSource["vip"] as IDictionary).getString("email", "support@game.com");
        }

        public bool getCouponsEnabled(){
            return new JsonDictionary(mainDataSource["coupon"] as IDictionary).getBool("enabled");
        }

        public int getCouponsRefreshTime() {
            return new JsonDictionary(mainDataSource["coupon"] as IDictionary).getInt("refresh", 40);
        }

        public int getPurchaseCouponRefreshTime() {
            return new JsonDictionary(mainDataSource["coupon"] as IDictionary).getInt("purchase", 12);
        }
        public int getMaximumCoupons() {
            return new JsonDictionary(mainDataSource["coupon"] as IDictionary).getInt("max", 6);
        }
        public int getFirstTimeBuyerCouponRefresh() {
            return new JsonDictionary(mainDataSource["coupon"] as IDictionary).getInt("escalation", 48);
        }

        /// <summary>
        /// A PlayerPrefs copy saved from the last server response takes precedence over the
        /// leaderboard section in the loaded data.
        /// </summary>
        public JsonDictionary getLeaderboardConfiguration(){
            var maybeLeaderboardKnob = FindDynamicKnob("leaderboard");
            if(maybeLeaderboardKnob != null){
                return new JsonDictionary(maybeLeaderboardKnob as IDictionary);
            }
            return new JsonDictionary(mainDataSource["leaderboard"] as IDictionary);
        }

        public JsonDictionary getProgressiveJackpotConfiguration(){
            return new JsonDictionary(mainDataSource["progressive_jackpot"] as IDictionary);
        }

        /// <summary>
        /// This is the only getter that checks for its section first: it returns null instead of a
        /// wrapper when "news_flash" is absent.
        /// </summary>
        public JsonDictionary getNewsFlashConfiguration(){
            if(!mainDataSource.Contains("news_flash")){
                return null;
            }
            return new JsonDictionary(mainDataSource["news_flash"] as IDictionary);
        }

        public JsonDictionary getLevelUpGiftConfiguration(){
            return new JsonDictionary(mainDataSource["level_up_gift"] as IDictionary);
        }

        public JsonDictionary getBribeCycleConfiguration(){
            return new JsonDictionary(mainDataSource["bribe_cycle"] as IDictionary);
        }

        public JsonDictionary getUpdatePromptConfiguration(){
            var maybeUpdatePromptKnob = FindDynamicKnob("update_prompt");
            if(maybeUpdatePromptKnob != null){
                return new JsonDictionary(maybeUpdatePromptKnob as IDictionary);
            }
            return new JsonDictionary(mainDataSource["update_prompt"] as IDictionary);
        }

        /// <summary>
        /// Requires the data to be a Dictionary&lt;string, object&gt;, since the cast is what
        /// provides ContainsKey. An absent feature key counts as disabled.
        /// </summary>
        public bool isFeatureEnabled(string featureKey){
            if((mainDataSource as Dictionary<string, object>).ContainsKey(featureKey)){
                return new JsonDictionary( mainDataSource[featureKey] as IDictionary).getBool("enabled");
            }
            return false;
        }

        public bool isPlayerCardEnabled(){
            return new JsonDictionary( mainDataSource["playercard"] as IDictionary).getBool("enabled");
        }

        public List<object> getPlayerCardConfiguration(){
            return new JsonDictionary(mainDataSource["playercard"] as IDictionary).getList("values");
        }

        /// <summary>
        /// Reads values[index]["bonus"] from the "playercard" section through its text form. The
        /// index must lie inside the list, and text that is not an integer, such as "2.5", makes
        /// int.Parse throw FormatException.
        /// </summary>
        public int getPlayerCardBonusByIndex(int index){
            IList configs = (mainDataSource["playercard"] as IDictionary)["values"] as IList;
            return int.Parse((configs[index] as IDictionary)["bonus"].ToString());
        }

        /// <summary>
        /// Same lookup as getPlayerCardBonusByIndex, but for the "amount" field.
        /// </summary>
        public int getPlayerCardAmountByIndex(int index){
            IList configs = (mainDataSource["playercard"] as IDictionary)["values"] as IList;
            return int.Parse((configs[index] as IDictionary)["amount"].ToString());
        }

        public int getScrapbookCompletionValue(){
            return new JsonDictionary( mainDataSource["scrapbook"] as IDictionary).getInt("completion_value", 0);
        }

        public bool IsRNGGodEnabled(){
            return new JsonDictionary(mainDataSource["rnggod"] as IDictionary).getBool("masterenable");
        }
        
        /// <summary>
        /// Both ad display getters read the loaded "ad_display" section directly, without the
        /// PlayerPrefs lookup.
        /// </summary>
        public int ftuxBetChangeCount(){
            return new JsonDictionary(mainDataSource["ad_display"] as IDictionary).getInt("ftux_bet_change_count", 12);
        }
        
        public int ftuxBetChangeDayTolerance(){
            return new JsonDictionary(mainDataSource["ad_display"] as IDictionary).getInt("ftux_bet_change_day_tolerance", 5);
        }
        
    }
}
