// Eggs (UIEggTable, UIEgg, StoreEggs).
using UnityEngine;

public class EggTests
{
	// The egg table as the scene holds it: it refers to itself, and its prefab is an egg plate.
	static UIEggTable OpenTable()
	{
		UIEgg prefab = EngineHost.Load<UIEgg>();
		prefab.gameObject.SetActive(false);
		UIEggTable table = EngineHost.Load<UIEggTable>(t =>
		{
			Object.DestroyImmediate(t.eggTable.gameObject);
			t.eggTable = t;
			t.eggPrefab = prefab.gameObject;
		});
		EngineHost.Step();
		return table;
	}

	[Fact]
	public void EggsAreListedAndAReadyEggHatchesForCredits()
	{
		Launch.Start();
		Launch.Player.addEgg(1, true);
		UIEggTable table = OpenTable();
		UIEgg[] eggs = table.GetComponentsInChildren<UIEgg>();
		Assert.Equal(2, eggs.Length);
		Assert.Equal("1/2 Eggs Ready", table.eggCountLabel.text);

		// Each plate's Start resets it; its timer shows the state again within 30 frames.
		EngineHost.Run(1.1f);
		UIEgg ready = System.Array.Find(eggs, e => e.getIsCracked);
		int credits = Launch.Player.credits;
		ready.SendMessage("ProcessClick");
		int won = Launch.Player.credits - credits;
		Assert.True(won == 1200 || won == 6000);
		Assert.Equal("+" + won, ready.creditLabel.text);
		Assert.Single(Launch.Player.Eggs);
		Assert.Equal(credits + won, PlayerPrefs.GetInt("player_credits"));

		// A second tap on the emptied nest pays nothing more.
		ready.SendMessage("ProcessClick");
		Assert.Equal(credits + won, Launch.Player.credits);
		EngineHost.Run(0.5f);
		Assert.Equal("0/1 Eggs Ready", table.eggCountLabel.text);
	}

	[Fact]
	public void NoEggsShowTheEmptyState()
	{
		Launch.Start();
		foreach (int id in new System.Collections.Generic.List<int>(Launch.Player.Eggs.Keys))
			Launch.Player.removeEgg(id);
		UIEggTable table = OpenTable();
		Assert.Equal(Localization.Localize("no_eggs"), table.eggCountLabel.text);
		Assert.True(table.noEggsArrow.gameObject.activeSelf);
	}
}
