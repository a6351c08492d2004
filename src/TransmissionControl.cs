using UnityEngine;

/// <summary>
/// The level's transmission: once inMoving, it carries itself and the truck to endPoint at speed.
/// </summary>
public class TransmissionControl : MonoBehaviour
{
    static TransmissionControl instance;
    public bool inMoving;
    public Transform endPoint;
    public float speed = 3f;

    public static TransmissionControl GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (!inMoving)
            return;
        Vector3 way = endPoint.position - transform.position;
        Vector3 step = way.normalized * speed * Time.deltaTime;
        if (way.magnitude <= step.magnitude)
        {
            step = way;
            inMoving = false;
        }
        transform.position += step;
        CarParkGameRule.single.userCar.transform.position += step;
    }
}
