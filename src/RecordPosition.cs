using UnityEngine;

/// <summary>
/// A record point of the level.
/// </summary>
public class RecordPosition : MonoBehaviour
{
}
