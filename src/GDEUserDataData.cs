using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// The player's record. Each value is read from PlayerPrefs ("UserData_money" and so on) when
    /// saved there, else from the data file; setting a new value saves it.
    /// </summary>
    public class GDEUserDataData : IGDEData
    {
        Dictionary<string, object> dict;

        public string Key { get; private set; }

        public int money { get { return I("money"); } set { SetI("money", value); } }
        public int nowlevel { get { return I("nowlevel"); } set { SetI("nowlevel", value); } }
        /// <summary>
        /// This property has no setter, so nothing in this class writes it; it comes from a saved
        /// value or the file.
        /// </summary>
        public int FreeModeUnockStarNumber { get { return I("FreeModeUnockStarNumber"); } }
        public string nowCar { get { return S("nowCar"); } set { SetS("nowCar", value); } }
        public string nowLoader { get { return S("nowLoader"); } set { SetS("nowLoader", value); } }
        public string nowDump { get { return S("nowDump"); } set { SetS("nowDump", value); } }
        public string nowScene { get { return S("nowScene"); } set { SetS("nowScene", value); } }

        public void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            Key = dataKey;
            this.dict = dict;
        }

        int I(string f) { return PlayerPrefs.GetInt(Key + "_" + f, Convert.ToInt32(dict[f])); }
        /// <summary>
        /// Assigning the value already in force, including the file default, leaves PlayerPrefs
        /// untouched, so no key is created and a later change to the data file still shows through.
        /// </summary>
        void SetI(string f, int v) { if (v != I(f)) PlayerPrefs.SetInt(Key + "_" + f, v); }
        string S(string f) { return PlayerPrefs.GetString(Key + "_" + f, (string)dict[f]); }
        void SetS(string f, string v) { if (v != S(f)) PlayerPrefs.SetString(Key + "_" + f, v); }
    }
}
