using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The unlock prompt of a locked item: its panel shows the question and the price. OnBuy sends
/// buyMethod to the item (which takes the price) when the balance covers it, else GoShop; OnWatch
/// plays a rewarded ad and sends watchMethod when it completes.
/// </summary>
public class WatchAdToUnlockItem : SDKComponent
{
    public GameObject panel;
    public Text infoText;
    public Text priceText;

    private static WatchAdToUnlockItem instance;

    private GameObject target;
    private int price;
    private string buyMethod;
    private string watchMethod;

    void Awake()
    {
        instance = this;
    }

    public static void AddInfo(GameObject target, string text, string price, string buyMethod, string watchMethod)
    {
        instance.target = target;
        instance.price = int.Parse(price);
        instance.buyMethod = buyMethod;
        instance.watchMethod = watchMethod;
        instance.infoText.text = text;
        instance.priceText.text = price;
        instance.panel.SetActive(true);
    }

    public static void CloseInfo()
    {
        instance.panel.SetActive(false);
    }

    public void OnBuy()
    {
        if (Main.Sington().GetUserData().money >= price)
        {
            target.SendMessage(buyMethod);
            CloseInfo();
        }
        else
        {
            target.SendMessage("GoShop");
        }
    }

    public void OnWatch()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        target.SendMessage(watchMethod);
        CloseInfo();
    }

    public void OnClose()
    {
        CloseInfo();
    }
}
