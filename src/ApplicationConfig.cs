using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The inspector-held settings of a build: keys, API tokens and links (App.Config). Defaults only.
/// Values serialized with the owning object replace these.
/// </summary>
[Serializable]
public class ApplicationConfig {

    // Address of the game server, scheme://host[:port] with no path and no trailing slash. When
    // set, VPokerApp.ServerURL returns it instead of the built-in address.
    public string serverUrl = "";

    public string recommenderUrl = "";
    // Package tags (the game's product ids, e.g. "vpoker_credits1") queried from the store at start.
    public string[] purchasePackages = new string[0];

    // The settings that Key(name) serves by their field name.
    public string marketUrl = "";
    public string noAdsUpgrade = "";
    public string applovinSdkKey = "";
    public string chartboostAppId = "";
    public string chartboostAppSignature = "";
    public string tapjoyKey = "";
    public string tapjoySecret = "";
    public string burstlyAppId = "";
    public string burstlyOfferwallZoneId = "";
    public string burstlyVideoZoneId = "";
    public string burstlyCurrency = "";

    // The product the build is made from; its name is used on every platform.
    public AndroidConfig Free_Android = new AndroidConfig();

    /// <summary>
    /// The text setting with that field name: first on this config, then on the product (e.g.
    /// googlePlayKey on AndroidConfig). An unknown name gives an empty string.
    /// </summary>
    public string Key(string name) {
        object owner = this;
        FieldInfo field = GetType().GetField(name);
        if ((field == null || field.FieldType != typeof(string)) && Free_Android != null) {
            owner = Free_Android;
            field = Free_Android.GetType().GetField(name);
        }
        if (field == null || field.FieldType != typeof(string)) {
            Debug.LogWarning("ApplicationConfig: no setting named " + name);
            return string.Empty;
        }
        return (string)field.GetValue(owner) ?? string.Empty;
    }

    /// <summary>
    /// The rule lives in the game's data handler, which reads the same player's total itself: the
    /// VIP address from 90 spent (VPokerApp.WHALE_AMOUNT), otherwise the edition's support address.
    /// </summary>
    public string GetSupportEmail(int totalPurchase) {
        return VPokerApp.Data.getSupportEmailAddress();
    }
}
