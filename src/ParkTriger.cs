/*
 * Counts objects named ParkCube inside this trigger and remembers the latest one to enter, for
 * ParkArea to read.
 */
using UnityEngine;

public class ParkTriger : MonoBehaviour {
    public int hitCount;
    public Transform target;
    void OnTriggerEnter(Collider other)
    {
        
        // Matching is by exact object name only.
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
            // Target is cleared only once no ParkCube is left inside.
            if (hitCount == 0)
                target = null;
        }
    }
}
