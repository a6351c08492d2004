using eeGames.Widget;

/// <summary>
/// The garage's top bar: opens the daily bonus and the first-purchase panels.
/// </summary>
public class TopBarW : Widget
{
    public void OnDailyClick()
    {
        WidgetManager.Instance.Push(WidgetName.DailyBonusPanel, true, false);
    }

    public void OnFirstPuechaseClick()
    {
        WidgetManager.Instance.Push(WidgetName.FirstPurchasePanel, true, false);
    }
}
