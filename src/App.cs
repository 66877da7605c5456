/*
 * Acts as the persistent root of the game: the first App to wake survives scene loads, builds the
 * shared network, storage, tracking, purchase and data-handler services once, and then creates the
 * game's AppComponent types, which register themselves in a static list. Subclasses supply the
 * server address, data sets, resources path and component types through virtual members, which
 * initMainModules and awakeApp read. Four static broadcast methods pass lifecycle calls to every
 * registered component. Static properties expose the services and inspector configs to the rest of
 * the program, and scene loads and resumes push player data to the server.
 */
using System.Collections.Generic;
using System;

using UnityEngine;
using pririto.plugins;
using pririto.net;
using pririto.storage;

public class App : MonoBehaviour
{
    /// <summary>
    /// Keys naming the data sets; KNOBS is the one mapped in DefaultDataPaths, and subclasses can
    /// key their own DataPaths entries with the others.
    /// </summary>
    public const string KNOBS = "knobs";
    public const string ITEMS = "items";
    public const string LOCATIONS = "locations";
    public const string POWER_ITEMS = "power_items";
    public const string STORE_ITEMS = "store_items";
    public const string VERSIONS = "versions";
    public const string USERS = "users";
    public const string CURRENCIES = "currencies";

    public static string SUPPORT_EMAIL = "@velvavia.example";

    public static App GetMainGameComponent ()
    {
        return objectContainer.GetComponent<App> ();
    }

    protected static bool initialServerCallDone = false;
    protected static bool appStarted = false;
    /// <summary>
    /// Filled by AppComponent constructors through AddComponent and null until awakeApp creates it,
    /// so the broadcast methods throw NullReferenceException if called before the first instance
    /// has woken.
    /// </summary>
    protected static List<AppComponent> components;
    public static bool created = false;
    /// <summary>
    /// GameObject of the surviving App; the first Awake sets it, and later Awakes and scene loads
    /// compare against it to find duplicates.
    /// </summary>
    protected static GameObject objectContainer = null;
    // OVERRIDABLE VARS ////////////
    // defined in inherited classes

    public virtual string ServerURL {
        // Base returns empty; a subclass overrides it with the address handed to JsonApiRequester
        // in initMainModules.
        get
        {
            return string.Empty;
        }
    }

