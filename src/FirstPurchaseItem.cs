/*
 * Purchase button that bills its purchaseId through the SDK manager. On success it raises its init
 * and reward events, may open the outlet tip panel, and fires its animation event once that panel
 * hides. showedItemAniamtor gates the tip and is cleared once the tip is shown. On a purchase made
 * before the first-purchase reward, the flag is cleared and the showing is handed to
 * FirstPurchaseSingleton.
 */
using DG.Tweening;
using eeGames.Widget;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 这个物体的责任就是，点击或者掉出
/// </summary>
public class FirstPurchaseItem :  SDKComponent
{
    public string purchaseId = string.Empty;
    public bool removeAds = true;

    public bool isCash;

    public bool isOutletPanel;

    public float price;

    public Image icon;
    public Text addText;
    public Text priceText;

    public int index;

    public bool showedItemAniamtor;
    /// <summary>
    /// 购买以后各种初始化内容
    /// </summary>
    public UnityEvent purchaseReward = new UnityEvent();
    /// <summary>
    /// 显示动画时的初始化
    /// </summary>
    public UnityEvent ItemAniamtionInitEvenet = new UnityEvent();
    /// <summary>
    /// 显示动画结束后触发的内容
    /// </summary>
    public UnityEvent ItemAniamtionEvenet = new UnityEvent();

    public void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(OnPurchase);
    }

    public void OnPurchase()
    {
        // Clearing the flag here makes ShowItemAniamtor in BuySucceeded return early, leaving the
        // tip to the action stored on the singleton.
        if (showedItemAniamtor && !FirstPurchaseSingleton.instance.FirstPurchaseReward)
        {
            showedItemAniamtor = false;
            FirstPurchaseSingleton.instance.actionAfterFirstRewardTip = ShowItemAniamtorWithoutCheck;
        }

        SDKManager.Instance().BillItem(this, purchaseId);
        AnalyticsEvent.LogItemClickEvent("first purchase item " + purchaseId);
    }

    public override void BuySucceeded()
    {
        string str = gameObject.name + "-> purchased _> Removead : " + removeAds;
        Debug.Log(str);

        // 动画方法
        if (ItemAniamtionInitEvenet != null)
            ItemAniamtionInitEvenet.Invoke();
        if (purchaseReward != null)
            purchaseReward.Invoke();

        ShowItemAniamtor();

        AnalyticsEvent.LogItemSuccessEvent("first purchase item " + purchaseId);
    }

    public void ShowItemAniamtor()
    {
        if (!showedItemAniamtor)
            return;

        ShowItemAniamtorWithoutCheck();

    }

    [ContextMenu("ShowItemAniamtorWithoutDelay")]
    public void ShowItemAniamtorWithoutCheck()
    {
        DOVirtual.DelayedCall(0.5f, () =>
        {
            ShowItemAniamtorWithoutDelay();
        });
    }

    void ShowItemAniamtorWithoutDelay()
    {
        if (!isOutletPanel)
            return;

        // Cleared before the panel opens, so later calls through ShowItemAniamtor do nothing.
        showedItemAniamtor = false;

        // 打开窗口
        WidgetManager.Instance.Push(WidgetName.OutletsTipPanel, true, true, false, false);
        ItemsTipW cashTipP = WidgetManager.Instance.GetWidget(WidgetName.OutletsTipPanel) as ItemsTipW;

        // 设置图片和那呢「
        cashTipP.SetIcons(new Sprite[] { icon.sprite });
        // Only cash items pass their add text to the panel, while other items show just the icon.
        if (isCash)
        {
            cashTipP.SetText(addText);
        }

        // 监听环节
        cashTipP.OnHide.AddListener(AniamtorAfterTip);
    }

    [ContextMenu("AniamtorAfterTip")]
    void AniamtorAfterTip()
    {
        if (ItemAniamtionEvenet != null)
        {

            // The animation event fires one second after the panel hides, with the "VS" sound for
            // non-cash items.
            DOVirtual.DelayedCall(1.0f, () =>
            {
                ItemAniamtionEvenet.Invoke();
                if (!isCash)
                    DarkTonic.MasterAudio.MasterAudio.PlaySound("VS");
            });
        }
    }
}
