using UnityEngine;

/// <summary>
/// Whether the player sits in this vehicle (GoUpTriger boards and leaves it).
/// </summary>
public class VehicleController : MonoBehaviour
{
    public bool isCanUse;
}
