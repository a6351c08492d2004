/*
 * These tests play the offers of the Garage scene: first purchase, remove ad, and the flying gift
 * with its weighted rewards. Billing runs unpaid unless Paid sets SDKManager.PayForTests, and the
 * no-ad case clears SDKManager.RewardAdReady. Both flags are static and are reset in finally
 * blocks, so one test's setting never reaches another. Results are read from the Screen text
 * through GarageTests.Part, from the Log, from money and PlayerPrefs, from image brightness and
 * from the last playlist line.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The offers and the flying gift of the Garage scene, and the gift's rules.
/// </summary>
public class OffersTests : SceneTest
{
    static string Part(string screen, string name) => GarageTests.Part(screen, name);

    static int Money => Main.Sington().GetUserData().money;

    /// <summary>
    /// The red channel stands for brightness here: 0.5 for a dimmed arrow or button, 1 for a lit
    /// one.
    /// </summary>
    static float Brightness(string name) => Example.Find(name).GetComponent<Image>().color.r;

    /// <summary>
    /// The text after "Playlist: " (10 characters) on the last playlist line. Last throws if no
    /// line starts with it.
    /// </summary>
    string Playing => Log.Split('\n').Last(l => l.StartsWith("Playlist: ")).Substring(10);

    /// <summary>
    /// The static flag is reset in finally, so a failing paid test leaves billing unpaid for the
    /// others.
    /// </summary>
    void Paid(System.Action test)
    {
        SDKManager.PayForTests = true;
        try
        {
            test();
        }
        finally
        {
            SDKManager.PayForTests = false;
        }
    }

    [Fact]
    public void FirstPurchasePagesWithItsArrowsAndItsSlotsAskBillingUnpaid()
    {
        Start("Garage");
        Do("click FirstPurchaseButton");
        Assert.Contains("FPCash2Price  text=\"$4.99\"", Screen);
        // On the first page the left arrow is dimmed.
        Assert.Equal(0.5f, Brightness("FPLeft"));
        Assert.Equal(1f, Brightness("FPRight"));
        // Three clicks from the first page end on the page with FPScene2, with the right arrow
        // dimmed, so paging stops at the last page.
        Do("click FPRight", "click FPRight", "click FPRight", "wait 0.1");
        Assert.Contains("FPScene2", Part(Screen, "FPPages"));
        Assert.Equal(1f, Brightness("FPLeft"));
        Assert.Equal(0.5f, Brightness("FPRight"));
        Do("click FPScene2", "wait 0.6");
        Assert.Contains("Billing request: fpscene2 (unpaid)", Log);
        // Unpaid billing unlocks nothing and leaves the offer button in place.
        Assert.Equal(0, PlayerPrefs.GetInt("Scene2_isunlcok", 0));
        Assert.Contains("FirstPurchaseButton", Screen);
    }

    [Fact]
    public void OwnedCarsAndMapsAreNoLongerOfferedWhicheverWayThePanelOpens()
    {
        // Ownership is saved before Start, so the offers see it however the panel is opened, here
        // through a car's claim button.
        PlayerPrefs.SetInt("Truck7_isunlcok", 1);
        PlayerPrefs.SetInt("Scene2_isunlcok", 1);
        Start("Garage");
        Do("click ChangeCarButton", "drag BuyCarScroller 6", "click ClaimCarButton");
        Do("click FPRight", "wait 0.1");
        // An owned car's slot keeps its icon and name with a mask and no buy button, while a car
        // not owned stays buyable.
        Assert.Equal("      FPTruck7\n        FPTruck7Icon  sprite=FPTruck7\n        FPTruck7Text  text=\"Truck7\"\n        mask", Part(Screen, "FPTruck7"));
        Assert.Contains("BuyButton", Part(Screen, "FPLoader7"));
        Do("click FPRight", "wait 0.1");
        Assert.DoesNotContain("BuyButton", Part(Screen, "FPScene2"));
    }

    [Fact]
    public void PaidOutletSlotGivesCashSpendsTheOfferAndShowsATipThatClosesItself() => Paid(() =>
    {
        Start("Garage");
        Do("wait 2.1", "click DailyBonusPanelClose", "click FirstPurchaseButton", "click FPCash2");
        // The paid cash slot adds 100000 to the 2000 held and removes the offer button. Its tip
        // shows after 0.6 s and closes by itself.
        Assert.Equal(102000, Money);
        Assert.DoesNotContain("FirstPurchaseButton", Screen);
        Do("wait 0.6");
        Assert.Contains("TipPrice  text=\"+100000\"", Part(Screen, "OutletsTipPanel"));
        Do("wait 7");
        Assert.Equal("", Part(Screen, "OutletsTipPanel"));
        Assert.Contains("FPCash2", Part(Screen, "FirstPurchasePanel"));
    });

    [Theory]
    [InlineData("FPTruck7", 1, "Truck7")]
    [InlineData("FPLoader7", 1, "Loader7")]
    [InlineData("FPDump7", 1, "Dump7")]
    [InlineData("FPScene3", 2, "Scene3")]
    public void PaidCarOrMapSlotUnlocksItsItem(string slot, int page, string key) => Paid(() =>
    {
        Start("Garage");
        Do("click FirstPurchaseButton");
        // FPTruck7, FPLoader7 and FPDump7 are one page to the right, FPScene3 two.
        for (int i = 0; i < page; i++)
            Do("click FPRight");
        Do("wait 0.1", "click " + slot);
        Assert.Equal(1, PlayerPrefs.GetInt(key + "_isunlcok", 0));
        // Map slots are only checked through their saved unlock.
        if (!key.StartsWith("Scene"))
        {
            Assert.DoesNotContain("BuyButton", Part(Screen, slot));
            Assert.Contains("mask", Part(Screen, slot));
        }
    });

    [Fact]
    public void RemoveAdAsksBillingUnpaidAndTheAdButtonOpensTheShop()
    {
        Start("Garage");
        Assert.Equal("", Part(Screen, "RemoveAdPanel"));
        // Remove ad responds on release. Unpaid, it leaves money, the saved setting and the
        // panel's button unchanged, and the plain remove-ad button opens the shop.
        Do("click OpenRemoveAdPanel", "release UsdRemoveADButton 0 0");
        Assert.Contains("Billing request: RemoveAD (unpaid)", Log);
        Assert.Equal(2000, Money);
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveLargeHouseAD", 0));
        Assert.Contains("UsdRemoveADButton", Part(Screen, "RemoveAdPanel"));
        Do("click RemoveAdPanelClose", "release RemoveAdButton 0 0");
        Assert.Contains("ShopPanle", Screen);
    }

    [Fact]
    public void PaidRemoveAdGivesCoinsTurnsAdsOffAndShowsItsTip() => Paid(() =>
    {
        Start("Garage");
        Do("wait 2.1", "click DailyBonusPanelClose", "click OpenRemoveAdPanel", "release UsdRemoveADButton 0 0");
        // The paid removal adds 60000 to the 2000 held, saves the setting and hides its panel and
        // entry button.
        Assert.Equal(62000, Money);
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveLargeHouseAD", 0));
        Assert.Equal("", Part(Screen, "RemoveAdPanel"));
        Assert.DoesNotContain("OpenRemoveAdPanel", Screen);
        Do("wait 0.6");
        Assert.Contains("RemoveAdTipPanel", Screen);
        Do("wait 4");
        Assert.DoesNotContain("RemoveAdTipPanel", Screen);
        // After a restart the saved setting dims the remove-ad button, and releasing it no longer
        // opens the shop.
        Start("Garage");
        Do("release RemoveAdButton 0 0");
        Assert.Equal(0.5f, Brightness("RemoveAdButton"));
        Assert.DoesNotContain("ShopPanle", Screen);
    });

    [Fact]
    public void TheGiftFliesAfterItsIntervalAndAWatchedAdPaysTheFirstReward()
    {
        Start("Garage");
        // The gift is still absent at 59 s and present after 60.1 s, when the GIFT music starts.
        Do("wait 59");
        Assert.DoesNotContain("FlyingGift", Screen);
        Do("wait 1.1");
        Assert.Contains("FlyingGift", Screen);
        Assert.Equal("GIFT", Playing);
        Transform icon = Example.Find("GiftIcon").transform;
        Do("press FlyingGift 0 0", "wait 0.4");
        // Pressing scales the icon to 1.1 and releasing returns it to 1, each checked to three
        // decimals after 0.4 s.
        Assert.Equal(1.1f, icon.localScale.x, 3);
        Do("release FlyingGift 0 0", "wait 0.4");
        Assert.Equal(1f, icon.localScale.x, 3);
        Assert.Contains("FlyRewardInfo  text=\"Get a gift by watching a short video!\"", Screen);
        // The dialog stops game time, and game time runs again once the reward has been paid.
        Assert.Equal(0f, Time.timeScale);
        Do("click FlyRewardYes", "wait 0.2");
        Assert.Contains("You got <color=green>8000</color>", Screen);
        Assert.Equal("Garage", Playing);
        Do("click FlyRewardOK");
        Assert.Contains("MoneyRewardText  text=\"+8000\"", Screen);
        // The 8000 first reward reaches the money only 1.1 s after OK: 2000 + 8000 = 10000. It is
        // then marked as given in PlayerPrefs.
        Assert.Equal(2000, Money);
        Do("wait 1.1");
        Assert.Equal(10000, Money);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("GiftFlyRewardFirstReward", 0));
    }

    [Fact]
    public void WithNoAdReadyTheGiftDialogShowsTheNoAdMessage()
    {
        // The flag is static, so it is set back in finally for the tests that expect an ad.
        SDKManager.RewardAdReady = false;
        try
        {
            Start("Garage");
            Do("wait 60.1", "click FlyingGift", "wait 0.2");
            Assert.Contains("NoAdReady", Part(Screen, "FlyRewardYes"));
            Do("click FlyRewardYes", "wait 0.2");
            string dialog = Part(Screen, "FlyRewardDialog");
            // Without an ad, the dialog shows the error and the no-ad sprite in place of its info,
            // and no money is paid.
            Assert.Contains("No Ad Available!", Log);
            Assert.Contains("FlyRewardTip  text=\"ERROR\"", dialog);
            Assert.Contains("sprite=NoAd", dialog);
            Assert.DoesNotContain("FlyRewardInfo", dialog);
            Assert.Equal(2000, Money);
        }
        finally
        {
            SDKManager.RewardAdReady = true;
        }
    }

    [Fact]
    public void RewardRangesFollowTheWeights()
    {
        Start("Garage");
        FlyRewards rewards = Example.Find("FlyRewardControl").GetComponent<FlyRewards>();
        // Consecutive ends give each range's start x, end y and width z; for example, the second
        // range runs 0.4 to 0.65 with width 0.25.
        float[] ends = { 0f, 0.4f, 0.65f, 0.85f, 0.95f, 1f };
        Assert.Equal(5, rewards.actionRateList.Count);
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(ends[i], rewards.actionRateList[i].x, 4);
            Assert.Equal(ends[i + 1], rewards.actionRateList[i].y, 4);
            Assert.Equal(ends[i + 1] - ends[i], rewards.actionRateList[i].z, 4);
        }
    }

    [Fact]
    public void AfterTheFirstRewardOnThisDeviceTheGiftRollsAWeightedReward()
    {
        // With the first reward marked as given, the gift skips it and rolls from the ranges.
        PlayerPrefs.SetInt("GiftFlyRewardFirstReward", 1);
        Start("Garage");
        Do("wait 60.1", "click FlyingGift", "wait 0.2");
        Random.InitState(6); // its first roll, 0.86, falls in the range of 60% fuel
        Do("click FlyRewardYes");
        Assert.DoesNotContain("GiftFlyRewardFirstReward", Log);
        Assert.Contains("OilRewardText  text=\"+60\"", Screen);
        Do("wait 1.1");
        // The roll pays fuel, so money stays at 2000.
        Assert.Contains("Fuel ", Log);
        Assert.Equal(2000, Money);
    }

    [Fact]
    public void GiftMusicLeavesOutThePlayingListAndTheGameListReturnsAfterTheFlight()
    {
        Start("Garage");
        // With two musics, the one already playing is left out, so the gift must play GIFT.
        Example.Find("FlyRewardControl").GetComponent<FlyRewardControl>().giftBGMusics = new List<string> { "Garage", "GIFT" };
        Random.InitState(2); // its first pick of two would be "Garage"
        Do("wait 60.1");
        Assert.Equal("GIFT", Playing);
        // After the flight the gift is gone and the game's own music returns.
        Do("wait 10");
        Assert.DoesNotContain("FlyingGift", Screen);
        Assert.Equal("Garage", Playing);
    }
}
