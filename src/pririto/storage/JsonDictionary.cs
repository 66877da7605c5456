using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace pririto.storage
{
    /// <summary>
    /// Typed reads over a JSON-style dictionary. The wrapped dictionary may be null, e.g. a knobs
    /// section that is missing; then getData() returns that null and every getter gives its default.
    /// Numbers may come as int, long, double or numeric text; text is read with the invariant culture.
    /// </summary>
    public class JsonDictionary
    {
        private IDictionary data;

        public JsonDictionary(){
            data = new Dictionary<string, object>();
        }

        public JsonDictionary(IDictionary data){
            this.data = data;
        }

        public IDictionary getData(){
            return data;
        }

        /// <summary>
        /// Sets the entry, replacing one of the same key.
        /// </summary>
        public void Add(string key, object value){
            if(data == null){
                data = new Dictionary<string, object>();
            }
            data[key] = value;
        }

        public string getString(string key, string def){
            object value = getValue(key);
            if(value == null){
                return def;
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Fractions are rounded, e.g. 12.0 and "12" both give 12. Unreadable values give def.
        /// </summary>
        public int getInt(string key, int def = 0){
            object value = getValue(key);
            if(value == null){
                return def;
            }
            if(value is string){
                int parsedInt;
                if(int.TryParse((string)value, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsedInt)){
                    return parsedInt;
                }
                double parsedDouble;
                if(double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedDouble)){
                    return (int)Math.Round(parsedDouble);
                }
                return def;
            }
            try{
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }catch(Exception){
                return def;
            }
        }

        /// <summary>
        /// Prices come both as text ("4.99") and as numbers (4.99).
        /// </summary>
        public float getFloat(string key, float def){
            object value = getValue(key);
            if(value == null){
                return def;
            }
            if(value is string){
                float parsed;
                if(float.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed)){
                    return parsed;
                }
                return def;
            }
            try{
                return Convert.ToSingle(value, CultureInfo.InvariantCulture);
            }catch(Exception){
                return def;
            }
        }

        /// <summary>
        /// true/false, "true"/"false" and numbers (non-zero is true) are read.
        /// </summary>
        public bool getBool(string key, bool def = false){
            object value = getValue(key);
            if(value == null){
                return def;
            }
            if(value is bool){
                return (bool)value;
            }
            if(value is string){
                bool parsedBool;
                if(bool.TryParse((string)value, out parsedBool)){
                    return parsedBool;
                }
                double parsedNumber;
                if(double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedNumber)){
                    return parsedNumber != 0;
                }
                return def;
            }
            try{
                return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
            }catch(Exception){
                return def;
            }
        }

        /// <summary>
        /// Never null: a missing or non-dictionary value gives a JsonDictionary over null, whose
        /// getters all give their defaults.
        /// </summary>
        public JsonDictionary getJsonDictionary(string key){
            return new JsonDictionary(getValue(key) as IDictionary);
        }

        /// <summary>
        /// Null when the key is missing or holds no list. Other lists are copied into a List of
        /// objects.
        /// </summary>
        public List<object> getList(string key){
            object value = getValue(key);
            if(value is List<object>){
                return (List<object>)value;
            }
            IList list = value as IList;
            if(list == null){
                return null;
            }
            List<object> copy = new List<object>();
            foreach(object item in list){
                copy.Add(item);
            }
            return copy;
        }

        /// <summary>
        /// Null when the key is missing or holds no dictionary. Other dictionaries are copied with
        /// their keys as text.
        /// </summary>
        public Dictionary<string, object> getDictionary(string key){
            object value = getValue(key);
            if(value is Dictionary<string, object>){
                return (Dictionary<string, object>)value;
            }
            IDictionary dictionary = value as IDictionary;
            if(dictionary == null){
                return null;
            }
            Dictionary<string, object> copy = new Dictionary<string, object>();
            foreach(DictionaryEntry entry in dictionary){
                copy[entry.Key.ToString()] = entry.Value;
            }
            return copy;
        }

        private object getValue(string key){
            if(data == null || key == null || !data.Contains(key)){
                return null;
            }
            return data[key];
        }
    }
}
