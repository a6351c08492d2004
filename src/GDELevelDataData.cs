using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// One level: its clock, the time-left thresholds of stars 1 to 3, the money per new star,
    /// and the saved best stars and unlock ("level3_nowStars", "level3_isunlcok").
    /// </summary>
    public class GDELevelDataData : IGDEData
    {
        Dictionary<string, object> dict;

        public string Key { get; private set; }

        public int Time { get { return I("Time"); } }
        public int g1st { get { return I("g1st"); } }
        public int g2st { get { return I("g2st"); } }
        public int g3st { get { return I("g3st"); } }
        public int money { get { return I("money"); } }
        public int nowStars { get { return I("nowStars"); } set { SetI("nowStars", value); } }
        public bool isunlcok { get { return I("isunlcok") == 1; } set { SetI("isunlcok", value ? 1 : 0); } }

        public void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            Key = dataKey;
            this.dict = dict;
        }

        int I(string f) { return PlayerPrefs.GetInt(Key + "_" + f, Convert.ToInt32(dict[f])); }
        void SetI(string f, int v) { if (v != I(f)) PlayerPrefs.SetInt(Key + "_" + f, v); }
    }
}
