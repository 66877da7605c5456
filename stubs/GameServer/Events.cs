// Stand-in for the game's server: the currency event totals it keeps (POST /api/events).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class Events
	{
		// Per bucket ("A"/"B"), event name -> sum of every total sent.
		readonly Dictionary<string, Dictionary<string, double>> totals = new Dictionary<string, Dictionary<string, double>>();
		int posts;

		/// <summary>
		/// Body {"data": {event: total}, "bucket": "A", "economy": 2}. Answers success, the number of events received and
		/// the totals kept for the bucket.
		/// </summary>
		public JsonObject Add(JsonObject body)
		{
			string bucket = Json.Text(body["bucket"]) ?? "-";
			Dictionary<string, double> bucketTotals;
			if (!totals.TryGetValue(bucket, out bucketTotals))
			{
				bucketTotals = new Dictionary<string, double>();
				totals[bucket] = bucketTotals;
			}
			int received = 0;
			JsonObject data = body["data"] as JsonObject;
			if (data != null)
			{
				foreach (KeyValuePair<string, JsonNode> entry in data)
				{
					double sum;
					bucketTotals.TryGetValue(entry.Key, out sum);
					bucketTotals[entry.Key] = sum + Json.Number(entry.Value, 0);
					received++;
				}
			}
			posts++;

			JsonObject kept = new JsonObject();
			foreach (KeyValuePair<string, double> total in bucketTotals)
			{
				kept[total.Key] = total.Value;
			}
			return new JsonObject
			{
				["success"] = true,
				["received"] = received,
				["posts"] = posts,
				["bucket"] = bucket,
				["totals"] = kept
			};
		}
	}
}
