using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// One vehicle of the garage. Prices, stats and item lists come from the data file; unlock,
    /// upgrade level and the applied and previewed paint and wheel (kept as item keys) are saved
    /// under "<car key>_<field>". The item fields give the instances held in paint_list and
    /// wheel_list, so a cell's item and the car's choice are the same object.
    /// </summary>
    public class GDECarData : IGDEData
    {
        Dictionary<string, object> dict;

        public string Key { get; private set; }
        public List<GDEItemData> paint_list { get; private set; }
        public List<GDEItemData> wheel_list { get; private set; }

        public string toshow { get { return S("toshow"); } }
        public string iconPath { get { return S("iconPath"); } }
        public string buycarneedrealmoney { get { return S("buycarneedrealmoney"); } }
        public string buycarkeykey { get { return S("buycarkeykey"); } }
        public string fullUpdatekey { get { return S("fullUpdatekey"); } }
        public int money { get { return I("money"); } }
        public int upDateMoney { get { return I("upDateMoney"); } }
        /// <summary>
        /// The four stats are read from the data file only, and no saved value overrides them.
        /// </summary>
        public float speed { get { return Convert.ToSingle(dict["speed"]); } }
        public float speedAdd { get { return Convert.ToSingle(dict["speedAdd"]); } }
        public float handl { get { return Convert.ToSingle(dict["handl"]); } }
        public float handlAdd { get { return Convert.ToSingle(dict["handlAdd"]); } }
        public int nowLevel { get { return I("nowLevel"); } set { SetI("nowLevel", value); } }
        /// <summary>
        /// Stored as 1 or 0, and any other saved number reads as locked.
        /// </summary>
        public bool isunlcok { get { return I("isunlcok") == 1; } set { SetI("isunlcok", value ? 1 : 0); } }
        /// <summary>
        /// A null item cannot be assigned, because the setter reads value.Key.
        /// </summary>
        public GDEItemData nowpaint { get { return Item("nowpaint"); } set { SetS("nowpaint", value.Key); } }
        public GDEItemData nowwheel { get { return Item("nowwheel"); } set { SetS("nowwheel", value.Key); } }
        public GDEItemData temppaint { get { return Item("temppaint"); } set { SetS("temppaint", value.Key); } }
        public GDEItemData tempwheel { get { return Item("tempwheel"); } set { SetS("tempwheel", value.Key); } }

        public void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            Key = dataKey;
            this.dict = dict;
            // Both lists are built once here, one entry per listed key, looked up in
            // GDEDataManager.DataDictionary, so later reads return the same objects.
            paint_list = Items("paint_list");
            wheel_list = Items("wheel_list");
        }

        public override string ToString()
        {
            return Key;
        }

        /// <summary>
        /// For example, Key "Car1" with field "nowLevel" reads "Car1_nowLevel", falling back to the
        /// file's nowLevel converted to int.
        /// </summary>
        int I(string f) { return PlayerPrefs.GetInt(Key + "_" + f, Convert.ToInt32(dict[f])); }
        /// <summary>
        /// Setting the value already in force, including the file default while nothing is saved,
        /// writes no key.
        /// </summary>
        void SetI(string f, int v) { if (v != I(f)) PlayerPrefs.SetInt(Key + "_" + f, v); }
        string S(string f) { return PlayerPrefs.GetString(Key + "_" + f, (string)dict[f]); }
        void SetS(string f, string v) { if (v != S(f)) PlayerPrefs.SetString(Key + "_" + f, v); }

        List<GDEItemData> Items(string f)
        {
            List<GDEItemData> list = new List<GDEItemData>();
            foreach (object k in (IList)dict[f])
            {
                GDEItemData item;
                GDEDataManager.DataDictionary.TryGetCustom((string)k, out item);
                list.Add(item);
            }
            return list;
        }

        GDEItemData Item(string f)
        {
            string k = S(f);
            // Paint keys are searched first, and a key found in neither list gives null.
            return paint_list.Find(i => i.Key == k) ?? wheel_list.Find(i => i.Key == k);
        }
    }
}
