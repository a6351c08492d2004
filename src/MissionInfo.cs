using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows how many truck unloads are done.
/// </summary>
public class MissionInfo : MonoBehaviour
{
    public Text countText;

    public void FreshInfo(int count)
    {
        countText.text = count.ToString();
    }
}
