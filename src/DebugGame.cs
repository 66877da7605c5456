/*
 * Draws an immediate-mode debug panel on every OnGUI call. The panel edits the player record
 * returned by App.DataHandler.getPlayer(), switches scene objects on and off, and shows runtime
 * diagnostics. Most player edits are followed by posting "UpdatePlayerStats" through
 * NotificationCenter so listening views can refresh. The panel closes by sending "OnDoubleClick"
 * up the hierarchy, which DebugGameTriggerBox.OnDoubleClick answers by toggling its debug object.
 * Start must run before the first OnGUI, because the diagnostics box reads the cached
 * Localization.
 */
using UnityEngine;
using pririto.storage;

public class DebugGame : MonoBehaviour
{
	public Vector2 scrollPosition;
	public Vector2 scrollPosition2;
	public Vector2 scrollPosition3;
	public static string LastReelResults = string.Empty;
	private Localization localization;
	
	public GameObject betChoice;

	public GameObject[] togglables; //Game Specific Toggable Items

	public GameObject couponCheater;
	public GUISkin guiSkin;
	
	public string longString = "This is a long-ish string";	
	private Vector2 windowSize = new Vector2(Screen.width, Screen.height);
	
	/// <summary>
	/// Amount used by the "+N Credits" button; the button label is built from the same value, so
	/// the label always matches the effect.
	/// </summary>
	public int creditsAddAmount = 1000;
	
	public void Start()
	{
		// Cached once here because OnGUI reads localization.currentLanguage on every call, so a
		// Localization must exist in the scene before this starts.
		localization = FindObjectOfType(typeof(Localization)) as Localization;
	}	
	
	// Update is called once per frame
	public void Update()
	{
	}
	
