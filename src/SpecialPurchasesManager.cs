/*
 * Listens for purchase results from App.Purchases and relays completed purchases of special
 * package kinds to the notification center and to inspector-assigned observers; failed purchases
 * post a failure notification. The singleton is found in the scene or created on first access,
 * persists across scenes and adds its listeners once.
 */
using UnityEngine;

public class SpecialPurchasesManager : MonoBehaviour  {

    [SerializeField]
    private GameObject[] observers;

    /// <summary>
    /// Notification name posted for every failed purchase.
    /// </summary>
    public static string PF = "PurchaseFailed";

    [SerializeField]
    private string lastPurchase = string.Empty;

    private bool initialized = false;

    private static SpecialPurchasesManager _instance;
    public static SpecialPurchasesManager Instance {

        get {

            if (_instance == null) {
                _instance = (SpecialPurchasesManager)GameObject.FindObjectOfType(typeof(SpecialPurchasesManager));
                if (_instance == null) {
                    // A newly created instance initializes itself; one found in the scene waits
                    // for an explicit Initialize call such as PurchasesComponent makes.
                    _instance = (new GameObject() { name = "SpecialPurchasesManager" }).AddComponent("SpecialPurchasesManager") as SpecialPurchasesManager;
                    _instance.Initialize();
                }
            }

            return _instance;
        }
    }

    //Need to manually call the initialize, since we only instanciate the singleton after
    //generating the helper
    public void Initialize() {
        // Guard against adding the listeners twice, since both Instance and PurchasesComponent can
        // call this.
        if (initialized) {
            return;
        }

        App.Purchases.addPurchaseListener(OnPurchaseCompleted, OnPurchaseFailed);

        initialized = true;
    }

    void Awake() {
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Observer references from the previous scene are dropped on each load, after which only the
    /// notification center receives special purchases.
    /// </summary>
    void OnLevelWasLoaded()  {
        //Get clean slate per level
        observers = null;
    }

    private void OnPurchaseCompleted (string packagePurchased) {
        if (!IsSpecialPurchase(packagePurchased)) {
            return;
        }

        string kind = getPackageKind(packagePurchased);
        lastPurchase = kind;
        // The kind serves as the notification name and, below, as the method name sent to each
        // observer.
        NotificationCenter.DefaultCenter.PostNotification(this, kind);
        if (observers != null) {
            for (int i = 0; i < observers.Length; ++i) {
                if (observers[i] != null) {
                    observers[i].SendMessage(lastPurchase);
                }
            }
        }
    }

    private void OnPurchaseFailed (string errorFired) {
        NotificationCenter.DefaultCenter.PostNotification(this, PF);
    }

    /// <summary>
    /// Kinds for the regular store goods return false; any other kind counts as special.
    /// </summary>
    private bool IsSpecialPurchase (string package) {
        string packageKind = getPackageKind(package);
        bool specialPurchase = true;

        switch (packageKind) {
            case "credits":
            case "eggs":
            case "keys":
            case "powerups":
            case "bundle":
            case "powerspin":
                specialPurchase = false;
            break;
        }

        return specialPurchase;
    }

    private string getPackageKind (string packageTag) {
        // Takes the text after the last underscore minus its final character: "pack_credits1"
        // gives index 4 and Substring(5, 7), which is "credits". With no underscore, all but the
        // last character is taken; a tag ending in an underscore gives length -1 and Substring
        // throws.
        int lastInstanceOf = packageTag.LastIndexOf("_");
        return packageTag.Substring(lastInstanceOf + 1, packageTag.Length - lastInstanceOf  - 2);
    }
}
