using UnityEngine;

/// <summary>
/// Moves the loader during its actions.
/// </summary>
public class VehiclePositionAiControl : MonoBehaviour
{
}
