// Scrapbooks and chests (Scrapbook, Scrap, Chest, ChestMilestone, CompletedScrapbooks).
using System.Collections.Generic;
using System.Linq;
using pririto.net;
using UnityEngine;

public class ScrapbookTests
{
	// A piece as the scene holds it: its texture, and the tween a chest piece plays.
	static Scrap Piece()
	{
		return EngineHost.Load<Scrap>(s => s.scrapPiece = s.gameObject.AddComponent<TweenScale>());
	}

	// The scrapbook page under its panel, with its eight pieces and three chests that know each other, each showing one
	// of the page's chest pieces.
	static Scrapbook OpenPage()
	{
		Scrap[] chestScraps = Enumerable.Range(0, 3).Select(i => Piece()).ToArray();
		List<Chest> chests = Enumerable.Range(0, 3).Select(i => EngineHost.Load<Chest>(c =>
		{
			c.gameObject.AddComponent<BoxCollider>();
			c.chestTween = c.gameObject.AddComponent<TweenScale>();
			c.scrap = chestScraps[i];
			c.popUp.SetActive(false);
			c.completePopUp.SetActive(false);
		})).ToList();
		for (int i = 0; i < 3; i++)
		{
			chests[i].otherChest1 = chests[(i + 1) % 3];
			chests[i].otherChest2 = chests[(i + 2) % 3];
		}
		GameObject panel = new GameObject("ScrapbookPanel");
		Scrapbook page = EngineHost.Load<Scrapbook>(s =>
		{
			s.transform.parent = panel.transform;
			s.scraps = Enumerable.Range(0, 8).Select(i => Piece()).ToArray();
			s.chestScraps = chestScraps;
			s.treasureButton.AddComponent<BoxCollider>();
			s.viewCompletedWindow = EngineHost.Load<CompletedScrapbooks>();
			s.chests = chests;
		});
		EngineHost.Step();
		return page;
	}

	[Fact]
	public void KeysOpenChestsForPiecesSellbacksAndTheCompletionPayoutThenTheBookCanBeBrowsed()
	{
		Launch.Start(serverUrl: Launch.Server);
		Assert.True(EngineHost.RunUntil(() => Launch.Player.GetCurrentScrapbook() != null));
		string book = Launch.Player.GetCurrentScrapbook();
		Assert.True(EngineHost.RunUntil(() => ImageRequest.ImageInLocal(book + "v0.png")));
		Launch.Player.addScrapPiece(book, 2);

		// Owned pieces and the countdown.
		Scrapbook page = OpenPage();
		Assert.True(page.scraps[1].gameObject.activeSelf);
		Assert.False(page.scraps[0].gameObject.activeSelf);
		Assert.NotNull(page.scraps[0].texture.mainTexture);
		EngineHost.Run(1.1f);
		Assert.Equal(((int)Launch.Player.GetRemainingTimeForScrapbook().TotalDays).ToString(), page.daysLabel.text);
		Assert.Matches(@"^\d+:\d\d:\d\d$", page.timestampLabel.text);
		Assert.Equal("1000", page.bgAmountLabel.text);

		// Each key opens a chest: a new piece, or a duplicate sold back for 135 to 215, until the eighth piece pays 1000.
		Chest chest = page.chests[0];
		Launch.Player.keys = 100;
		int opened = 0;
		while (Launch.Player.GetPlayerScrapsForScrapbook(book).Count < 8 && opened < 90)
		{
			int pieces = Launch.Player.GetPlayerScrapsForScrapbook(book).Count, credits = Launch.Player.credits;
			chest.popUp.SetActive(false); // the player closed the last sell-back pop-up
			EngineHost.Tap(chest.gameObject);
			opened++;
			Assert.Equal(100 - opened, Launch.Player.keys);
			int gained = Launch.Player.credits - credits;
			bool sold = Launch.Player.GetPlayerScrapsForScrapbook(book).Count == pieces;
			if (sold)
			{
				Assert.InRange(gained, 135, 215);
				Assert.Equal(gained.ToString(), chest.popUpLabel.text);
			}
			else
				Assert.Equal(pieces == 7 ? 1000 : 0, gained);
			EngineHost.Run(4f);
			// The restored chest shows only the pop-up of this opening; the hidden one stays hidden.
			Assert.True(chest.gameObject.activeSelf);
			Assert.Equal(sold, chest.popUp.activeSelf);
			Assert.Equal(!sold && pieces == 7, chest.completePopUp.activeSelf);
		}
		Assert.Equal(8, Launch.Player.GetPlayerScrapsForScrapbook(book).Count);
		Assert.Equal("1000", chest.completePopUpLabel.text);
		Assert.True(chest.completePopUp.activeSelf);
		var saved = (Dictionary<string, object>)MiniJSON.Json.Deserialize(PlayerPrefs.GetString("player_scrapbooks"));
		Assert.Equal(8, ((List<object>)((Dictionary<string, object>)saved[book])["scraps"]).Distinct().Count());

		// The completed book can be browsed, its image read from the device.
		CompletedScrapbooks completed = EngineHost.Load<CompletedScrapbooks>();
		EngineHost.Step();
		Assert.Equal("1", completed.totalLabel.text);
		Assert.Equal("1", completed.currentLabel.text);
		Assert.NotNull(completed.scrapbookTexture.mainTexture);
		Assert.False(completed.forwardButton.gameObject.activeSelf);
	}