	public void OnGUI()
	{		
		// Recomputed on every call so the area and column sizes follow the current screen, for
		// example after a rotation.
		windowSize = new Vector2(Screen.width, Screen.height);
		
		GUI.skin = guiSkin;

			// The area fills the screen and holds a title row above two side-by-side scroll
			// columns.
			GUILayout.BeginArea(new Rect(0, 0, windowSize.x, windowSize.y));
			{
				// First Row
				GUILayout.BeginHorizontal(GUILayout.Width(windowSize.x / 3));
				// Closes the panel with the same message that CloseWindow sends.
				if (GUILayout.Button("X", GUILayout.Width(44), GUILayout.Height(33)))
				{
			    	SendMessageUpwards("OnDoubleClick");

			    }
				GUILayout.Box("Video Poker", GUILayout.Width(windowSize.x / 3), GUILayout.Height(33));
		        GUILayout.EndHorizontal();

		        // Row 2
		        GUILayout.BeginHorizontal();
		        // Each column is width/2.1 so two fit side by side with a little slack (1024 px
		        // gives about 487 px each). The height leaves room above for the title row.
		        scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUILayout.Width(windowSize.x / 2.1f), GUILayout.Height (windowSize.y - 64)); 

		        GUILayout.Label("__ Player Stats _____");
		        GUILayout.BeginHorizontal();
					
		        if(GUILayout.Button("+" + creditsAddAmount + " Credits", GUILayout.Height(44)))
		        {
		            App.DataHandler.getPlayer().AddCredits(creditsAddAmount);
		            NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		        }
				if(GUILayout.Button("-" + 500 + " Credits", GUILayout.Height(44)))
				{
		            App.DataHandler.getPlayer().AddCredits(-500);
		            NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
				}

				if(GUILayout.Button("Out of Credits", GUILayout.Height(44)))
				{
					// Adds the negative of the current balance, so any balance goes to zero; for
					// example 2,350 credits gives AddCredits(-2350).
					App.DataHandler.getPlayer().AddCredits(-App.DataHandler.getPlayer().credits);
					NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
				}
		        GUILayout.EndHorizontal();

		        GUILayout.BeginHorizontal();
		        // Resets the stored fields one by one and calls saveState only after the last one,
		        // so a single save persists the whole reset.
		        if(GUILayout.Button("Reset Player", GUILayout.Height(44)))
		        {
		            App.DataHandler.getPlayer().level = 1;
		            Economy.setLevel(1);
		            App.DataHandler.getPlayer().experience = 0;
					// Moves the balance to Economy.initialCredits by adding the difference; for
					// example, with a current balance of 5,000 and initial credits of 1,000, this
					// adds -4,000.
					App.DataHandler.getPlayer().AddCredits(-App.Storage.Player.credits + Economy.initialCredits);
		            App.DataHandler.getPlayer().keys = Economy.initialKeys; 
                            // Puts the daily-credit timestamp exactly 86,400 seconds (one day)
                            // before now.
                            App.DataHandler.getPlayer().last_daily_credits = System.DateTime.UtcNow.AddSeconds(-86400);
   		            App.DataHandler.getPlayer().openCoop = 0;
		            App.DataHandler.getPlayer().levelGift = 0;
		            App.DataHandler.getPlayer().no_ads = 1;
		            App.DataHandler.getPlayer().profile_name = "Player";
		            App.DataHandler.getPlayer().profile_avatar_id = 0;
					
		            App.DataHandler.getPlayer().isNew = true;
		            App.DataHandler.getPlayer().saveState();
		            NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		        }
		        if(GUILayout.Button("Add Level", GUILayout.Height(44)))
		        {
		            // Raises the stored level by one and saves at once.
		            App.DataHandler.getPlayer().level++;
		            App.DataHandler.getPlayer().saveState();
		            NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		        }
		        GUILayout.EndHorizontal();
		        
		        GUILayout.Label("__ Game Specific _____");
		        GUILayout.BeginHorizontal();
				if (GUILayout.Button("Give Coupon", GUILayout.Height(44)))
				{
					App.DataHandler.forceCouponToPlayer(System.DateTime.UtcNow);
					
				}
				
				if(GUILayout.Button("Add Keys", GUILayout.Height(44)))
				{
					App.DataHandler.getPlayer().keys+=10;
					NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
				}
					
				if(GUILayout.Button("Add Egg", GUILayout.Height(44)))
				{
					App.DataHandler.getPlayer().addEgg();
					NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
				}
		        GUILayout.EndHorizontal();
		        
		        GUILayout.BeginHorizontal();

		        GUILayout.EndHorizontal();
				
				GUILayout.Label("__ Cheats _______");
				GUILayout.BeginHorizontal();
                if (GUILayout.Button("Bribe", GUILayout.Height(44)))
                {
					pririto.storage.PlayerData playerData = App.DataHandler.getPlayer();
					// The int overload of Random.Range excludes its upper bound, so the second
					// argument is 0, 1 or 2. The bribe is stored on the player before checkIn
					// runs, and then the panel closes.
					Bribe bribe = new Bribe(System.DateTime.UtcNow, Random.Range(0, 3));
                    playerData.setBribe(bribe);
                    bribe.checkIn();  
					CloseWindow();
                }
                if(GUILayout.Button("Make Purchaser", GUILayout.Height(44)))
                {
                    App.DataHandler.getPlayer().TotalPurchase = 90;
                }
                if(GUILayout.Button("Reset Purchaser", GUILayout.Height(44)))
                {
                    App.DataHandler.getPlayer().TotalPurchase = 0;
                }
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
				GUILayout.Box("Frames Per Second : ");
				if(GUILayout.Button("Show", GUILayout.Height(44)))
				{
					// RequireReceiver makes Unity log an error when nothing on the direct parent
					// handles the message; DebugGameTriggerBox defines ShowFPS and HideFPS.
					transform.parent.SendMessage("ShowFPS", SendMessageOptions.RequireReceiver);
				}
				
				if(GUILayout.Button("Hide", GUILayout.Height(44)))
				{
					transform.parent.SendMessage("HideFPS", SendMessageOptions.RequireReceiver);
				}
		        GUILayout.EndHorizontal();

		        GUILayout.Label("Toggle:");
		        // Each entry gets one button whose label shows its state before the click;
		        // pressing it flips that state through NGUITools.SetActive.
		        for(int i = 0; i < togglables.Length; i++)
		        {
		            if(togglables[i].activeSelf)
		            {
		                if(GUILayout.Button(togglables[i].name + ": on", GUILayout.Height(44)))
		                {		                   
		                    NGUITools.SetActive(togglables[i], false);
		                }
		            }
		            else
		            {
		                if(GUILayout.Button(togglables[i].name + ": off", GUILayout.Height(44)))
		                {
		                   NGUITools.SetActive(togglables[i], true);
		                }
		            }
		        }
				GUILayout.EndScrollView();
				
				scrollPosition2 = GUILayout.BeginScrollView (scrollPosition2, GUILayout.Width(windowSize.x / 2.1f), GUILayout.Height (windowSize.y - 64)); 
				GUILayout.Label("_________________");
				GUILayout.BeginHorizontal();
				
				// Reuses a DebugBackend found anywhere in the scene and adds one to this
				// GameObject only when none exists.
				if (GUILayout.Button("Debug Backend (" + App.DataHandler.GameName() + "App)", GUILayout.Height(48)))
				{
					DebugBackend debugBackend = FindObjectOfType(typeof(DebugBackend)) as DebugBackend;
					
					if (debugBackend == null) 
					{
						debugBackend = gameObject.AddComponent<DebugBackend>();
					}
					
					if (debugBackend != null)
					{
						debugBackend.activate = true;
					}
				}
				if (GUILayout.Button("Debug Events", GUILayout.Height(48)))
				{
					// When no AuditTracker exists, it is created on a new empty GameObject rather
					// than on this one, and the panel closes afterwards.
					AuditTracker auditTracker = FindObjectOfType(typeof(AuditTracker)) as AuditTracker;
					
					if (auditTracker == null) 
					{
						GameObject auditTrackerGO = new GameObject();
						auditTrackerGO.AddComponent<AuditTracker>();
						auditTracker = auditTrackerGO.GetComponent<AuditTracker>();
					}
					
					if (auditTracker != null)
					{
						auditTracker.activate = true;
					}
					CloseWindow();
				}
				GUILayout.EndHorizontal();			
				GUILayout.Label("_________________");
				GUILayout.Box("Player..credits: " + App.DataHandler.getPlayer().credits.ToString() + "\nPlayer..exp: " + App.DataHandler.getPlayer().experience.ToString() + "\n");
				
				GUILayout.Box("Active windows: " + AbstractWindowsManager.Instance.DebugGetActiveWindowsCount()
					+ "\nQueued Windows: " + AbstractWindowsManager.Instance.DebugGetQueuedWindowsCount()
						+ "\n" + AbstractWindowsManager.Instance.DebugGetCurrentWindowName()
						+ "\n" + AbstractWindowsManager.Instance.DebugGetQueuedWindowsList() +
						"\n");				
				
				// Each press steps to the next quality level and wraps after the last; with six
				// names, index 5 becomes 6, which is above 5, so it resets to 0.
				if (GUILayout.Button("Quality: " + QualitySettings.names[QualitySettings.GetQualityLevel()] ))
				{
					int level = QualitySettings.GetQualityLevel() + 1;
					if (level > QualitySettings.names.Length-1)
					{
						level = 0;
					}	
					QualitySettings.SetQualityLevel(level);
				}
				
				// Passing false reads the managed-heap estimate without forcing a collection
				// first; "#,###" groups the digits into thousands.
				GUILayout.Box("GC.GetTotalMemory(): " + System.GC.GetTotalMemory(false).ToString("#,###"));
				
				GUILayout.Box("System Language : " + Application.systemLanguage.ToString() + 
					"\n System CultureInfo : " + System.Globalization.CultureInfo.CurrentCulture.Name + 
					" / " + System.Globalization.CultureInfo.CurrentCulture.Parent.Name + 
					"\n System CurrentUICulture : " + System.Globalization.CultureInfo.CurrentUICulture.Name + 
					"\n PlayerPrefs i18n: " + PlayerPrefs.GetString("i18n") + 
					"\n Localization: " + localization.currentLanguage + "\n   \n");
				
				
				// UIFont debugging
				Object[] uiFonts = Resources.FindObjectsOfTypeAll(typeof(UIFont));
				// The font list is rebuilt on every OnGUI call. FindObjectsOfTypeAll also returns
				// loaded fonts that are not active in the scene, and dynamic fonts are marked in
				// the list.
				string uiFontsString = "UIFonts (" + uiFonts.Length + ")\n";
				foreach (UIFont uiFont in uiFonts)
				{
					uiFontsString = uiFontsString + uiFont.name + " " + (uiFont.isDynamic ? "(*DYNAMIC)" : string.Empty) + "\n";
				}
				
				GUILayout.Box("UIFonts:\n " + uiFontsString);
				
				GUILayout.EndScrollView();


		        GUILayout.EndHorizontal();
		        
			}
			GUILayout.EndArea();

	}

	/// <summary>
	/// Used by the Bribe and Debug Events buttons to hide the panel after they act.
	/// </summary>
	public void CloseWindow()
	{
		SendMessageUpwards("OnDoubleClick");
	}
	
}
