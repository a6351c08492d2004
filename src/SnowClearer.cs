using UnityEngine;

/// <summary>
/// The loader's digging state as the game rule keeps it: shovelFull from a finished clear mission to
/// the unload.
/// </summary>
public class SnowClearer : MonoBehaviour
{
    public CarParkGameRule gameRule;
    public bool shovelFull;
}
