/*
 * On the first enable after a purchase is recorded, shifts every child data binding and SetChoice
 * button target up by one, then asks choiceManager to ScaleChoice; rearranged stops this from
 * repeating.
 */
using UnityEngine;
using System;

public class ScalePurchasesWindow : MonoBehaviour 
{	
	public GameObject choiceManager;
	
	private bool rearranged = false;
	
	void Start ()
	{
		
	}
	
	void OnEnable ()
	{	
		if(App.DataHandler.getPlayer().MaxItemPurchased == " " || rearranged)
			return;
				
		string maxItemPurchased = App.DataHandler.getPlayer().MaxItemPurchased;
		// Only the last character is parsed; a value of 1 leaves the layout as it is.
		int maxIndex = int.Parse(maxItemPurchased.Substring(maxItemPurchased.Length-1, 1));

		if(maxIndex == 1)
			return;
		
		DefaultDataBind[] dataBinds = this.GetComponentsInChildren<DefaultDataBind>();
		
		foreach(DefaultDataBind dataBind in dataBinds)
		{
			int n = int.Parse(dataBind.index);
			n ++;
			dataBind.index = n.ToString();
		}
		
		UIButtonMessage[] messages = this.GetComponentsInChildren<UIButtonMessage>();
		
		foreach(UIButtonMessage message in messages)
		{
			if(message.functionName.IndexOf("SetChoice") < 0)
				continue;
			
			string functionName = message.functionName;
			// Only the final character is incremented and re-appended, so SetChoice2 becomes
			// SetChoice3.
			string lastDigit = functionName.Substring(functionName.Length-1, 1);
			int n = int.Parse(lastDigit);
			n ++;
			
			message.functionName = message.functionName.Substring(0, message.functionName.Length-1) + n;
		}
		
		this.choiceManager.SendMessage("ScaleChoice");
		
		rearranged = true;
	}
}
