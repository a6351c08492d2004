/*
 * Builds the level select grid when the scene starts. It opens the page holding the current level,
 * reads every LevelData key and asks the list maker for icons. Each icon then gets its number,
 * stars and lock state from its record.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;

public class LevelSelect : MonoBehaviour {
    public LevelListMaker maker;
    public SelectType1 pageSelect;
    public bool debugVersion;
    // Use this for initialization
    void Start()
    {
		if(ChangeScene.lastSceneName == "Garage"){
			
			Debug.Log("Showad");

		}
        
        List<string> keys = new List<string>();
        List<string> levelKeys = Main.Sington().GetKeysBySchema("LevelData");

        foreach (string key in levelKeys)
        {
            keys.Add(key);
        }
		pageSelect.nowPage = maker.GetLevelPage (Main.Sington ().GetUserData ().nowlevel);
        List<GameObject> objs = maker.MakeList(levelKeys.Count);
        for (int i = 0; i < objs.Count; i++) {
			GameDataEditor.GDELevelDataData levelData;
			// Icon i takes the record for key i, so icon order follows the order in which the
			// schema's keys are returned.
			Main.Sington().GetGameDate().TryGetCustom(keys[i], out levelData);
			// Keys are expected to begin with the five letters "level"; "level12" becomes 12.
			objs[i].GetComponent<LevelIcon>().level = int.Parse(levelData.Key.Remove(0,5));
			objs[i].GetComponent<LevelIcon>().starCount = levelData.nowStars;
			if (!levelData.isunlcok) {
				objs[i].GetComponent<LevelIcon>().SetLock();
			} else {
				objs[i].GetComponent<LevelIcon>().SetUnLock();
			}
		}
    }

    public void Back() {
        Loading.LoadScene("Garage", "Loading");
    }
}
