/*
 * Reads a power-item catalogue from the base model's mainDataSource, treating every top-level key
 * except "version" as an item id whose value is its definition. getTypes lists the ids,
 * GetPowerupDefinition and GetAll wrap the definitions in JsonDictionary, and getSample draws ids
 * at random.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

namespace pririto.storage {
	public class PowerItemsModel : DefaultModel {
		
		public PowerItemsModel() : base() { }
		public PowerItemsModel(IDictionary data) : base(data) { }
		
		public List<string> getTypes() {
			List<string> output = new List<string>();
			
			// mainDataSource must be a Dictionary<string, object>, or the cast yields null and the
			// loop throws.
			foreach (KeyValuePair<string, object> pair in mainDataSource as Dictionary<string, object>) {
				if (pair.Key == "version") {
					continue;
				} else {
					output.Add(pair.Key);
				}
			}
			
			return output;
		}
		
		public JsonDictionary GetPowerupDefinition(string powerupId) {
			if (mainDataSource.Contains(powerupId)) {
				return new JsonDictionary(mainDataSource[powerupId] as IDictionary);
			} else {
				// An id that isn't in the catalogue gives null.
				return null;
			}
		}
		
		public List<JsonDictionary> GetAll() {
			List<JsonDictionary> output = new List<JsonDictionary>();
			
			foreach (KeyValuePair<string, object> pair in mainDataSource as Dictionary<string, object>) {
				if (pair.Key == "version") continue;
				output.Add(new JsonDictionary(pair.Value as IDictionary));
			}
			
			return output;
		}
		
		/// <summary>
		/// Runs over the catalogue in random passes, picking each entry with a chance of 4 in 10,
		/// so ids can repeat. With no entries besides "version" the sample is empty.
		/// </summary>
		public IList getSample(int count) {
			List<string> list = new List<string>();
			if (getTypes().Count == 0) return list;
			
			int i = 0;
			// Passes repeat until count ids are picked; the i < count check stops a pass midway.
			// Example: with count 3 and five items, a first pass might pick 2 and the second stops
			// after 1 more. A count of 0 or less returns an empty list.
			while (i < count) {
				foreach (KeyValuePair<string, object> pair in mainDataSource as Dictionary<string, object>) {
					if (pair.Key == "version") continue;
					int roll = UnityEngine.Random.Range(0, 10);
					if (roll > 5 && i < count) {
						list.Add(pair.Key);
						i++;
					}
				}
			}
			return list;
		}
	}
}
