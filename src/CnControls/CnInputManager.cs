namespace CnControls {
  using System.Collections.Generic;
  using UnityEngine;

  /// <summary>
  /// The virtual controls' input: axes registered by name, read as the sum of that name's axes
  /// </summary>
  public static class CnInputManager {
    private static readonly Dictionary<string, List<VirtualAxis>> Axes = new Dictionary<string, List<VirtualAxis>>();

    public static void RegisterVirtualAxis(VirtualAxis axis) {
      List<VirtualAxis> list;
      if (!Axes.TryGetValue(axis.Name, out list)) {
        list = new List<VirtualAxis>();
        Axes[axis.Name] = list;
      }
      if (!list.Contains(axis)) {
        list.Add(axis);
      }
    }

    public static void UnregisterVirtualAxis(VirtualAxis axis) {
      List<VirtualAxis> list;
      if (Axes.TryGetValue(axis.Name, out list)) {
        list.Remove(axis);
      }
    }

    public static float GetAxis(string axisName) {
      float value = 0f;
      List<VirtualAxis> list;
      if (Axes.TryGetValue(axisName, out list)) {
        foreach (var axis in list) {
          value += axis.Value;
        }
      }
      return value;
    }

    /// <summary>
    /// The project registers no virtual buttons, so a button is read from the engine's input.
    /// </summary>
    public static bool GetButtonDown(string buttonName) {
      return Input.GetButtonDown(buttonName);
    }
  }
}
