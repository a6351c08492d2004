// Stand-in for Realistic Car Controller: RCCCarControllerV2 holds the values the game sets; no driving physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public float speed;
    public float steerAngle = 40f;
    public float maxspeed = 220f;
}
