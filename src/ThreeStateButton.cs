using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tab button: normal, pressed (the Button's own) and chosen, shown by the choosedMark object.
/// </summary>
public class ThreeStateButton : MonoBehaviour
{
    public Button _button;
    public GameObject choosedMark;
    public bool isChoosed;

    public void SetChoosed(bool choosed)
    {
        isChoosed = choosed;
        choosedMark.SetActive(choosed);
    }
}
