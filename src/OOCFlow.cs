/*
 * Chooses and runs an out-of-credits flow. Show asks FlowToShow for a flow name and dispatches it
 * to the singleton, which is found in the scene or created on demand. Non-purchasers get the
 * coupon flow. Players above 90 total purchase advance a persisted counter that picks the whale
 * flow every tenth time; everyone else gets the non-whale flow. The whale flow grants credits and
 * saves the player before its game-side hook runs.
 */
using UnityEngine;

/// <summary>
/// OOC flows represent the behaviour of the application when the user runs out of credits and is asked to make a new purchase
/// </summary>
public class OOCFlow : MonoBehaviour {
    public const string WhaleFlow = "WhaleFlow";
    public const string NonWhaleFlow = "NonWhaleFlow";
    public const string NonPurchaseCouponFlow = "NonPurchaserCoupon";
    
    [SerializeField] private int rewardCredits = 0;
    [SerializeField] private bool gotReward = false;
    
    private static OOCFlow instance = null;

    public static OOCFlow Instance
    {
        get
        {
            if(instance == null)
            {
                // An OOCFlow already in the scene is reused; otherwise a new GameObject named
                // OOCFlow hosts one, so Instance never returns null.
                instance = GameObject.FindObjectOfType<OOCFlow>();
                if(instance == null)
                {
                    GameObject oocFlow = new GameObject() { name = "OOCFlow" };
                    instance = oocFlow.AddComponent<OOCFlow>();
                }
            }
            return OOCFlow.instance;
        }
    }

    public void ShowWhaleFlowForGame(int creditsReward)
    {
    }

    public void ShowNonWhaleFlowForGame()
    {
    }

    public void ShowNonPurchaserCouponFlow()
    {
    }

    public void ShowNonPurchaserFlow()
    {
    }

    void AddCreditsToPlayer(int credits)
    {
        App.DataHandler.getPlayer().AddCredits(credits);
        App.DataHandler.savePlayer();
    }

    /// <summary>
    /// Show the most appropriate flow
    /// </summary>
    public static void Show()
    {
        string flow = OOCFlow.FlowToShow();
        switch (flow)
        {
            case OOCFlow.WhaleFlow:
                OOCFlow.Instance.ShowWhaleFlow();
                break;
            case OOCFlow.NonWhaleFlow:
                OOCFlow.Instance.ShowNonWhaleFlow();
                break;
            case OOCFlow.NonPurchaseCouponFlow:
                OOCFlow.Instance.ShowNonPurchaserCouponFlow();
                break;
            default:
                break;
        }
    }

    public void ShowWhaleFlow()
    {
        // The grant is the amount of the first credits package, with 0 passed as getInt's default.
        int howManyCredits = PackagesManager.GetPackageByIndex("credits",0).getInt("amount", 0);
        Instance.AddCreditsToPlayer(howManyCredits);
        Instance.ShowWhaleFlowForGame(howManyCredits);
    }

    public void ShowNonWhaleFlow()
    {
        Instance.ShowNonWhaleFlowForGame();
    }

    public static string FlowToShow()
    {
        bool whale = false;
        
        // A MaxItemPurchased equal to a single space sends the player to the coupon flow before
        // the total is checked.
        if (App.Storage.Player.MaxItemPurchased == " ")
        {
            return OOCFlow.NonPurchaseCouponFlow;
        }
        else {
            if (App.Storage.Player.TotalPurchase > 90)
            {
                whale = true;
            }
        }
        if (!whale) return OOCFlow.NonWhaleFlow;
        // The counter advances only for whales, so non-whale runs out of credits do not change the
        // whale cadence.
        int times_ooc = OOCFlow.Instance.IncrementTimesOOC();
        // The counter values 0, 10, 20 and so on give the whale flow; 2 through 9 give the
        // non-whale flow.
        if ( times_ooc % 10 == 0 ) return OOCFlow.WhaleFlow;
        return OOCFlow.NonWhaleFlow;
    }

    private int IncrementTimesOOC()
    {
        int times_ooc = 0;
        // If the key is absent, 1 is stored but 0 is returned. Otherwise the stored value plus one
        // is both stored and returned.
        if ( PlayerPrefs.HasKey("times_ooc") )
        {
            times_ooc = PlayerPrefs.GetInt("times_ooc",1);
            times_ooc ++;
            PlayerPrefs.SetInt("times_ooc",times_ooc);
        }
        else {
            PlayerPrefs.SetInt("times_ooc",1);
        }
        PlayerPrefs.Save();
        return times_ooc;
    }
}
