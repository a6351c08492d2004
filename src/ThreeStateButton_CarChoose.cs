using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The vehicle button: each click steps 0 (truck), 1 (loader), 2 (digger), back to 0, shows that
/// state's icon and has the game rule switch vehicles (CarParkGameRule.ChangeCar reads the state).
/// </summary>
public class ThreeStateButton_CarChoose : MonoBehaviour
{
    /// <summary>A level starts with the loader in control.</summary>
    public int nowButtonStateNumber = 1;
    public GameObject[] stateIcons;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
        FreshIcons();
    }

    public void OnClick()
    {
        nowButtonStateNumber = (nowButtonStateNumber + 1) % 3;
        FreshIcons();
        // The garage holds one too, where there is no game rule.
        if (CarParkGameRule.single != null)
        {
            CarParkGameRule.single.ChangeCar();
        }
    }

    void FreshIcons()
    {
        for (int i = 0; i < stateIcons.Length; i++)
        {
            stateIcons[i].SetActive(i == nowButtonStateNumber);
        }
    }
}
