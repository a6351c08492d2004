/*
 * Moves this object at one unit per second in one of four camera-relative directions, snapping
 * joystick input to whichever of forward, back, right or left it points at most.
 */
using UnityEngine;
using CnControls;

namespace CustomJoystick {

	public class FourWayController : MonoBehaviour {
		private Transform _mainCameraTransform;
		private Vector3[] directionalVectors = new Vector3[] { Vector3.forward, Vector3.back, Vector3.right, Vector3.left };

		private void Awake () {
			_mainCameraTransform = Camera.main.transform;
		}

		private void Update () {
			var moveVector = new Vector3(CnInputManager.GetAxis("Horizontal"), 0, CnInputManager.GetAxis("Vertical"));
			// Input whose squared length is under 0.00001 counts as none and leaves the object
			// still.
			if (moveVector.sqrMagnitude < 1.0E-5f) {
				return;
			}

			// Keeps the direction with the largest dot product; e.g. input (0.3, 0, 0.8) scores
			// 0.8 for forward and 0.3 for right, so forward wins, and ties keep the earlier entry.
			var maxSimilarVector = directionalVectors[0];
			var maxDot = Vector3.Dot(moveVector, maxSimilarVector);
			for (int i = 1; i < directionalVectors.Length; i++) {
				var newDot = Vector3.Dot(moveVector, directionalVectors[i]);
				if (newDot > maxDot) {
					maxSimilarVector = directionalVectors[i];
					maxDot = newDot;
				}
			}
			var worldSpaceVector = _mainCameraTransform.TransformDirection(maxSimilarVector);
			// Flattening and renormalising keeps the step at one unit per second when the camera
			// is pitched.
			worldSpaceVector.y = 0;
			worldSpaceVector.Normalize();

			transform.position += worldSpaceVector * Time.deltaTime;
		}
	}
}
