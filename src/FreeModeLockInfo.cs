/*
 * Sets up the free-mode lock display at start. When free mode is unlocked, it hides the lock
 * objects and shows the tip only if ShowCanPlayFreeMode allows it. Otherwise it hides the tip and
 * writes the required and current star counts into every assigned text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeModeLockInfo : MonoBehaviour {

    public Text[] destStarNumber;
    public Text[] nowStarNumber;
    public GameObject[] freeModeObj;
    public GameObject tip;

    public void Start()
    {
        if (ModeInfo.GetSington().UnlockFreeMode())
        {
            if (freeModeObj.Length > 0)
            {
                for (int i = 0; i < freeModeObj.Length; i++)
                {
                    freeModeObj[i].SetActive(false);
                }
            }
            if (ModeInfo.GetSington().ShowCanPlayFreeMode())
            {
                if (tip != null)
                {
                    tip.SetActive(true);
                }
            }
            else
            {
                if (tip != null)
                {
                    tip.SetActive(false);
                }
            }
        }
        else
        {
            if (tip != null)
            {
                tip.SetActive(false);
            }
            SetStarNumberShow();
        }
    }

    public void SetStarNumberShow()
    {
        // The required count comes from user data and the current count from ModeInfo; the same
        // two values go into every text of each array.
        int desiStarNumber = Main.Sington().GetUserData().FreeModeUnockStarNumber;
        int nowstarNumber = ModeInfo.GetSington().NowStarNumber();

        for (int i = 0; i < destStarNumber.Length; i++)
        {
            destStarNumber[i].text = desiStarNumber.ToString();
        }
        for (int i = 0; i < nowStarNumber.Length; i++)
        {
            nowStarNumber[i].text = nowstarNumber.ToString();
        }
    }
}
