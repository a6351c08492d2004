/*
 * Gives this truck a random paint and wheel texture on Awake. If it has an RCCCarControllerV2, it
 * also sets that controller's steering angle and top speed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RandomPartyBus : MonoBehaviour {
    public Material body;
    public Material wheel;
    public GameObject[] borads;
    public GameObject[] boradHolders;
    public GameObject[] boradItems;
    public Transform lan;
	public string CarName = "truck1";

	// Use this for initialization
	void Awake () {
        FreashPartyBusSurface();
	}

    public void FreashPartyBusSurface()
    {

        int p = CarParkGameRule.single.truckNum;
        // Integer Random.Range excludes the upper bound, so k and t run from 1 to 4. Truck 2 with
        // k = 3 loads CarTex/truck_02_03.
        int k = Random.Range(1, 5);
        int t = Random.Range(1, 5);
        Texture tex = (Texture)Resources.Load("CarTex/truck_0" + p + "_0"+k);
        body.SetTexture("_MainTex", tex);
        tex = (Texture)Resources.Load("CarTex/truck_wheel0" + t);
        wheel.SetTexture("_MainTex", tex);

        if (GetComponent<RCCCarControllerV2>() != null)
        {
            GetComponent<RCCCarControllerV2>().steerAngle=30;
            GetComponent<RCCCarControllerV2>().maxspeed=50;
        }
        
    }
   
}
