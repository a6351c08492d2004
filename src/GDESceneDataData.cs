/*
 * Keeps one scene's unlock flag in PlayerPrefs under Key plus "_isunlcok", falling back to the
 * loaded dictionary's value until one is saved. LoadFromDict must run first, since the getter
 * reads Key and dict.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// One map of the first-purchase offer; only its unlock is kept ("Scene2_isunlcok").
    /// </summary>
    public class GDESceneDataData : IGDEData
    {
        Dictionary<string, object> dict;

        public string Key { get; private set; }

        public bool isunlcok
        {
            get { return PlayerPrefs.GetInt(Key + "_isunlcok", Convert.ToInt32(dict["isunlcok"])) == 1; }
            // Writes only when the new value differs from the current one, so setting the
            // dictionary's default before anything is saved stores nothing.
            set { if (value != isunlcok) PlayerPrefs.SetInt(Key + "_isunlcok", value ? 1 : 0); }
        }

        public void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            Key = dataKey;
            this.dict = dict;
        }
    }
}
