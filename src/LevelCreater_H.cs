using UnityEngine;

/// <summary>
/// The level generator of editor levels.
/// </summary>
public class LevelCreater_H : MonoBehaviour
{
}
