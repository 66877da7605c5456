using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace pririto.storage {

	/// <summary>
	/// One cycle of the VIP bribe: the UTC time its prize falls due and which prize it pays.
	/// The prizes are the bribe_cycle knob's "prizes", keyed "0", "1", ... with a type ("credits",
	/// "keys" or "coins") and an amount.
	/// </summary>
	public class Bribe {

		private DateTime nextCycle;
		private int prizeIndex;
		private bool paid;

		public Bribe() {
			nextCycle = DateTime.UtcNow;
			prizeIndex = 0;
			paid = false;
		}

		public Bribe(DateTime nextCycleUtc, int prizeIndex) {
			nextCycle = nextCycleUtc;
			this.prizeIndex = prizeIndex;
			paid = false;
		}

		/// <summary>
		/// Returns -1 while the prize is not due. Once due, pays it to the player (only once, however
		/// often this is called), posts "OnPlayerBribed" and returns the index of the prize for the
		/// next cycle, going back to 0 after the last prize.
		/// </summary>
		public int checkIn() {
			if (DateTime.UtcNow < nextCycle) {
				return -1;
			}

			Dictionary<string, object> prizes = Prizes();
			if (!paid) {
				paid = true;
				payPrize(prizes);
			}

			int prizeCount = (prizes == null || prizes.Count == 0) ? 1 : prizes.Count;
			return (prizeIndex + 1) % prizeCount;
		}

		/// <summary>
		/// The time is written as round-trip text in the invariant culture, so Json.Serialize keeps it.
		/// </summary>
		public Dictionary<string, object> encode() {
			Dictionary<string, object> output = new Dictionary<string, object>();
			output.Add("next_cycle", nextCycle.ToString("o", CultureInfo.InvariantCulture));
			output.Add("prize_index", prizeIndex);
			output.Add("paid", paid);
			return output;
		}

		public void decode(Dictionary<string, object> data) {
			JsonDictionary bribeData = new JsonDictionary(data);
			// A time that cannot be read makes the prize due now.
			if (!DateTime.TryParse(bribeData.getString("next_cycle", string.Empty), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out nextCycle)) {
				nextCycle = DateTime.UtcNow;
			}
			prizeIndex = bribeData.getInt("prize_index", 0);
			paid = bribeData.getBool("paid", false);
		}

		/// <summary>
		/// Those BribeCycle loaded, or the knob's when BribeCycle has not run yet.
		/// </summary>
		private Dictionary<string, object> Prizes() {
			if (BribeCycle.Prizes != null) {
				return BribeCycle.Prizes;
			}
			KnobsModel knobs = (KnobsModel)App.Storage.getData(App.KNOBS);
			return knobs.getBribeCycleConfiguration().getDictionary("prizes");
		}

		private void payPrize(Dictionary<string, object> prizes) {
			string key = prizeIndex.ToString(CultureInfo.InvariantCulture);
			if (prizes == null || !prizes.ContainsKey(key)) {
				Debug.LogWarning("Bribe: no prize " + key + " in the bribe cycle");
				return;
			}

			JsonDictionary prize = new JsonDictionary(prizes[key] as IDictionary);
			string prizeType = prize.getString("type", "credits");
			int amount = prize.getInt("amount", 0);

			PlayerData player = App.DataHandler.getPlayer();
			switch (prizeType) {
				case "keys":
					player.keys += amount;
					break;
				case "coins":
					player.coins += amount;
					break;
				default:
					player.AddCredits(amount);
					break;
			}
			player.saveState();

			string[] bribeEvents = { Events.BRIBES_BRIBE_1, Events.BRIBES_BRIBE_2, Events.BRIBES_BRIBE_3, Events.BRIBES_BRIBE_4 };
			if (App.Tracker != null) {
				App.Tracker.track(bribeEvents[Math.Min(prizeIndex, bribeEvents.Length - 1)], "Amount", amount);
			}

			Hashtable args = new Hashtable();
			args.Add("PrizeAmount", amount);
			args.Add("PrizeType", prizeType);
			NotificationCenter.DefaultCenter.PostNotification(null, "OnPlayerBribed", args);
		}
	}
}