	[Fact]
	public void PagingBackBeforeTheNextCompletedBooksImageArrivesKeepsTheShownBook()
	{
		Launch.Start(serverUrl: Launch.Server);
		Assert.True(EngineHost.RunUntil(() => Launch.Player.Scrapbooks.Count == 2));
		string[] books = Launch.Player.Scrapbooks.Keys.ToArray();
		foreach (string book in books)
			for (int piece = 1; piece <= 8; piece++)
				Launch.Player.addScrapPiece(book, piece);
		CompletedScrapbooks completed = EngineHost.Load<CompletedScrapbooks>();
		Assert.True(EngineHost.RunUntil(() => completed.scrapbookTexture.mainTexture != null));
		EngineHost.Step();
		Texture shown = completed.scrapbookTexture.mainTexture;

		// Forward then straight back: the second book's image arrives late and is not shown.
		EngineHost.Tap(completed.forwardButton.gameObject);
		EngineHost.Tap(completed.backButton.gameObject);
		Assert.True(EngineHost.RunUntil(() => ImageRequest.ImageInLocal(books[1] + "v0.png")));
		EngineHost.Step();
		Assert.Equal("1", completed.currentLabel.text);
		Assert.Same(shown, completed.scrapbookTexture.mainTexture);
	}

	[Fact]
	public void WithoutItsImageThePageClosesAndWithoutKeysAChestOpensTheStore()
	{
		Launch.Start(serverUrl: Launch.Server);
		Assert.True(EngineHost.RunUntil(() => Launch.Player.GetCurrentScrapbook() != null));
		string book = Launch.Player.GetCurrentScrapbook();
		Assert.True(EngineHost.RunUntil(() => ImageRequest.ImageInLocal(book + "v0.png")));
		System.IO.File.Delete(Application.persistentDataPath + "/images/" + book + "v0.png");

		// Not on the device: an error, the panel closes, and the image is fetched again for the next opening.
		Scrapbook page = OpenPage();
		Assert.False(page.transform.parent.gameObject.activeSelf);
		Assert.True(ErrorPopup.Instance.gameObject.activeSelf);
		Assert.True(EngineHost.RunUntil(() => ImageRequest.ImageInLocal(book + "v0.png")));
		page.transform.parent.gameObject.SetActive(true);
		EngineHost.Step();
		Assert.NotNull(page.scraps[0].texture.mainTexture);

		Launch.Player.keys = 0;
		EngineHost.Tap(page.chests[0].gameObject);
		Assert.Equal(0, Launch.Player.keys);
		Assert.Empty(Launch.Player.GetPlayerScrapsForScrapbook(book));
		EngineHost.Step();
		Assert.True(GeneralPurchaseWindow.Instance.GetComponentsInChildren<Transform>(true).First(t => t.name == "buyWindow").gameObject.activeSelf);
	}
}
