// Stand-in for the Game Data Editor runtime (GameDataEditor): reads the JSON data file from Resources into a dictionary of records.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GameDataEditor
{
    public interface IGDEData
    {
        void LoadFromDict(string dataKey, Dictionary<string, object> dict);
    }

    /// <summary>
    /// The file is a JSON object of records: { "key": { "_gdeSchema": "Schema", "field": value, ... }, ... }.
    /// Values convert as: integer -> int (long if too big), other number -> float, string, bool,
    /// array -> List&lt;object&gt;, object -> Dictionary&lt;string, object&gt;, null -> null.
    /// </summary>
    public static class GDEDataManager
    {
        static string loadedName;
        static readonly List<string> fileKeys = new List<string>();
        static Dictionary<string, object> data = new Dictionary<string, object>();

        public static Dictionary<string, object> DataDictionary
        {
            get { return data; }
        }

        /// <summary>Loads the text asset at Resources path dataFilePath, once per name.</summary>
        public static bool Init(string dataFilePath)
        {
            if (loadedName == dataFilePath)
                return true;
            TextAsset asset = Resources.Load(dataFilePath) as TextAsset;
            if (asset == null)
            {
                Debug.LogError("GDE data file not found: " + dataFilePath);
                return false;
            }
            data = new Dictionary<string, object>();
            fileKeys.Clear();
            foreach (JProperty p in JObject.Parse(asset.text).Properties())
            {
                data[p.Name] = Convert(p.Value);
                fileKeys.Add(p.Name);
            }
            loadedName = dataFilePath;
            return true;
        }

        static object Convert(JToken t)
        {
            switch (t.Type)
            {
                case JTokenType.Object:
                    Dictionary<string, object> d = new Dictionary<string, object>();
                    foreach (JProperty p in ((JObject)t).Properties())
                        d[p.Name] = Convert(p.Value);
                    return d;
                case JTokenType.Array:
                    List<object> l = new List<object>();
                    foreach (JToken e in t)
                        l.Add(Convert(e));
                    return l;
                case JTokenType.Integer:
                    long n = (long)t;
                    return n >= int.MinValue && n <= int.MaxValue ? (object)(int)n : n;
                case JTokenType.Float:
                    return (float)t;
                case JTokenType.Boolean:
                    return (bool)t;
                case JTokenType.Null:
                    return null;
                default:
                    return (string)t;
            }
        }

        /// <summary>Keys of the records of that schema, in file order.</summary>
        public static bool GetAllDataKeysBySchema(string schema, out List<string> dataKeys)
        {
            dataKeys = new List<string>();
            foreach (string k in fileKeys)
            {
                if ((string)((Dictionary<string, object>)data[k])["_gdeSchema"] == schema)
                    dataKeys.Add(k);
            }
            return dataKeys.Count > 0;
        }
    }

    public static class DictionaryExtensions
    {
        /// <summary>Makes a fresh T loaded from the record under key; a missing record gives null and false.</summary>
        public static bool TryGetCustom<TKey, TValue, T>(this Dictionary<TKey, TValue> dict, TKey key, out T value) where T : IGDEData, new()
        {
            value = default(T);
            TValue raw;
            Dictionary<string, object> rec = dict.TryGetValue(key, out raw) ? (object)raw as Dictionary<string, object> : null;
            if (rec == null)
                return false;
            value = new T();
            value.LoadFromDict(key.ToString(), rec);
            return true;
        }
    }
}
