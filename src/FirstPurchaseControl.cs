/*
 * Runs a first-purchase page: it loads every car and scene record by schema key, asks child
 * state-check items to update, grants cash, car and map rewards, and pages a SelectType1 with left
 * and right buttons. CheckState reloads the records before asking each child to check itself. As a
 * result, GetCarData and GetMapData see the lists from the latest CheckState or GetDatas call. Map
 * rewards, and car rewards while a Garage exists, post "FreashPage". Every car reward ends by
 * rerunning CheckState.
 */
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FirstPurchaseControl : MonoBehaviour
{

    public SelectType1 selectType1;

    public Button leftButton;
    public Button rightButton;

    // 需要的内容，
    public List<GDECarData> carDatas = new List<GDECarData>();
    public List<GDESceneDataData> scenes = new List<GDESceneDataData>();

    public List<FirstPurchaseButtonStateCheck> requireCheckItems = new List<FirstPurchaseButtonStateCheck>();

    [ContextMenu("GetStateCheckItems")]
    public void GetStateCheckItems()
    {
        // Context-menu step: gathers every state-check item under this object and points each one
        // back at this control, replacing any earlier list.
        requireCheckItems.Clear();
        requireCheckItems.AddRange(gameObject.GetComponentsInChildren<FirstPurchaseButtonStateCheck>());

        for (int i = 0; i < requireCheckItems.Count; i++)
        {
            requireCheckItems[i].firstPurchaseControl = this;
        }
    }

    public void CheckState()
    {
        GetDatas();

        for (int i = 0; i < requireCheckItems.Count; i++)
        {
            requireCheckItems[i].CheckState();
        }
    }

    public void GetDatas()
    {
        carDatas.Clear();
        scenes.Clear();

        List<string> keys = Main.Sington().GetKeysBySchema("Car");
        for (int i = 0; i < keys.Count; i++)
        {
            GDECarData data;
            // The value is added whether or not the lookup succeeds, so list positions stay
            // aligned with the key order that GetCarData indexes by.
            GDEDataManager.DataDictionary.TryGetCustom(keys[i], out data);
            carDatas.Add(data);
        }

        List<string> goKeys = Main.Sington().GetKeysBySchema("SceneData");
        for (int i = 0; i < goKeys.Count; i++)
        {
            GDESceneDataData data;
            GDEDataManager.DataDictionary.TryGetCustom(goKeys[i], out data);
            scenes.Add(data);
        }
    }

    public GDECarData GetCarData(int number)
    {
        // Throws if number is outside the loaded list, so GetDatas must have filled it first.
        return carDatas[number];
    }

    public GDESceneDataData GetMapData(int number)
    {
        return scenes[number];
    }

    // Use this for initialization
    void Start()
    {
        CheckState();
        FreshColor();
    }

    private void OnEnable()
    {
        // Paired with the removals in OnDisable so that disabling and re-enabling does not stack
        // duplicate listeners.
        leftButton.onClick.AddListener(OnLeft);
        rightButton.onClick.AddListener(OnRight);
    }

    private void OnDisable()
    {
        leftButton.onClick.RemoveListener(OnLeft);
        rightButton.onClick.RemoveListener(OnRight);
    }

    public void CashReward(int number)
    {
        Main.Sington().GetUserData().money += number;
    }

    public void CarReward(int number)
    {
        Debug.Log(number + " car unlock");
        
        if(FindObjectOfType<Garage>()!=null)
        {
            // Car numbers fall into three groups of seven: 0–6 index cars_Car, 7–13 index
            // cars_Loader and 14 and up index cars_Dump. For example, number 9 unlocks
            // cars_Loader[2].
            if (number < 7) {
                FindObjectOfType<Garage>().cars_Car[number].isunlcok = true;
                NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");
            }
            else if(number>=7&& number < 14)
            {
                FindObjectOfType<Garage>().cars_Loader[number - 7].isunlcok = true;
                NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");
            }
            else
            {
                FindObjectOfType<Garage>().cars_Dump[number-14].isunlcok = true;
                NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");
            }
        }
        else
        {
            // Without a Garage in the scene, the flag is set on the record at position number in
            // the Car schema's key order, and no page notification is posted.
            List<GDECarData> cars = new List<GDECarData>();
            List<string> keys = Main.Sington().GetKeysBySchema("Car");
            for (int i = 0; i < keys.Count; i++)
            {
                GDECarData data;
                GDEDataManager.DataDictionary.TryGetCustom(keys[i], out data);
                cars.Add(data);
            }
            cars[number].isunlcok = true;
        }

        CheckState();
    }

    public void MapReward(int number)
    {
        List<GDESceneDataData> cars = new List<GDESceneDataData>();
        List<string> keys = Main.Sington().GetKeysBySchema("SceneData");
        for (int i = 0; i < keys.Count; i++)
        {
            GDESceneDataData data;
            GDEDataManager.DataDictionary.TryGetCustom(keys[i], out data);
            cars.Add(data);
        }
        cars[number].isunlcok = true;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");
    }

    public void OnLeft()
    {
        // nowPage stays within 0 to maxPage − 1. A press at either end leaves it unchanged but
        // still refreshes the button colours.
        if (selectType1.nowPage > 0)
        {
            selectType1.nowPage--;
        }
        FreshColor();
    }

    public void OnRight()
    {
        if (selectType1.nowPage < selectType1.maxPage - 1)
        {
            selectType1.nowPage++;
        }
        FreshColor();
    }

    private void FreshColor()
    {
        // Color.white * 0.5f scales all four channels to (0.5, 0.5, 0.5, 0.5), so the button at
        // the end of the range is both darker and half transparent.
        if (selectType1.nowPage > 0)
            leftButton.GetComponent<Image>().color = Color.white;
        else
            leftButton.GetComponent<Image>().color = Color.white * 0.5f;

        if (selectType1.nowPage < selectType1.maxPage - 1)
            rightButton.GetComponent<Image>().color = Color.white;
        else
            rightButton.GetComponent<Image>().color = Color.white * 0.5f;
    }
}
