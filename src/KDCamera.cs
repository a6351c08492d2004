/*
 * While the current car stays in this trigger and cankdCamera is set, switches to camera view 1
 * and hides active rain, remembering it was on; when the car leaves, returns to view 0 and turns
 * the rain back on.
 */
using UnityEngine;

public class KDCamera : MonoBehaviour {

	public GameObject rain;
	private bool israinweather=false;
	void OnTriggerStay(Collider other)
	{
		if (CarParkGameRule.single.cankdCamera &&CarParkGameRule.single.nowcar!=null&&other.transform.root.gameObject.name == CarParkGameRule.single.nowcar.name) {
			CarParkGameRule.single.nowCameraIndex=1;
			CarParkGameRule.single.SetCameraView (CarParkGameRule.single.nowCameraIndex);
			if(rain.gameObject.activeSelf){
				israinweather=true;
				rain.gameObject.SetActive(false);
			}
		}
	}
	void OnTriggerExit(Collider other){
		if (CarParkGameRule.single.nowcar!=null&&other.transform.root.gameObject.name == CarParkGameRule.single.nowcar.name) {
			CarParkGameRule.single.nowCameraIndex=0;
			CarParkGameRule.single.SetCameraView (CarParkGameRule.single.nowCameraIndex);
			if(israinweather&&!rain.gameObject.activeSelf){
				rain.gameObject.SetActive(true);
			}
		}
		// Runs for any collider that leaves, not only the current car.
		CarParkGameRule.single.cankdCamera = true;
	}
}
