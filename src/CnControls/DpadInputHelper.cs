namespace CnControls {
  using UnityEngine;

  /// <summary>
  /// Added by Dpad at run time; nothing calls it
  /// </summary>
  public class DpadInputHelper : MonoBehaviour {
  }
}
