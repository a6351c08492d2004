/*
 * These tests play the Garage scene through SceneTest's Start and Do commands, then check three
 * things: the indented Screen text, the Log, and the saved data read through Main.Sington(). Part
 * and Cells cut objects and strip cells out of that screen text, and Car and Money read the saved
 * car records and the player's money at the moment they are called. Every test calls Start before
 * its first command. Several tests chain steps whose money figures build on the 2000 the player
 * has at the start, so the order of steps inside a test matters.
 */
using System;
using System.Linq;
using GameDataEditor;
using UnityEngine;
using Xunit;

/// <summary>
/// The Garage scene played from the example, and the rules it rests on.
/// </summary>
public class GarageTests : SceneTest
{
    // The lines of the first object of that name on the screen, with everything under it; "" if not shown.
    public static string Part(string screen, string name)
    {
        // Each screen line is one object, and its leading spaces give its depth, so the whole tree
        // can be walked line by line.
        string[] lines = screen.Split('\n');
        // A line matches when it is exactly the name, or the name followed by the two spaces that
        // come before properties such as sprite= or text=. So "Cell_1" never matches the line
        // "Cell_10  sprite=...", and only the first match in screen order is used.
        int at = Array.FindIndex(lines, l => l.Trim() == name || l.Trim().StartsWith(name + "  "));
        if (at < 0)
            return "";
        // The depth is the count of leading whitespace characters; "    Cell_0_0" gives 4.
        int depth = lines[at].Length - lines[at].TrimStart().Length;
        // The first line is always kept. Later lines are kept only while they are indented deeper
        // than it, so the cut stops at the first sibling or shallower line, including an empty
        // one.
        var part = lines.Skip(at).TakeWhile((l, i) => i == 0 || l.Length - l.TrimStart().Length > depth);
        return string.Join("\n", part);
    }

