using UnityEngine;

/// <summary>
/// The daily bonus: TodayIsFirstEnterGame is true on the first call of each calendar day.
/// </summary>
public class DailyBonusControl : MonoBehaviour
{
    public static bool TodayIsFirstEnterGame()
    {
        string today = System.DateTime.Now.ToString("yyyyMMdd");
        if (PlayerPrefs.GetString("DailyBonusDate", "") == today)
        {
            return false;
        }
        PlayerPrefs.SetString("DailyBonusDate", today);
        return true;
    }
}
