using UnityEngine;

/// <summary>
/// The loader's automatic loading action.
/// </summary>
public class LoaderAutoLoad : MonoBehaviour
{
}
