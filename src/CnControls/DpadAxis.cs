namespace CnControls {
  using UnityEngine;

  /// <summary>
  /// A DPAD zone: while a pointer presses it, its axis holds AxisMultiplier; released by the same
  /// pointer, the axis goes back to 0
  /// </summary>
  public class DpadAxis : MonoBehaviour {
    public string AxisName = "Horizontal";
    public float AxisMultiplier = 1f;

    public RectTransform RectTransform { get; private set; }

    /// <summary>
    /// The pressing pointer, -1 when not pressed
    /// </summary>
    public int LastFingerId { get; private set; }

    private VirtualAxis _virtualAxis;

    private void Awake() {
      RectTransform = GetComponent<RectTransform>();
      LastFingerId = -1;
    }

    private void OnEnable() {
      _virtualAxis = _virtualAxis ?? new VirtualAxis(AxisName);
      CnInputManager.RegisterVirtualAxis(_virtualAxis);
    }

    private void OnDisable() {
      CnInputManager.UnregisterVirtualAxis(_virtualAxis);
    }

    public void Press(Vector2 screenPoint, Camera eventCamera, int pointerId) {
      _virtualAxis.Value = AxisMultiplier;
      LastFingerId = pointerId;
    }

    public void TryRelease(int pointerId) {
      if (LastFingerId == pointerId) {
        _virtualAxis.Value = 0f;
        LastFingerId = -1;
      }
    }
  }
}
