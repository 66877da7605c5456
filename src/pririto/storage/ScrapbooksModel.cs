/*
 * Keeps the server's scrapbook definitions in mainDataSource and seeds them onto new players.
 * update turns each definition's relative availability into an absolute UTC time and records the
 * version. PostPlayerCreation adds every stored scrapbook the player lacks. Its DateTime cast
 * relies on update having converted the values first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace pririto.storage
{
    public class ScrapbooksModel : DefaultModel
    {
        public ScrapbooksModel()
        {
        }

        public ScrapbooksModel(IDictionary data)
        {
            mainDataSource = data;
            // The version starts at 0 until update supplies one.
            version = 0;
        }
        public override void update(IDictionary data, int version) {
            // Without a backing dictionary the whole call is ignored, version included.
            if (mainDataSource != null){
                if (data != null){
                    processScrapbooksFromServer(data);
                }
                if (!mainDataSource.Contains("version")){
                    mainDataSource.Add("version", version);
                }else {
                    mainDataSource["version"] = version;
                }
            }
        }
        public override void PostPlayerCreation(PlayerData player) {
            if (mainDataSource != null && mainDataSource["scrapbooks"] != null)
            {
                foreach (KeyValuePair<string, object> item in mainDataSource["scrapbooks"] as Dictionary<string, object>)
                {					
					string key = item.Key;
                    Dictionary<string, object> definition = item.Value as Dictionary<string, object>;
                    // A scrapbook the player already has keeps its existing entry and date.
                    if (!player.Scrapbooks.ContainsKey(key))
                    {
                        player.addScrapbook(key, (System.DateTime)definition["available"]);
                    }
                }
            }
        }

        private void processScrapbooksFromServer(IDictionary data){
            // A fresh dictionary each time means scrapbooks missing from the new data are dropped.
            mainDataSource["scrapbooks"] = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> item in data as Dictionary<string, object>) {
                Dictionary<string, object> definition = item.Value as Dictionary<string, object>;
                // The server value is seconds from now: "3600" becomes the current UTC time plus
                // one hour. The incoming definition dictionary itself is modified.
                definition["available"] = System.DateTime.UtcNow.AddSeconds(double.Parse(definition["available"].ToString()));

                Debug.LogWarning("Scrapbook " + definition["tag"] + " will be available " + definition["available"]);
				
                ((Dictionary<string, object>)mainDataSource["scrapbooks"])[item.Key] = definition;
            }
        }

    }
}
