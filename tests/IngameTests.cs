/*
 * These tests play the ingame scene, in level mode or free mode, through commands such as
 * enter/exit of a trigger zone by a named collider, click, key and wait. They then check the
 * Screen text, the Log, the saved user and level data, and the shared CarParkGameRule instance.
 * The fixed command sequences FillShovel, PourIntoTruck and UnloadTruck are replayed in order to
 * run one full mission: loader fills, loader pours into the truck, truck unloads. Time-based
 * assertions rest on the exact waits given, including the tenth of a second that StartIngame
 * spends before the first command.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Covers clock, control handover, cameras, parking, mission scoring, failure, pause and the free
/// mode of the ingame scene.
/// </summary>
public class IngameTests : SceneTest
{
    /// <summary>
    /// These are the parking cubes of the loader and truck clones, passed as the second argument of
    /// enter and exit commands.
    /// </summary>
    const string L = "Loader1(Clone)/ParkCube", T = "Truck1(Clone)/ParkCube";
    static readonly string[] FillShovel = { "enter LoaderClearZoneCenter " + L, "wait 2.1", "exit LoaderClearZoneCenter " + L };
    /// <summary>
    /// The shovel enters the truck bed while the loader holds in the unload zone, which moves the
    /// ore into the bed.
    /// </summary>
    static readonly string[] PourIntoTruck = { "enter LoaderUnloadZoneCenter " + L, "wait 2.1", "enter TruckBed Shovel", "wait 4",
        "exit TruckBed Shovel", "exit LoaderUnloadZoneCenter " + L };
    /// <summary>
    /// Two car-button clicks go loader to digger to truck, so the truck is driving when it enters
    /// its unload zone.
    /// </summary>
    static readonly string[] UnloadTruck = { "click ChangeCarButton", "click ChangeCarButton", "enter TruckUnloadZoneCenter " + T,
        "wait 2.1", "click UnloadButton", "wait 2.2", "exit TruckUnloadZoneCenter " + T };

    /// <summary>
    /// Every check goes through this single rule instance.
    /// </summary>
    static CarParkGameRule Rule => CarParkGameRule.single;

    /// <summary>
    /// The name must start a line after indentation and be followed by a space or the line end, so
    /// "Rain" does not match a "RainDrop" line or a name that appears inside another object's text.
    /// </summary>
    bool Shows(string name) => Regex.IsMatch(Screen, "^ *" + Regex.Escape(name) + "( |$)", RegexOptions.Multiline);

    // As the example's Main: a tenth of a second runs before the first command.
    void StartIngame()
    {
        Start("ingame");
        Do("wait 0.1");
    }

    void StartFree()
    {
        // Setup runs before the data changes, as in the level test below, so the scene starts with
        // three stars on levels 1 to 3 and free mode on.
        Example.Setup();
        for (int i = 1; i <= 3; i++)
            Main.Sington().GetNowLevelData(i).nowStars = 3;
        ModeInfo.GetSington().SetFreeMode(true);
        StartIngame();
    }

    /// <summary>
    /// Exactly the given vehicle may be controlled and exactly its map marker is enabled. The
    /// booleans are compared as arrays, so a failure shows all three at once. The camera must then
    /// follow that vehicle's CameraTarget child.
    /// </summary>
    static void AssertDriving(RCCCarControllerV2 car, MiniMapPoint point)
    {
        CarParkGameRule r = Rule;
        Assert.Equal(new[] { r.userCar == car, r.userLoader == car, r.userDigger == car },
            new[] { r.userCar.canControl, r.userLoader.canControl, r.userDigger.canControl });
        Assert.Equal(new[] { r.userCarMapPoint == point, r.userLoaderMapPoint == point, r.DiggerMapPoint == point },
            new[] { r.userCarMapPoint.enabled, r.userLoaderMapPoint.enabled, r.DiggerMapPoint.enabled });
        Assert.Same(car.transform.Find("CameraTarget"), r.followCamera.target);
    }

    [Fact]
    public void LevelStartsFromTheSavesWithTheLoaderInControl()
    {
        Example.Setup();
        Main.Sington().GetUserData().nowlevel = 2;
        Main.Sington().GetUserData().nowCar = "Truck2";
        StartIngame();
        // A black mask covers the level at first and is gone after a further 1.2 s.
        Assert.True(Shows("BlackMask"));
        Do("wait 1.2");
        foreach (string name in new[] { "Level2(Clone)", "Truck2(Clone)", "Loader1(Clone)", "Dump1(Clone)", "GuidePoint1(Clone)" })
            Assert.True(Shows(name), name);
        Assert.False(Shows("BlackMask"));
        AssertDriving(Rule.userLoader, Rule.userLoaderMapPoint);
        Assert.False(Rule.userDumpArea.transfer);
        // 1.3 s have passed (0.1 + 1.2) with the loader in control, and the clock counts down, so
        // level 2 began close to 210.
        Assert.InRange(Rule.time, 208.6f, 208.8f);
        Assert.Contains("Playlist: InGame", Log);
    }

    [Theory]
    [InlineData(false, "Level1(Clone)", 180f, -1f)]
    [InlineData(true, "Level_FreeMode(Clone)", 1f, 1f)]
    public void ClockCountsDownInLevelsAndUpInFreeMode(bool free, string layout, float start, float sign)
    {
        // Level 1 counts down from 180 and free mode counts up from 1. After 2.1 s, 180 - 177.85
        // gives 2.15 × -1 × -1, which lies in range.
        if (free)
            StartFree();
        else
            StartIngame();
        Do("wait 2");
        Assert.True(Shows(layout));
        Assert.Equal(free, Shows("FreeModeTip"));
        Assert.InRange((Rule.time - start) * sign, 2.1f, 2.2f);
    }

    [Fact]
    public void ClockStopsWithoutControlAndTimesOutOnce()
    {
        StartIngame();
        // Once the loader has held in the unload zone for 2.1 s, control is taken away and the
        // clock stops for the 3 s that follow.
        Do("enter LoaderUnloadZoneCenter " + L, "wait 2.1");
        float held = Rule.time;
        Do("wait 3");
        Assert.Equal(held, Rule.time);
        // Control returns on leaving the zone. The next wait stops 0.1 s before zero, so no
        // message shows yet.
        Do("wait 1", "exit LoaderUnloadZoneCenter " + L);
        // The invariant culture keeps a '.' decimal point in the command, whatever the machine's
        // locale.
        Do("wait " + (Rule.time - 0.1f).ToString(CultureInfo.InvariantCulture));
        Assert.False(Shows("InfoText"));
        Do("wait 0.2");
        Assert.Contains("InfoText  text=\"Time Out!\"", Screen);
        // The fail panel shows only some seconds after the Time Out message, and the timeout sound
        // must play only once.
        Assert.False(Shows("FailPanel"));
        Do("wait 1", "wait 3");
        Assert.True(Shows("FailPanel"));
        Assert.Single(Regex.Matches(Log, "Sound: TimeOut"));
    }

    [Fact]
    public void CarButtonAndChangeVehicleHandControlCameraAndMarker()
    {
        StartIngame();
        // The car button goes loader, digger, truck, while the ChangeVehicle notification brings
        // control back to the loader.
        Do("click ChangeCarButton");
        AssertDriving(Rule.userDigger, Rule.DiggerMapPoint);
        Do("click ChangeCarButton");
        AssertDriving(Rule.userCar, Rule.userCarMapPoint);
        Assert.True(Shows("TruckIcon"));
        NotificationCenter.DefaultCenter.PostNotification(Rule, "ChangeVehicle");
        AssertDriving(Rule.userLoader, Rule.userLoaderMapPoint);
    }

    [Fact]
    public void KdCameraZoneForcesViewOneAndHidesTheRainUntilExit()
    {
        StartIngame();
        // Entering again after an exit must work as the first entry did. Inside the zone, the
        // first-person view is forced and the rain hidden; leaving restores Camera1 and the rain.
        Do("enter KDCameraZone " + L, "exit KDCameraZone " + L, "enter KDCameraZone " + L);
        Assert.Equal("FirstPerson", Rule.followCamera.nowCamera.name);
        Assert.False(Shows("Rain"));
        Do("exit KDCameraZone " + L);
        Assert.Equal("Camera1", Rule.followCamera.nowCamera.name);
        Assert.True(Shows("Rain"));
    }

    [Theory]
    [InlineData(0, "LoaderFirstPerson")]
    [InlineData(1, "DiggerFirstPerson")]
    [InlineData(2, "TruckFirstPerson")]
    public void CameraButtonSkipsOtherVehiclesViewsAndViewsWithoutDataThenWraps(int carClicks, string own)
    {
        StartIngame();
        string views = "";
        // Zero, one or two clicks start the loader, digger or truck.
        for (int i = 0; i < carClicks; i++)
            Do("click ChangeCarButton");
        for (int i = 0; i < 4; i++)
        {
            Do("click CameraButton");
            views += Rule.followCamera.nowCamera.name + " ";
        }
        // Each vehicle meets only its own first-person view in the cycle, and the fourth click
        // wraps back to Camera1.
        Assert.Equal("FirstPerson Camera2 " + own + " Camera1 ", views);
    }

    [Fact]
    public void LoaderFillsTheTruckAndTheTruckUnloadCountsTheMission()
    {
        StartIngame();
        Do(FillShovel);
        Assert.True(Shows("ShovelPitOre"));
        // A full shovel sets the dump area's transfer flag, and pouring the ore into the truck
        // clears it.
        Assert.True(Rule.userDumpArea.transfer);
        Do(PourIntoTruck);
        Assert.False(Shows("ShovelPitOre"));
        Assert.True(Shows("TruckBedPitOre"));
        Assert.False(Rule.userDumpArea.transfer);
        Do(UnloadTruck);
        Assert.False(Shows("TruckBedPitOre"));
        Assert.Contains("MissionCountText  text=\"1\"", Screen);
        // Each of these level tips must be logged exactly once over the whole mission.
        foreach (string tip in new[] { "4", "5", "7" })
            Assert.Single(Regex.Matches(Log, "Show LevelTip1_" + tip));
    }

    [Theory]
    [InlineData("TruckUnloadZoneCenter", 15f, true)]
    [InlineData("TruckUnloadZoneCenter", 25f, false)]
    [InlineData("ExitZoneCenter", 40f, true)]
    [InlineData("ExitZoneCenter", 50f, false)]
    [InlineData("LoaderClearZoneCenter", 90f, true)]
    public void ParkingHoldsOnlyWithinTheZonesAngle(string zone, float angle, bool completes)
    {
        StartIngame();
        // Only the truck is turned. The zone's allowed angle lies between the passing and failing
        // values: 15 and 25 for the unload zone, 40 and 50 for the exit.
        Rule.userCar.transform.rotation = Quaternion.Euler(0, angle, 0);
        // The loader's cube passes through first; the truck's is still measured once it has left.
        Do("enter " + zone + " " + L, "enter " + zone + " " + T, "exit " + zone + " " + L, "wait 0.96");
        // At 0.96 s the park bar is half full only when the angle is allowed. After 1.1 s more,
        // the finished hold is logged.
        Assert.Equal(completes, Screen.Contains("ParkInfoBar  fill=0.50"));
        Do("wait 1.1");
        Assert.Equal(completes, Log.Contains("-----cankdCamera>>>"));
    }

    [Fact]
    public void ArrowTurnsRedToTheOtherTargetAndGreenBackWhenNoneIsLeft()
    {
        StartIngame();
        // The arrow turns red toward the other target. When that zone is deactivated, it returns
        // green to the truck's unload zone.
        Do("click GameRule ChangeToLookOther", "wait 1");
        Assert.Equal("LoaderClearZone", Rule.arrow.lookTarget.name);
        Assert.Equal(Color.red, Rule.arrow.model.material.color);
        Example.Find("LoaderClearZone").SetActive(false);
        Do("wait 2");
        Assert.Equal("TruckUnloadZone", Rule.arrow.lookTarget.name);
        Assert.Equal(Color.green, Rule.arrow.model.material.color);
    }

    [Fact]
    public void AutomaticStopSlidesTheCarOntoItsStop()
    {
        StartIngame();
        // The loader is placed exactly on the stop point, not just near it, and loses control.
        Do("enter AutoStopZone " + L, "wait 1.1");
        Assert.Equal(Example.Find("StopPoint").transform.position, Rule.userLoader.transform.position);
        Assert.False(Rule.userLoader.canControl);
    }

    [Fact]
    public void ParkingAtTheExitWinsStarsMoneyAndTheNextLevel()
    {
        StartIngame();
        Do(FillShovel);
        Do(PourIntoTruck);
        Do(UnloadTruck);
        Do("enter ExitZoneCenter " + T, "wait 7");
        // The time bonus is the whole seconds left times 3; for example, 150.7 s gives 450.
        int timeMoney = (int)Rule.time * 3;
        Assert.Contains("StarCountText  text=\"x3\"", Screen);
        Assert.Contains("StarMoneyText  text=\"300\"", Screen);
        Assert.Contains("TimeMoneyText  text=\"" + timeMoney + "\"", Screen);
        Assert.True(Shows("NextLevelButton"));
        // Money is 2000 at start, plus 300 for three new stars, plus the time bonus. Level 2 is
        // unlocked.
        Assert.Equal(2300 + timeMoney, Main.Sington().GetUserData().money);
        Assert.Equal(3, Main.Sington().GetNowLevelData(1).nowStars);
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
    }

    // Level 1: stars above g1st 30, g2st 65, g3st 100; 100 a new star.
    [Theory]
    [InlineData(30f, 0, 0, 0)]
    [InlineData(65f, 0, 1, 100)]
    [InlineData(100.5f, 1, 3, 200)]
    [InlineData(100f, 3, 2, 0)]
    public void StarsComeFromTimeLeftAndOnlyNewOnesPay(float time, int best, int stars, int starMoney)
    {
        StartIngame();
        Main.Sington().GetNowLevelData(1).nowStars = best;
        // Freezing first stops the clock, as in the clock test, so the time set next is the time
        // scored.
        Do("click GameRule SetVehicleFreeze");
        Rule.time = time;
        Do("click GameRule MissionComplete", "wait 4");
        // Star lines are counted only at exactly four spaces of indentation.
        Assert.Equal(stars, Regex.Matches(Screen, @"^    Star\d$", RegexOptions.Multiline).Count);
        Assert.Contains("StarMoneyText  text=\"" + starMoney + "\"", Screen);
        // For 100.5 with best 1: 3 stars, 2 new ones pay 200, and money is 2000 + 200 + 100 × 3 =
        // 2500. The saved stars never drop below the old best.
        Assert.Equal(2000 + starMoney + (int)time * 3, Main.Sington().GetUserData().money);
        Assert.Equal(Math.Max(best, stars), Main.Sington().GetNowLevelData(1).nowStars);
    }

    [Theory]
    [InlineData("click GameRule CarDead", 2, "Your vehicle crashed!")]
    [InlineData("enter OutOfBoundsZoneCenter " + T, 1, "Your vehicle crashed!")]
    [InlineData("exit GoodTriger Goods", 16, "All the goods lost!")]
    public void CrashOrLostGoodsFailOnce(string command, int times, string message)
    {
        StartIngame();
        // The failing event is repeated, with 16 goods leaving the trigger, yet the failure must
        // be reported once, with one sound.
        for (int i = 0; i < times; i++)
            Do(command);
        Do("wait 8");
        Assert.Contains("InfoText  text=\"" + message + "\"", Screen);
        Assert.True(Shows("FailPanel"));
        Assert.Single(Regex.Matches(Log, "Sound: TimeOut"));
    }

    [Fact]
    public void LoadersWayShowsTipEightTakesTheArrowToTheTruckAndFadesTheOres()
    {
        StartIngame();
        // Driving the loader's way through the stone and clear zones and into the arrow cube
        // points the arrow at the truck.
        Do("enter LoaderStoneZoneCenter " + L, "wait 6.1", "enter LoaderClearZoneCenter " + L, "wait 6.1", "enter ArrowCube Loader1(Clone)");
        Arrow arrow = Rule.arrowTrigger.GetArrowComponent;
        Assert.Same(Rule.userCar.transform, arrow.target);
        Rule.userLoader.transform.position = new Vector3(0, 0, 8);
        Do("enter LoaderUnloadZoneCenter " + L, "wait 10.1");
        // After the unload-zone hold, the arrow sits 3 above the loader, which was moved to (0, 0,
        // 8), and the ores fade with tip 8.
        Assert.Equal(new Vector3(0, 3, 8), arrow.transform.position);
        Assert.True(Shows("FadeEffect"));
        Assert.Contains("Show LevelTip1_8", Log);
        // After the truck's unload, the arrow no longer follows a target.
        Do("enter TruckUnloadZoneCenter " + T, "wait 6.1");
        Assert.Null(arrow.followtarget);
    }

    [Fact]
    public void PauseStopsTimeAndResumeGoesOn()
    {
        StartIngame();
        Do("click PauseButton");
        float held = Rule.time;
        Do("wait 1");
        Assert.True(Shows("PausePanel"));
        Assert.Equal(held, Rule.time);
        Do("click ResumeButton", "wait 1");
        Assert.False(Shows("PausePanel"));
        // After resuming, the clock must fall by more than 0.9 in the next second.
        Assert.True(Rule.time < held - 0.9f);
    }

    [Theory]
    [InlineData("click GameRule SetVehicleFreeze")]
    [InlineData("click GameRule MissionComplete")]
    public void PauseIsRefusedWithNothingControlledOrAfterAWin(string command)
    {
        StartIngame();
        // Pause is refused once no vehicle is controlled and after a win.
        Do(command, "click PauseButton");
        Assert.False(Shows("PausePanel"));
    }

    [Theory]
    [InlineData(1, "click PauseMenuButton", "Cover", 1)]
    [InlineData(1, "click LevelSelectButton", "Garage", 1)]
    [InlineData(1, "click RestartButton", "ingame", 1)]
    [InlineData(1, "click GameRule OnNextLevel", "Garage", 2)]
    [InlineData(6, "click GameRule OnNextLevel", "Cover", 6)]
    public void PauseAndWinButtonsLeaveTheLevel(int level, string command, string scene, int levelAfter)
    {
        Example.Setup();
        Main.Sington().GetUserData().nowlevel = level;
        StartIngame();
        // After a win on level 6, the next-level command goes to Cover and the level stays 6. On
        // level 1 it goes to the Garage with level 2.
        Do("click PauseButton", command, "wait 1");
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(levelAfter, Main.Sington().GetUserData().nowlevel);
    }

    [Fact]
    public void FreeModeCheckpointsCountRefillAndPayOnExit()
    {
        StartFree();
        // Regex.Matches counts every "CheckPoint" text anywhere on screen. Two remain after three
        // are passed, and four show again after the fourth, so the set refills.
        Do("enter CheckPoint1 " + L, "enter CheckPoint2 " + L, "enter CheckPoint3 " + L);
        Assert.Equal(2, Regex.Matches(Screen, "CheckPoint").Count);
        Do("enter CheckPoint4 " + L);
        Assert.Equal(4, Regex.Matches(Screen, "CheckPoint").Count);
        Assert.Contains("GuideNumText  text=\"4\"", Screen);
        Do("click PauseButton", "click ExitButton", "wait 1");
        // The four checkpoints pay 800 on exit: 2000 + 800 = 2800.
        Assert.Contains("FreeTotalText  text=\"800\"", Screen);
        Assert.Equal(2800, Main.Sington().GetUserData().money);
    }

    [Fact]
    public void RideBoardsAndLeavesThePickupAfterTheFade()
    {
        StartIngame();
        VehicleController pickup = Example.Find("Pickup").GetComponent<VehicleController>();
        // The pickup can be used only after the boarding fade, between 0.9 and 1.1 s after V, and
        // it is left again 1.1 s after C.
        Do("key V", "wait 0.9");
        Assert.False(pickup.isCanUse);
        Do("wait 0.2");
        Assert.True(pickup.isCanUse);
        Do("key C", "wait 1.1");
        Assert.False(pickup.isCanUse);
    }

    [Fact]
    public void TransmissionCarriesTheTruckAndPointsToTheExit()
    {
        StartIngame();
        // Holding the truck in the transmission zone takes its control and points the arrow to the
        // exit marker.
        Do("click ChangeCarButton", "click ChangeCarButton", "enter TransmissionZoneCenter " + T, "wait 2.1");
        Assert.False(Rule.userCar.canControl);
        Assert.True(Shows("ExitMarker"));
        Assert.Equal("ExitMarker", Rule.arrowTrigger.GetArrowComponent.target.name);
        Do("wait 30", "exit GoodTriger Goods");
        // After 30 s the truck is carried to (0, 0, 80), and one lost item updates the goods text.
        Assert.Equal(new Vector3(0, 0, 80), Rule.userCar.transform.position);
        Assert.Contains("GoodsText  text=\" 16 t\"", Screen);
    }
}
