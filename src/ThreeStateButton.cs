using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tab button: normal, pressed (the Button's own) and chosen, shown by the choosedMark object.
/// </summary>
public class ThreeStateButton : MonoBehaviour
{
    public Button _button;
    public GameObject choosedMark;

    public void SetChoosed(bool choosed)
    {
        choosedMark.SetActive(choosed);
    }
}
