using UnityEngine;

/// <summary>
/// Marks a vehicle on the minimap; only the controlled vehicle's point is enabled.
/// </summary>
public class MiniMapPoint : MonoBehaviour
{
}
