/*
 * Moves a CharacterController relative to the main camera: stick input is carried into world
 * space, flattened, used to face the character and scaled by MovementSpeed, with gravity added
 * every frame.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class ThidPersonExampleController : MonoBehaviour {

  private Transform _mainCameraTransform;
  private Transform _transform;
  private CharacterController _characterController;

  public float MovementSpeed = 10f;

  private void OnEnable() {
    _mainCameraTransform = Camera.main.GetComponent<Transform>();
    _characterController = this.GetComponent<CharacterController>();
    _transform = this.GetComponent<Transform>();
  }

  public void Update () {
    // Vertical fills y, the camera's up axis, so once y is zeroed it moves the character only
    // through the horizontal part of that axis.
    var joystickSpaceMovement = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), CnControls.CnInputManager.GetAxis("Vertical"));
    var worldSpaceMovement = Vector3.zero;
    // Below this threshold the facing is left alone, so the character keeps its last heading while
    // idle.
    if (joystickSpaceMovement.sqrMagnitude > 0.001f) {
      worldSpaceMovement = _mainCameraTransform.TransformDirection(joystickSpaceMovement);
      worldSpaceMovement.y = 0;
      worldSpaceMovement.Normalize();
      _transform.forward = worldSpaceMovement;
      worldSpaceMovement *= MovementSpeed;
    }
    // Gravity is added as a fixed velocity each frame rather than accumulated, so falling speed
    // stays constant.
    worldSpaceMovement += Physics.gravity;
    _characterController.Move(worldSpaceMovement * Time.deltaTime);
  }
}
