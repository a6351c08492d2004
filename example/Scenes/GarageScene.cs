/*
 * Builds the Garage scene from code and registers the prefabs and resources it loads. Register
 * runs first: it turns the car and item game data into show models, icons and textures, and builds
 * the cell prefabs that Build later gives to the strip controls. Build then creates each component
 * and assigns its references field by field, in an order that meets load-order needs. The helpers
 * below it add the shop slots, the level panel, the flying gift and the first-purchase widget.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using eeGames.Widget;
using EnhancedUI.EnhancedScroller;
using FluffyUnderware.Curvy;
using GameDataEditor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The "Garage" scene as its scene file would hold it: the Garage with its car, paint and wheel strips,
// tabs, turntables and lock panel, the top bar with the offers' buttons, the remove-ads panel, the
// level panel, the shop slots, the unlock prompt and the flying gift. And the resources it loads:
// the show models "ShowBus/<toshow>", the tips, the first-purchase widget, blank icons and textures.
public static class GarageScene
{
    /// <summary>
    /// Cell prefabs made in Register and read in Build, so Register must run before the scene is
    /// built.
    /// </summary>
    static GameObject carCell, paintCell, wheelCell;

    public static void Register()
    {
        Host.RegisterScene("Garage", Build);
        carCell = Host.Prefab(CarCell);
        paintCell = Host.Prefab(() => ItemCell("PaintCell", CarItemsView.ItemType.paint));
        wheelCell = Host.Prefab(() => ItemCell("WheelCell", CarItemsView.ItemType.wheel));
        // One show model and one icon per car record; the copy c gives each prefab builder its own
        // car.
        foreach (GDECarData car in Main.Sington().GetAnyData<GDECarData>("Car"))
        {
            GDECarData c = car;
            Host.RegisterResource("ShowBus/" + c.toshow, Host.Prefab(() => ShowBus(c)));
            Host.RegisterResource("Icon/CarIcons/" + c.iconPath, Spr(c.iconPath));
        }
        foreach (GDEItemData item in Main.Sington().GetAnyData<GDEItemData>("Item"))
        {
            Host.RegisterResource("Icon/" + item.icon, Spr(item.icon));
            // An item may name up to two textures; an empty name registers nothing, and each
            // registered texture is 1 by 1 and named for its resource.
            foreach (string t in new[] { item.resouce, item.addresources })
            {
                if (t != "")
                {
                    Host.RegisterResource("CarTex/" + t, new Texture2D(1, 1) { name = t });
                }
            }
        }
        foreach (string tip in new[] { "Garege_Tip1", "Garege_Tip2" })
        {
            // Copied for the closure, so each tip prefab builds a UI object named for its own
            // resource.
            string t = tip;
            Host.RegisterResource(t, Host.Prefab(() => Make.UI(t)));
        }
        Host.RegisterResource("Widgets/FirstPurchasePanel", Host.Prefab(FirstPurchasePanel));
    }

    static Sprite Spr(string name)
    {
        return new Sprite { name = name };
    }

    // A listener that reaches its live target when called, as a persistent call into the scene would.
    static UnityAction On<T>(System.Action<T> call) where T : Object
    {
        // The target is found when the listener fires, not when it is added, so a prefab can hold
        // a listener for a scene object it has no reference to. If no such object exists, the call
        // receives null.
        return () => call(Object.FindObjectOfType<T>());
    }

    // A piece UITween shows and hides by name.
    static GameObject Piece(string name, GameObject parent, string tween, bool hidden = false)
    {
        GameObject go = Make.UI(name, parent.transform);
        UITween t = go.AddComponent<UITween>();
        // The tween name can differ from the object name, as with the CarLock_Play tween on
        // PlayLocked.
        t.tweenName = tween;
        t.startHidden = hidden;
        return go;
    }

    static ThreeStateButton Tab(string name, GameObject parent)
    {
        Button b = Make.Button(name, parent.transform);
        // The tab keeps its own Button plus a child mark object for the chosen state.
        ThreeStateButton t = b.gameObject.AddComponent<ThreeStateButton>();
        t._button = b;
        t.choosedMark = Make.UI(name + "Chosen", b.transform);
        return t;
    }

    static GameObject ShowBus(GDECarData car)
    {
        GameObject go = Make.Obj(car.toshow);
        PartyBus bus = go.AddComponent<PartyBus>();
        bus.CarName = car.Key;
        bus.body = Mat(go, car.toshow + "Body");
        // Only cars whose key contains Truck get a second body material, for the bed.
        if (car.Key.Contains("Truck"))
        {
            bus.body2 = Mat(go, car.toshow + "Bed");
        }
        bus.wheel = Mat(go, car.toshow + "Wheels");
        return go;
    }

    // A renderer on the model sharing the material asset PartyBus paints.
    static Material Mat(GameObject model, string name)
    {
        // The returned material is the same instance the child renderer holds as its shared
        // material, so a change made through the PartyBus field reaches the renderer.
        Material m = new Material(Shader.Find("Standard")) { name = name };
        Make.Obj(name, model).AddComponent<MeshRenderer>().sharedMaterial = m;
        return m;
    }

    static GameObject CarCell()
    {
        Button b = Make.Button("BuyCarCell", null);
        BuyCarItemView v = b.gameObject.AddComponent<BuyCarItemView>();
        // The click listener is bound to the view on the prefab itself; the icon, lock mark and
        // gift badge are children of the button.
        b.onClick.AddListener(v.OnClick);
        v.view = Make.Image("CarIcon", b.transform);
        v.lockObj = Make.UI("CarLockMark", b.transform);
        v.giftImage = Make.UI("GiftBadge", b.transform);
        return b.gameObject;
    }

    static GameObject ItemCell(string name, CarItemsView.ItemType type)
    {
        Button b = Make.Button(name, null);
        CarItemsView v = b.gameObject.AddComponent<CarItemsView>();
        // Paint and wheel cells share this builder and differ only in name and item type.
        v.type = type;
        b.onClick.AddListener(v.OnClick_Jump);
        v.view = Make.Image("ItemIcon", b.transform);
        v.lockObj = Make.UI("ItemLockMark", b.transform);
        return b.gameObject;
    }

    static EnhancedScroller Strip(GameObject ui, string banner, string name)
    {
        // Each scroller sits inside a banner piece whose tween has the banner's name, so the
        // banner is the scroller's parent and later also holds that strip's shop.
        return Make.AddUI<EnhancedScroller>(name, Piece(banner, ui, banner).transform);
    }

    static void Build()
    {
        // Created first because the remove-ads panel's close action later captures it.
        FirstPurchaseSingleton first = Make.Add<FirstPurchaseSingleton>("FirstPurchaseSingleton");
        // The scene's playlist controller starts the garage music.
        MasterAudio.StartPlaylist("PlaylistController", "Garage");

        // The ring holds one space per group; the Garage puts each group's show models in its space.
        GameObject stage = Make.Obj("GarageStage");
        Transform cam = Make.Add<Camera>("GarageCamera", stage.transform).transform;
        CiecleSelfRotation ring = Make.Add<CiecleSelfRotation>("RotateCircle", stage.transform);
        // spaces[i] follows groups[i], so indices 0, 1 and 2 mean Loader, Car and Dump throughout
        // this method, for spaces, touch rotators and Garage fields alike.
        Transform[] spaces = new Transform[3];
        string[] groups = { "Loader", "Car", "Dump" };
        for (int i = 0; i < 3; i++)
        {
            spaces[i] = Make.Obj("BusSpace_" + groups[i], ring.transform).transform;
        }

        // The strips come before the Garage, so that their Start loads them before the Garage's runs.
        GameObject ui = Make.UI("GarageUI");
        EnhancedScroller carS = Strip(ui, "BuyCarBanner", "BuyCarScroller");
        EnhancedScroller paintS = Strip(ui, "PaintBanner", "PaintScroller");
        EnhancedScroller wheelS = Strip(ui, "WheelBanner", "WheelScroller");
        // Each control lives on its scroller's object and is given that scroller, the view
        // component of its cell prefab, and the Garage.
        BuyCarControl carC = carS.gameObject.AddComponent<BuyCarControl>();
        PaintItemControl paintC = paintS.gameObject.AddComponent<PaintItemControl>();
        WheelItemControl wheelC = wheelS.gameObject.AddComponent<WheelItemControl>();
        Garage g = Make.Add<Garage>("Garage");
        carC.scroller = carS;
        carC.cellViewPrefab = carCell.GetComponent<BuyCarItemView>();
        carC.garage = g;
        paintC.scroller = paintS;
        paintC.cellViewPrefab = paintCell.GetComponent<CarItemsView>();
        paintC.garage = g;
        wheelC.scroller = wheelS;
        wheelC.cellViewPrefab = wheelCell.GetComponent<CarItemsView>();
        wheelC.garage = g;
        // The Garage receives every scroller and control, the three bus spaces, and the ring as a
        // transform, a GameObject and a script.
        g.buyCarScroller = carS;
        g.CarControl = carC;
        g.paintScroller = paintS;
        g.paintItemControl = paintC;
        g.wheelScroller = wheelS;
        g.wheelControl = wheelC;
        g.busSpace_Loader = spaces[0];
        g.busSpace_Car = spaces[1];
        g.busSpace_Dump = spaces[2];
        g.busSpace = ring.transform;
        g.rotateCircle = ring.gameObject;
        g.rotateScript = ring;
        g.ccamera = cam;
        CarTouchRota[] touch = new CarTouchRota[3];
        // Each touch rotator turns the bus space with the same group index.
        for (int i = 0; i < 3; i++)
        {
            touch[i] = Make.AddUI<CarTouchRota>("TouchRota_" + groups[i], ui.transform);
            touch[i].target = spaces[i];
        }
        g.CarTouchRota_Loader = touch[0];
        g.CarTouchRota_Car = touch[1];
        g.CarTouchRota_Dump = touch[2];

        GameObject tabs = Make.UI("Tabs", ui.transform);
        g.buyCarButton = Tab("BuyCarTab", tabs);
        g.paintButton = Tab("PaintTab", tabs);
        g.wheelButton = Tab("WheelTab", tabs);
        g.upgredeButton = Tab("UpgradeTab", tabs);
        g._wheelButton = g.wheelButton.gameObject;
        Make.Button("ChangeCarButton", ui.transform, g.OnChangeCar);
        // PlayLocked is a child of the Play button, shown and hidden through the CarLock_Play
        // tween.
        Piece("PlayLocked", Make.Button("PlayButton", ui.transform, g.Play).gameObject, "CarLock_Play");

        // The lock panel starts hidden; its children are four unlock routes: cash, real money, a
        // gift claim and a watched ad.
        GameObject carLock = Piece("CarLock", ui, "CarLock", true);
        g.cashBuyCarButton = Make.Button("CashBuyCarButton", carLock.transform, g.BuyCar);
        g.carNeedMoney = Make.Text("CarNeedMoney", g.cashBuyCarButton.transform);
        g.realMoneyBuyCarButton = Make.Button("RealMoneyBuyCarButton", carLock.transform, g.OnRealMoneyBuy);
        g.CarNeedRealMoneyText = Make.Text("CarNeedRealMoney", g.realMoneyBuyCarButton.transform);
        g.claimCarButton = Make.Button("ClaimCarButton", carLock.transform, g.OnGiftCarClaim);
        g.watchAdUnlock = Make.Button("WatchAdUnlockButton", carLock.transform, g.WahAdUnlockCar).gameObject;
        Piece("OnlyMoney", carLock, "OnlyMoney");

        Transform stats = Make.UI("CarStats", ui.transform).transform;
        // Bars and sliders come in value and maximum pairs for speed and handling; images start
        // full and sliders at 0, from the Make defaults.
        g.speedLevel = Make.Image("SpeedBar", stats);
        g.speedMaxLevel = Make.Image("SpeedMaxBar", stats);
        g.handlLevel = Make.Image("HandlingBar", stats);
        g.handlMaxLevel = Make.Image("HandlingMaxBar", stats);
        g.speedLevel2 = Make.Slider("SpeedSlider", stats);
        g.speedMaxLevel2 = Make.Slider("SpeedMaxSlider", stats);
        g.handlLevel2 = Make.Slider("HandlingSlider", stats);
        g.handlMaxLevel2 = Make.Slider("HandlingMaxSlider", stats);
        g.levelFill = Make.Image("LevelFill", stats);

        // Two nested pieces: the UpgardeBanner holds UpgradeButtons, and each has its own tween.
        Transform ups = Piece("UpgradeButtons", Piece("UpgardeBanner", ui, "UpgardeBanner"), "UpgradeButton").transform;
        g.upDateNeedMoney = Make.Text("UpDateNeedMoney", Make.Button("UpgradeButton", ups, g.OnClickUpdate).transform);
        // FullDateNeedMoney starts with the text AD, while the upgrade price text starts empty.
        g.fullDateNeedMoney = Make.Text("FullDateNeedMoney", Make.Button("FullUpgradeButton", ups, g.OnFullUpdate).transform, "AD");

        // Shop slots for the paints and the wheels, filled from the item data as the scene was saved.
        List<GDEItemData> items = Main.Sington().GetAnyData<GDEItemData>("Item");
        // Items are split by key prefix, so a key starting with Paint goes to the paint shop. Each
        // shop is placed in its strip's banner, which is the scroller's parent.
        Shop(paintS.transform.parent, "PaintShop", ItemBuyButton.ItemType.paint, items.FindAll(i => i.Key.StartsWith("Paint")));
        Shop(wheelS.transform.parent, "WheelShop", ItemBuyButton.ItemType.wheel, items.FindAll(i => i.Key.StartsWith("Wheel")));

        TopBarW bar = Make.AddUI<TopBarW>("TopBar", ui.transform);
        Make.Button("DailyButton", bar.transform, bar.OnDailyClick);
        Make.Button("FirstPurchaseButton", bar.transform, bar.OnFirstPuechaseClick).gameObject.AddComponent<FirstPurchaseCheckButton>();
        // The remove-ads entry is an Image carrying RemoveAdButton, with no Button of its own; the
        // open button below calls the onClick of an open_RemoveAdPanel added to it.
        Make.Image("RemoveAdButton", bar.transform).gameObject.AddComponent<RemoveAdButton>();
        Button open = Make.Button("OpenRemoveAdPanel", bar.transform);
        open.onClick.AddListener(open.gameObject.AddComponent<open_RemoveAdPanel>().onClick);
        GameObject adPanel = Piece("RemoveAdPanel", ui, "RemoveAdPanel");
        UsdRemoveADButton usd = Make.Image("UsdRemoveADButton", adPanel.transform).gameObject.AddComponent<UsdRemoveADButton>();
        Make.Text("UsdRemoveADPrice", usd.transform, "$2.99");
        // When the USD button invokes its closeAdditionAction, the singleton's
        // GiveFirstPurchaseReward runs.
        usd.closeAdditionAction.AddListener(first.GiveFirstPurchaseReward);
        // The close button captures adPanel and only deactivates it.
        Make.Button("RemoveAdPanelClose", adPanel.transform, () => adPanel.SetActive(false));

        WatchAdToUnlockItem unlock = Make.AddUI<WatchAdToUnlockItem>("UnlockPrompt", ui.transform);
        unlock.panel = Make.UI("UnlockPromptPanel", unlock.transform);
        unlock.infoText = Make.Text("UnlockInfo", unlock.panel.transform);
        unlock.priceText = Make.Text("UnlockPrice", unlock.panel.transform);
        Make.Button("UnlockBuyButton", unlock.panel.transform, unlock.OnBuy);
        Make.Button("UnlockWatchButton", unlock.panel.transform, unlock.OnWatch);
        Make.Button("UnlockCloseButton", unlock.panel.transform, unlock.OnClose);
        // The panel is hidden only after its buttons are wired, so the prompt starts closed.
        unlock.panel.SetActive(false);

        LevelPanel(ui);
        FlyReward(ui);
    }

    static void Shop(Transform parent, string name, ItemBuyButton.ItemType type, List<GDEItemData> items)
    {
        ItemListCtrl shop = Make.AddUI<ItemListCtrl>(name, parent);
        shop.plane = (RectTransform)shop.transform;
        // One slot per item, named by position: three items give PaintShop1 to PaintShop3. Slots
        // join itemButtonList in item order before CreatList receives the same list; with no items
        // the shop has no slots.
        for (int i = 0; i < items.Count; i++)
        {
            Button b = Make.Button(name + (i + 1), shop.transform);
            ItemBuyButton slot = b.gameObject.AddComponent<ItemBuyButton>();
            b.onClick.AddListener(slot.OnClick);
            slot.type = type;
            // slot.button is the Image that Make.Button put on the slot's own object.
            slot.button = b.GetComponent<Image>();
            slot.paintColor = Make.Image(b.name + "Color", b.transform);
            slot.carlock = Make.Image(b.name + "Lock", b.transform);
            slot.needmoney = Make.Text(b.name + "Price", b.transform);
            shop.itemButtonList.Add(slot);
        }
        shop.CreatList(items);
    }

    // The LevelSelect scene's parts as the garage's level panel, opened by Play in normal mode.
    static void LevelPanel(GameObject ui)
    {
        LevelAndScenePanelControl control = Make.AddUI<LevelAndScenePanelControl>("LevelPanelControl", ui.transform);
        GameObject panel = control.panel = Make.UI("LevelPanel", control.transform);
        SelectType1 pages = Make.AddUI<SelectType1>("LevelPages", panel.transform);
        LevelListMaker maker = panel.AddComponent<LevelListMaker>();
        // LevelSelectScene.levelIcon is read when Build runs, not when Register runs.
        maker.levelIcon = LevelSelectScene.levelIcon;
        maker.parent = pages.transform;
        maker.selector = pages;
        // The maker, the level selector and the page dots all share the same SelectType1 pages
        // object.
        maker.pageCount = 4;
        LevelSelect select = panel.AddComponent<LevelSelect>();
        select.maker = maker;
        select.pageSelect = pages;
        PagePoint1 dots = Make.AddUI<PagePoint1>("PagePoints", panel.transform);
        dots.selector = pages;
        dots.choosePoint = Spr("PointOn");
        dots.noChoosePoint = Spr("PointOff");
        dots.xDistance = 30;
        FreeModeLockInfo free = Make.AddUI<FreeModeLockInfo>("FreeModeLock", panel.transform);
        // Each field is a one-element array holding a single text or icon; the tip starts hidden.
        free.destStarNumber = new[] { Make.Text("FreeModeStarsNeeded", free.transform) };
        free.nowStarNumber = new[] { Make.Text("FreeModeStarsNow", free.transform) };
        free.freeModeObj = new[] { Make.UI("FreeModeLockIcon", free.transform) };
        free.tip = Make.UI("FreeModeTip", free.transform);
        free.tip.SetActive(false);
        Make.Button("LevelPanelBack", panel.transform, control.Hide);
        // The panel starts hidden and is opened through the control; its Back button calls
        // control.Hide.
        panel.SetActive(false);
    }

    // The flying gift: its timer, paths, dialog with the two-state ad button, and the rewards.
    static void FlyReward(GameObject ui)
    {
        GameObject fly = Make.UI("FlyRewardControl", ui.transform);
        FlyRewardControl control = fly.AddComponent<FlyRewardControl>();
        FlyRewards rewards = fly.AddComponent<FlyRewards>();
        FlyRewardsDemo demo = fly.AddComponent<FlyRewardsDemo>();
        control.intervalTime = control.nowTime = 60;
        // Each row holds three x, y control points. Row 0 gives (-100, 600), (640, 450) and (1380,
        // 600), so paths 1 and 2 run from x -100 to 1380 and path 3 runs from 1380 to -100.
        float[][] points =
        {
            new float[] { -100, 600, 640, 450, 1380, 600 },
            new float[] { -100, 200, 640, 500, 1380, 300 },
            new float[] { 1380, 650, 640, 300, -100, 500 }
        };
        for (int i = 0; i < points.Length; i++)
        {
            CurvySplineBase path = Make.Add<CurvySplineBase>("GiftPath" + (i + 1), fly.transform);
            for (int k = 0; k < 3; k++)
            {
                Transform p = Make.Obj(path.name + "_" + k, path.transform).transform;
                // Control point k reads pair k of the row: for row 0, k = 1 reads indices 2 and 3,
                // giving (640, 450). z is always 0.
                p.position = new Vector3(points[i][2 * k], points[i][2 * k + 1], 0);
                path.ControlPoints.Add(p);
            }
            control.pathList.Add(path);
        }
        Button gift = Make.Button("FlyingGift", fly.transform, control.OnClickGift);
        control.flyingGift = gift.gameObject;
        FlyFollowSpline follow = gift.gameObject.AddComponent<FlyFollowSpline>();
        // The gift starts on the first path at speed 200, clamped at the path's end, and
        // overEvents calls ShowOver.
        follow.Spline = control.pathList[0];
        follow.Speed = 200;
        follow.Clamping = CurvyClamping.Clamp;
        follow.UpdateIn = CurvyUpdateMethod.Update;
        follow.overEvents.AddListener(control.ShowOver);
        // The scale tween animates the icon child, not the button itself.
        gift.gameObject.AddComponent<ButtonScaleTween_FlyReward>().animRoot = Make.Image("GiftIcon", gift.transform).transform;

        DialogPanel_FlyReward dialog = Make.AddUI<DialogPanel_FlyReward>("FlyRewardDialog", ui.transform);
        dialog.gameObject.AddComponent<UITween>().tweenName = "DialogPanel";
        dialog.info = Make.Text("FlyRewardInfo", dialog.transform);
        dialog.tip = Make.Text("FlyRewardTip", dialog.transform);
        dialog.noADImage = Make.Image("FlyRewardImage", dialog.transform);
        dialog.noADSprite = Spr("NoAd");
        dialog.nomalSprite = Spr("Reward");
        dialog.ok = Make.Button("FlyRewardOK", dialog.transform, dialog.OnOK).gameObject;
        Button yes = Make.Button("FlyRewardYes", dialog.transform);
        // The Yes button's two-state watcher holds AdReady and NoAdReady children. It reports a
        // reward to OnWatchAdSucceed and a missing ad to OnNoAD.
        WatchAdWitchTwoStates_FlyReward watch = yes.gameObject.AddComponent<WatchAdWitchTwoStates_FlyReward>();
        yes.onClick.AddListener(watch.OnClickWatchVideo);
        watch.availableObject = Make.UI("AdReady", yes.transform);
        watch.noAvailableObject = Make.UI("NoAdReady", yes.transform);
        watch.OnReward.AddListener(dialog.OnWatchAdSucceed);
        watch.onNoAvailable.AddListener(dialog.OnNoAD);
        dialog.yes = yes.gameObject;
        // No and the close button both call OnNo.
        dialog.no = Make.Button("FlyRewardNo", dialog.transform, dialog.OnNo).gameObject;
        dialog.closeButton = Make.Button("FlyRewardClose", dialog.transform, dialog.OnNo).gameObject;
        dialog.gameObject.SetActive(false);
        control.dialogPanel_FlyReward = dialog;

        // A watched ad on the control invokes a random reward; the first reward action has weight
        // 1 and adds 8000 money through the demo.
        control.watchAdSucceedEvents.AddListener(rewards.InvokeRandomAction);
        rewards.firstRewardAction.weight = 1;
        rewards.firstRewardAction.action.AddListener(() => demo.AddMoney(8000));
        demo.FlyRewardsAciton = rewards;
        demo.moneyRewarAnim = Make.AddUI<GetRewardAnim>("MoneyRewardAnim", fly.transform);
        demo.moneyRewardText = Make.Text("MoneyRewardText", demo.moneyRewarAnim.transform);
        demo.oilRewarAnim = Make.AddUI<GetRewardAnim>("OilRewardAnim", fly.transform);
        demo.oilRewardText = Make.Text("OilRewardText", demo.oilRewarAnim.transform);
    }

    // The first-purchase offer (pushed by TopBarW): pages of cash, car and map slots.
    static GameObject FirstPurchasePanel()
    {
        GameObject root = Make.UI("FirstPurchasePanel");
        // The root carries the Widget that the close button pops from WidgetManager; the control
        // gets the page selector and the arrow buttons.
        root.AddComponent<Widget>();
        FirstPurchaseControl control = root.AddComponent<FirstPurchaseControl>();
        FirstPurchaseFill fill = root.AddComponent<FirstPurchaseFill>();
        SelectType1 pages = Make.AddUI<SelectType1>("FPPages", root.transform);
        control.selectType1 = pages;
        control.leftButton = Make.Button("FPLeft", root.transform);
        control.rightButton = Make.Button("FPRight", root.transform);
        Make.Button("FPClose", root.transform, () => WidgetManager.Instance.Pop(true));
        // Three pages; items place themselves by page index 0 to 2.
        for (int p = 0; p < 3; p++)
        {
            pages.pages.Add(Make.UI("FPPage" + (p + 1), pages.transform));
        }
        // These are parallel arrays indexed by item. For example, i = 3 is FPLoader7, priced 1.99,
        // headed Loader7, on page 1 with reward 13.
        string[] names = { "FPCash1", "FPCash2", "FPTruck7", "FPLoader7", "FPDump7", "FPScene2", "FPScene3" };
        float[] prices = { 0.99f, 4.99f, 1.99f, 1.99f, 1.99f, 2.99f, 2.99f };
        string[] heads = { "+20000", "+100000", "Truck7", "Loader7", "Dump7", "Scene2", "Scene3" };
        int[] page = { 0, 0, 1, 1, 1, 2, 2 };
        int[] reward = { 20000, 100000, 6, 13, 20, 1, 2 };
        for (int i = 0; i < names.Length; i++)
        {
            // Copied per iteration because the for variable is shared across iterations, so each
            // reward listener keeps its own number.
            int n = reward[i];
            Button b = Make.Button(names[i], pages.pages[page[i]].transform);
            FirstPurchaseItem item = b.gameObject.AddComponent<FirstPurchaseItem>();
            item.index = i;
            // Items 0 and 1 are cash, and only item 1 is the outlet panel with a reward animation.
            item.isCash = i < 2;
            item.isOutletPanel = i == 1;
            item.showedItemAniamtor = true;
            item.icon = Make.Image(names[i] + "Icon", b.transform);
            item.addText = Make.Text(names[i] + "Text", b.transform);
            item.priceText = Make.Text(names[i] + "Price", Make.UI("BuyButton", b.transform).transform);
            Make.UI("Special", b.transform);
            // Cash items call CashReward with 20000 or 100000. The rest get a state check: items 2
            // to 4 are cars, so FPLoader7 gets a hidden mask and calls CarReward(13). Items 5 and
            // 6 are maps calling MapReward(1) and MapReward(2). These reward calls are the ones
            // the console's message form refuses.
            if (i < 2)
            {
                item.purchaseReward.AddListener(On<FirstPurchaseControl>(c => c.CashReward(n)));
            }
            else
            {
                FirstPurchaseButtonStateCheck check = b.gameObject.AddComponent<FirstPurchaseButtonStateCheck>();
                check.firstPurchaseControl = control;
                check.number = n;
                check.type = i < 5 ? FirstPurchaseButtonStateCheck.PurchaseType.Car : FirstPurchaseButtonStateCheck.PurchaseType.Map;
                control.requireCheckItems.Add(check);
                if (i < 5)
                {
                    Make.UI("mask", b.transform).SetActive(false);
                    item.purchaseReward.AddListener(On<FirstPurchaseControl>(c => c.CarReward(n)));
                }
                else
                {
                    item.purchaseReward.AddListener(On<FirstPurchaseControl>(c => c.MapReward(n)));
                }
            }
            // Every item, cash or not, also gets the singleton's GiveFirstPurchaseReward, added
            // after its own reward listener.
            item.purchaseReward.AddListener(On<FirstPurchaseSingleton>(s => s.GiveFirstPurchaseReward()));
            if (item.isOutletPanel)
            {
                GetRewardAnim anim = Make.AddUI<GetRewardAnim>(names[i] + "Anim", b.transform);
                anim.gameObject.SetActive(false);
                item.ItemAniamtionEvenet.AddListener(anim.PlayAnim);
            }
            fill.cashButtons.Add(item);
            fill.cashButtonsIcons.Add(Spr(names[i]));
            // Purchase keys are the lower-cased names, such as fptruck7.
            fill.itemsPurchaseKey.Add(names[i].ToLowerInvariant());
            fill.itemsPurchasePrice.Add(prices[i]);
            fill.headerInfo.Add(heads[i]);
        }
        // FillInfos runs only once every list holds all seven entries.
        fill.FillInfos();
        return root;
    }
}
