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
    public float angle;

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
        float turn = -(eventData.position.x - pressX) * speed;
        angle = (angle + turn) % 360f;
        target.Rotate(Vector3.up, turn);
    }
}
