/*
 * Reads the "locations" list, whose elements are single-key dictionaries shaped {id: {params}},
 * and flattens each into a JsonDictionary holding the params plus "name". Unlock checks combine
 * that data with the player's owned locations and level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace pririto.storage {
    public class LocationsModel : DefaultModel
    {
        public LocationsModel(){}

        public LocationsModel(IDictionary data) : base(data){}

        public int getLocationsLength(){
            return (mainDataSource["locations"] as List<object>).Count;
        }

        /// <summary>
        /// Scans the list in order and matches on each wrapper's key, returning the first hit, or
        /// null when no element holds the id.
        /// </summary>
        public JsonDictionary getLocation(string id){
            List<object> locationsList = (List<object>)mainDataSource["locations"];
            for (int i = 0; i < locationsList.Count; i++) {
                IDictionary locationElement = locationsList[i] as IDictionary;
                if(locationElement.Contains(id)){
                    return processLocation( locationElement );
                }
            }
            return null;
        }

        public JsonDictionary getLocationByIndex(int index){
            return processLocation( (mainDataSource["locations"] as List<object>)[index] as IDictionary );
        }

        private JsonDictionary processLocation(IDictionary current){
            JsonDictionary data = new JsonDictionary();
            string dataName = getDataName(current);
            data.Add("name", dataName);
            Dictionary<string, object> current_params = current[dataName] as Dictionary<string, object>;
            foreach(KeyValuePair<string, object> pair in current_params){
                data.Add(pair.Key, pair.Value);
            }
            return data;
        }

        /// <summary>
        /// Returns the first location whose "level" equals playerLevel exactly, or null when none
        /// does. Each step rebuilds a record through getLocationByIndex.
        /// </summary>
        public string getLocationUnlockedByLevel( int playerLevel ){
	        int totalLength = getLocationsLength();
			for( int i = 0; i < totalLength; i++){
                JsonDictionary location = getLocationByIndex( i );
                if(location.getInt("level", 0) == playerLevel){
                    return location.getString("name", string.Empty);
                }
			}
			return null;
		}

        /// <summary>
        /// An owned location counts as unlocked whatever its level. An unknown id is logged and
        /// also reported as unlocked.
        /// </summary>
        public bool isLocationUnlocked(string locationId){
            PlayerData player = App.Storage.Player;
            if (player.Locations.Contains(locationId)) {
                return true;
            }
            JsonDictionary location = getLocation(locationId);
            if (location == null) {
                Debug.LogError("location does not exist");
                return true;
            }
            int level = location.getInt("level", 0);
            // A level above 10000 is reduced by 10000, so 10015 is compared as 15, while 10000
            // itself stays 10000.
            if (level > 10000) {
                level -= 10000;
            }
            return player.level >= level;
        }
    }
}
