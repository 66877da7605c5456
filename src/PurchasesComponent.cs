// INITIAL SETUP ///////////////////
public class PurchasesComponent : AppComponent
{
    public PurchasesComponent (string gameName, string gameObjectName) : base (gameName, gameObjectName)
    {
        componentName = "PurchasesComponent";
    }

    /// <summary>
    /// Sets up purchasing with the configured Google Play key, enables logging and queries the
    /// configured packages; the special purchases singleton is initialized last because it adds
    /// listeners to App.Purchases.
    /// </summary>
    public override void onStartApp ()
    {
        Log ("InitPurchasing!");
        App.Purchases.Init (App.Config.Key ("googlePlayKey"));
        App.Purchases.Logging = true;
        App.Purchases.QueryInventory (App.Config.purchasePackages);
        App.DataHandler.setIngamePurchaseCallback(null);
        
        // Starts the special purchases manager listener
        SpecialPurchasesManager.Instance.Initialize();     
    } ///////////////////////////////
}
