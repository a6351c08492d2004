using UnityEngine;

public class DelayDistroy : MonoBehaviour {
    public float dalaySecond=10;

    // Use this for initialization
    void Start()
    {
        // Destroys this object dalaySecond seconds after it starts.
        Destroy(gameObject, dalaySecond);
    }
	
}
