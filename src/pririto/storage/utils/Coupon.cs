/*
 * Holds one coupon: type, target package, caller, name, sprite, amount, description and expiration
 * time. The dictionary constructor builds a new coupon from a definition, defaulting missing keys
 * and turning a lifetime in hours into an absolute UTC expiration. Encode and Decode convert an
 * existing coupon to and from a flat dictionary. ToString reports the time left.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;

namespace pririto.storage.utils
{
    public class Coupon
    {
        private string id;
        private string type;
        private string name;
        private string caller;
        private string spriteName;
        private string description;
        private string targetPackage;
        private DateTime expirationDate;
        /// <summary>
        /// Only ExpireCoupon sets this flag; neither constructor nor Decode touches it.
        /// </summary>
        private bool expired;
        private bool isHd;
        private int amount;

        public DateTime ExpirationDate
        {
            get { return expirationDate; }
        }

        public string Description
        {
            get { return description; }
        }

        public string CouponType
        {
            get { return type; }
        }

        public string Id
        {
            get { return id; }
        }

        public bool Expired
        {
            get { return expired; }
        }

        public bool IsHd
        {
            get { return isHd; }
        }

        public string Target
        {
            get { return targetPackage; }
        }

        public string Caller
        {
            get { return caller; }
        }

        public string Name
        {
            get { return name; }
        }

        public int Amount
        {
            get { return amount; }
        }

        public Coupon()
        {

        }

        public Coupon(Dictionary<string, object> definition)
        {
            type = definition.ContainsKey("type") ? definition["type"].ToString() : string.Empty;
            spriteName = definition.ContainsKey("spriteName") ? definition["spriteName"].ToString() : string.Empty;
            description = definition.ContainsKey("description") ? definition["description"].ToString() : string.Empty;
            // AllowDecimalPoint lets a whole number written with a decimal point, such as 20.00,
            // parse as 20.
            amount = definition.ContainsKey("amount") ? int.Parse(definition["amount"].ToString(), NumberStyles.AllowDecimalPoint) : 0;
            // The expiration is in hours: "48" gives now plus two days, and a missing value
            // expires immediately.
            TimeSpan time = new TimeSpan(int.Parse(definition.ContainsKey("expiration") ? definition["expiration"].ToString() : "0"), 0, 0);
            expirationDate = DateTime.UtcNow.Add(time);
            // With an id of "x5", the result is "x5_" plus the current UTC time. Without one, the
            // type is joined directly to the time with no underscore.
            id = definition.ContainsKey("id") ? definition["id"].ToString() + "_" + DateTime.UtcNow.ToString() : type + DateTime.UtcNow.ToString();
            targetPackage = definition.ContainsKey("targetPackage") ? definition["targetPackage"].ToString() : string.Empty;
            caller = definition.ContainsKey("caller") ? definition["caller"].ToString() : string.Empty;
            name = definition.ContainsKey("name") ? definition["name"].ToString() : string.Empty;
        }

        public void ExpireCoupon()
        {
            this.expired = true;
            // Moving the date 10 seconds into the past makes the remaining time negative, in line
            // with the flag.
            this.expirationDate = DateTime.UtcNow.AddSeconds(-10);
        }

        public void Decode(Dictionary<string, object> coupon)
        {
            // Every key must be present here; unlike the definition constructor, there are no
            // defaults.
            id = coupon["id"].ToString();
            type = coupon["type"].ToString();
            targetPackage = coupon["targetPackage"].ToString();
            caller = coupon["caller"].ToString();
            name = coupon["name"].ToString();
            spriteName = coupon["spriteName"].ToString();
            amount = int.Parse(coupon["amount"].ToString());
            description = coupon["description"].ToString();
            // Encode writes this in the invariant culture, so the round trip holds across device
            // locales.
            expirationDate = DateTime.Parse(coupon["expiration"].ToString(), CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// expired and isHd are not written, so a decoded coupon has both false. A past date set by
        /// ExpireCoupon still survives the round trip.
        /// </summary>
        public Dictionary<string, object> Encode()
        {
            return new Dictionary<string, object>() { 
            {"id", id}, 
            {"type", type},
            {"name", name},
            {"amount", amount}, 
            {"caller", caller}, 
            {"spriteName", spriteName}, 
            {"description", description}, 
            {"targetPackage", targetPackage}, 
            {"expiration", expirationDate.ToString(CultureInfo.InvariantCulture)} 
            };
        }

        public override string ToString()
        {
            TimeSpan timeUntilExpr = getRemainingTime();
            // A coupon with 26 hours 30 minutes left reads "1 days, 2 hours, 30 minutes"; an
            // expired one shows negative parts.
            return string.Format("id : {0}, type : {1}, targetPackage : {2}, caller : {3}, spriteName : {4}, name : {5}, amount : {6}, description : {7}, expires in : {8} days, {9} hours, {10} minutes ", id, type, targetPackage, caller, spriteName, name, amount, description, timeUntilExpr.Days, timeUntilExpr.Hours, timeUntilExpr.Minutes);
        }

        private TimeSpan getRemainingTime()
        {
            // Negative once the expiration has passed.
            return expirationDate - DateTime.UtcNow;
        }
    }
}
