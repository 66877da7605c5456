/*
 * OnClick forwards packageToBuy to the target's PurchaseMiniWindow through SendMessage, after
 * branching on caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class PurchaseWithCaller : MonoBehaviour 
{
	public enum PurchaseCaller
	{
		CollectBonus,
		Store,
		OutOfCredits,
		LevelUpWindow
	}
	
	public GameObject target;
	public PurchaseCaller caller;
	/// <summary>
	/// One-based package number; it is the value sent with the message.
	/// </summary>
	public int packageToBuy = 1;
	
	void OnClick ()
	{
		// Returns when the component is disabled or no target is set, so nothing is sent.
		if(enabled == false)
			return;
		
		if(target == null)
			return;
		
		switch(caller)
		{
		case PurchaseCaller.CollectBonus:
			// The lookup receives packageToBuy minus one, so packageToBuy 1 reads credits index 0.
			string emptychest = PackagesManager.GetIdByIndex("credits", packageToBuy-1);
			
			if(App.DataHandler.getPlayer().isNew == true)
			{
				Dictionary<string, object> firstBuyEvent = new Dictionary<string, object>();
				firstBuyEvent.Add("Count", "1");
			}
			
			Dictionary<string, object> chestEvent = new Dictionary<string, object>();
			chestEvent.Add("Package Selected", emptychest);
			
			break;
			
		case PurchaseCaller.LevelUpWindow:
			break;
			
		case PurchaseCaller.OutOfCredits:
			break;
			
		case PurchaseCaller.Store:	
			break;
		}
		
		target.SendMessage("PurchaseMiniWindow", packageToBuy);
	}
	
	
	
	
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
