// Server sync of the player with the stand-in server (users API, knobs, scrapbooks and their image, pause and resume).
using System;
using System.IO;
using System.Linq;
using pririto.net;
using UnityEngine;

public class ServerSyncTests
{
	// The console, where the game's log and the stand-in server's request lines go.
	sealed class Log : IDisposable
	{
		readonly TextWriter before = Console.Out;
		readonly StringWriter text = new StringWriter();
		public Log() { Console.SetOut(TextWriter.Synchronized(text)); }
		public int Count(string line) { lock (text) return text.ToString().Split('\n').Count(l => l.Contains(line)); }
		public void Dispose() { Console.SetOut(before); }
	}

	[Fact]
	public void NewPlayerGetsAnIdAndResumeAndLevelLoadPushItAgain()
	{
		using (Log log = new Log())
		{
			VPokerApp app = Launch.Start(serverUrl: Launch.Server);
			Assert.True(EngineHost.RunUntil(() => Launch.Player.id != " "));
			string id = Launch.Player.id;
			Assert.Equal(id, PlayerPrefs.GetString("player_id"));
			Assert.Equal("S" + id, Launch.Player.support);
			Assert.Contains("hourly_threshold", PlayerPrefs.GetString("leaderboard"));
			string book = Launch.Player.GetCurrentScrapbook();
			Assert.NotNull(book);
			Assert.Contains(book, PlayerPrefs.GetString("player_scrapbooks"));
			Assert.True(EngineHost.RunUntil(() => ImageRequest.ImageInLocal(book + "v0.png")));
			string image = "GET /system/scrapbooks/" + book + ".png";
			int downloads = log.Count(image);
			Assert.True(downloads >= 1);

			// An ad takes the player out of the app: that resume keeps the data; a plain pause and resume pushes it.
			string put = "PUT /api/users/" + id + " -> 200", answered = "/api/users/" + id + " answered";
			app.onQuitApp();
			EngineHost.Run(0.5f);
			Assert.Equal(0, log.Count(put));
			EngineHost.Pause();
			EngineHost.Resume();
			Assert.True(EngineHost.RunUntil(() => log.Count(answered) == 1));

			EngineHost.LoadLevel("Lobby");
			Assert.True(EngineHost.RunUntil(() => log.Count(answered) == 2));
			Assert.Equal(2, log.Count(put));
			Assert.Equal(id, Launch.Player.id);
			// Once on the device, the image is not asked for again.
			Assert.Equal(downloads, log.Count(image));
		}
	}

	[Fact]
	public void AReinstalledGameTakesTheProgressTheServerKept()
	{
		using (Log log = new Log())
		{
			Launch.Start(serverUrl: Launch.Server);
			Assert.True(EngineHost.RunUntil(() => Launch.Player.id != " "));
			string id = Launch.Player.id;
			Launch.Player.level = 90;
			Launch.Player.AddCredits(1000);
			int credits = Launch.Player.credits;
			EngineHost.Pause();
			EngineHost.Resume();
			Assert.True(EngineHost.RunUntil(() => log.Count("/api/users/" + id + " answered") == 1));

			// The same device on a new install: the server is ahead, so its level and its credits (plus 2500) are taken.
			Launch.Start(serverUrl: Launch.Server);
			Assert.True(EngineHost.RunUntil(() => Launch.Player.id != " "));
			Assert.Equal(id, Launch.Player.id);
			Assert.Equal(90, Launch.Player.level);
			Assert.Equal(credits + 2500, Launch.Player.credits);
			Assert.Equal(90, PlayerPrefs.GetInt("player_level"));
		}
	}

	[Fact]
	public void AFailedSyncLeavesThePlayerAndTheNextSyncStillRuns()
	{
		using (Log log = new Log())
		{
			Launch.Start();
			string failed = "/api/users failed";
			Assert.True(EngineHost.RunUntil(() => log.Count(failed) == 1));
			Assert.Equal(" ", Launch.Player.id);
			Assert.Equal(2500, Launch.Player.credits);
			EngineHost.Pause();
			EngineHost.Resume();
			Assert.True(EngineHost.RunUntil(() => log.Count(failed) == 2));
			Assert.Equal(" ", PlayerPrefs.GetString("player_id"));
		}
	}
}
