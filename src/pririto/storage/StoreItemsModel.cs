/*
 * Turns the raw store lists in mainDataSource into display-ready pack entries. On every call,
 * getPacks rebuilds a dictionary keyed by the four category names. Each list goes through
 * processList into items holding price, name, sprite and, except for daubers, amount. getDauber
 * returns the first raw dauber entry that has the given id as a key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace pririto.storage {
	public class StoreItemsModel : DefaultModel {

        public const string COINS = "Coin Packs";
        public const string KEYS = "Key Packs";
        public const string POWERUPS = "PowerUp Packs";
        public const string DAUBERS = "Daubers";

        public StoreItemsModel() {
        }

        public StoreItemsModel(IDictionary data) : base(data)
        {
        }

        public IDictionary getDauber(string id)
        {
            var daubers = mainDataSource["Dauber"] as IList;
            for (var i = 0; i < daubers.Count; i++)
            {
                var d = daubers[i] as Dictionary<string, object>;
                if (d.ContainsKey(id))
                    return d;
            }
            // Null means no dauber entry had the id as a key.
            return null;
        }


        public Dictionary<string, object> getPacks()
        {
            return processPacks();
        }


        private Dictionary<string, object> processPacks()
        {

            return new Dictionary<string, object>()
            {
                    {COINS, processList(mainDataSource["CoinPack"] as IList, COINS)},
                    {KEYS, processList(mainDataSource["KeyPack"] as IList, KEYS)},
                    {POWERUPS, processList(mainDataSource["PowerUpPack"] as IList, POWERUPS)},
                    {DAUBERS, processList(mainDataSource["Dauber"] as IList, DAUBERS)}
            };
        }

        private List<JsonDictionary> processList(IList objects, string itemType)
        {
            var items = new List<JsonDictionary>();
            for (var i = 0; i < objects.Count; i++)
            {
                var pack = objects[i] as IDictionary;
                var item = new JsonDictionary();

                string name;
                // Packs are named by 1-based position. The third coin pack with price "99" and
                // count "500" becomes "Coin Packs_3", price 99, amount 500, sprite "coin".
                if (itemType != DAUBERS)
                {
                    name = itemType + "_" + (i + 1);
                    item.Add("price", int.Parse(pack["price"].ToString()));
                    item.Add("amount", int.Parse(pack["count"].ToString()));
                }
                else
                {
                    // Dauber entries have no count; their price sits under the key returned by
                    // getDataName, which also becomes the name.
                    name = getDataName(pack);
                    item.Add("price", int.Parse(pack[name].ToString()));
                }

                item.Add("name", name);
                item.Add("sprite", getImageforItem(itemType, name));

                items.Add(item);
            }

            return items;
        }

        private string getImageforItem(string itemType, string itemName)
        {
            string imageName;
            // Each pack category shares one sprite, while a dauber uses its own name as its
            // sprite.
            switch (itemType)
            {
                case COINS:
                    imageName = "coin";
                    break;
                case KEYS:
                    imageName = "key3";
                    break;
                case POWERUPS:
                    imageName = "bolt3";
                    break;
                default:
                    imageName = itemName;
                    break;
            }
            return imageName;
        }
	}
}
