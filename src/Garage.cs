/*
 * Runs a garage screen that sorts Car-schema records into three groups by key text, builds one
 * hidden show model per record, and lets the player cycle groups, scroll cars, preview or apply
 * paint and wheels, upgrade, and unlock cars by coins, billing, reward ad or gift. cars, carShows
 * and nowCar describe the active group: ChangeCarState swaps the saved per-group index, and
 * ChangeCarShow must then repoint the lists. Locked paint or wheel picks stay in temp fields until
 * CheckCarSurface commits the unlocked ones. CheckUnlockCar writes the selected car's key to user
 * data, and FreashPage redraws the whole page from cars[nowCar].
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using eeGames.Widget;
using EnhancedUI.EnhancedScroller;
using DarkTonic.MasterAudio;
using GameDataEditor;

public class Garage : SDKComponent
{
    /// <summary>
    /// Static handle set in Awake; a later Garage's Awake overwrites it.
    /// </summary>
    public  static Garage instanse;

    /// <summary>
    /// Refers to the same list object as cars_Loader, cars_Car or cars_Dump, set in Awake and
    /// ChangeCarShow, so GetNowCar and FreashPage read the active group through it.
    /// </summary>
    public List<GDECarData> cars = new List<GDECarData>();
    /// <summary>
    /// Show models of the active group in the same order as cars, so index nowCar picks the model
    /// to display.
    /// </summary>
    public List<GameObject> carShows = new List<GameObject>();
    /// <summary>
    /// Index into cars for the selected or scrolled-to car. What it means depends on nowCarType,
    /// and ChangeCarState saves and restores it per group.
    /// </summary>
    public int nowCar;

    #region ChangeCarButton
    //loader
    public int nowCar_Loader = 0;
    /// <summary>
    /// Awake fills the loader group's records, show models and PartyBus components in one shared
    /// index order; nowCar_Loader keeps the group's index while another group is active.
    /// </summary>
    public List<GDECarData> cars_Loader = new List<GDECarData>();
    public List<GameObject> carShows_Loader = new List<GameObject>();
    public List<PartyBus> party_Loader = new List<PartyBus>();

    //car
    public int nowCar_Car = 0;
    /// <summary>
    /// Records whose keys contain "Truck" but not "Loader" land here, and this is the group the
    /// screen opens on after Start.
    /// </summary>
    public List<GDECarData> cars_Car = new List<GDECarData>();
    public List<GameObject> carShows_Car = new List<GameObject>();
    public List<PartyBus> party_Car = new List<PartyBus>();

    //dump
    public int nowCar_Dump = 0;
    /// <summary>
    /// Any key that contains neither "Loader" nor "Truck" falls into the dump group.
    /// </summary>
    public List<GDECarData> cars_Dump = new List<GDECarData>();
    public List<GameObject> carShows_Dump = new List<GameObject>();
    public List<PartyBus> party_Dump = new List<PartyBus>();


    /// <summary>
    /// Parents for each group's instantiated show models.
    /// </summary>
    public Transform busSpace_Loader;
    public Transform busSpace_Car;
    public Transform busSpace_Dump;
    /// <summary>
    /// Hidden while the dump group is active and shown for the other two.
    /// </summary>
    public GameObject _wheelButton;

    public enum CarType
    {
        Loader, Car, Dump
    }
    /// <summary>
    /// Awake sets Loader, but Start's OnChangeCar advances it once, so the first group shown is
    /// Car.
    /// </summary>
    public CarType nowCarType;

    #endregion

    public Transform busSpace;
    public Transform ccamera;
    public Text carNeedMoney;
    public Image speedLevel;
    public Image speedMaxLevel;
    public Image handlLevel;
    public Image handlMaxLevel;
    public Slider speedLevel2;
    public Slider speedMaxLevel2;
    public Slider handlLevel2;
    public Slider handlMaxLevel2;
    public Image levelFill;
    public Text upDateNeedMoney;
    public Text fullDateNeedMoney;

    public void Awake()
    {
        instanse = this;
        // Each key is looked up as a GDECarData and sorted by substring. A key containing "Loader"
        // wins over "Truck", and the lookup order fixes each group's index order.
        List<string> keys = Main.Sington().GetKeysBySchema("Car");
        for (int j = 0;j<keys.Count; j++)
        {
            GDECarData carData;
            GDEDataManager.DataDictionary.TryGetCustom(keys[j], out carData);
            if (keys[j].Contains("Loader"))
            {
                cars_Loader.Add(carData);
            }
            else if (keys[j].Contains("Truck"))
            {
                cars_Car.Add(carData);
            }
            else
            {
                cars_Dump.Add(carData);
            }
        }

        //Loader
        for (int i = 0;i< cars_Loader.Count;i++)
        {
            // The prefab comes from Resources/ShowBus plus the record's toshow field; the record,
            // the model and its PartyBus all share index i.
            GameObject carGo = (GameObject)Instantiate(Resources.Load("ShowBus/" + cars_Loader[i].toshow));
            party_Loader.Add(carGo.GetComponent<PartyBus>());
            carGo.transform.SetParent(busSpace_Loader, false);
            carShows_Loader.Add(carGo);
            carGo.SetActive(false);
            // Only the saved car is shown; if no key matches, the group's index keeps its initial
            // value 0 and no model in that group is active.
            if (cars_Loader[i].Key == Main.Sington().GetUserData().nowLoader)
            {
                nowCar_Loader = i;
                carShows_Loader[i].SetActive(true);
            }
        }

        //Dump
        for (int i = 0; i < cars_Dump.Count; i++)
        {
            // Same build as the loader loop; the saved nowDump key picks the visible model and
            // nowCar_Dump.
            GameObject carGo = (GameObject)Instantiate(Resources.Load("ShowBus/" +cars_Dump[i].toshow));
            party_Dump.Add(carGo.GetComponent<PartyBus>());
            carGo.transform.SetParent(busSpace_Dump, false);
            carShows_Dump.Add(carGo);
            carGo.SetActive(false);
            if (cars_Dump[i].Key == Main.Sington().GetUserData().nowDump)
            {
                nowCar_Dump = i;
                carShows_Dump[i].SetActive(true);
            }
        }

        //Car
        for (int i = 0; i < cars_Car.Count; i++)
        {
            // Truck records are matched against the saved nowCar key.
            GameObject carGo = (GameObject)Instantiate(Resources.Load("ShowBus/" +cars_Car[i].toshow));
            party_Car.Add(carGo.GetComponent<PartyBus>());
            carGo.transform.SetParent(busSpace_Car, false);
            carShows_Car.Add(carGo);
            carGo.SetActive(false);
            if (cars_Car[i].Key == Main.Sington().GetUserData().nowCar)
            {
                nowCar_Car = i;
                carShows_Car[i].SetActive(true);
            }
        }

        // The loader group is left active so that the first ChangeCarState call, from Start, steps
        // from Loader to Car.
        nowCarType = CarType.Loader;
        cars = cars_Loader;
        carShows = carShows_Loader;
        // With cars now pointing at the loader list, GetNowCarNumber repeats the loop's match and
        // gives 0 when no key matched.
        nowCar_Loader = GetNowCarNumber();
        nowCar = nowCar_Loader;
    }

    void Start()
    {
        // Observers are registered by notification name; ChangeColor, ChangeWheel and FreashPage
        // are methods of this class.
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPage");
        // When a drag ends, each scroller passes an index to its matching DragEnd method.
        buyCarScroller.DragEndEvent += BuyCarDragEnd;
        paintScroller.DragEndEvent += PaintDragEnd;
        wheelScroller.DragEndEvent += WheelDragEnd;

        paintButton._button.onClick.AddListener(PaintClick);
        wheelButton._button.onClick.AddListener(WheelClick);
        upgredeButton._button.onClick.AddListener(UpgradeClick);
        buyCarButton._button.onClick.AddListener(BuyCarClick);

        // After two seconds, the daily bonus opens through TopBarW if this is the first entry of
        // the day.
        DOVirtual.DelayedCall(2, () =>
        {
            if (DailyBonusControl.TodayIsFirstEnterGame())
            {
                FindObjectOfType<TopBarW>().OnDailyClick();
            }
        });

        // Tip 1 also needs the first-purchase singleton and its button state. Each tip is
        // scheduled by method name only while its PlayerPrefs count is below 1, and the count
        // rises only when the tip is actually shown.
        if (FirstPurchaseSingleton.instance != null)
        {
            Debug.Log("garage tip:--->" + PlayerPrefs.GetInt("ShowGarageTip1", 0));
            if (PlayerPrefs.GetInt("ShowGarageTip1", 0) < 1 && FirstPurchaseSingleton.instance.CheckButtonState())
            {
                Invoke("ShowGarageTip1", 1);
            }
        }
        if (PlayerPrefs.GetInt("ShowGarageTip2", 0) < 1)
        {
            Invoke("ShowGarageTip2", 2);
        }

        // Selects the buy-car tab before OnChangeCar, which calls BuyCarClick again after
        // switching groups.
        BuyCarClick();

        // Moves from the loader setup built in Awake to the Car group and redraws.
        OnChangeCar();

        DOVirtual.DelayedCall(0.5f, () => {
            CarControl.JumpTo(nowCar);
        });//这里才知道你的nowcar，滚轮图的位置才对
    }

    public void OnChangeCar()
    {
        // These two run while cars and nowCar still describe the outgoing group. They commit its
        // unlocked temp paint and wheel, save its key if unlocked, and reset nowCar to the saved
        // car, so a locked car that was only browsed is not stored in nowCar_X.
        CheckCarSurface();
        CheckUnlockCar();
        // ChangeCarShow has to follow immediately: until it runs, cars still points at the old
        // group while nowCar already holds the new group's index.
        ChangeCarState();
        ChangeCarShow();
        // The controllers rebuild with true, and the scrollers then jump to the new car and to its
        // applied paint and wheel.
        CarControl.freshData(true);
        paintItemControl.FreshView(true);
        wheelControl.FreshView(true);
        FreashPage();
        BuyCarClick();

        CarControl.JumpTo(nowCar);
        paintItemControl.JumpTo(GetNowPaintNumber());
        wheelControl.JumpTo(GetNowWheelNumber());
    }

    public void ChangeCarState()
    {
        // Cycles Loader to Car to Dump to Loader. Each step stores nowCar in the outgoing group's
        // field and loads the incoming group's index. It gives touch rotation only to the incoming
        // group's CarTouchRota and passes that group's value (360, 120 or 240) to
        // rotateScript.StartRotate. cars and carShows are left unchanged here.
        switch (nowCarType)
        {
            case CarType.Dump:
                nowCarType = CarType.Loader;
                rotateScript.StartRotate(360);
                CarTouchRota_Car.canRota = false;
                CarTouchRota_Dump.canRota = false;
                CarTouchRota_Loader.canRota = true;
                nowCar_Dump = nowCar;
                nowCar = nowCar_Loader;
                _wheelButton.SetActive(true);
                break;
            case CarType.Loader:
                nowCarType = CarType.Car;
                rotateScript.StartRotate(120f);
                CarTouchRota_Car.canRota = true;
                CarTouchRota_Loader.canRota = false;
                CarTouchRota_Dump.canRota = false;
                nowCar_Loader = nowCar;
                nowCar = nowCar_Car;
                _wheelButton.SetActive(true);
                break;
            case CarType.Car:
                nowCarType = CarType.Dump;
                rotateScript.StartRotate(240f);
                CarTouchRota_Car.canRota = false;
                CarTouchRota_Loader.canRota = false;
                CarTouchRota_Dump.canRota = true;
                nowCar_Car = nowCar;
                nowCar = nowCar_Dump;
                _wheelButton.SetActive(false);
                break;
        }
    }
    public void ChangeCarShow()
    {
        // Repoints cars and carShows at the active group, and sets canFresh true only on that
        // group's PartyBus components and false on the other two groups.
        switch (nowCarType)
        {
            case CarType.Loader:
                cars = cars_Loader;
                carShows = carShows_Loader;

                for (int i = 0; i < party_Car.Count; i++)
                {
                    party_Car[i].canFresh = false;
                }
                for (int i = 0; i < party_Dump.Count; i++)
                {
                    party_Dump[i].canFresh = false;
                }
                for (int i = 0; i < party_Loader.Count; i++)
                {
                    party_Loader[i].canFresh = true;
                }
                break;
            case CarType.Dump:
                cars = cars_Dump;
                carShows = carShows_Dump;

                for (int i = 0; i < party_Car.Count; i++)
                {
                    party_Car[i].canFresh = false;
                }
                for (int i = 0; i < party_Loader.Count; i++)
                {
                    party_Loader[i].canFresh = false;
                }
                for (int i = 0; i < party_Dump.Count; i++)
                {
                    party_Dump[i].canFresh = true;
                }
                break;
            case CarType.Car:
                cars = cars_Car;
                carShows = carShows_Car;

                for (int i = 0; i < party_Car.Count; i++)
                {
                    party_Car[i].canFresh = true;
                }
                for (int i = 0; i < party_Loader.Count; i++)
                {
                    party_Loader[i].canFresh = false;
                }
                for (int i = 0; i < party_Dump.Count; i++)
                {
                    party_Dump[i].canFresh = false;
                }
                break;
        }
    }

    private void ChangeColor(NotificationCenter.Notification note)
    {
        // Shop slots (ItemBuyButton) post this as well as the strip's cells.
        GDEItemData item = note.sender is ItemBuyButton ? ((ItemBuyButton)note.sender).data : ((CarItemsView)note.sender)._data;
        // The sound plays only when the item differs from the applied paint, so previewing the
        // same locked item again still plays it.
        if (GetNowCar().nowpaint != item)
        {
            MasterAudio.PlaySound("Paint");
        }
        //判断解锁与否
        if (item.isunlcok)
        {
            // An unlocked item is applied and previewed together. A locked one only sets
            // temppaint, which CheckCarSurface will not commit. The group getter chosen by
            // nowCarType returns the same record as GetNowCar while the lists match the type.
            switch (nowCarType)
            {
                case CarType.Car:
                    GetNowCar_Car().nowpaint = GetNowCar_Car().temppaint = item;
                    break;
                case CarType.Dump:
                    GetNowDump().nowpaint = GetNowDump().temppaint = item;
                    break;
                case CarType.Loader:
                    GetNowLoader().nowpaint = GetNowLoader().temppaint = item;
                    break;
            }
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
        else
        {
            switch (nowCarType)
            {
                case CarType.Car:
                    GetNowCar_Car().temppaint = item;
                    break;
                case CarType.Dump:
                    GetNowDump().temppaint = item;
                    break;
                case CarType.Loader:
                    GetNowLoader().temppaint = item;
                    break;
            }
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface_Temp_Color");
        }
    }
    private void ChangeWheel(NotificationCenter.Notification note)
    {
        // Shop slots (ItemBuyButton) post this as well as the strip's cells.
        GDEItemData item = note.sender is ItemBuyButton ? ((ItemBuyButton)note.sender).data : ((CarItemsView)note.sender)._data;
        // Here the compare is against tempwheel, not nowwheel as in ChangeColor, so whether the
        // sound plays depends on the last previewed or applied wheel.
        if (GetNowCar().tempwheel != item)
        {
            MasterAudio.PlaySound("WheelUpdate");
        }
        // Same split as ChangeColor: an unlocked wheel sets nowwheel and tempwheel, a locked one
        // only tempwheel, and each case posts its own refresh notification.
        if (item.isunlcok)
        {
            switch (nowCarType)
            {
                case CarType.Car:
                    GetNowCar_Car().nowwheel = GetNowCar_Car().tempwheel = item;
                    break;
                case CarType.Dump:
                    GetNowDump().nowwheel = GetNowDump().tempwheel = item;
                    break;
                case CarType.Loader:
                    GetNowLoader().nowwheel = GetNowLoader().tempwheel = item;
                    break;
            }
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
        else
        {
            switch (nowCarType)
            {
                case CarType.Car:
                    GetNowCar_Car().tempwheel = item;
                    break;
                case CarType.Dump:
                    GetNowDump().tempwheel = item;
                    break;
                case CarType.Loader:
                    GetNowLoader().tempwheel = item;
                    break;
            }
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface_Temp_Wheel");
        }
    }

    #region 各种拿数据
    /// <summary>
    /// Each group getter indexes its own list with nowCar, so its result is only meaningful while
    /// that group is active; for another group, nowCar may point at a different car or past the end
    /// of the list.
    /// </summary>
    public GDECarData GetNowLoader()
    {
        return cars_Loader[nowCar];
    }
    public GDECarData GetNowDump()
    {
        return cars_Dump[nowCar];
    }
    public GDECarData GetNowCar_Car()
    {
        return cars_Car[nowCar];
    }
    public GDECarData GetNowCar()
    {
        return cars[nowCar];
    }
    #endregion
    public int GetNowCarNumber()
    {
        string key = string.Empty;
        switch (nowCarType)
        {
            case CarType.Dump:
                key = Main.Sington().GetUserData().nowDump;
                break;
            case CarType.Loader:
                key = Main.Sington().GetUserData().nowLoader;
                break;
            case CarType.Car:
                key = Main.Sington().GetUserData().nowCar;
                break ;
        }
        // Searches cars rather than the list named by nowCarType, so both must refer to the same
        // group. Example: a saved key matching the third record gives 2, and no match gives 0, the
        // first car.
        for (int i = 0; i < cars.Count; i++)
        {
            if (key == cars[i].Key)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Finds the applied paint's position in the current car's paint_list by key, or returns 0 if
    /// it is absent; OnChangeCar and PaintClick use it to place the paint strip.
    /// </summary>
    public int GetNowPaintNumber()
    {
        for (int i = 0; i < cars[nowCar].paint_list.Count; i++)
        {
            GDEItemData item = cars[nowCar].paint_list[i];
            if (item.Key == cars[nowCar].nowpaint.Key)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Wheel counterpart, matched by key against nowwheel.
    /// </summary>
    public int GetNowWheelNumber()
    {
        for (int i = 0; i < cars[nowCar].wheel_list.Count; i++)
        {
            GDEItemData item = cars[nowCar].wheel_list[i];
            if (item.Key == cars[nowCar].nowwheel.Key)
            {
                return i;
            }
        }
        return 0;
    }

    //更新临时替换的皮肤和轮子
    public void CheckCarSurface()
    {
        // A locked temp pick stays in temppaint and nowpaint is left unchanged, so leaving a car
        // reverts it to its last unlocked look.
        if (cars[nowCar].temppaint.isunlcok)
        {
            cars[nowCar].nowpaint = cars[nowCar].temppaint;
        }
        if (cars[nowCar].tempwheel.isunlcok)
        {
            cars[nowCar].nowwheel = cars[nowCar].tempwheel;
        }
        // Posted even when nothing changed, so listeners redraw from nowpaint and nowwheel.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
    }

    //更新车辆的显示
    public void CheckUnlockCar()
    {
        // Only an unlocked car becomes the group's saved selection in user data.
        if (GetNowCar().isunlcok)
        {
            switch (nowCarType)
            {
                case CarType.Dump:
                    Main.Sington().GetUserData().nowDump = GetNowCar().Key;
                    break;
                case CarType.Loader:
                    Main.Sington().GetUserData().nowLoader = GetNowCar().Key;
                    break;
                case CarType.Car:
                    Main.Sington().GetUserData().nowCar = GetNowCar().Key;
                    break;
            }
        }
        // Reloading the index from the saved key drops a locked car that was only scrolled to in
        // favour of the saved one; after that only the saved car's model stays active.
        nowCar = GetNowCarNumber();
        for (int i = 0; i < carShows.Count; i++)
        {
            if (i == nowCar)
            {
                carShows[nowCar].gameObject.SetActive(true);
            }
            else
            {
                if (carShows[i].gameObject.activeSelf)
                {
                    carShows[i].gameObject.SetActive(false);
                }

            }
        }
    }

    #region 

    /// <summary>
    /// 滚轮买车触发
    /// </summary>
    public void BuyCarDragEnd(int i)
    {
        
        // The outgoing car's unlocked temp surfaces must be committed before nowCar moves, because
        // CheckCarSurface works on cars[nowCar]. The new index is not saved here; CheckUnlockCar
        // saves it on Play or on a group change.
        CheckCarSurface();
        nowCar = i;
        FreashPage();
        paintItemControl.FreshView(true);
        wheelControl.FreshView(true);
    }
    public void PaintDragEnd(int i)
    {
        // Only active cell views 3 and 2 are checked for the item at index i, in that order, so at
        // least four active cells must exist. A matching cell is set to the paint type and
        // clicked; with no match, only the page refreshes.
        GDEItemData item = cars[nowCar].paint_list[i];
        if (((CarItemsView)paintScroller.activeCellViews[3])._data.Key == item.Key)
        {
            ((CarItemsView)paintScroller.activeCellViews[3]).type = CarItemsView.ItemType.paint;
            ((CarItemsView)paintScroller.activeCellViews[3]).OnClick();
        }
        else if (((CarItemsView)paintScroller.activeCellViews[2])._data.Key == item.Key)
        {
            ((CarItemsView)paintScroller.activeCellViews[2]).type = CarItemsView.ItemType.paint;
            ((CarItemsView)paintScroller.activeCellViews[2]).OnClick();
        }
        FreashPage();
    }
    public void WheelDragEnd(int i)
    {
        // Same check of cell 3 and then cell 2 as PaintDragEnd, with the wheel type.
        GDEItemData item = cars[nowCar].wheel_list[i];
        if (((CarItemsView)wheelScroller.activeCellViews[3])._data.Key == item.Key)
        {
            ((CarItemsView)wheelScroller.activeCellViews[3]).type = CarItemsView.ItemType.wheel;
            ((CarItemsView)wheelScroller.activeCellViews[3]).OnClick();
        }
        else if (((CarItemsView)wheelScroller.activeCellViews[2])._data.Key == item.Key)
        {
            ((CarItemsView)wheelScroller.activeCellViews[2]).type = CarItemsView.ItemType.wheel;
            ((CarItemsView)wheelScroller.activeCellViews[2]).OnClick();
        }
        FreashPage();
    }

    public void Play()
    {
        // Commits the surfaces and saves the selected car before leaving. Outside free mode the
        // level panel opens; in free mode "ingame" loads through Loading.LoadScene.
        CheckCarSurface();
        CheckUnlockCar();
        if (!ModeInfo.GetSington().IsInFreeMode())
        {
            LevelAndScenePanelControl.instance.Show();
        }
        else
        {
            Loading.LoadScene("ingame", "Loading");
        }
    }

    public void FreashPage()
    {
        // Passing false refreshes the three controllers without the jump that OnChangeCar
        // performs.
        CarControl.freshData(false);
        paintItemControl.FreshView(false);
        wheelControl.FreshView(false);

        for (int i = 0; i < carShows.Count; i++)
        {
            if (i == nowCar)
            {
                carShows[nowCar].gameObject.SetActive(true);
            }
            else
            {
                if (carShows[i].gameObject.activeSelf)
                {
                    carShows[i].gameObject.SetActive(false);
                }
            }
        }
        // CarLock_Play follows the lock state on every call, unlike CarLock below, which is
        // guarded by isnowPageLock.
        if (!cars[nowCar].isunlcok)
        {
                UITween.ShowTween("CarLock_Play");
        }
        else
        {
                UITween.HideTween("CarLock_Play");
        }

        if (cars[nowCar].isunlcok)//step1--判断车辆解锁与否，晒出底部Tab和相应banner页面
        {
            if (isnowPageLock)
            {
                UITween.HideTween("CarLock");
                isnowPageLock = false;
            }
        }
        else
        {
            // buycarneedrealmoney selects the unlock route: "gift" shows only the claim button,
            // "watchad" only the ad object, and any other value shows both the coin and real-money
            // buttons.
            if (cars[nowCar].buycarneedrealmoney == "gift")//step3--------------判断是否是礼包领取
            {
                claimCarButton.gameObject.SetActive(true);
                cashBuyCarButton.gameObject.SetActive(false);
                realMoneyBuyCarButton.gameObject.SetActive(false);
                watchAdUnlock.SetActive(false);
            }
            else if (cars[nowCar].buycarneedrealmoney == "watchad")//step3--------------判断是否是观看广告解锁
            {
                claimCarButton.gameObject.SetActive(false);
                cashBuyCarButton.gameObject.SetActive(false);
                realMoneyBuyCarButton.gameObject.SetActive(false);
                watchAdUnlock.SetActive(true);
            }
            else //默认---可用金币或者真实货币购买
            {
                claimCarButton.gameObject.SetActive(false);
                cashBuyCarButton.gameObject.SetActive(true);
                realMoneyBuyCarButton.gameObject.SetActive(true);
                watchAdUnlock.SetActive(false);
            }

            // isnowPageLock makes CarLock show once per lock and hide once per unlock instead of
            // on every redraw.
            if (isnowPageLock == false)
            {
                UITween.ShowTween("CarLock");
                isnowPageLock = true;
            }

            // ResetCamera is posted on every redraw of a locked car.
            NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
        }
        //step5-----刷新升级相关信息
        upDateNeedMoney.text = "" + cars[nowCar].upDateMoney;
        if (cars[nowCar].nowLevel >= 5)//step4----------判断是否到底级，关闭升级面板
        {
            UITween.HideTween("UpgradeButton");
        }
        else
        {
            UITween.ShowTween("UpgradeButton");
        }

        // Stats grow linearly with nowLevel up to level 5, the same cap the upgrade button uses.
        // Example: speed 40, speedAdd 6 and level 2 give 52, with a maximum of 70.
        float showSpeed = cars[nowCar].speed + cars[nowCar].nowLevel * cars[nowCar].speedAdd;
        float showSpeedMax = cars[nowCar].speed + 5 * cars[nowCar].speedAdd;
        float showHandl = cars[nowCar].handl + cars[nowCar].nowLevel * cars[nowCar].handlAdd;
        float showHandlMax = cars[nowCar].handl + 5 * cars[nowCar].handlAdd;

        // Speed is divided by 100 and handling by 60, so the example fills 0.52 and 0.70; the
        // Image fills and the Sliders get the same values.
        speedLevel.fillAmount = showSpeed / 100;
        speedMaxLevel.fillAmount = showSpeedMax / 100;
        handlLevel.fillAmount = showHandl / 60;
        handlMaxLevel.fillAmount = showHandlMax / 60;

        speedLevel2.value = showSpeed / 100;
        speedMaxLevel2.value = showSpeedMax / 100;
        handlLevel2.value = showHandl / 60;
        handlMaxLevel2.value = showHandlMax / 60;
        // Level 3 fills 0.6 of the bar.
        levelFill.fillAmount = cars[nowCar].nowLevel / 5f;

        carNeedMoney.text = "" + cars[nowCar].money;
        // Shows "$" followed by the stored string as it is.
        CarNeedRealMoneyText.text = "$" + GetNowCar().buycarneedrealmoney;

        // OnlyMoney shows when the coin price is 0.
        if (cars[nowCar].money == 0)
        {
            UITween.ShowTween("OnlyMoney");
        }
        else
        {
            UITween.HideTween("OnlyMoney");
        }
    }

    public void OnRealMoneyBuy()
    {
        // Billing uses buycarkeykey, and the result arrives in BuySucceeded.
        SDKManager.Instance().BillItem(this,GetNowCar().buycarkeykey);
        AnalyticsEvent.LogUnlockItemClickEvent("Unlock " + cars[nowCar], "ByDollar");
    }
    public override void BuySucceeded()
    {
        // Unlocks whichever car is current when the callback runs, and only if it is still locked,
        // so a repeated callback does nothing.
        if (!GetNowCar().isunlcok)
        {
            Debug.Log("---------BuySucceeded   GetNowCar():"+ GetNowCar().Key);
            GetNowCar().isunlcok = true;
            FreashPage();
            MasterAudio.PlaySound("Buy");
            AnalyticsEvent.LogUnlockItemSuccessEvent("Unlock " + cars[nowCar], "ByDollar");
        }
    }

    /// <summary>
    /// An ad unlock flips the lock flag with no coin change, and unlike BuySucceeded it logs no
    /// analytics.
    /// </summary>
    public void WahAdUnlockCar()
    {
        if(!GetNowCar().isunlcok)
        {
            GetNowCar().isunlcok = true;
            FreashPage();
            MasterAudio.PlaySound("Buy");
        }
    }

    public void OnGiftCarClaim()
    {
        // Gift cars are claimed through TopBarW's first-purchase flow.
        FindObjectOfType<TopBarW>().OnFirstPuechaseClick();
    }

    public void OnFullUpdate()
    {
        Debug.Log(GetNowCar().fullUpdatekey);
        // The reward ad's result comes back in OnRewardAdCompleted.
        SDKManager.Instance().WatchRewardAd(this);
    }
    public override void OnRewardAdCompleted()
    {
        // Adds one level to the current car, with no coin cost and no level check in this method.
        cars[nowCar].nowLevel++;
        FreashPage();
        MasterAudio.PlaySound("upgrade");
    }

    public void OnClickUpdate()
    {
        // Example: 500 coins with upDateMoney 300 upgrades the car and leaves 200; 250 coins opens
        // the shop instead.
        if (Main.Sington().GetUserData().money >= cars[nowCar].upDateMoney)
        {
            UpgradeYes();
        }
        else
        {
            GoShop();
        }
    }
    void UpgradeYes()
    {
         Main.Sington().GetUserData().money -= cars[nowCar].upDateMoney;
         cars[nowCar].nowLevel++;
         FreashPage();
         MasterAudio.PlaySound("upgrade");
    }

    public void BuyCar()
    {
        AnalyticsEvent.LogUnlockItemClickEvent("Unlock " + cars[nowCar], "ByCoins");
        // The check is >=, so money equal to the price is enough.
        if (Main.Sington().GetUserData().money >= cars[nowCar].money)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].money;
            cars[nowCar].isunlcok = true;
            FreashPage();
            MasterAudio.PlaySound("Buy");
            AnalyticsEvent.LogUnlockItemSuccessEvent("Unlock " + cars[nowCar], "ByCoins");
        }
        else
        {
            GoShop();
        }

    }

    void GoShop()
    {
        WidgetManager.Instance.Push(WidgetName.ShopPanle, true, false);
    }
    #endregion
    #region 底部button点击
    /// <summary>
    /// Bottom tab buttons plus the three scrollers and their controllers; Start wires up the button
    /// clicks and drag events.
    /// </summary>
    public ThreeStateButton paintButton;
    public ThreeStateButton wheelButton;
    public ThreeStateButton upgredeButton;
    public ThreeStateButton buyCarButton;
    public EnhancedScroller buyCarScroller;
    public BuyCarControl CarControl;
    public EnhancedScroller paintScroller;
    public PaintItemControl paintItemControl;
    public EnhancedScroller wheelScroller;
    public WheelItemControl wheelControl;
    public void PaintClick()
    {
        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");
        paintButton.SetChoosed(true);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);
        // Jumps to the applied paint and refreshes the active cells so that PaintDragEnd reads the
        // cells at the new position and applies that paint again.
        int i = GetNowPaintNumber();
        paintItemControl.JumpTo(i);
        paintScroller.RefreshActive();
        PaintDragEnd(i);
    }
    public void WheelClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");
        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(true);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);
        // Same jump, refresh and reapply for the wheel strip.
        int i = GetNowWheelNumber();
        wheelControl.JumpTo(i);
        wheelScroller.RefreshActive();
        WheelDragEnd(i);
    }
    public void UpgradeClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.ShowTween("UpgardeBanner");
        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(true);
        buyCarButton.SetChoosed(false);
        // Closes the WatchAdToUnlockItem info when the upgrade tab opens.
        WatchAdToUnlockItem.CloseInfo();
    }
    public void BuyCarClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.ShowTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");
        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(true);
        // Of the four tabs, only the buy-car tab calls FreashPage directly.
        FreashPage();
        WatchAdToUnlockItem.CloseInfo();
    }
    #endregion
    #region 购买部分

    public Button cashBuyCarButton;
    public Button realMoneyBuyCarButton;
    public Button claimCarButton;


    //看视频解锁
    public  GameObject watchAdUnlock;

    /// <summary>
    /// Unlocks only the dump record at index 6, so cars_Dump must hold at least seven records.
    /// </summary>
    public void firstPurchaseReward()
    {
        cars_Dump[6].isunlcok = true;
    }
    /// <summary>
    /// True while the CarLock tween is shown; FreashPage uses it to show or hide that tween once
    /// per change.
    /// </summary>
    bool isnowPageLock = false;
    #region 引导关
    [ContextMenu("ShowGarageTip1")]
    public void ShowGarageTip1()
    {
        // Shown only when the widget stack is empty; otherwise the count is not raised, and Start
        // schedules the tip again next time.
        if (WidgetManager.Instance.nowStackSize == 0)
        {
            Instantiate(Resources.Load("Garege_Tip1"));
            PlayerPrefs.SetInt("ShowGarageTip1", PlayerPrefs.GetInt("ShowGarageTip1", 0) + 1);
        }
    }
    [ContextMenu("ShowGarageTip2")]
    public void ShowGarageTip2()
    {
        // Tip 2 also waits until the level panel is closed.
        if (WidgetManager.Instance.nowStackSize == 0 && !LevelAndScenePanelControl.instance.isShow)
        {
            Instantiate(Resources.Load("Garege_Tip2"));
            PlayerPrefs.SetInt("ShowGarageTip2", PlayerPrefs.GetInt("ShowGarageTip2", 0) + 1);
        }
    }
    #endregion
    #endregion

    #region 真实货币转换场景

    public Text CarNeedRealMoneyText;
    #endregion

    #region 旋转控制
    public CarTouchRota CarTouchRota_Car;
    public CarTouchRota CarTouchRota_Loader;
    public CarTouchRota CarTouchRota_Dump;
    public GameObject rotateCircle;
    public bool garageisReady = false;
    #endregion

    #region 三个选项按钮
    public ThreeStateButton_CarChoose threeStateButton_CarChoose;
    public CiecleSelfRotation rotateScript;
    #endregion
}
