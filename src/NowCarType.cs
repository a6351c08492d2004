using UnityEngine;

/// <summary>
/// Marks a vehicle kind placed in the level.
/// </summary>
public class NowCarType : MonoBehaviour
{
}
