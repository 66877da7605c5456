// Stand-in for the game's server: its own data files (scrapbooks, specials, knobs, awards), their versions, and the "meta"/"data" parts of a user answer.
using System;
using System.Globalization;
using System.IO;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class ServerData
	{
		JsonObject specials;
		int specialsVersion;
		JsonObject knobs;
		int knobsVersion;
		DateTime firstWeek;
		int days;
		JsonArray rotation;

		// The pending awards ({"kind": "credits"|"keys"|"coins", "amount": n}) that each user gets once.
		public readonly JsonArray Awards;

		public ServerData(string folder)
		{
			JsonObject scrapbookFile = Load(Path.Combine(folder, "scrapbooks.json"));
			firstWeek = DateTime.SpecifyKind(DateTime.ParseExact(scrapbookFile["first_week"].GetValue<string>(), "yyyy-MM-dd", CultureInfo.InvariantCulture), DateTimeKind.Utc);
			days = scrapbookFile["days"].GetValue<int>();
			rotation = scrapbookFile["rotation"].AsArray();

			JsonObject specialsFile = Load(Path.Combine(folder, "specials.json"));
			specialsVersion = specialsFile["version"].GetValue<int>();
			specials = specialsFile["specials"].AsObject();

			JsonObject knobsFile = Load(Path.Combine(folder, "knobs.json"));
			knobsVersion = knobsFile["version"].GetValue<int>();
			knobs = knobsFile["knobs"].AsObject();

			Awards = Load(Path.Combine(folder, "awards.json"))["awards"].AsArray();
		}

		static JsonObject Load(string file)
		{
			return JsonNode.Parse(File.ReadAllText(file)).AsObject();
		}

		/// <summary>
		/// Scrapbook periods counted from first_week; each lasts "days" days.
		/// </summary>
		int CurrentPeriod(DateTime now)
		{
			return (int)Math.Floor((now - firstWeek).TotalDays / days);
		}

		/// <summary>
		/// The scrapbooks version changes with each period, so a client holding last period's books gets the new ones.
		/// </summary>
		public int ScrapbooksVersion(DateTime now)
		{
			return CurrentPeriod(now) + 1;
		}

		/// <summary>
		/// The current period's scrapbook (started, "available" seconds negative) and the next one (positive). Ids are
		/// tag + "_" + period, so every period's book is a new one for the player, and its image is named after the id.
		/// </summary>
		public JsonObject Scrapbooks(DateTime now)
		{
			JsonObject books = new JsonObject();
			int period = CurrentPeriod(now);
			for (int p = period; p <= period + 1; p++)
			{
				string tag = rotation[((p % rotation.Count) + rotation.Count) % rotation.Count].GetValue<string>();
				DateTime start = firstWeek.AddDays((double)p * days);
				int seconds = (int)Math.Round((start - now).TotalSeconds);
				books[tag + "_" + p] = new JsonObject { ["available"] = seconds, ["tag"] = tag };
			}
			return books;
		}

		/// <summary>
		/// meta.versions holds the server's version of each of its files (ints).
		/// </summary>
		public JsonObject Versions(DateTime now)
		{
			return new JsonObject
			{
				["scrapbooks"] = ScrapbooksVersion(now),
				["specials"] = specialsVersion,
				["knobs"] = knobsVersion
			};
		}

		/// <summary>
		/// "data" carries each file whose version the client reported and differs from the server's. A client that
		/// reports no version for a file (the Blue edition has no scrapbooks or specials) does not get it.
		/// </summary>
		public JsonObject Data(JsonObject clientVersions, DateTime now)
		{
			JsonObject data = new JsonObject();
			JsonObject versions = Versions(now);
			if (IsStale(clientVersions, "scrapbooks", versions))
			{
				data["scrapbooks"] = Scrapbooks(now);
			}
			if (IsStale(clientVersions, "specials", versions))
			{
				data["specials"] = specials.DeepClone();
			}
			if (IsStale(clientVersions, "knobs", versions))
			{
				data["knobs"] = knobs.DeepClone();
			}
			return data;
		}

		static bool IsStale(JsonObject clientVersions, string key, JsonObject versions)
		{
			if (clientVersions == null || clientVersions[key] == null)
			{
				return false;
			}
			return Json.Text(clientVersions[key]) != versions[key].ToJsonString();
		}
	}
}
