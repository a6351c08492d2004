/*
 * Registers prefabs for the exit panel and four widget panels under their resource paths. The shop
 * and daily-bonus panels are plain titled widgets with a close button. The two tip panels add a
 * tweened congratulation line and a UiAnimation group that holds their content.
 */
using eeGames.Widget;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Resources more than one scene loads: the widget panels and the exit panel.
/// Widgets/FirstPurchasePanel is the Garage scene's own.
/// </summary>
public static class SharedResources
{
    public static void Register()
    {
        Host.RegisterResource("ExitGame", Host.Prefab(() => Make.UI("ExitGame")));
        Host.RegisterResource("Widgets/ShopPanle", Host.Prefab(() => Plain("ShopPanle", "Shop")));
        Host.RegisterResource("Widgets/DailyBonusPanel", Host.Prefab(() => Plain("DailyBonusPanel", "Daily bonus")));
        Host.RegisterResource("Widgets/OutletsTipPanel", Host.Prefab(OutletsTip));
        Host.RegisterResource("Widgets/RemoveAdTipPanel", Host.Prefab(RemoveAdTip));
    }

    static GameObject Plain(string name, string title)
    {
        GameObject go = Make.UI(name);
        go.AddComponent<Widget>();
        Make.Text(name + "Title", go.transform, title);
        // The close button calls WidgetManager.Instance.Pop(true), which is given no reference to
        // this panel.
        Make.Button(name + "Close", go.transform, () => WidgetManager.Instance.Pop(true));
        return go;
    }

    static void Congratulation(Transform parent)
    {
        Make.Text("Congratulation", parent, "Congratulations!").gameObject.AddComponent<UITween>().tweenName = "Congratulation";
    }

    static GameObject OutletsTip()
    {
        GameObject go = Make.UI("OutletsTipPanel");
        ItemsTipW w = go.AddComponent<ItemsTipW>();
        Congratulation(go.transform);
        w.uiAnimation = Make.AddUI<UiAnimation>("TipItems", go.transform);
        // The tip has a single icon slot, placed under the animated group with the price text.
        w.icons = new[] { Make.Image("TipIcon", w.uiAnimation.transform) };
        w.priceText = Make.Text("TipPrice", w.uiAnimation.transform);
        return go;
    }

    static GameObject RemoveAdTip()
    {
        GameObject go = Make.UI("RemoveAdTipPanel");
        RemoveAdTipW w = go.AddComponent<RemoveAdTipW>();
        Congratulation(go.transform);
        w.uiAnimation = Make.AddUI<UiAnimation>("RemoveAdItems", go.transform);
        Make.Text("RemoveAdText", w.uiAnimation.transform, "Ads removed");
        GetRewardAnim coins = Make.AddUI<GetRewardAnim>("RemoveAdCoins", w.uiAnimation.transform);
        // The coin line's text is fixed at +60000, and this coin animation is the panel's only
        // anim.
        coins.gameObject.AddComponent<Text>().text = "+60000";
        w.anims = new[] { coins };
        return go;
    }
}
