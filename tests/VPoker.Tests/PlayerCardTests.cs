// The player card (UIPlayerCard, BonusImpulseWindow) follows total purchases and the playercard knob.
using UnityEngine;

public class PlayerCardTests
{
	static UILabel[] Labels(string name)
	{
		return new[] { new GameObject(name + "0").AddComponent<UILabel>(), new GameObject(name + "1").AddComponent<UILabel>() };
	}

	[Fact]
	public void BarAndNextTierFollowTotalPurchasesAndTheKnob()
	{
		Launch.Start();
		Launch.Player.TotalPurchase = 120f;
		Assert.Equal(2, App.DataHandler.getCardLevel());

		// The small card spans the current tier (knob: $100 for 25%) to the next ($250 for 50%), the bar a fifth in.
		UIPlayerCard card = EngineHost.Load<UIPlayerCard>(c =>
		{
			c.isSmall = true;
			c.amountLabels = Labels("amount");
			c.percentLabels = Labels("percent");
		});
		EngineHost.Run(4f);
		Assert.Equal(new[] { "$100", "$250" }, System.Array.ConvertAll(card.amountLabels, l => l.text));
		Assert.Equal(new[] { "25%", "50%" }, System.Array.ConvertAll(card.percentLabels, l => l.text));
		Assert.Equal(0.2f, card.progressBar.sliderValue, 2);
		Assert.Equal("$120", card.totalSpentLabel.text);
		Assert.Equal("25%", card.currentBonus.text);

		// The bonus window names what is still to spend for the next tier, and the top tier once it is reached.
		BonusImpulseWindow window = EngineHost.Load<BonusImpulseWindow>(w =>
			typeof(BonusImpulseWindow).GetField("OmniPurchaseTable", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.SetValue(w, EngineHost.Load<ScalePurchaseOnShow>()));
		Assert.Equal("Spend $130 more to get a 50% bonus!", window.remainingAmountLabel.text);
		Launch.Player.TotalPurchase = 900f;
		window.gameObject.SetActive(false);
		window.gameObject.SetActive(true);
		Assert.Equal("You reached the top Player Card level!", window.remainingAmountLabel.text);

		Assert.Equal(175, App.DataHandler.getAdditionalAmountByPlayerCard(100));

		// Other tiers in the knob move the card; a disabled card adds no bonus.
		App.DataHandler.getKnobs().getPersistentData()["playercard"] = MiniJSON.Json.Deserialize("{\"enabled\": false, \"values\": [{\"amount\": 100, \"bonus\": 20}, {\"amount\": 300, \"bonus\": 40}]}");
		Launch.Player.TotalPurchase = 120f;
		card.gameObject.SetActive(false);
		card.gameObject.SetActive(true);
		Assert.Equal(new[] { "$100", "$300" }, System.Array.ConvertAll(card.amountLabels, l => l.text));
		Assert.Equal(new[] { "20%", "40%" }, System.Array.ConvertAll(card.percentLabels, l => l.text));
		Assert.Equal(0, App.DataHandler.getAdditionalAmountByPlayerCard(100));
	}
}
