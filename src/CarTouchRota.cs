using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns the shown model by a horizontal drag on this touch area while canRota is set: the model
/// turns speed degrees per pixel between press and release.
/// </summary>
public class CarTouchRota : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool canRota;
    public Transform target;
    public float speed = 0.5f;

    private float pressX;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressX = eventData.position.x;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!canRota)
        {
            return;
        }
        target.Rotate(Vector3.up, -(eventData.position.x - pressX) * speed);
    }
}
