using UnityEngine;

/// <summary>
/// The guide arrow: stays height above followtarget and points flat at target. isloaderTarget is
/// set while it leads the loader to the truck.
/// </summary>
public class Arrow : MonoBehaviour
{
    public Transform target;
    public Transform followtarget;
    public bool isloaderTarget;
    public float height = 3f;

    /// <summary>Public so a retarget can place the arrow at once.</summary>
    public void Update()
    {
        if (followtarget != null)
        {
            transform.position = followtarget.position + Vector3.up * height;
        }
        if (target == null)
            return;
        Vector3 direction = target.position - transform.position;
        direction.y = 0;
        if (direction.sqrMagnitude > 0)
        {
            transform.forward = direction;
        }
    }
}
