using CnControls;
using UnityEngine;

/// <summary>
/// Компонент акселерометра
/// </summary>
public class AccelerometerAxis : MonoBehaviour
{
    /// <summary>
    /// Имя оси акселерометра
    /// </summary>
    public string axisName = "Horizontal";

    /// <summary>
    /// Множитель оси акселерометра
    /// </summary>
    public float gyroTiltMultiplier = 2f;

    /// <summary>
    /// Ось значения для акселерометра
    /// </summary>
    private VirtualAxis valueAxis;

    private void Start()
    {
    }

    private void OnEnable()
    {
        // The same axis instance is reused across enable cycles, so what OnDisable unregisters
        // matches what was registered.
        valueAxis = valueAxis ?? new VirtualAxis(axisName);
        CnInputManager.RegisterVirtualAxis(valueAxis);
    }

    /// <summary>
    /// Вызывается, когда behaviour становится не активным
    /// </summary>
    private void OnDisable()
    {
        CnInputManager.UnregisterVirtualAxis(valueAxis);
    }

    // Устанавливает значение оси
    private void Update()
    {
        // Tilt is scaled, e.g. acceleration.x of 0.3 with the multiplier 2 gives 0.6.
        valueAxis.Value = Input.acceleration.x * gyroTiltMultiplier;
    }
}
