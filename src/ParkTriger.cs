using UnityEngine;

/// <summary>
/// Counts overlapping colliders named "ParkCube" and remembers the last one.
/// </summary>
public class ParkTriger : MonoBehaviour {
    public int hitCount;
    public Transform target;
    void OnTriggerEnter(Collider other)
    {
        
        if (other.gameObject.name == "ParkCube")
        {
            hitCount++;
            target = other.transform;

        }
    }

    void OnTriggerExit(Collider other)
    {
       
        if (other.gameObject.name == "ParkCube")
        {
            hitCount--;
            // Clears target even if another ParkCube is still inside, so hitCount can be above
            // zero with target null.
            target = null;
        }
    }
}
