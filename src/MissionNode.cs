using UnityEngine;

/// <summary>
/// A mission target; isOther marks one the red arrow leads to instead of the green one.
/// </summary>
public class MissionNode : MonoBehaviour
{
    public bool isActive = true;
    public bool isOther;
}
