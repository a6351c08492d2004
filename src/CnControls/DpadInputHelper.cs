namespace CnControls {
  using UnityEngine;

  /// <summary>
  /// Added by Dpad at run time: when the pad is hidden while pressed, its zones are released so
  /// no axis stays held
  /// </summary>
  public class DpadInputHelper : MonoBehaviour {
    private void OnDisable() {
      var dpad = GetComponent<Dpad>();
      if (dpad == null) {
        return;
      }
      foreach (var axis in dpad.DpadAxis) {
        if (axis.LastFingerId != -1) {
          axis.TryRelease(axis.LastFingerId);
        }
      }
    }
  }
}
