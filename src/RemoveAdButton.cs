/*
 * Opens the shop from a remove-ads button when SDKManager reports isAdmobInterstitialOpen, and
 * logs every release to Google Analytics.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using eeGames.Widget;

public class RemoveAdButton : MonoBehaviour ,IPointerUpHandler{

	// Use this for initialization
	void Start () {
        if (!SDKManager.Instance().isAdmobInterstitialOpen)
        {
            // Dimmed to grey when the flag is off at start; presses then open nothing.
            GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
	}

	public void OnPointerUp(PointerEventData eventData)
    {
        if (SDKManager.Instance().isAdmobInterstitialOpen)
        {
            
            // In ingame scenes the shop also plays the Shopmove tween; elsewhere every item is
            // told to deselect through SetAllUnchoosed.
            if (Application.loadedLevelName.Contains("ingame"))
            {
                WidgetManager.Instance.Push(WidgetName.ShopPanle, true, true,false,false);
                UITween.ShowTween("Shopmove");


            }
            else
            {
                WidgetManager.Instance.Push(WidgetName.ShopPanle,true,true,false,false);
                NotificationCenter.DefaultCenter.PostNotification(this, "SetAllUnchoosed");
            }
        }
        GoogleAnalyticsV4.instance.LogEvent(">>Scene:" + Application.loadedLevelName + ">>RemoveAds", Application.loadedLevelName, " Count:", 0);

    }
}
