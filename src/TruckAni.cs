using UnityEngine;
using System.Collections;

/// <summary>
/// The truck's tipping bed: Open raises it over the rule's dumpTruckPitAreaClearDuration, empties
/// the bed's pit, posts DumpTruckUnloadMissionOver and lowers the bed again.
/// </summary>
public class TruckAni : MonoBehaviour
{
    public Transform bed;
    public float openAngle = 50f;
    public float angle;

    public void Open()
    {
        StartCoroutine(Tip());
    }

    IEnumerator Tip()
    {
        float speed = openAngle / CarParkGameRule.single.dumpTruckPitAreaClearDuration;
        while (angle < openAngle)
        {
            Turn(speed * Time.deltaTime);
            yield return null;
        }
        GetComponentInChildren<DumpTruckArea>().pitArea.ForceSetState(0);
        NotificationCenter.DefaultCenter.PostNotification(this, "DumpTruckUnloadMissionOver");
        while (angle > 0)
        {
            Turn(-speed * Time.deltaTime);
            yield return null;
        }
    }

    void Turn(float step)
    {
        float to = Mathf.Clamp(angle + step, 0, openAngle);
        bed.Rotate(Vector3.right, angle - to);
        angle = to;
    }
}