    public virtual bool LogServer {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Types that awakeApp instantiates; each needs a constructor matching GameComponentArguments,
    /// e.g. (string gameName, string gameObjectName) for the shown AppComponent subclasses.
    /// </summary>
    public virtual List<Type> GameComponents {
        get
        {
            return new List<Type> ();
        }
    }

    public virtual object[] GameComponentArguments {
        get
        {
            return new object[] { };
        }
    }

    // Set of data to be converted into classes when read from a file.
    public virtual Dictionary<string, Type> DataPaths
    {
        get
        {
            return new Dictionary<string, Type>();
        }
    }
    // Resources path to save the data into
    public virtual string ResourcesDataPath
    {
        get
        {
            return string.Empty;
        }
    }

    ///////////////////////////////

    private static DefaultDataHandler dataHandler;
    private static StorageManager storageManager;
    private static JsonApiRequester networkManager;
    private static TrackerManager trackerManager;
    private static InAppPurchasesManager inAppPurchasesManager;

    /// Default set of data.
    private Dictionary<string, Type> DefaultDataPaths
    {
        // The knobs set, read into KnobsModel, is always passed to storage, whatever a subclass
        // returns from DataPaths.
        get
        {
            return new Dictionary<string, Type>()
            {
                {KNOBS, typeof(KnobsModel)}
            };
        }
    }

    void Start ()
    {
        startApp ();
    }

    // initial apps components /////
    protected void initMainModules ()
    {
        // Each service is built only while its static field is empty, so another run never
        // replaces instances other code already holds.
        if (networkManager == null)
        {
            networkManager = new JsonApiRequester(ServerURL, LogServer);
        }

        if (storageManager == null)
        {
            storageManager = new StorageManager(ResourcesDataPath);
            // Built-in sets and subclass sets are handed over as separate dictionaries.
            storageManager.initialize(DefaultDataPaths, DataPaths);
        }

        if (trackerManager == null)
        {
            trackerManager = TrackerManager.Instance;
        }

        if (inAppPurchasesManager == null)
        {
            inAppPurchasesManager = InAppPurchasesManager.Instance;
        }

        if (dataHandler == null)
        {
            // Must come after the storage manager is created, because the handler receives it
            // through Storage.
            dataHandler = new DefaultDataHandler(Storage);
        }

        // Runs last so an override can rely on every service above being ready.
        initCustomBackend();
    } ///////////////////////////////

    ////////////////////////////////
    private Dictionary<string, Type> mergeDictionaries(Dictionary<string, Type> one, Dictionary<string, Type> two)
    {
        Dictionary<string, Type> mergedDictionary = new Dictionary<string, Type>();

        foreach (KeyValuePair<string, Type> keyValue in one)
        {
            mergedDictionary.Add(keyValue.Key, keyValue.Value);
        }

        foreach (KeyValuePair<string, Type> keyValue in two)
        {
            mergedDictionary.Add(keyValue.Key, keyValue.Value);
        }

        return mergedDictionary;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        
        // Unity passes true when the app goes to the background and false on resume; only a resume
        // does any work here.
        if (pauseStatus)
        {
            return;
        }
        
        // Any resumed session marks the player as not new; getPlayer() must return a player, since
        // its result is used directly.
        dataHandler.getPlayer().isNew = false;
        // Player data goes to the server only when the ad wrapper recorded that state on leaving
        // the app and storage exists.
        if (AdsWrapper.leavingAppState == LeavingAppState.UPDATE_PLAYER_DATA && Storage != null)
            Storage.UpdateServerData();

        AdsWrapper.HandleReturnFromPause();

        // Purchasing is set up again with the configured Google Play key after every resume, the
        // same call PurchasesComponent makes at start.
        Purchases.Init(Config.Key("googlePlayKey"));
    }

    // this method is called by unity when this object is
    // cloned after an app restart (or switch between apps)
    public virtual void startApp ()
    {
        // Base hook only logs; an override runs from Start and again after each scene load on the
        // surviving instance.
        Debug.Log ("executing parent start app");
    }

    public virtual void initCustomBackend () {
        Debug.Log ("executing parent custom backend initialization");
    }

    void Update ()
    {
    }

    /// <summary>
    /// Keeps one App across scenes: the first instance becomes the persistent root, detached from
    /// any parent, and builds services and components, while any later instance is destroyed.
    /// </summary>
    void Awake ()
    {
        if (objectContainer == null)
        {
            DontDestroyOnLoad (gameObject);
            transform.parent = null;
            objectContainer = gameObject;

            created = true;

            // Services are built before awakeApp, so they exist by the time components are
            // constructed.
            initMainModules ();
            awakeApp ();
        }
        else if (gameObject != objectContainer)
        {
            Destroy (gameObject);
        }
    }

    // start apps components //////
    void awakeApp ()
    {
        // The list is recreated before any component is built, because each AppComponent
        // constructor adds itself through AddComponent; the created objects are not kept here.
        components = new List<AppComponent> ();
        foreach (Type type in GameComponents)
        {
            // Activator throws MissingMethodException if a type has no constructor matching the
            // arguments.
            System.Activator.CreateInstance(type, GameComponentArguments);
        }
    } ///////////////////////////////

    // add a new component to this app /////
    public static void AddComponent (AppComponent component)
    {
        components.Add (component);
    } ///////////////////////////////////////

    /// <summary>
    /// Each broadcast walks the components in registration order, which is the order of
    /// GameComponents.
    /// </summary>
    public static void UpdateComponents ()
    {
        foreach (AppComponent component in components)
        {
            component.onServerUpdate ();
        }
    }

    public static void InitialUpdateComponents ()
    {
        foreach (AppComponent component in components)
        {
            component.onInitialServerUpdate ();
        }
    }

    // run when the data acquired from server changes
    public static void startComponents () {
        foreach (AppComponent component in components)
        {
            component.onStartUpdate ();
        }
    }

    // execute all componets when app started
    public static void InitialStartComponents ()
    {
        foreach (AppComponent component in components)
        {
            component.onStartApp ();
        }
    }

    /// <summary>
    /// Each App present after a scene load pushes data if storage exists; a duplicate then destroys
    /// itself and the root reruns startApp.
    /// </summary>
    void OnLevelWasLoaded ()
    {
        if (Storage != null) {
            Storage.UpdateServerData();
        }

        if (objectContainer != gameObject) {
            Destroy (gameObject);
        } else {
            startApp ();
        }
    }

    /// <summary>
    /// These accessors return the services initMainModules built and are null before the first
    /// Awake.
    /// </summary>
    public static JsonApiRequester ApiRequester
    {
        get
        {
            return networkManager;
        }
    }

    public static DefaultDataHandler DataHandler
    {
        get
        {
            return dataHandler;
        }
    }

    public static StorageManager Storage
    {
        get
        {
            return storageManager;
        }
    }

    public static TrackerManager Tracker
    {
        get
        {
            return trackerManager;
        }
    }

    public static InAppPurchasesManager Purchases
    {
        get
        {
            return inAppPurchasesManager;
        }
    }

    //ApplicationConfig is the inspector configurable object that holds
    //every static, non-changable variable, such as keys, API tokens or
    //static links, that may change depending on which game we are building
    [SerializeField]
    private ApplicationConfig appConfig;
    private static ApplicationConfig config;
    public static ApplicationConfig Config
    {
        get
        {
            // Read from the first App that FindObjectOfType returns, then cached statically;
            // throws NullReferenceException if no active App exists at first access.
            if (config == null)
            {
                config = FindObjectOfType<App>().appConfig;
            }
            return config;
        }
    }
    
    //AdjustConfig is the inspectory configuration that holds every variable
    //that might change depending on which game the release is being built for
    [SerializeField]
    private AdjustConfig adjustConfig;
    private static AdjustConfig currentAdjustConfig;
    public static AdjustConfig AdjustConfig
    {
        get
        {
            // Same lazy lookup and static caching as Config.
            if (currentAdjustConfig == null)
            {
                currentAdjustConfig = FindObjectOfType<App>().adjustConfig;
            }
            return currentAdjustConfig;
        }
    }
}
