/*
 * Wraps one paint or wheel entry of the data file. Every field except the unlock flag is read
 * straight from the dictionary stored by LoadFromDict, while the flag is saved in PlayerPrefs
 * under the item's key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// A paint or wheel: price, icon, colour [r, g, b], textures, and the saved unlock
    /// ("Paint2_isunlcok"). Items may be shared by several cars.
    /// </summary>
    public class GDEItemData : IGDEData
    {
        Dictionary<string, object> dict;

        public string Key { get; private set; }

        public int money { get { return Convert.ToInt32(dict["money"]); } }
        public string icon { get { return (string)dict["icon"]; } }
        public string resouce { get { return (string)dict["resouce"]; } }
        public string addresources { get { return (string)dict["addresources"]; } }

        public Color paintcolor
        {
            get
            {
                IList c = (IList)dict["paintcolor"];
                // Takes the first three entries as red, green and blue with alpha 1. A list
                // shorter than three throws.
                return new Color(Convert.ToSingle(c[0]), Convert.ToSingle(c[1]), Convert.ToSingle(c[2]));
            }
        }

        public bool isunlcok
        {
            get { return PlayerPrefs.GetInt(Key + "_isunlcok", Convert.ToInt32(dict["isunlcok"])) == 1; }
            // Writes 1 or 0 only when the flag changes, and the getter reads any other saved
            // number as false.
            set { if (value != isunlcok) PlayerPrefs.SetInt(Key + "_isunlcok", value ? 1 : 0); }
        }

        public void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            Key = dataKey;
            this.dict = dict;
        }
    }
}
