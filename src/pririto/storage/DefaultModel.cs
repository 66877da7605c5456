/*
 * Wraps one data dictionary whose "version" entry holds its data version. Subclasses read sections
 * of mainDataSource, while StorageManager replaces it through update or forceClean and saves what
 * getPersistentData returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace pririto.storage
{
    public class DefaultModel : DataModel
    {
        protected IDictionary mainDataSource;
        protected int version;

        public DefaultModel(){}

        /// <summary>
        /// getVersion yields "0" when there is no data or no entry, so int.Parse throws only when
        /// the stored value's text is not an integer.
        /// </summary>
        public DefaultModel(IDictionary data){
            mainDataSource = data;
            version = int.Parse(getVersion());
        }

        /// <summary>
        /// Replaces the data outright, then writes the version into it. A null dictionary throws
        /// here, and StorageManager catches that and calls forceClean instead.
        /// </summary>
        public virtual void update(IDictionary data, int version){
            mainDataSource = data;
            if(!mainDataSource.Contains("version"))
            {
                mainDataSource.Add("version", version);
            }
            else
            {
                mainDataSource["version"] = version;
            }
        }

        public virtual void PostPlayerCreation(PlayerData player){
        }

        /// <summary>
        /// Unlike update, a null newData keeps the current data, or an empty dictionary when there
        /// is none, so the version can always be written.
        /// </summary>
        public virtual void forceClean(IDictionary newData, int version){
            if(mainDataSource == null)
            {
                mainDataSource = new Dictionary<string, object>();
            }
            if(newData != null)
            {
                mainDataSource = newData;   
            }
            if(!mainDataSource.Contains("version"))
            {
                mainDataSource.Add("version", version);
            }
            else
            {
                mainDataSource["version"] = version;
            }
        }

        public string getVersion(){
            if(mainDataSource == null || !mainDataSource.Contains("version")){
                return "0";
            }
            return mainDataSource["version"].ToString();
        }

        public IDictionary getPersistentData(){
            return mainDataSource;
        }

        public JsonDictionary getData()
        {
            return new JsonDictionary(mainDataSource);
        }

        /// <summary>
        /// Returns the first key in enumeration order. The models call it on single-key wrapper
        /// dictionaries, where that key is the entry's name.
        /// </summary>
        protected string getDataName(IDictionary current){
            IEnumerator enurator = current.Keys.GetEnumerator();
            enurator.MoveNext();
            return enurator.Current.ToString();
        }
    }
}
