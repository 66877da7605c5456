/*
 * Out-of-credits message that times its follow-up after each activation. The first Update
 * schedules opening the GeneralPurchaseWindow found in Awake, if showStore is set. It also
 * schedules fading out through the required FadeOutWhenTriggered. With the defaults, the store
 * opens at 4.2 seconds and the fade starts at 4.3.
 */
using UnityEngine;

[RequireComponent(typeof(FadeOutWhenTriggered))]
public class OutOfCreditsMessage : MonoBehaviour {
	
	GeneralPurchaseWindow purchaseManager;
	
	public UILabel header;
	public float timeToShowWindow = 4.2f;
	public float timeToDisableSelf = 4.3f;
	
	bool reset = false; 
	FadeOutWhenTriggered fadeOutWhenTriggered;
	public bool showStore = true;
	
	void Awake(){
		fadeOutWhenTriggered = GetComponent<FadeOutWhenTriggered>();		
		purchaseManager = FindObjectOfType(typeof(GeneralPurchaseWindow)) as GeneralPurchaseWindow;
		if( purchaseManager == null ){
			Debug.LogError("Did not find GeneralPurchaseWindow");
		}
	}

    /// <summary>
    /// Setups the dialog
    /// </summary>
    /// <param name="messageKey">Localization key - defaults to "out_of_credits"</param>
	public void Setup(string messageKey){
		//reference the localization
        if (string.IsNullOrEmpty(messageKey)) { messageKey = "out_of_credits"; }
        // A null or empty key falls back to out_of_credits before lookup.
        header.text = Localization.Localize(messageKey);
	}
	
	void Update(){
		// The reset flag lets only the first frame after activation schedule the timers.
		if( !reset ){
			Reset();
		}
	}
	
	
	void DisableSelf(){
		fadeOutWhenTriggered.FadeOut();
		reset = false;
	}
	
	void OnDisable(){
		// Clearing the flag makes the next activation schedule the timers again.
		reset = false;
	}
	
	void Reset(){
		// Cancelling first keeps a repeated Reset from stacking duplicate timed calls.
		CancelInvoke();
        reset = true;
        if (showStore)
        {
            Invoke("showBuyWindow", timeToShowWindow);
        }
        Invoke("DisableSelf", timeToDisableSelf);
	}
	
	void showBuyWindow(){
		// The context is set before opening so the purchase window sees why it was shown.
		purchaseManager.context = GeneralPurchaseWindow.CALLER_CONTEXT.OutOfCredits;
		purchaseManager.ShowBuyWindow(gameObject);
	}
	
	
}
