/*
 * Holds Main, a lazily created singleton that persists across scenes. On Awake it loads
 * GameDataEditor data, and it wraps lookups into that data dictionary, keeping the last level and
 * user records it read in public fields. Outside the Loading and ingame scenes, Escape shows an
 * interstitial ad and a single exit prompt.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class Main : MonoBehaviour
{
    private static Main mainSington;

    public int nowCoins;

    public GameDataEditor.GDELevelDataData level;
    public GameDataEditor.GDEUserDataData data;
    /// <summary>
    /// Forty entries, all 16. GoodsNum indexes the array directly, so valid levels are 0 to 39.
    /// </summary>
    int[] goodsNum = { 16, 16, 16, 16, 16, 16, 16, 16, 16, 16,
                     16, 16, 16, 16, 16,16, 16, 16, 16, 16,
                     16, 16, 16, 16, 16,16, 16, 16, 16, 16,
                         16, 16, 16, 16, 16,16, 16, 16, 16, 16 };

    void Awake()
    {
        GameDataEditor.GDEDataManager.Init("gde_data");

    }

    #region game data

    public Dictionary<string, object> GetGameDate()
    {
        return GameDataEditor.GDEDataManager.DataDictionary;
    }
    public List<string> GetKeysBySchema(string schemaName)
    {
        List<string> result;
        GameDataEditor.GDEDataManager.GetAllDataKeysBySchema(schemaName, out result);
        return result;
    }

    public List<T> GetAnyData<T>(string name) where T : IGDEData, new()
    {
        List<T> lst = new List<T>();


        // Collects one record per key of the schema, in key order.
        List<string> levelKeys = Sington().GetKeysBySchema(name);
        for (int i = 0; i < levelKeys.Count; i++)
        {
			T a;
			GDEDataManager.DataDictionary.TryGetCustom(levelKeys[i], out a);
            lst.Add(a);

        }
        return lst;
    }
   

    public GDELevelDataData GetNowLevelData(int levelIndex)
    {
		GetGameDate().TryGetCustom("level" + levelIndex, out level);
        return level;
    }

    [ContextMenu("GetUserData")]
    public GDEUserDataData GetUserData()
    {

		// Refreshes the data field on every call. SaveUserData works on that field, so GetUserData
		// must have run first.
		GetGameDate().TryGetCustom("UserData", out data);
        return data;
    }


    [ContextMenu("SaveUserData")]
    public void SaveUserData()
    {
        int money = data.money;

        string car = data.nowCar;
        string scene = data.nowScene;
        int nowlevel = data.nowlevel;

        // Each field is set to another value and then back to the copy taken above, so the record
        // ends with its values unchanged.
        data.money = 0;
        data.money = money;
        data.nowCar = "";
        data.nowCar = car;
        data.nowScene = "";
        data.nowScene = scene;
        data.nowlevel = 1;
        data.nowlevel = nowlevel;


    }

    #endregion

	#region user data

	public int GetUserCarIndex(){
		GameDataEditor.GDEUserDataData userData;
		GetGameDate().TryGetCustom("UserData", out userData);

		// Reads the last character of nowCar as a one-based number, so "car3" gives index 2.
		return int.Parse (GetUserData ().nowCar.Substring (userData.nowCar.Length - 1)) - 1;
	}

	#endregion


    // Update is called once per frame
    void Update()
    {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (Application.loadedLevelName == "Loading" || Application.loadedLevelName == "ingame") {
				return;
			}
			// The spawned prompt is renamed ExitGame so this lookup finds it and later presses add
			// no second copy.
			if(GameObject.Find("ExitGame") == null){
				SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
			(Instantiate(Resources.Load("ExitGame")) as GameObject).name = "ExitGame";

			}
		}
    }

    public static Main Sington()
    {
        // The first call creates a persistent GameObject named Main; later calls return that same
        // instance.
        if (mainSington == null)
        {
            GameObject go = new GameObject();
            go.name = "Main";
            DontDestroyOnLoad(go);
            mainSington = go.AddComponent<Main>();
            return mainSington;
        }
        return mainSington;

    }

  

    public int GoodsNum(int level) {
        return goodsNum[level];
    }
}
