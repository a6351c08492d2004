using UnityEngine;

/// <summary>
/// The garage ring: StartRotate turns it the short way round to the given angle (0 to 360), at
/// speed degrees a second.
/// </summary>
public class CiecleSelfRotation : MonoBehaviour
{
    public float speed = 240f;
    public float nowAngle;

    private float targetAngle;

    public void StartRotate(float angle)
    {
        targetAngle = angle;
    }

    void Update()
    {
        float left = (targetAngle - nowAngle) % 360f;
        if (left > 180f) left -= 360f;
        if (left < -180f) left += 360f;
        float step = Mathf.Clamp(left, -speed * Time.deltaTime, speed * Time.deltaTime);
        if (step != 0)
        {
            nowAngle = (nowAngle + step + 360f) % 360f;
            transform.Rotate(Vector3.up, step);
        }
    }
}
