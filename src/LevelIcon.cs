/*
 * Draws one level button, locked or unlocked with its star rating, and starts that level when an
 * unlocked button is clicked. level and starCount must be set before SetLock or SetUnLock, since
 * both read them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using GameDataEditor;

public class LevelIcon : MonoBehaviour {
    public Text levelText;
    public Text levelText2;
    public GameObject lockimage;
    public Image [] stars;
    public GameObject star;

    public Sprite lightStar;
    public Sprite darkStar;
    

    public int level;
    public int starCount;
    public bool islock;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetLock() {
        islock = true;
        lockimage.gameObject.SetActive(true);
        levelText.enabled = true;
        levelText.text =""+ level;
        levelText2.enabled = true;
        levelText2.text = "" + level;


        // Locked icons show the level number but hide the whole star group.
        star.SetActive(false);
    }
    public void SetUnLock()
    {
        islock = false;
        lockimage.gameObject.SetActive(false);
        star.SetActive(true);
        levelText.enabled = true;
        levelText.text = "" + level;

        levelText2.enabled = true;
        levelText2.text = "" + level;
        for (int i = 0; i < stars.Length; i++)
        {
            // The first starCount images get the lit sprite and the rest get the dark one. With 3
            // images and starCount 2, images 0 and 1 are lit and image 2 is dark.
            if (i < starCount)
            {
                stars[i].sprite = lightStar;
                stars[i].SetNativeSize();
            }
            else {
                stars[i].sprite = darkStar;
                stars[i].SetNativeSize();

            }
        }
    }

    public void OnClick() {
        MasterAudio.PlaySound("Menu_Click01");
        if (!islock)
        {
            // Stores the level in the shared user data record before the scene load starts; on a
            // locked icon a click only plays the sound.
            Main.Sington().GetUserData().nowlevel = level;
            Loading.LoadScene("ingame", "Loading");
        }
        else {
        }
       
    }

    public void SuccessUnlockLevel() {
		GameDataEditor.GDELevelDataData data;
		// Looks up the record keyed "level" plus the number (level 4 reads "level4"), marks it
		// unlocked and redraws the icon.
		Main.Sington().GetGameDate().TryGetCustom("level" + level, out data);
        data.isunlcok = true;
        SetUnLock();
    }
}
