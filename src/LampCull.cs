using UnityEngine;

public class LampCull : MonoBehaviour {
	public Projector light;
	// Use this for initialization
	void Start () {
		// Starts off; only visibility callbacks turn the projector on.
		light.enabled = false;
	}
	
	void OnBecameInvisible() {
		//Disable the light
		light.enabled = false;
	}
	
	void OnBecameVisible() {
		//Enable the light
		light.enabled = true;
	}
}
