/*
 * Ad-removal purchase button: releasing it sends a billing request for key through SDKManager.
 * BuySucceeded sets the RemoveLargeHouseAD pref, adds coinNumber to the user's money, closes
 * banner, house and interstitial ads permanently and hides the panel. The RemoveAdTipPanel widget
 * is pushed half a second after the success, or after the first-purchase reward tip when that
 * reward is still unclaimed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using eeGames.Widget;
using DG.Tweening;

public class UsdRemoveADButton : SDKComponent, IPointerUpHandler
{
    public string key = "RemoveAD";

    public int coinNumber = 60000;

    public bool showedItemAniamtor = true;

    public UnityEvent closeAdditionAction = new UnityEvent();
    void Start()
    {
        UITween.HideTween("RemoveAdPanel");
    }

    public void OnPointerUp(PointerEventData eventData)
    {

        if (!FirstPurchaseSingleton.instance.FirstPurchaseReward)
        {
            // Clearing the flag makes BuySucceeded skip its own tip and hands the tip to the
            // first-purchase flow, so the panel appears once, after the reward tip.
            showedItemAniamtor = false;
            FirstPurchaseSingleton.instance.actionAfterFirstRewardTip = ShowItemAniamtorWithoutCheck;
        }
        SDKManager.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        PlayerPrefs.SetInt("RemoveLargeHouseAD", 1);
        Main.Sington().GetUserData().money += coinNumber;
        SDKManager.Instance().CloseAdMobeBannerAllTheTime();
        SDKManager.Instance().CloseHouseAdAllTheTime();
        SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        ShowItemAniamtor();
        Close();
    }

    public void Close()
    {
        UITween.HideTween("RemoveAdPanel");
        if (closeAdditionAction != null)
            closeAdditionAction.Invoke();
    }

    public void ShowItemAniamtor()
    {
        if (!showedItemAniamtor)
            return;

        ShowItemAniamtorWithoutCheck();
    }

    public void ShowItemAniamtorWithoutCheck()
    {
        DG.Tweening.DOVirtual.DelayedCall(0.5f, () => {

            ShowItemAniamtorWithoutDelay();

        });
    }

    void ShowItemAniamtorWithoutDelay()
    {

        // Cleared here as well, so a later BuySucceeded does not push the panel a second time.
        showedItemAniamtor = false;
        WidgetManager.Instance.Push(WidgetName.RemoveAdTipPanel, true, true, false, false);
        RemoveAdTipW itemw = WidgetManager.Instance.GetWidget(WidgetName.RemoveAdTipPanel) as RemoveAdTipW;
    }

}
