/*
 * Shows a scrollable debug window, while activate is true, that lists configuration keys, the
 * allowed device id, whether interstitial ads are enabled, and the current player's progress,
 * purchase and statistics fields from App.DataHandler. Each value is read again on every OnGUI
 * pass, so the window reflects current data. Collections are shown as MiniJSON strings. The X
 * button clears activate to hide the window.
 */
using UnityEngine;
using System.Collections;

public class DebugBackend : MonoBehaviour 
{
	/// <summary>
	/// This is captured once when the component is created, so the window's size keeps the screen
	/// size of that moment, while its position in OnGUI follows the current screen.
	/// </summary>
	private Vector2 windowSize = new Vector2(Screen.width, Screen.height);
	public Vector2 scrollPosition;
	public bool activate;
	
	public GUISkin guiSkin;
	
	/// <summary>
	/// These styles are static, so all instances share them, and each instance's Awake sets them
	/// again.
	/// </summary>
	static GUIStyle labelStyle = new GUIStyle();
	static GUIStyle backgroundStyle = new GUIStyle();
	public static string LatestError = "None";
	public static string LatestStackTrace = "No Stack Trace";
	
	void Awake (){
		labelStyle.normal.textColor = Color.green;
		backgroundStyle.normal.background = new Texture2D((int)(Screen.width * 0.5f),(int)(Screen.height * 0.8f));
	}
	
	public void OnGUI()
	{
		GUI.skin = guiSkin;
		if(!activate){
			return;
		}
		
		GUI.color = Color.black;
		// The area is centred on screen. With a 1280x720 screen captured in windowSize, it starts
		// at (256, 72) and measures 768 by 576, which is 60 percent of the width and 80 percent of
		// the height.
		GUILayout.BeginArea(new Rect(Screen.width * 0.2f, Screen.height * 0.1f, windowSize.x * 0.6f, windowSize.y * 0.8f));
			GUILayout.BeginHorizontal(backgroundStyle);
			
			GUI.color = Color.green;		
			if (GUILayout.Button("X", GUILayout.Width(44), GUILayout.Height(33))){
				activate = false;
			}

			// Everything after the close button sits in one scroll view, whose offset is kept in
			// the public scrollPosition between passes.
			scrollPosition = GUILayout.BeginScrollView (scrollPosition);
				
				GUILayout.Label (".: CURRENT GAME CONFIGURATION :.\n");
				GUILayout.Label ("- Current GameName: "+ App.DataHandler.GameName());
				GUILayout.Label ("- Purchases Key: "+ App.Config.Key("googlePlayKey"));
				GUILayout.Label ("- No Ads Upgrade Key: "+ App.Config.Key("noAdsUpgrade"));
				GUILayout.Label ("- Tapjoy Key: "+ App.Config.Key("tapjoyKey"));
				GUILayout.Label ("- Tapjoy Secret: "+ App.Config.Key("tapjoySecret"));
				GUILayout.Label ("- Burstly App Id: "+ App.Config.Key("burstlyAppId"));
				GUILayout.Label ("- Burstly Offerwall Zone Id: "+ App.Config.Key("burstlyOfferwallZoneId"));
				GUILayout.Label ("- Burstly Video Zone Id: "+ App.Config.Key("burstlyVideoZoneId"));
				GUILayout.Label ("- Market URL: "+ App.Config.Key("marketUrl"));
				GUILayout.Label ("- Burstly Currency: "+ App.Config.Key("burstlyCurrency"));
				GUILayout.Label ("- Chartboost App Id: "+ App.Config.Key("chartboostAppId"));
				GUILayout.Label ("- Chartboost App Signature: "+ App.Config.Key("chartboostAppSignature") + "\n");
				
				GUILayout.Label ("- AllowedDevices: "+ AllowedDevices.AllowedId + "\n");
				// InterstitialAdsEnabled is called on every GUI pass to build this label; the
				// button below calls it once more and discards the result.
				GUILayout.Label ("- Ads Enabled? : "+ AdsWrapper.InterstitialAdsEnabled () + "\n");
				if (GUILayout.Button ("Call AdsEnabled", GUILayout.Width(150), GUILayout.Height(60))){
					AdsWrapper.InterstitialAdsEnabled ();
				}
				
				GUILayout.Label ("- ERRORS:");
				GUILayout.Label ("- PLAYER:");
				// getPlayer is called again for each field, so each label reads whatever player
				// object that call returns at that moment.
				GUILayout.Label ("-- Level: "+ App.DataHandler.getPlayer().level);
				GUILayout.Label ("-- Experience: "+ App.DataHandler.getPlayer().experience);
				GUILayout.Label ("-- Credits: "+ App.DataHandler.getPlayer().credits);
				GUILayout.Label ("-- Keys: "+ App.DataHandler.getPlayer().keys);
				GUILayout.Label ("-- Coins: "+ App.DataHandler.getPlayer().coins);
				GUILayout.Label ("-- Powerups: "+ App.DataHandler.getPlayer().powerups.Count);
				GUILayout.Label ("-- Eggs: "+ App.DataHandler.getPlayer().Eggs.Count);
				GUILayout.Label ("-- Player Id: "+ App.DataHandler.getPlayer().id);
				GUILayout.Label ("-- Support id: "+ App.DataHandler.getPlayer().support);
				GUILayout.Label ("-- Ads Package?: "+ App.DataHandler.getPlayer().no_ads);
				GUILayout.Label ("-- Unique Device Id: "+ App.DataHandler.getPlayer().uuid+"\n");
				GUILayout.Label ("- PURCHASES :");
				GUILayout.Label ("-- Max Item Purchased was: "+ App.DataHandler.getPlayer().MaxItemPurchased);
				GUILayout.Label ("-- Last purchase was: "+ App.DataHandler.getPlayer().last_purchase.ToString());
				GUILayout.Label ("-- Number of purchases: "+ App.DataHandler.getPlayer().NumPurchase);
				GUILayout.Label ("-- Total Purchase: "+ App.DataHandler.getPlayer().TotalPurchase);
				GUILayout.Label ("-- Bonuses Collected: "+ App.DataHandler.getPlayer().bonuses_collected);
				GUILayout.Label ("-- Last bonus collected was: "+ App.DataHandler.getPlayer().last_daily_credits);
				GUILayout.Label ("-- Last fresh player coupon was: "+ App.DataHandler.getPlayer().last_fresh_player_coupon + "\n");
				GUILayout.Label ("-- STATISTICS:");
				// Collections are serialized with MiniJSON so their whole content fits into one
				// label.
				GUILayout.Label ("-- Player Stats: "+ MiniJSON.Json.Serialize(App.DataHandler.getPlayer().PLAYER_STATS));
				GUILayout.Label ("-- Purchase log: "+ MiniJSON.Json.Serialize(App.DataHandler.getPlayer().PurchaseLog) + "\n");
				GUILayout.Label ("-- Coupons: "+ MiniJSON.Json.Serialize(App.DataHandler.getPlayer().Coupons) + "\n");
				GUILayout.Label ("-- Scrapbooks: "+ MiniJSON.Json.Serialize(App.DataHandler.getPlayer().Scrapbooks) + "\n");
				GUILayout.Label ("-- Powerups: "+ MiniJSON.Json.Serialize(App.DataHandler.getPlayer().powerups) + "\n");
				GUILayout.Label ("-- Currently Happy hours:");
								
			GUILayout.EndScrollView();
			GUILayout.EndHorizontal();
		GUILayout.EndArea();		
	}
}
