using UnityEngine;
using GameDataEditor;

/// <summary>
/// The play mode picked on the Cover scene (normal levels or free drive) and the free-mode lock,
/// which opens when the stars of all levels reach UserData.FreeModeUnockStarNumber.
/// </summary>
public class ModeInfo
{
    private static ModeInfo sington;

    private bool freeMode;

    public static ModeInfo GetSington()
    {
        if (sington == null)
        {
            sington = new ModeInfo();
        }
        return sington;
    }

    public bool IsInFreeMode()
    {
        return freeMode;
    }

    /// <summary>
    /// Called by the Cover scene's mode buttons. Free mode is only taken while it is unlocked;
    /// taking it ends the "can play free mode" tip.
    /// </summary>
    public void SetFreeMode(bool isFree)
    {
        freeMode = isFree && UnlockFreeMode();
        if (freeMode)
        {
            PlayerPrefs.SetInt("FreeModePlayed", 1);
        }
    }

    public int NowStarNumber()
    {
        int stars = 0;
        foreach (GDELevelDataData level in Main.Sington().GetAnyData<GDELevelDataData>("LevelData"))
        {
            stars += level.nowStars;
        }
        return stars;
    }

    public bool UnlockFreeMode()
    {
        return NowStarNumber() >= Main.Sington().GetUserData().FreeModeUnockStarNumber;
    }

    /// <summary>
    /// The tip that free mode can be played shows while it is unlocked and not yet played.
    /// </summary>
    public bool ShowCanPlayFreeMode()
    {
        return UnlockFreeMode() && PlayerPrefs.GetInt("FreeModePlayed", 0) == 0;
    }
}
