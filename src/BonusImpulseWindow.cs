/*
 * Shows how much more the player must spend to reach the next player-card level and the bonus that
 * level gives, or a congratulations text once total spend reaches the last configured threshold.
 * Every enable subscribes to the purchase table's ItemCollected event (once only) and repaints.
 * Collecting an item closes the general purchase window and hides this window.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class BonusImpulseWindow : MonoBehaviour {
	public UILabel remainingAmountLabel;

	[SerializeField]
	private ScalePurchaseOnShow OmniPurchaseTable;



	private bool hasInitialized = false;

	private int oldRemaining = 100;

	void Initialize()
	{
		// OnEnable runs on every activation, so the flag keeps the handler from being added more
		// than once.
		if (!hasInitialized) {
			OmniPurchaseTable.ItemCollected += HandleOmniPurchaseTableItemCollected;
			hasInitialized = true;
		}
	}

    void HandleOmniPurchaseTableItemCollected (object sender, EventArgs e)
    {
        GeneralPurchaseWindow.Instance.CloseBuyWindow();
        NGUITools.SetActive(gameObject, false);
    }

	void OnEnable() 
	{
		Initialize();
		Repaint();
	}
	
	void Repaint()
	{
		// Total spend is rounded to the nearest whole amount before comparing with the integer
		// thresholds.
		int totalSpend = (int)(Math.Round(App.DataHandler.getPlayer().TotalPurchase));
		

		int currentCardLevel = App.DataHandler.getCardLevel();
		
		List<object> bonusAmounts = App.DataHandler.getKnobs().getPlayerCardConfiguration();
		// The last configuration entry's "amount" is the top threshold, and it must be a boxed int
		// for this cast.
		int maxLevel = (int)((bonusAmounts[bonusAmounts.Count-1] as IDictionary)["amount"]);
			
		if(totalSpend >= maxLevel)
		{
			remainingAmountLabel.text = string.Format(Localization.Localize("player_card_congratulations"), new object[]{ });
		}
		else
		{
			Debug.Log("currentCardLevel = " + currentCardLevel);
			// The current card level is used directly as an index, so that entry's amount is the
			// next threshold; with amount 50 and a spend of 30, remaining is 20.
			int thisLevel = (int)((bonusAmounts[currentCardLevel] as IDictionary)["amount"]);
			int remaining = thisLevel - totalSpend;
			oldRemaining = remaining;
			
			// The localized text takes the remaining amount as {0} and the current level's bonus
			// as {1}.
			remainingAmountLabel.text = string.Format(Localization.Localize("player_card_remaining_amount"), remaining, App.DataHandler.getKnobs().getPlayerCardBonusByIndex(currentCardLevel));
		}
	}

	
	
	IEnumerator TickRepositionTable(float seconds)
	{
		// Waits at least the given number of seconds, then one more frame.
		float startTime = Time.time;
		while(Time.time < startTime+ seconds)
		{
			yield return null;
		}
		yield return null;
	}

}
