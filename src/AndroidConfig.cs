/*
 * Serializable Android settings on top of ProductConfig: loading-dialog texts, support link and
 * text, two store keys, the proxy activity name and a platform selector. The string defaults are
 * what the inspector starts with.
 */
using System;
using UnityEngine;

[Serializable]
public class AndroidConfig : ProductConfig {
    
    public string loadingDialogTitle = "Title";
    public string loadingDialogMessage = "Message";
    public string loadingDialogCurrency = "Currency";
	public string supportUrl = "https://support.game.example";
	public string supportText = "Support text stuff";
	public string amazonApplicationKey = "Amazon Application Key (Only used for kindle)";
	public string mainActivityName = "(PROG) Name of the Proxy Activity";
	public string androidPlatform = "google|kindle";
	public string googlePlayKey = "Google purchases key";
}
