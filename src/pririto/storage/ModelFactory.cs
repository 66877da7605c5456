/*
 * Keeps a process-wide map from data key to model type and builds models from it. Unregistered
 * keys fall back to DefaultModel.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace pririto.storage
{
    public class ModelFactory
    {
        public ModelFactory()
        {

        }
        private static Dictionary<string, Type> dataDefinitions = new Dictionary<string, Type>();

        /// <summary>
        /// Dictionary.Add throws ArgumentException for a key already registered, so each key can be
        /// added only once per process.
        /// </summary>
        public static void AddDataType(string key, Type type){
            dataDefinitions.Add(key, type);
        }

        public static DataModel getNewModel(string type, IDictionary data){
            DataModel newModel;
            if(dataDefinitions.ContainsKey(type)){
                Type newT = dataDefinitions[type];
                // The registered type needs a public constructor accepting the IDictionary and
                // must be a DataModel; otherwise creation or the cast throws.
                newModel = (DataModel)Activator.CreateInstance(newT, new object[] { data });
            }else{
                newModel = new DefaultModel(data);
            }
            return newModel;
        }
    }
}
