/*
 * Turns OriginTransform about its own up axis by the Horizontal axis times RotationSpeed degrees
 * per second.
 */
using UnityEngine;

namespace Examples.Scenes.TouchpadCamera {

  public class RotateCamera : MonoBehaviour {

    public Transform OriginTransform;
    public float RotationSpeed = 15;

    public void Update () {
      var joystickSpaceMovement = CnControls.CnInputManager.GetAxis("Horizontal");
      OriginTransform.Rotate(Vector3.up, joystickSpaceMovement * Time.deltaTime * RotationSpeed);
    }
  }
}
