/*
 * Turns the lists of single-key item dictionaries stored under each location key into flat
 * JsonDictionary records.
 */
using System.Collections;
using System.Collections.Generic;

namespace pririto.storage
{
    public class ItemsModel : DefaultModel
    {
        
        public ItemsModel(){}

        public ItemsModel(IDictionary data) : base(data){}

        public List<JsonDictionary> getItemsByLocation(string locationId){
            return processItemsList(mainDataSource[locationId] as IList);
        }
        /// <summary>
        /// Walks the keys in enumeration order, so any "version" entry written by update or
        /// forceClean takes a slot. Returns null when index is at or past the key count.
        /// </summary>
        public List<JsonDictionary> getItemsByLocationIndex(int index){
            int i = 0;
            foreach( string k in mainDataSource.Keys){
                if(i != index){
                    i += 1;
                    continue;
                }
                return processItemsList(mainDataSource[k] as IList);
            }
            return null;
        }

        /// <summary>
        /// Each element must be a Dictionary&lt;string, object&gt; shaped {name: {params}}. For
        /// example, [{"lamp": {"x": 2}}] becomes one record holding x = 2 and item = "lamp".
        /// </summary>
        private List<JsonDictionary> processItemsList(IList current){
            List<JsonDictionary> items = new List<JsonDictionary>();
            for(int i = 0; i < current.Count; i++){
                JsonDictionary item = new JsonDictionary();
                string dataName = getDataName(current[i] as IDictionary);
                var imageParams = (current[i] as Dictionary<string, object>)[dataName] as Dictionary<string, object>;
                foreach(KeyValuePair<string, object> kPair in imageParams){
                    item.Add(kPair.Key, kPair.Value);
                }
                item.Add("item", dataName);
                items.Add(item);
            }
            return items;
        }
    }
}
