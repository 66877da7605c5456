/*
 * App subclass for two game variants, chosen by the serialized game field on the VPokerApp
 * component of objectContainer. Its overridden properties give App the components to create and
 * their arguments, the resources folder, the data models and the server URL for that variant.
 * initCustomBackend builds the data handler. startApp localizes, announces data readiness and
 * starts components, doing first-launch work once per process. OnServerUpdatedData, called by the
 * data handler, refreshes shared data and separates the first server response from later ones.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using pririto.net;
using NativeDialogModes;

using pririto.plugins;
using pririto.storage;
using pririto.vpoker;

public class VPokerApp : App {

    public static new VPokerApp Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = (VPokerApp)FindObjectOfType(typeof(VPokerApp));

            return mInstance;
        }
    }

    /// <summary>
    /// Lifetime purchase total at or above which the data handler routes support mail to the VIP
    /// address.
    /// </summary>
    public const float WHALE_AMOUNT = 90.0f;
    public const string GAME_OBJECT_NAME = "AppMain";

    public const string EVENT_DATA_READY = "OnDataReady";
    public const string EVENT_DATA_UPDATED = "OnDataServerUpdate";

    public const string SCRAPBOOKS = "scrapbooks";
    public const string SPECIALS = "specials";
    private static VPokerApp mInstance;

    [SerializeField]
    private GameObject AdsPrompt;
    [SerializeField]
    private GameObject RemoveAdsUpsell;
    
	// implementation of App interface methods
	///////////////////////////////////////////

	public enum GameNames { VideoPoker, VideoPokerBlue };

    public enum BuildEnvironment { Staging, Production };

    public GameNames game = GameNames.VideoPoker;

	/// <summary>
	/// Reads the variant from the component on objectContainer rather than from this instance, so
	/// static code can call it.
	/// </summary>
	public static GameNames getGame()
	{
       return VPokerApp.objectContainer.GetComponent<VPokerApp>().game;
	}
	
	/// <summary>
	/// Builds a new list on every read. The variants differ only in the tracking component type and
	/// VideoPoker's extra native leaderboards component.
	/// </summary>
	public override List<System.Type> GameComponents
	{
		get
		{
            if (getGame() == GameNames.VideoPoker)
			{
				return new List<System.Type>()
				{
					typeof(PurchasesComponent),
					typeof(VPokerTrackingComponent),
                    typeof(VPokerAppRaterComponent),
                    typeof(FacebookComponent),
                    typeof(LocalNotificationsComponent),
                    typeof(NativeLeaderboardsComponent)
				};
			}
	
			return new List<System.Type>()
			{
				typeof(PurchasesComponent),
				typeof(TrackingComponent),
                typeof(VPokerAppRaterComponent),
                typeof(FacebookComponent),
                typeof(LocalNotificationsComponent)
			};
		}
	}

	public override string ResourcesDataPath
	{
		get
		{
            if (getGame() == GameNames.VideoPoker)
			{
				return "vpoker";
			}
			
			return "vpokerblue";
		}
	}
	
	private static string NATIVE_CALLBACKS = "NativeCallbacks";

	/// <summary>
	/// Handed to the game components as arguments: the display game name, then the name of the
	/// native callbacks object.
	/// </summary>
	public override object[] GameComponentArguments
	{
		get
		{
			return new object[] 
			{
				GameName,
				NATIVE_CALLBACKS
			};
		}
	}
	
	/// <summary>
	/// VideoPokerBlue gets an empty map, so only VideoPoker registers the scrapbook and specials
	/// models that VPokerDataHandler reads back.
	/// </summary>
	public override Dictionary<string, System.Type> DataPaths
	{
		get
		{
            if (getGame() == GameNames.VideoPoker)
			{
				return new Dictionary<string, System.Type>()
				{
                    { SCRAPBOOKS, typeof(ScrapbooksModel) },
					{ SPECIALS, typeof(SpecialsModel) }
				};
			}

            return new Dictionary<string, System.Type>() { };

		}
	}
	
	public override bool LogServer
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// A non-empty serverUrl in App.Config overrides the built-in choice. Otherwise the production
	/// address for the current variant is used, never the staging one.
	/// </summary>
	public override string ServerURL
	{
        get
        {
            if (App.Config != null && !string.IsNullOrEmpty(App.Config.serverUrl)) return App.Config.serverUrl;
            return GetServerURL(VPokerApp.objectContainer.GetComponent<VPokerApp>().game, BuildEnvironment.Production);
        } 
	}
	
	public static string GameName
	{
		get
		{
            return GetGameName(VPokerApp.objectContainer.GetComponent<VPokerApp>().game);
		}
	}

    /// <summary>
    /// Data returns null until this creates the handler.
    /// </summary>
    public override void initCustomBackend()
    {
        vpokerDataHandler = new VPokerDataHandler(Storage);
        Debug.Log(Application.persistentDataPath);
    }

    /// <summary>
    /// Every call localizes, posts EVENT_DATA_READY and starts components. The static appStarted
    /// flag lets only the first call per process run InitialStartComponents and show the prestitial
    /// ad.
    /// </summary>
    public override void startApp()
    {
        Debug.Log(game + " App. Application started. " + GameName);
        onI18n();
        NotificationCenter.DefaultCenter.PostNotification(this, EVENT_DATA_READY);
        App.startComponents();
        if (appStarted) {
            return;
        }
        appStarted = true;
        App.InitialStartComponents();
        AdsWrapper.ShowPrestitial();
    }

	
	static bool initialServerCall = false;
	static bool appStarted = false;
    private static VPokerDataHandler vpokerDataHandler;
	/// <summary>
	/// UpdateData runs first on every call. The first call then sets initialServerCallDone and runs
	/// the initial updates, and every later call runs UpdateComponents instead.
	/// </summary>
	public static void OnServerUpdatedData()
	{
        UpdateData();
		if (App.initialServerCallDone)
		{
			App.UpdateComponents();
		}
		else
		{
			App.initialServerCallDone = true;
			App.InitialUpdateComponents();
            InitialUpdateData();
		}
	}

    private static void InitialUpdateData()
    {
    }

    private static void UpdateData()
    {
        LocalNotificationsPlugin.Clear();

        NotificationCenter.DefaultCenter.PostNotification(null, EVENT_DATA_READY);
        BribeCycle.OnDataReady();

        // Announces a credit prize through OnPlayerBribed whenever the player record reports the
        // gift.
        if(Data.getPlayer().ReceivedHDGift())
        {
            Hashtable args = new Hashtable();
            args.Add("PrizeAmount", 2500);
            args.Add("PrizeType", "credits");

            NotificationCenter.DefaultCenter.PostNotification(null, "OnPlayerBribed", args);
        }

        if (VPokerApp.getGame() == GameNames.VideoPoker)
        {
            // For VideoPoker only: when the current scrapbook's image is not stored locally as
            // <id>v0.png, a request fetches <id>.png from the scrapbook root. A null id skips this
            // step.
            string scrapbookId = Data.getPlayer().GetCurrentScrapbook();
            if (scrapbookId != null)
            {
                string filename = scrapbookId + "v0.png";
                bool imageInLocal = ImageRequest.ImageInLocal(filename);
                if (!imageInLocal)
                {
                    string remotePath = Scrapbook.URL_ROOT + "system/scrapbooks/" + scrapbookId + ".png";
                    new ImageRequest(remotePath, filename);
                }
            }
        }
    }
	
	public static VPokerDataHandler Data
	{
		get
		{
			return vpokerDataHandler;
		}
	}

	/// <summary>
	/// Localization is optional: if no SetLangugeFromOS object is in the scene, the method logs and
	/// returns.
	/// </summary>
	public void onI18n()
	{
		SetLangugeFromOS LangSetter = FindObjectOfType(typeof(SetLangugeFromOS)) as SetLangugeFromOS;
		if (LangSetter == null)
		{
            Debug.Log("Did not find i18n, not localizing");
			return;
		}

		LangSetter.SetupLanguage();
	}

	/// <summary>
	/// Unknown variants fall through to the VideoPokerBlue addresses.
	/// </summary>
	private static string GetServerURL(GameNames gameName, BuildEnvironment buildEnv)
	{
		switch (gameName)
        {
            case GameNames.VideoPoker:
				return buildEnv == BuildEnvironment.Staging? "https://vpoker-stage.games.example" : "https://vpoker-api.games.example";
	
			case GameNames.VideoPokerBlue:
            default:
                return buildEnv == BuildEnvironment.Staging ? "https://vpoker-blue-stage.games.example" : "https://vpoker-blue-api.games.example";
		}
	}
	
	/// <summary>
	/// Unknown variants also fall back to the VideoPokerBlue display name.
	/// </summary>
	private static string GetGameName(GameNames gameName)
	{
		switch (gameName)
		{	
            case GameNames.VideoPoker:
				return ("Video Poker");

            case GameNames.VideoPokerBlue:
            default:
                return ("Video Poker - Jacks or Better");
		}
	}

    public static void OpenDeviceMarket()
    {
        var url = App.Config.Key("marketUrl");
        Application.OpenURL(url);
    }

    /// <summary>
    /// Quitting and closing the ad prompt both request an EXTERNAL_FEATURE interstitial.
    /// </summary>
    public void onQuitApp()
    {
        AdsWrapper.ShowInterstitial(InterstitialContext.EXTERNAL_FEATURE);
    }

    public void AdPromptClosed()
    {
        AdsWrapper.ShowInterstitial(InterstitialContext.EXTERNAL_FEATURE);
    }

    public static string SUPPORT_EMAIL = "@games.example";
}