    // The names of the cells shown in a strip, in order.
    static string[] Cells(string strip)
    {
        // The whole trimmed line is kept, not just the name, so the expected arrays in the tests
        // compare the full line text. Cells nested at any depth under the strip are included, in
        // screen order.
        return strip.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("Cell_")).ToArray();
    }

    /// <summary>
    /// The record is found by its Key among the "Car" data and read after the commands have run, so
    /// asserts see the saved state.
    /// </summary>
    static GDECarData Car(string key) => Main.Sington().GetAnyData<GDECarData>("Car").Find(c => c.Key == key);

    /// <summary>
    /// Read fresh on each use, so a check after a purchase sees the balance the purchase left.
    /// </summary>
    static int Money => Main.Sington().GetUserData().money;

    [Fact]
    public void OpeningShowsEachGroupsSavedCarAndTheCarGroupsStrip()
    {
        // Each group's space must hold its saved car and exactly one clone, so no leftover model
        // from another car stays beside it.
        Start("Garage");
        foreach (var (group, car) in new[] { ("Loader", "Loader1"), ("Car", "Truck1"), ("Dump", "Dump1") })
        {
            string space = Part(Screen, "BusSpace_" + group);
            Assert.Contains(car + "(Clone)", space);
            Assert.Single(space.Split('\n'), l => l.EndsWith("(Clone)"));
        }
        string strip = Part(Screen, "BuyCarScroller");
        // Only Truck1 is owned at the start, so Cell_0_0 has no lock mark while Cell_1_1 does. The
        // gift badge marks Cell_20_6 but not its neighbour Cell_19_5.
        Assert.Contains("sprite=Truck1", Part(strip, "Cell_0_0"));
        Assert.DoesNotContain("CarLockMark", Part(strip, "Cell_0_0"));
        Assert.Contains("CarLockMark", Part(strip, "Cell_1_1"));
        Assert.Contains("GiftBadge", Part(strip, "Cell_20_6"));
        Assert.DoesNotContain("GiftBadge", Part(strip, "Cell_19_5"));
        Do("click PaintTab");
        string paints = Part(Screen, "PaintScroller");
        // The paint strip shows five cells. The second number in a cell name runs 2, 3, 0, 1, 2,
        // so it restarts at 0 after each full copy of the paint list.
        Assert.Equal(new[] { "Cell_2_2", "Cell_3_3", "Cell_4_0", "Cell_5_1", "Cell_6_2" }, Cells(paints));
        Assert.DoesNotContain("ItemLockMark", Part(paints, "Cell_4_0"));
        Assert.Contains("ItemLockMark", Part(paints, "Cell_5_1"));
    }

    [Fact]
    public void ChangeCarGoesCarToDumpToLoaderToCar()
    {
        Start("Garage");
        // nowAngle is checked to one decimal place after the one-second wait that each change
        // gets.
        var ring = Example.Find("RotateCircle").GetComponent<CiecleSelfRotation>();
        string[] groups = { "Loader", "Car", "Dump" };
        // Starting from the Car group, the button cycles Dump, Loader, Car, and the ring turns to
        // 240, 0 and then 120 degrees.
        foreach (var (group, icon, angle) in new[] { ("Dump", "Dump1", 240f), ("Loader", "Loader1", 0f), ("Car", "Truck1", 120f) })
        {
            Do("click ChangeCarButton", "wait 1");
            Assert.Contains("sprite=" + icon, Part(Screen, "Cell_0_0"));
            // The wheel tab is offered for every group except Dump.
            Assert.Equal(group != "Dump", Screen.Contains("WheelTab"));
            Assert.Equal(angle, ring.nowAngle, 1);
            foreach (string g in groups)
                Assert.Equal(g == group, Example.Find("TouchRota_" + g).GetComponent<CarTouchRota>().canRota);
            // Only the first characters are compared, so with icon "Dump1" only buses whose
            // CarName starts with 'D' may refresh.
            foreach (PartyBus bus in UnityEngine.Object.FindObjectsOfType<PartyBus>())
                Assert.Equal(bus.CarName[0] == icon[0], bus.canFresh);
        }
    }

    [Fact]
    public void TappingOrDraggingToACarShowsItsLockPanelAndStats()
    {
        Start("Garage");
        // Tapping a cell centres it, with two cells on each side, so Cell_20_6 now comes in before
        // Cell_0_0.
        Do("click Cell_1_1");
        Assert.Equal(new[] { "Cell_20_6", "Cell_0_0", "Cell_1_1", "Cell_2_2", "Cell_3_3" }, Cells(Part(Screen, "BuyCarScroller")));
        Assert.Contains("Truck2(Clone)", Part(Screen, "BusSpace_Car"));
        string carLock = Part(Screen, "CarLock");
        // Truck2 is offered for 2000 in cash or $1.99, with no ad unlock. The stats bars switch to
        // the selected car even while it is locked.
        Assert.Contains("CarNeedMoney  text=\"2000\"", carLock);
        Assert.Contains("CarNeedRealMoney  text=\"$1.99\"", carLock);
        Assert.DoesNotContain("WatchAdUnlockButton", carLock);
        Assert.Contains("PlayLocked", Screen);
        Assert.Contains("SpeedBar  fill=0.40", Screen);
        Assert.Contains("HandlingMaxBar  fill=0.65", Screen);
        // The drag counts cells from the current one: Truck2 plus 3 cells is Truck5.
        Do("drag BuyCarScroller 3");
        Assert.Contains("Truck5(Clone)", Part(Screen, "BusSpace_Car"));
        // Equal rather than Contains proves that the lock panel holds only the ad button and
        // nothing else.
        Assert.Equal("  CarLock\n    WatchAdUnlockButton", Part(Screen, "CarLock"));
        Do("drag BuyCarScroller 2");
        Assert.Equal("  CarLock\n    ClaimCarButton", Part(Screen, "CarLock"));
    }

    [Fact]
    public void BuyingACarTakesItsPriceOrOpensTheShop()
    {
        Start("Garage");
        // Truck3 is not affordable with 2000. The purchase opens the shop and changes neither the
        // money nor the lock.
        Do("click Cell_2_2", "click CashBuyCarButton");
        Assert.Contains("ShopPanle", Screen);
        Assert.Equal(2000, Money);
        Assert.False(Car("Truck3").isunlcok);
        // Truck2 costs exactly the 2000 held: 2000 - 2000 = 0. Its lock panel and lock mark then
        // disappear.
        Do("click ShopPanleClose", "click Cell_1_1", "click CashBuyCarButton");
        Assert.Equal(0, Money);
        Assert.True(Car("Truck2").isunlcok);
        Assert.Equal("", Part(Screen, "CarLock"));
        Assert.DoesNotContain("CarLockMark", Part(Screen, "Cell_1_1"));
    }

    [Fact]
    public void UpgradeTakesMoneyOrWatchesAnAdAndStopsAtLevelFive()
    {
        Start("Garage");
        // With only 100, the single upgrade cannot be paid, so the shop opens and the level stays
        // 0.
        Main.Sington().GetUserData().money = 100;
        Do("click UpgradeTab", "click UpgradeButton");
        Assert.Contains("ShopPanle", Screen);
        Assert.Equal(0, Car("Truck1").nowLevel);
        // Four full-upgrade clicks leave the level fill at 0.80, four fifths of the bar, and move
        // the speed bar to 0.51.
        Do("click ShopPanleClose", "click FullUpgradeButton", "click FullUpgradeButton", "click FullUpgradeButton", "click FullUpgradeButton");
        Assert.Contains("SpeedBar  fill=0.51", Screen);
        Assert.Contains("LevelFill  fill=0.80", Screen);
        // The last upgrade costs 200 (300 to 100) and reaches level 5. After that the upgrade
        // button is no longer shown.
        Main.Sington().GetUserData().money = 300;
        Do("click UpgradeButton");
        Assert.Equal(100, Money);
        Assert.Equal(5, Car("Truck1").nowLevel);
        Assert.DoesNotContain("UpgradeButton", Screen);
    }

    [Fact]
    public void PaintsAndWheelsApplyPreviewOrUnlock()
    {
        Start("Garage");
        PartyBus truck = Example.Find("Truck1(Clone)").GetComponent<PartyBus>();
        Do("click PaintTab");
        // The car buy banner is hidden while the paint tab is open.
        Assert.Equal("", Part(Screen, "BuyCarBanner"));
        // Tapping a locked paint previews it on the model and plays its sound once, but the saved
        // paint stays Paint1 until it is unlocked.
        Do("click Cell_5_1");
        Assert.Single(Log.Split('\n'), l => l == "Sound: Paint");
        Assert.Equal("Paint2", truck.body.mainTexture.name);
        Assert.Equal("Paint1", Car("Truck1").nowpaint.Key);
        Assert.Contains("UnlockPrice  text=\"600\"", Screen);
        // Unlocking Paint2 costs 600 (2000 to 1400) and makes it the saved paint.
        Do("click UnlockBuyButton");
        Assert.Equal(1400, Money);
        Assert.Equal("Paint2", Car("Truck1").nowpaint.Key);
        // A watched ad unlocks and applies Wheel3 without spending money.
        Do("click WheelTab", "click Cell_6_2", "click UnlockWatchButton");
        Assert.Equal(1400, Money);
        Assert.Equal("Wheel3", Car("Truck1").nowwheel.Key);
        Assert.Equal("Wheel3", truck.wheel.mainTexture.name);
        // Wheel at Cell_7_3 is too dear for 1400, so the shop opens and wheel_list[3] stays
        // locked.
        Do("click Cell_7_3", "click UnlockBuyButton");
        Assert.Contains("ShopPanle", Screen);
        Assert.False(Car("Truck1").wheel_list[3].isunlcok);
        // Previewing another paint and then leaving the group puts back the saved Paint2, both on
        // the model and in the data.
        Do("click ShopPanleClose", "click PaintTab", "click Cell_6_2", "click ChangeCarButton");
        Assert.Equal("Paint2", Car("Truck1").nowpaint.Key);
        Assert.Equal("Paint2", truck.body.mainTexture.name);
    }

    [Fact]
    public void DollarsAskBillingUnpaidAdUnlocksAndGiftOpensTheOffer()
    {
        Start("Garage");
        // Without a paid result, the billing request is only logged, and the car and its dollar
        // button stay as they were.
        Do("click Cell_1_1", "click RealMoneyBuyCarButton");
        Assert.Contains("Billing request: buy_Truck2 (unpaid)", Log);
        Assert.False(Car("Truck2").isunlcok);
        Assert.Contains("RealMoneyBuyCarButton", Part(Screen, "CarLock"));
        Do("drag BuyCarScroller 3", "click WatchAdUnlockButton");
        Assert.True(Car("Truck5").isunlcok);
        Assert.Equal("", Part(Screen, "CarLock"));
        // The gift cell's claim button opens the first-purchase offer panel.
        Do("drag BuyCarScroller 2", "click ClaimCarButton");
        Assert.Contains("FPCash2", Part(Screen, "FirstPurchasePanel"));
    }

    [Fact]
    public void PaidDollarsUnlockTheCarOnce()
    {
        // The flag is static, so the finally block resets it even when an assert fails; later
        // tests then see unpaid billing again.
        SDKManager.PayForTests = true;
        try
        {
            Start("Garage");
            Do("click Cell_1_1", "click RealMoneyBuyCarButton");
            // BuySucceeded is called directly after the request, as a paid purchase would complete
            // it, and must unlock Truck2 with one buy sound.
            Example.Find("Garage").GetComponent<Garage>().BuySucceeded();
            Assert.True(Car("Truck2").isunlcok);
            Assert.Single(Log.Split('\n'), l => l == "Sound: Buy");
            Assert.Equal("", Part(Screen, "CarLock"));
        }
        finally
        {
            SDKManager.PayForTests = false;
        }
    }

    [Fact]
    public void PlaySavesTheCarAndOpensTheLevelsOrFreeDrive()
    {
        Start("Garage");
        // Truck2 is bought first, because play saves the car shown, and then the level panel
        // opens.
        Do("click Cell_1_1", "click CashBuyCarButton", "click PlayButton");
        Assert.Equal("Truck2", Main.Sington().GetUserData().nowCar);
        Assert.Contains("Level1", Part(Screen, "LevelPanel"));
        // Three stars on every level are set before the Cover scene starts, so free mode can be
        // entered from there.
        foreach (GDELevelDataData level in Main.Sington().GetAnyData<GDELevelDataData>("LevelData"))
            level.nowStars = 3;
        try
        {
            Start("Cover");
            Do("click FreeMode", "wait 1", "click PlayButton", "wait 1");
            Assert.Equal("ingame", Application.loadedLevelName);
        }
        finally
        {
            // The mode is held in a singleton, so it is switched back to level mode even when an
            // assert fails.
            ModeInfo.GetSington().SetFreeMode(false);
        }
    }

    [Fact]
    public void TipsShowOnceWhileNoWidgetIsOpenAndTheDailyBonusOncePerDay()
    {
        Start("Garage");
        // With a widget open when the 2.1 s delay ends, the tip is skipped, while the daily bonus
        // still shows.
        Do("click FirstPurchaseButton", "wait 2.1");
        Assert.DoesNotContain("Garege_Tip", Screen);
        Assert.Contains("DailyBonusPanel", Screen);
        // The first restart is the first time the tips can show; the second shows neither them nor
        // the daily bonus, which appears once per day.
        foreach (bool again in new[] { false, true })
        {
            Start("Garage");
            Do("wait 2.1");
            Assert.Equal(!again, Screen.Contains("Garege_Tip1"));
            Assert.Equal(!again, Screen.Contains("Garege_Tip2"));
            Assert.DoesNotContain("DailyBonusPanel", Screen);
        }
    }

    [Fact]
    public void ShopSlotsShowTheirLockAndUnlockForThePriceOrAnAd()
    {
        Start("Garage");
        Do("click PaintTab");
        // Slot 1 is owned from the start, while slot 4 shows a lock and a price of 1200.
        Assert.DoesNotContain("PaintShop1Lock", Screen);
        Assert.Contains("PaintShop4Lock", Screen);
        Assert.Contains("PaintShop4Price  text=\"1200\"", Screen);
        // Buying slot 4 takes 1200 (2000 to 800) and applies Paint4 at once.
        Do("click PaintShop4", "click UnlockBuyButton");
        Assert.Equal(800, Money);
        Assert.DoesNotContain("PaintShop4Lock", Screen);
        Assert.Equal("Paint4", Car("Truck1").nowpaint.Key);
        // Slot 3 is not affordable with 800, so the shop opens and its lock stays.
        Do("click PaintShop3", "click UnlockBuyButton");
        Assert.Contains("ShopPanle", Screen);
        Assert.Contains("PaintShop3Lock", Screen);
        // The ad unlock leaves money at 800 and unlocks paint_list[2], the entry that slot 3
        // stands for.
        Do("click ShopPanleClose", "click PaintShop3", "click UnlockWatchButton");
        Assert.Equal(800, Money);
        Assert.DoesNotContain("PaintShop3Lock", Screen);
        Assert.True(Car("Truck1").paint_list[2].isunlcok);
        // Tapping an owned slot and then playing keeps Paint4, and nothing in the log may report
        // an exception.
        Do("click PaintShop4", "click PlayButton");
        Assert.Equal("Paint4", Car("Truck1").nowpaint.Key);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void AnUnknownSavedCarFallsBackToTheGroupsFirst()
    {
        // The saved value is written before Start, so the scene loads it. The unknown car is
        // replaced by the group's first car and saved back.
        PlayerPrefs.SetString("UserData_nowLoader", "Loader9");
        Start("Garage");
        Assert.Equal("Loader1", Main.Sington().GetUserData().nowLoader);
        Assert.Contains("Loader1(Clone)", Part(Screen, "BusSpace_Loader"));
    }

    [Fact]
    public void LeavingALockedCarFallsBackToTheLastOwnedOne()
    {
        Start("Garage");
        // Truck2 is only previewed, not owned, so changing group returns the Car group to Truck1.
        Do("click Cell_1_1", "click ChangeCarButton");
        Assert.Equal("Truck1", Main.Sington().GetUserData().nowCar);
        Assert.Contains("Truck1(Clone)", Part(Screen, "BusSpace_Car"));
        Assert.DoesNotContain("Truck2(Clone)", Part(Screen, "BusSpace_Car"));
    }

    [Fact]
    public void StripsCentreTheCurrentItemAndNumberCellsWithinOneCopy()
    {
        // Truck3 is made current and owned, with Wheel3 owned and fitted, before the scene loads.
        PlayerPrefs.SetString("UserData_nowCar", "Truck3");
        PlayerPrefs.SetInt("Truck3_isunlcok", 1);
        PlayerPrefs.SetInt("Wheel3_isunlcok", 1);
        PlayerPrefs.SetString("Truck3_nowwheel", "Wheel3");
        PlayerPrefs.SetString("Truck3_tempwheel", "Wheel3");
        Start("Garage");
        // Truck3 sits in the centre cell, Cell_2_2.
        Assert.Equal(new[] { "Cell_0_0", "Cell_1_1", "Cell_2_2", "Cell_3_3", "Cell_4_4" }, Cells(Part(Screen, "BuyCarScroller")));
        Do("click WheelTab");
        // Wheel3 is centred at Cell_6_2, and the second number goes from 3 back to 0, so it wraps
        // after four wheels.
        Assert.Equal(new[] { "Cell_4_0", "Cell_5_1", "Cell_6_2", "Cell_7_3", "Cell_8_0" }, Cells(Part(Screen, "WheelScroller")));
    }
}
