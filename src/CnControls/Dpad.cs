namespace CnControls {
  using UnityEngine;
  using UnityEngine.EventSystems;
  using CnControls;

  /// <summary>
  /// Компонент для эмуляции DPAD
  /// </summary>
  public class Dpad : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {

    /// <summary>
    /// Виртуалная ось
    /// </summary>
    public DpadAxis[] DpadAxis;

    #region IPointerDownHandler implementation, IPointerUpHandler implementation
    /// <summary>
    /// Получить или установить камеру события
    /// </summary>
    public Camera CurrentEventCamera { get; set; }

    /// <summary>
    /// Пробуждает, когда инициализируется script
    /// </summary>
    private void Awake() {
      // The helper is added at runtime, so it need not be placed on the object beforehand.
      gameObject.AddComponent<DpadInputHelper>();
    }

    /// <summary>
    /// Вызывается, когда нажата мышка
    /// </summary>
    /// <param name="eventData">Данные события указателя</param>
    public void OnPointerDown(PointerEventData eventData) {
      // The previous camera is kept when the event carries none.
      CurrentEventCamera = eventData.pressEventCamera ?? CurrentEventCamera;
      // Every zone containing the point is pressed, so overlapping zones all respond.
      foreach (var axis in DpadAxis) {
        if (RectTransformUtility.RectangleContainsScreenPoint(axis.RectTransform, eventData.position, CurrentEventCamera)) {
          axis.Press(eventData.position, CurrentEventCamera, eventData.pointerId);
        }
      }
    }

    /// <summary>
    /// Вызывается, когда прекращено нажатие на мышку
    /// </summary>
    /// <param name="eventData">Данные события указателя</param>
    public void OnPointerUp(PointerEventData eventData) {
      // Every zone is asked to release, each with the lifting pointer's id.
      foreach (var zone in DpadAxis) {
        zone.TryRelease(eventData.pointerId);
      }
    }

    #endregion
  }
}
