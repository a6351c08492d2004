// Stand-in for the ad and billing SDK wrapper (SDKManager, SDKComponent, AnalyticsEvent): billing answers unpaid, ads log, a watched rewarded ad calls its caller back.
using UnityEngine;

public class SDKManager
{
    public enum InterstitialAdsType { InterstitialHouseAd }

    /// <summary>Host/test surface: when true, BillItem pays at once (calls BuySucceeded). Set only by tests.</summary>
    public static bool PayForTests;

    /// <summary>Host/test surface: whether a rewarded ad is ready.</summary>
    public static bool RewardAdReady = true;

    static SDKManager instance;

    public static SDKManager Instance()
    {
        return instance ?? (instance = new SDKManager());
    }

    // The Close...AllTheTime choices are kept in PlayerPrefs, as they hold for good.
    public bool isAdmobInterstitialOpen
    {
        get { return PlayerPrefs.GetInt("SDK_InterstitialClosed", 0) == 0; }
    }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        if (isAdmobInterstitialOpen && PlayerPrefs.GetInt("SDK_HouseAdClosed", 0) == 0)
            Debug.Log("Interstitial shown: " + type);
    }

    public void BillItem(SDKComponent caller, string key)
    {
        Debug.Log("Billing request: " + key + (PayForTests ? " (paid)" : " (unpaid)"));
        if (PayForTests)
            caller.BuySucceeded();
    }

    public bool IsRewardAdReady()
    {
        return RewardAdReady;
    }

    public void WatchRewardAd(SDKComponent caller)
    {
        if (!RewardAdReady)
            return;
        Debug.Log("Rewarded ad watched");
        caller.OnRewardAdCompleted();
    }

    public void CloseAdMobeBannerAllTheTime()
    {
        Debug.Log("Banner ads closed");
    }

    public void CloseHouseAdAllTheTime()
    {
        PlayerPrefs.SetInt("SDK_HouseAdClosed", 1);
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        PlayerPrefs.SetInt("SDK_InterstitialClosed", 1);
    }
}

public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }

    public virtual void OnRewardAdCompleted() { }
}

public static class AnalyticsEvent
{
    public static void LogEvent(string name)
    {
        Debug.Log("Analytics: " + name);
    }

    public static void LogItemClickEvent(string item)
    {
        Debug.Log("Analytics: click " + item);
    }

    public static void LogItemSuccessEvent(string item)
    {
        Debug.Log("Analytics: success " + item);
    }

    public static void LogUnlockItemClickEvent(string item, string way)
    {
        Debug.Log("Analytics: unlock click " + item + " " + way);
    }

    public static void LogUnlockItemSuccessEvent(string item, string way)
    {
        Debug.Log("Analytics: unlock success " + item + " " + way);
    }
}
