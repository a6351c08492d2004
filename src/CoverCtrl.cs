using UnityEngine;

public class CoverCtrl : MonoBehaviour
{

    /// <summary>
    /// The mode buttons: each picks its mode, then goes to the garage through the loading scene.
    /// </summary>
    public void OnNormalMode()
    {
        Play(false);
    }

    public void OnFreeMode()
    {
        Play(true);
    }

    void Play(bool free)
    {
        ModeInfo.GetSington().SetFreeMode(free);
        Loading.LoadScene("Garage", "Loading");
    }
}
