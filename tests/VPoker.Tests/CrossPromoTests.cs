// Cross-promotion ("more games"): the promotions become tiles cut from one sprite sheet; a tile opens its link.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class CrossPromoTests
{
	[Fact]
	public void PromotionsBecomeTilesOfTheSpriteSheetAndATileOpensItsAndroidLink()
	{
		// The server serves the promotions sprite sheet that loadRemoteAsset fetches below.
		Launch.Start(serverUrl: Launch.Server);
		// Registered as the window's active partner: shown while the window is open, hidden once a
		// tile is tapped.
		GameObject background = new GameObject("MoreGamesBackground");
		MoreGamesWindow window = EngineHost.Load<MoreGamesWindow>(w =>
		{
			CrosspromoItem tile = EngineHost.Load<CrosspromoItem>();
			// Tapping a tile sends ClickedPromo, which opens that promotion's Android link.
			tile.gameObject.AddComponent<UIButtonMessage>().functionName = "ClickedPromo";
			w.itemPrefab = tile.gameObject;
			w.gameObject.AddComponent<ActivePartners>().partners = new[] { background };
		});
		List<Dictionary<string, object>> promotions = new List<Dictionary<string, object>>();
		for (int i = 0; i < 6; i++)
			promotions.Add(new Dictionary<string, object> { { "tag", "Game " + i }, { "urls", new Dictionary<string, string> { { "ios", "ios/" + i }, { "android", "market://details?id=game" + i } } } });
		// Nothing in the program calls loadRemoteAsset or fills data: the test plays that part.
		typeof(MoreGamesWindow).GetField("data", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, promotions);
		typeof(MoreGamesWindow).GetMethod("loadRemoteAsset", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(window, new object[] { Launch.Server + "/system/scrapbooks/promotions.png", "3" });
		Assert.True(EngineHost.RunUntil(() => window.grid.transform.childCount == 6));

		CrosspromoItem[] tiles = window.grid.GetComponentsInChildren<CrosspromoItem>();
		Assert.Equal("Game 5", tiles[5].label.text);
		Assert.NotNull(tiles[5].uiTexture.mainTexture);
		// The sheet is cut into 4 columns and 2 rows, filled from the top row. Tile 0 sits at x 0,
		// y 0.5; tile 5 is the second tile of the bottom row, at x 0.25, y 0.
		Assert.True(new Rect(0f, 0.5f, 0.25f, 0.5f) == tiles[0].uiTexture.uvRect);
		Assert.True(new Rect(0.25f, 0f, 0.25f, 0.5f) == tiles[5].uiTexture.uvRect);
		Assert.True(background.activeSelf);

		// Tapping tile 5 logs its market link, then closes the window and its partner background.
		Assert.Contains("Application.OpenURL: market://details?id=game5", Launch.Logged(() => EngineHost.Tap(tiles[5].gameObject)));
		Assert.False(window.gameObject.activeSelf);
		Assert.False(background.activeSelf);
	}
}
