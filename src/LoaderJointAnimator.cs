using UnityEngine;

/// <summary>
/// Animates the loader's arm joints.
/// </summary>
public class LoaderJointAnimator : MonoBehaviour
{
}
