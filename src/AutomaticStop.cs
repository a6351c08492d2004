/*
 * When the current car enters, moves its root to StopPosition over one second at its own height,
 * aligns its facing, stops it and disables player control.
 */
using UnityEngine;
using DG.Tweening;

public class AutomaticStop : MonoBehaviour {

	public Transform StopPosition;

	void OnTriggerEnter(Collider other){
		if (other.transform.root.gameObject.name == CarParkGameRule.single.nowcar.name) {
			Vector3 targetPosition = StopPosition.position;
			targetPosition.y = other.transform.root.position.y;
			// SetUpdate(true) runs the tween on unscaled time, so it still finishes while
			// Time.timeScale is zero.
			other.transform.root.transform.DOMove (targetPosition, 1f).SetUpdate (true);
			other.transform.root.transform.forward = StopPosition.forward;
			other.transform.root.gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			CarParkGameRule.single.nowcar.canControl = false;

		}
	}

}
