// Out of credits (OutOfCreditsMessage opens the store for OutOfCredits; OOCFlow's whale reward pays).
using System.Reflection;
using pririto.storage;
using UnityEngine;

public class OutOfCreditsTests
{
	[Fact]
	public void MessageOpensTheStoreWithTheOutOfCreditsContext()
	{
		Launch.Start();
		GeneralPurchaseWindow store = GeneralPurchaseWindow.Instance;
		GameObject window = (GameObject)typeof(GeneralPurchaseWindow).GetField("buyWindow", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(store);
		Assert.False(window.activeSelf);

		Launch.Open<OutOfCreditsMessage>();
		EngineHost.Run(4f);
		Assert.False(window.activeSelf);
		EngineHost.Run(0.5f);
		Assert.True(window.activeSelf);
		Assert.Equal(GeneralPurchaseWindow.CALLER_CONTEXT.OutOfCredits, store.context);
	}

	[Fact]
	public void WhaleRewardPaysTheFirstPackOnTheFirstAndEveryTenthTime()
	{
		Launch.Start();
		PlayerData player = Launch.Player;
		int credits = player.credits;

		// Never bought: the coupon flow, no reward.
		OOCFlow.Show();
		Assert.Equal(credits, player.credits);

		// A whale (over 90 spent) is paid the first credit pack (1000), then not until the tenth time.
		player.MaxItemPurchased = "vpoker_credits5";
		player.TotalPurchase = 100f;
		OOCFlow.Show();
		Assert.Equal(credits + 1000, player.credits);
		Assert.Equal(credits + 1000, PlayerPrefs.GetInt("player_credits"));
		for (int i = 2; i <= 9; i++) OOCFlow.Show();
		Assert.Equal(credits + 1000, player.credits);
		OOCFlow.Show();
		Assert.Equal(credits + 2000, player.credits);

		// Exactly 90 is no whale.
		player.TotalPurchase = 90f;
		PlayerPrefs.SetInt("times_ooc", 19);
		OOCFlow.Show();
		Assert.Equal(credits + 2000, player.credits);
	}
}
