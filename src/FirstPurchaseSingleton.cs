using UnityEngine;

/// <summary>
/// The first-purchase state. Until the first paid purchase the first-purchase buttons show;
/// an item tip waiting for the first reward is kept in actionAfterFirstRewardTip.
/// </summary>
public class FirstPurchaseSingleton : MonoBehaviour
{
    public static FirstPurchaseSingleton instance;

    public System.Action actionAfterFirstRewardTip;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// True once the first purchase's reward has been given (saved).
    /// </summary>
    public bool FirstPurchaseReward
    {
        get { return PlayerPrefs.GetInt("FirstPurchaseReward", 0) == 1; }
    }

    public bool CheckButtonState()
    {
        return !FirstPurchaseReward;
    }

    /// <summary>
    /// Hooked to the purchases' reward events: marks the first reward given, refreshes the
    /// first-purchase buttons and runs the waiting action once.
    /// </summary>
    public void GiveFirstPurchaseReward()
    {
        PlayerPrefs.SetInt("FirstPurchaseReward", 1);
        FirstPurchaseCheckButton.CheckAllButtonState();
        System.Action action = actionAfterFirstRewardTip;
        actionAfterFirstRewardTip = null;
        if (action != null)
        {
            action();
        }
    }
}
