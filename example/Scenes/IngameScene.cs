/*
 * Registers the "ingame" scene's builder along with the prefabs and resources that the scene's
 * components load by path. These are one vehicle per Car key, one layout per LevelData key plus
 * the free-mode layout, the park bar, the truck textures and the tip objects. Build then assembles
 * the scene around a single CarParkGameRule. It fills the rule's and the UI controller's fields
 * with the camera, widgets, panels, arrows, zones and props, and binds the buttons to the rule's
 * methods. Car, Level and Zone all place their parts with At and Trigger, so every zone is an
 * object on the x–z plane at height 0, mostly carrying a trigger BoxCollider. Build is only
 * reached through the registration in Register, which sets barrier before that registration, so
 * the barrier spot always gets it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The in-game scene "ingame" (CarParkGameRule, its UI, camera, arrows, zones and props) and the
// resources it loads: the vehicles "Bus/<car key>", the level layouts, the park bar and the tips.
public static class IngameScene
{
    /// <summary>
    /// Both are made once in Register. eatEffect goes to every free-mode checkpoint, and barrier
    /// goes to the BarrierSpot prop in Build.
    /// </summary>
    static GameObject eatEffect, barrier;

    public static void Register()
    {
        Host.RegisterScene("ingame", Build);
        // The effect carries a DelayDistroy of one second, against the five seconds given to the
        // Smoke prop in Build.
        eatEffect = Host.Prefab(() => Make.Obj("EatEffect").AddComponent<DelayDistroy>().gameObject);
        eatEffect.GetComponent<DelayDistroy>().dalaySecond = 1f;
        barrier = Host.Prefab(() => Make.Obj("Barrier"));
        Main main = Main.Sington();
        // Registers one vehicle per Car key, under "Bus/" plus the key itself. Car picks the kind
        // of vehicle from whether the key contains "Truck" or "Loader".
        foreach (string key in main.GetKeysBySchema("Car"))
        {
            string k = key;
            Host.RegisterResource("Bus/" + k, Host.Prefab(() => Car(k)));
        }
        foreach (string key in main.GetKeysBySchema("LevelData"))
        {
            // Drops the first five characters and prefixes "Level", so the key "level3" becomes
            // the resource "Level/Level3". The dropped part is not compared with "level", and a
            // key shorter than five characters makes Substring throw.
            string n = "Level" + key.Substring("level".Length);
            Host.RegisterResource("Level/" + n, Host.Prefab(() => Level(n, false)));
        }
        // The free-mode layout has no LevelData key and is the only layout built with free set to
        // true.
        Host.RegisterResource("Level/Level_FreeMode", Host.Prefab(() => Level("Level_FreeMode", true)));
        Host.RegisterResource("ParkInfo", Host.Prefab(() =>
        {
            GameObject go = Make.UI("ParkInfo");
            // The bar is an image on a child of the same UI object that holds ParkInfo.
            go.AddComponent<ParkInfo>().bar = Make.Image("ParkInfoBar", go.transform, 0f);
            return go;
        }));
        // RandomPartyBus's textures for truck number 0 (the rule's truckNum), paints and wheels 1 to 4.
        for (int i = 1; i <= 4; i++)
        {
            // Each texture is 1×1 and named after its file, so i = 2 registers
            // "CarTex/truck_00_02" named "truck_00_02" and "CarTex/truck_wheel02" named
            // "truck_wheel02".
            Host.RegisterResource("CarTex/truck_00_0" + i, new Texture2D(1, 1) { name = "truck_00_0" + i });
            Host.RegisterResource("CarTex/truck_wheel0" + i, new Texture2D(1, 1) { name = "truck_wheel0" + i });
        }
        // Tip objects are bare and registered under their own names, with no folder prefix.
        foreach (string tip in new[] { "LevelTip1_4", "LevelTip1_5", "LevelTip1_6", "LevelTip1_7", "LevelTip1_8", "GuidePoint1" })
        {
            string t = tip;
            Host.RegisterResource(t, Host.Prefab(() => Make.Obj(t)));
        }
    }

    /// <summary>
    /// Makes a child of parent at local (x, 0, z); every zone, marker and pickup in this file is
    /// placed through here at height 0.
    /// </summary>
    static GameObject At(string name, GameObject parent, float x, float z)
    {
        GameObject go = Make.Obj(name, parent);
        go.transform.localPosition = new Vector3(x, 0, z);
        return go;
    }

    /// <summary>
    /// Adds a BoxCollider marked as a trigger, so in Unity it raises trigger events instead of
    /// blocking bodies. The default x and z of 0 put it on the parent's origin.
    /// </summary>
    static GameObject Trigger(string name, GameObject parent, float x = 0, float z = 0)
    {
        GameObject go = At(name, parent, x, z);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    /// <summary>
    /// The ore child is named after the pit with "Ore" appended, and it starts inactive.
    /// </summary>
    static PitArea Pit(string name, GameObject parent)
    {
        PitArea pit = Make.Obj(name, parent).AddComponent<PitArea>();
        pit.ore = Make.Obj(name + "Ore", pit.gameObject);
        pit.ore.SetActive(false);
        return pit;
    }

    // A vehicle: the controller, body, minimap point, camera target and the ParkCube the zones
    // count; trucks carry the tipping bed and the goods, loaders the shovel.
    static GameObject Car(string key)
    {
        GameObject car = Make.Obj(key);
        car.tag = "Player";
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>();
        // The controller is added with canControl false, and nothing in this prefab turns it on.
        car.AddComponent<RCCCarControllerV2>().canControl = false;
        car.AddComponent<MiniMapPoint>();
        // The camera target sits 2 units above the car's origin. The ParkCube trigger sits on the
        // origin itself.
        Make.Obj("CameraTarget", car).transform.localPosition = new Vector3(0, 2, 0);
        Trigger("ParkCube", car);
        // "Truck" is tested first, so a key containing both words builds a truck. A key containing
        // neither word gets only the common parts above.
        if (key.Contains("Truck"))
        {
            // The bed trigger sits 2 units behind the origin. It holds the DumpTruckArea with its
            // pit and the goods trigger tagged "Goods", and TruckAni is given the bed's transform.
            GameObject bed = Trigger("TruckBed", car, 0, -2);
            DumpTruckArea area = bed.AddComponent<DumpTruckArea>();
            area.pitArea = Pit("TruckBedPit", bed);
            car.AddComponent<TruckAni>().bed = bed.transform;
            GameObject goods = Trigger("GoodTriger", bed);
            goods.AddComponent<GoodTriger>();
            Trigger("Goods", goods).tag = "Goods";
        }
        else if (key.Contains("Loader"))
        {
            car.AddComponent<SnowClearer>();
            car.AddComponent<LoaderAutoLoad>();
            car.AddComponent<LoaderJointAnimator>();
            car.AddComponent<VehiclePositionAiControl>();
            // The shovel trigger sits 3 units ahead of the origin. Its spill object starts
            // inactive, like the pit's ore.
            GameObject shovel = Trigger("Shovel", car, 0, 3);
            LoaderArea area = shovel.AddComponent<LoaderArea>();
            area.pitArea = Pit("ShovelPit", shovel);
            area.partices = Make.Obj("OreSpill", shovel);
            area.partices.SetActive(false);
        }
        // Separates the kinds along x: a key containing "Truck" starts at 0, one containing
        // "Loader" at 5, and any other at 10.
        car.transform.position = new Vector3(key.Contains("Truck") ? 0 : key.Contains("Loader") ? 5 : 10, 0, 0);
        return car;
    }

    // A parking zone: the centre trigger counts ParkCubes; each message is a ParkArea of its own,
    // the later ones completing 4 s after the one before.
    static GameObject Zone(string name, GameObject parent, float x, float z, params string[] messages)
    {
        GameObject zone = At(name, parent, x, z);
        // Every ParkArea of the zone gets this same centre and an empty Sides array.
        ParkTriger center = Trigger(name + "Center", zone).AddComponent<ParkTriger>();
        Make.Obj("effect", zone);
        // Completion times start at 2 s and grow by 4, so three messages complete at 2, 6 and 10
        // s. With no messages the zone has a centre trigger but no ParkArea.
        float time = 2f;
        foreach (string message in messages)
        {
            ParkArea area = zone.AddComponent<ParkArea>();
            area.center = center;
            area.Sides = new ParkTriger[0];
            area.completeTime = time;
            area.ParkCompleteSendMessge = message;
            time += 4f;
        }
        return zone;
    }

    static GameObject Level(string name, bool free)
    {
        GameObject level = Make.Obj(name);
        // The loader's ore pile is the red arrow's target, the truck's unload and exit the green one's.
        // Before the pile the loader starts its loading work, empty, crank down; loaded, it takes the
        // guide arrow to the truck; its pours done, the ores fade; the truck's unload lets the arrow go.
        Zone("LoaderStoneZone", level, 20, 24, "LoaderBeginClearMission", "LoaderBeginStone");
        // Only the loader's clear zone has its MissionNode marked as isOther.
        Zone("LoaderClearZone", level, 20, 30, "LoaderClearMissionOver", "EndLoaderLoad").AddComponent<MissionNode>().isOther = true;
        Zone("LoaderUnloadZone", level, 0, 8, "LoaderBeginUnloadMission", "LoaderUnloadMissionOver", "UnloadOres");
        Zone("TruckUnloadZone", level, -30, 60, "DumpTruckBeginUnloadMission", "HideArrow").AddComponent<MissionNode>();
        // Out of the play area: a vehicle held there crashes.
        Zone("OutOfBoundsZone", level, -60, 0, "OutSide");
        if (free)
        {
            GameObject points = Make.Obj("FreeModePoints", level);
            FreeModeRandomPoint random = points.AddComponent<FreeModeRandomPoint>();
            random.points = new List<GameObject>();
            random.usingPoins = new List<GameObject>();
            // totalPoints equals the five checkpoints created below, and changePointsNumber is 3.
            random.totalPoints = 5;
            random.changePointsNumber = 3;
            random.startPoint = points.transform;
            for (int i = 1; i <= 5; i++)
            {
                // The checkpoints stand at z 40 with x at 15, 30, 45, 60 and 75, and all start
                // inactive.
                GameObject point = Trigger("CheckPoint" + i, points, i * 15, 40);
                point.AddComponent<GuideNodeReward>().eatEffect = eatEffect;
                point.SetActive(false);
                random.points.Add(point);
            }
        }
        else
        {
            // Zone gives ParkComplete 2 s and MissionComplete 6 s. The loop below sets both back
            // to 2 s and turns on needDir, so both complete at the same time.
            GameObject exit = Zone("ExitZone", level, 0, 100, "ParkComplete", "MissionComplete");
            exit.AddComponent<MissionNode>();
            foreach (ParkArea area in exit.GetComponents<ParkArea>())
            {
                area.needDir = true;
                area.completeTime = 2f;
            }
        }
        return level;
    }

    // A UI piece UITween shows and hides by name; it hides itself when it first wakes.
    static GameObject Piece(string name, Transform parent, string tween)
    {
        GameObject go = Make.UI(name, parent);
        UITween t = go.AddComponent<UITween>();
        t.tweenName = tween;
        t.startHidden = true;
        return go;
    }

    static GameObject Panel(string name, Transform parent)
    {
        GameObject go = Make.UI(name, parent);
        // Panels are built inactive, and their children stay hidden until the panel is activated.
        go.SetActive(false);
        return go;
    }

    static void Build()
    {
        CarParkGameRule rule = Make.Add<CarParkGameRule>("GameRule");
        // Each tip list gets eight entries, indices 0 to 7, all starting false.
        for (int i = 0; i < 8; i++)
        {
            rule.hasShowLevelOneTipList.Add(false);
            rule.hasShowLevelTwoTipList.Add(false);
        }

        GameObject cam = Make.Obj("MainCamera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        SmoothFollow follow = cam.AddComponent<SmoothFollow>();
        // Sets isFirstPerson from the name's ending. FirstPerson, TruckFirstPerson,
        // LoaderFirstPerson and DiggerFirstPerson are first person; Camera1, Camera2, Camera5 and
        // Dead are not. Camera5 and Dead do not appear in the rule's cameraList.
        foreach (string n in new[] { "Camera1", "FirstPerson", "Camera2", "Camera5", "Dead", "TruckFirstPerson", "LoaderFirstPerson", "DiggerFirstPerson" })
        {
            follow.cameras.Add(new SmoothFollowData { name = n, isFirstPerson = n.EndsWith("FirstPerson") });
        }
        rule.followCamera = follow;
        // View 1 (KDCamera's) is first person in any vehicle; "Camera3" has no view data, so the cycle skips it.
        rule.cameraList = new[] { "Camera1", "FirstPerson", "Camera2", "TruckFirstPerson", "LoaderFirstPerson", "DiggerFirstPerson", "Camera3" };

        // UI
        Transform ui = Make.UI("IngameUI").transform;
        // One CarParkUICtrl on the UI root collects the widgets built below, and the rule reaches
        // them through uiCtrl.
        CarParkUICtrl ctrl = ui.gameObject.AddComponent<CarParkUICtrl>();
        rule.uiCtrl = ctrl;
        GameObject roots = Make.UI("ControlRoots", ui);
        ctrl.controlRoots = roots.transform;
        // The pause, camera and vehicle buttons start hidden under this inactive root.
        roots.SetActive(false);
        Make.Button("PauseButton", roots.transform, rule.ShowPause);
        Make.Button("CameraButton", roots.transform, rule.CameraNextChange);
        // No click handler is bound here. The ThreeStateButton_CarChoose on the button holds the
        // truck, loader and digger icons, in that order.
        Button carButton = Make.Button("ChangeCarButton", roots.transform, null);
        ThreeStateButton_CarChoose choose = carButton.gameObject.AddComponent<ThreeStateButton_CarChoose>();
        choose.stateIcons = new[] { Make.UI("TruckIcon", carButton.transform), Make.UI("LoaderIcon", carButton.transform), Make.UI("DiggerIcon", carButton.transform) };
        ctrl.changeCarButton = choose;
        // The lever panel goes with vehicle switches; the crank and shovel modes stay visible apart
        // from it, since the loader's unload shows shovel mode while the panel is off.
        ctrl.loaderSliderControl = Make.UI("LoaderSliderControl", ui);
        Make.Slider("LoaderLever", ctrl.loaderSliderControl.transform);
        ctrl.crankMode = Make.UI("CrankMode", ui);
        ctrl.crankSlider = Make.Slider("CrankSlider", ctrl.crankMode.transform);
        ctrl.CrankDown = Make.UI("CrankDown", ctrl.crankMode.transform);
        ctrl.shovelMode = Make.UI("ShovelMode", ui);
        Piece("ShovelSliderMask", ui, "ShovelSliderMask");
        ctrl.infoText = Make.Text("InfoText", ui);
        // The info, reward and free-reward texts start inactive. The goods text starts active.
        ctrl.infoText.gameObject.SetActive(false);
        ctrl.goodsText = Make.Text("GoodsText", ui);
        // The guide count and the mission count both start at "0".
        rule.guideNumText = Make.Text("GuideNumText", ui, "0");
        ctrl.missionInfo = Make.UI("MissionInfo", ui).AddComponent<MissionInfo>();
        ctrl.missionInfo.countText = Make.Text("MissionCountText", ctrl.missionInfo.transform, "0");
        ctrl.rewardText = Make.Text("RewardText", ui);
        ctrl.rewardText.gameObject.SetActive(false);
        ctrl.freeRewardText = Make.Text("FreeRewardText", ui);
        ctrl.freeRewardText.gameObject.SetActive(false);
        rule.unloadBtn = Make.Button("UnloadButton", ui, rule.PressUnloadBtn);
        // This UITween is not given startHidden the way the Piece objects are.
        rule.unloadBtn.gameObject.AddComponent<UITween>().tweenName = "UnLoadff";
        Piece("FreeModeTip", ui, "FreeModeTip");
        rule.blackmask = Make.Image("BlackMask", ui).gameObject;

        // Inside the win panel, the over banner, the three stars (tweens Star1 to Star3), the info
        // and the button groups are all Pieces.
        GameObject win = Panel("WinPanel", ui);
        ctrl.winPanel = win;
        Piece("WinOver", win.transform, "winOver");
        for (int i = 1; i <= 3; i++)
        {
            Piece("Star" + i, win.transform, "Star" + i);
        }
        // WinInfo holds both result groups. LevelResult has the money, star, time and guide texts
        // for levels; FreeResult has the count, money and total texts for free mode.
        Transform info = Piece("WinInfo", win.transform, "wininfo").transform;
        ctrl.levelResult = Make.UI("LevelResult", info);
        Transform lr = ctrl.levelResult.transform;
        ctrl.starMoneyText = Make.Text("StarMoneyText", lr);
        ctrl.timeMoneyText = Make.Text("TimeMoneyText", lr);
        ctrl.starCountText = Make.Text("StarCountText", lr);
        ctrl.timeText = Make.Text("TimeText", lr);
        ctrl.levelMoneyText = Make.Text("LevelMoneyText", lr);
        ctrl.guideText = Make.Text("GuideText", lr);
        ctrl.freeResult = Make.UI("FreeResult", info);
        ctrl.freeCountText = Make.Text("FreeCountText", ctrl.freeResult.transform);
        ctrl.freeMoneyText = Make.Text("FreeMoneyText", ctrl.freeResult.transform);
        ctrl.freeTotalText = Make.Text("FreeTotalText", ctrl.freeResult.transform);
        // The next-level button sits in the "winOver2" piece, and the menu and retry buttons in
        // "winOver3".
        Make.Button("NextLevelButton", Piece("WinButtons", win.transform, "winOver2").transform, rule.OnNextLevel);
        Transform winMenu = Piece("WinMenuButtons", win.transform, "winOver3").transform;
        Make.Button("WinMenuButton", winMenu, rule.OnMenu);
        Make.Button("WinRetryButton", winMenu, rule.OnReset);

        GameObject fail = Panel("FailPanel", ui);
        ctrl.failPanel = fail;
        // Retry and menu on the fail panel call the same rule methods as the win panel's buttons.
        Make.Button("FailRetryButton", fail.transform, rule.OnReset);
        Make.Button("FailMenuButton", fail.transform, rule.OnMenu);

        GameObject pause = Panel("PausePanel", ui);
        ctrl.pausePanel = pause;
        Make.Button("ResumeButton", pause.transform, rule.HidePause);
        Make.Button("PauseMenuButton", pause.transform, rule.OnMenu);
        Make.Button("LevelSelectButton", pause.transform, rule.OnLevelSelect);
        Make.Button("RestartButton", pause.transform, rule.OnReset);
        Make.Button("ExitButton", pause.transform, rule.OnExit);

        // Mission arrows and the mission.
        rule.ingameMission = Make.Add<InGameMission>("Mission");
        rule.arrow = Make.Add<MissionArrow>("MissionArrow");
        rule.arrow.model = Make.Add<MeshRenderer>("MissionArrowModel", rule.arrow.transform);
        // The arrow model and the props below get new Standard materials created at build time.
        rule.arrow.model.material = new Material(Shader.Find("Standard"));
        ArrowTriger arrowCube = Trigger("ArrowCube", null, 0, 20).AddComponent<ArrowTriger>();
        arrowCube.arrow = Make.Add<Arrow>("GuideArrow").gameObject;
        arrowCube.arrow.SetActive(false);
        // ExitMarker is placed at x 0, z 100, the same coordinates that ExitZone has within a
        // level. It starts inactive, like the guide arrow.
        arrowCube.exit = At("ExitMarker", null, 0, 100);
        arrowCube.exit.SetActive(false);
        rule.arrowTrigger = arrowCube;
        rule.finalPoint = Make.Obj("FinalPoint");
        // The final point starts inactive.
        rule.finalPoint.SetActive(false);

        // Scene zones: camera zone, automatic stop, transmission, ride.
        KDCamera kd = Trigger("KDCameraZone", null, -10, 40).AddComponent<KDCamera>();
        kd.rain = Make.Obj("Rain");
        AutomaticStop stop = Trigger("AutoStopZone", null, -30, 50).AddComponent<AutomaticStop>();
        // The stop point is a child placed 10 units along z from the stop zone.
        stop.StopPosition = At("StopPoint", stop.gameObject, 0, 10).transform;
        TransmissionControl transmission = Make.Add<TransmissionControl>("Transmission");
        transmission.transform.position = new Vector3(40, 0, 0);
        transmission.endPoint = At("TransmissionEnd", null, 40, 80).transform;
        // The transmission's zone is a child on its own origin. It sends TransmissionMove with
        // Zone's first completion time of 2 s, while the transmission's end point is 80 units
        // further along z.
        Zone("TransmissionZone", transmission.gameObject, 0, 0, "TransmissionMove");
        GoUpTriger ride = Trigger("RideZone", null, 30, -10).AddComponent<GoUpTriger>();
        // The ride zone's car is a separate Pickup object 2 units along x from the zone, carrying
        // a VehicleController.
        ride.car = At("Pickup", null, 32, -10);
        ride.car.AddComponent<VehicleController>();

        // Props.
        GameObject props = Make.Obj("Props");
        LampCull lamp = Make.Add<LampCull>("Lamp", props.transform);
        lamp.light = Make.Add<Projector>("LampProjector", lamp.transform);
        Make.Add<Light>("PartyLight", props.transform).gameObject.AddComponent<LightChange>();
        MeshRenderer sign = Make.Add<MeshRenderer>("PaiSign", props.transform);
        sign.sharedMaterial = new Material(Shader.Find("Standard")) { name = "PaiSign" };
        sign.gameObject.AddComponent<Pai>();
        Make.Add<DelayDistroy>("Smoke", props.transform).dalaySecond = 5f;
        // The barrier spot's replacement is the barrier prefab made in Register.
        Make.Add<Replace>("BarrierSpot", props.transform).replaceObj = barrier;
        GameObject bus = Make.Obj("PartyTruck", props);
        // The party truck's controller is also added with canControl false.
        bus.AddComponent<RCCCarControllerV2>().canControl = false;
        RandomPartyBus party = bus.AddComponent<RandomPartyBus>();
        party.body = new Material(Shader.Find("Standard")) { name = "PartyTruckBody" };
        party.wheel = new Material(Shader.Find("Standard")) { name = "PartyTruckWheel" };
    }
}
