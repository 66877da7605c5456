/*
 * Builds static models from bundled resources and dynamic models from device files, creating each
 * through ModelFactory, and keeps them in step with the server. initialize must run first: it
 * registers the model types, loads local state, and sends the player and model versions to
 * /api/users when the network is reachable. The response handler merges dynamic data by version,
 * stores selected knobs in PlayerPrefs, updates the player, saves to disk, then calls every
 * observer. UpdateServerData repeats the request only after a response to the previous one has
 * arrived.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace pririto.storage
{
    public class StorageManager
    {
        private DataStoring dataStorer;
        private Dictionary<string, Type> staticDataPaths;
        private Dictionary<string, Type> dynamicDataPaths;

        private Hashtable staticModels;
        private Hashtable dynamicModels;
        private PlayerData playerData;
        private bool initialRequestMade = false;
        private bool initialCallFinished = false;
        
        /// <summary>
        /// Knob ids whose server values ParseSpecialKnobs copies into PlayerPrefs, and which
        /// KnobsModel reads back ahead of its loaded data.
        /// </summary>
        public static List<string> RequiredUpdatedKnobs = new List<string>(){"ad_display", "happy_hour", "initial", "leaderboard", "push_notifications", "update_prompt"};
        
        private string resourcesPath = string.Empty;
        
        public PlayerData Player { 
            get { return playerData; }
        }

        private List<Action> dataObservers;

        public StorageManager(string resourcesPath){
            dataObservers = new List<Action>();
            this.resourcesPath = resourcesPath;
        }

        /// <summary>
        /// A delegate that is already registered is ignored, so an observer added twice is still
        /// called once per update.
        /// </summary>
        public void AddDataObserver(Action callback){
            if (!dataObservers.Contains(callback)) {
                dataObservers.Add(callback);
            }
        }

        /// <summary>
        /// Observers run synchronously in registration order. Adding one from inside a callback
        /// changes the list during enumeration and throws InvalidOperationException.
        /// </summary>
        public void NotifyDataUpdate(){
            foreach(Action d in dataObservers){
                d();
            }
        }
        
        /// <summary>
        /// The paths must be assigned before setupDataTypes, and the types registered before
        /// loading, because ModelFactory picks each model type by key. A second call registers the
        /// same keys again, which ModelFactory rejects.
        /// </summary>
        public void initialize(Dictionary<string, Type> staticDataKeys, Dictionary<string, Type> dynamicDataTypes){
            dataStorer = new DataStoring();
            staticDataPaths = staticDataKeys;
            staticModels = new Hashtable();
            dynamicDataPaths = dynamicDataTypes;
            dynamicModels = new Hashtable();
            setupDataTypes();
            retrieveMainData();
        }

        private void setupDataTypes()
        {
            foreach(KeyValuePair<string, Type> kvp in staticDataPaths){
                ModelFactory.AddDataType( kvp.Key, kvp.Value );
            }
            foreach(KeyValuePair<string, Type> kvp in dynamicDataPaths){
                ModelFactory.AddDataType( kvp.Key, kvp.Value );
            }
        }

        private void retrieveMainData()
        {
            // Loading comes first so that playerData exists and encodeInitialVersions can read
            // every model's version.
            loadLocalState();
            if(App.ApiRequester.Reachable() && playerData.uuid != DeviceIdPlugin.UNIDENTIFIABLE_ANDROID_DEVICE){
                // Stays false until onRequestResponse runs, which holds off UpdateServerData while
                // this request is outstanding.
                initialRequestMade = false;
                string bucket = playerData.playerBucket;
                string path;
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                // A single-space id marks a player without a server id. That player is created by
                // POST with the device id and properties, while a known player is sent by PUT with
                // its encoded state.
                if(playerData.id.Equals(" "))
                {
                    path = "/api/users";
                    parameters.Add( "versions", encodeInitialVersions() );
                    parameters.Add( "device", Player.uuid );
                    parameters.Add("bucket", bucket);
                    parameters.Add("device_properties", Player.getDeviceProperties());
                    App.ApiRequester.DoPost(path, parameters, onRequestResponse);
                }else{
                    path = "/api/users/" + playerData.id;
                    parameters.Add( "versions", encodeInitialVersions() );
                    parameters.Add( "user", Player.encode() );
                    parameters.Add("bucket", bucket);
                    addFacebookParameters(ref parameters);
                    parameters.Add("_method", "PUT");
                    App.ApiRequester.DoPut(path, parameters, onRequestResponse);
                }
            }
            
        }

        /// <summary>
        /// Adds the stored app user id at most once. Nothing is added while that id is unset or
        /// "sent", or once the separate sent marker exists; adding it sets the marker.
        /// </summary>
        private void addFacebookParameters(ref Dictionary<string, object> parameters){
            var app_user_id = PlayerPrefs.GetString("facebook_app_user_id", "default");
            if( app_user_id == "default" || app_user_id == "sent"){
                return;
            }
            var sent_app_user_id = PlayerPrefs.GetString("sent_facebook_app_user_id", "default");
            if( sent_app_user_id != "default"){
                return;
            }
            parameters.Add ("fb_auid", app_user_id);
            PlayerPrefs.SetString("sent_facebook_app_user_id", "sent");
        }

        private void loadLocalState(){
            // Static models load only once, so a repeated call keeps the current models and player
            // object.
            if(staticModels.Count > 0){
                return;
            }
            playerData = new PlayerData();

            // Create local data from resources files
            try{
                // Happens on first run only: each dynamic file is seeded from its resource, or
                // created empty when the resource is missing. Any failure is logged and loading
                // continues.
                if(!dataStorer.MainDirectoryExists()){
                    dataStorer.CreateBaseDirectory();
                    foreach(KeyValuePair<string, Type> kvp in dynamicDataPaths){
                        // With resourcesPath "data" and key "locations", the resource path is
                        // "data/locations"; an empty resourcesPath uses the key alone.
                        IDictionary resourceData = dataStorer.LoadFromResources( resourcesPath != string.Empty ? resourcesPath + "/" + kvp.Key : kvp.Key );
                        if(resourceData != null){
                            dataStorer.SaveData( resourceData, kvp.Key );
                        }else{
                            dataStorer.CreateBaseFile( kvp.Key );
                        }


                    }
                }
            } catch(Exception e) {
                Debug.LogError("NOT AN ERROR --> Couldn't read data from local but everything is fine " + e.StackTrace);
            }

            // Static models are built from the resources; dynamic models from the device files seeded above
            // and rewritten by saveAllData.
            foreach(KeyValuePair<string, Type> kvp in staticDataPaths){
                IDictionary current = dataStorer.LoadFromResources( resourcesPath != string.Empty ? resourcesPath + "/" + kvp.Key : kvp.Key );
                DataModel mod = ModelFactory.getNewModel( kvp.Key, current );
                staticModels.Add(kvp.Key, mod);
            }
            foreach(KeyValuePair<string, Type> kvp in dynamicDataPaths){
                IDictionary current = dataStorer.LoadData( kvp.Key );
                DataModel dataModel = ModelFactory.getNewModel( kvp.Key, current );
                dynamicModels.Add(kvp.Key, dataModel);
            }
            // Runs after all models exist, handing the newly created player to each dynamic model.
            foreach(string path in dynamicModels.Keys){
                (dynamicModels[path] as DataModel).PostPlayerCreation(playerData);
            }
        }

        private void onRequestResponse(string url, Dictionary<string, object> response)
        {
            string[] urlParts = url.Split('/');
            string resource = urlParts[4];
            switch (resource){
                case "users":
                    onResponseUpdateData(response);
                    break;
            }
            // Set, and observers notified, for any response, whichever resource it names.
            initialRequestMade = true;
            NotifyDataUpdate();
        }

        private void ParseSpecialKnobs(System.Object newData){
            var newKnobs = newData as Dictionary<string, object>;
            foreach(var knobStringId in RequiredUpdatedKnobs){
                // Only the listed ids are kept, each serialized back to JSON text under its own
                // id.
                if(newKnobs.ContainsKey(knobStringId)){
                    PlayerPrefs.SetString(knobStringId, Json.Serialize(newKnobs[knobStringId]));
                }
            }
        }

        private void onResponseUpdateData(Dictionary<string, object> response)
        {
            // Without meta.versions the whole response is ignored: no data merge, no user update
            // and no save.
            if(response == null || !response.ContainsKey("meta") || !(response["meta"] as IDictionary).Contains("versions"))
            {
                return;
            }
            IDictionary versions = (response["meta"] as IDictionary)["versions"] as IDictionary;
            if(response.ContainsKey("data")){
                Dictionary<string, object> data = response["data"] as Dictionary<string, object>;
                foreach(KeyValuePair<string, object> entry in data){
                    // The "knobs" entry never reaches a model; only its listed knobs are stored in
                    // PlayerPrefs.
                    if(entry.Key == "knobs"){
                        ParseSpecialKnobs(entry.Value);
                        continue;
                    }
                    if(!dynamicDataPaths.ContainsKey(entry.Key)){
                        continue;   
                    }
                    IDictionary newData;
                    // A value that is not a dictionary is wrapped under its own key, so
                    // "locations": [...] becomes {"locations": [...]} before the update.
                    if(!isDictionary(entry.Value)){
                        newData = new Dictionary<string, object>();
                        newData.Add(entry.Key, entry.Value);
                    }else{
                        newData = entry.Value as IDictionary;
                    }
                    DataModel current = (DataModel)dynamicModels[entry.Key];
                    // Every key that gets updated must have an entry in meta.versions, and that
                    // entry's text must be an integer.
                    int newVersion = int.Parse(versions[entry.Key].ToString());
                    try {
                        current.update(newData, newVersion);
                    } catch(Exception) {
                        // Any failure in update falls back to forceClean with the same data and
                        // version.
                        current.forceClean(newData, newVersion);   
                    }
                }
            }
            if(response.ContainsKey("user")){
                updateUserData(response["user"] as Dictionary<string, object>);
            }
            // Runs after the user update, so each dynamic model receives the refreshed player
            // before everything is saved.
            foreach(string path in dynamicModels.Keys){
                (dynamicModels[path] as DataModel).PostPlayerCreation(Player);
            }
            saveAllData();
        }

        public void UpdateServerData()
        {
            // Does nothing until a response to the previous request has set initialRequestMade.
            if(!initialRequestMade){
                return;
            }
            // Sends the same request as retrieveMainData, but without device properties and
            // without the app user id parameter.
            if(App.ApiRequester.Reachable() && playerData.uuid != DeviceIdPlugin.UNIDENTIFIABLE_ANDROID_DEVICE){
                initialRequestMade = false;
                string bucket = playerData.playerBucket;
                string path;
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                if(playerData.id.Equals(" "))
                {
                    path = "/api/users";
                    parameters.Add( "versions", encodeInitialVersions() );
                    parameters.Add( "device", Player.uuid );
                    parameters.Add("bucket", bucket);
                    App.ApiRequester.DoPost(path, parameters, onRequestResponse);
                }else{
                    path = "/api/users/" + playerData.id;
                    parameters.Add( "versions", encodeInitialVersions() );
                    parameters.Add( "user", Player.encode()  );
                    parameters.Add("bucket", bucket);
                    parameters.Add("_method", "PUT");
                    App.ApiRequester.DoPut(path, parameters, onRequestResponse);
                }
            }
        }

        /// <summary>
        /// Maps each dynamic key to its model's version text, plus the static "knobs" model when
        /// one is registered under that key.
        /// </summary>
        private object encodeInitialVersions(){
            IDictionary versions = new Dictionary<string, string>();
            foreach(KeyValuePair<string, Type> kvp in dynamicDataPaths){
                versions.Add(kvp.Key, ((DataModel)dynamicModels[kvp.Key]).getVersion() );
            }
            foreach(KeyValuePair<string, Type> kvp in staticDataPaths){
                if( kvp.Key == "knobs"){
                    versions.Add(kvp.Key, ((DataModel)staticModels[kvp.Key]).getVersion() );
                    break;
                }
            }
            return versions;
        }

        public DataModel getData(string dataKey){
            // A dynamic model shadows a static one registered under the same key. An unknown key
            // yields null.
            if(dynamicModels.Contains(dataKey)){
                return (DataModel)dynamicModels[dataKey];
            }
            if(staticModels.Contains(dataKey)){
                return (DataModel)staticModels[dataKey];
            }
            return null;
        }

        /// <summary>
        /// Writes only the dynamic models, each to the file named by its key; static models are
        /// never saved.
        /// </summary>
        public void saveAllData()
        {
            foreach(string path in dynamicModels.Keys){
                dataStorer.SaveData(((DataModel)dynamicModels[path]).getPersistentData(), path);
            }
            playerData.saveState();
        }

        private void updateUserData(IDictionary userData)
        {
            playerData.update(userData);
        }

        /// <summary>
        /// Compares the runtime type with Dictionary&lt;string, object&gt; in both directions, so
        /// that type and its subclasses pass, while a List&lt;object&gt; or a Hashtable does not.
        /// </summary>
        private bool isDictionary(System.Object obj){
            Dictionary<string, System.Object> dic = new Dictionary<string, System.Object>();
            Type objT = obj.GetType();
            Type dicT = dic.GetType();
            if (objT.IsAssignableFrom(dicT) || dicT.IsAssignableFrom(objT)) {
                return true;
            }else{
                return false;
            }
        }
    }
}
