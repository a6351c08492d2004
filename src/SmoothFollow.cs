using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game camera: follows target from the view chosen by name, after the vehicles have moved.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public List<SmoothFollowData> cameras = new List<SmoothFollowData>();
    public SmoothFollowData nowCamera;
    public float damping = 5f;

    /// <summary>The view of that name, or null if there is none.</summary>
    public SmoothFollowData ReturnCamera(string cameraName)
    {
        return cameras.Find(c => c.name == cameraName);
    }

    /// <summary>An unknown name keeps the current view.</summary>
    public void ChangeCameraByName(string cameraName)
    {
        SmoothFollowData data = ReturnCamera(cameraName);
        if (data != null)
        {
            nowCamera = data;
        }
    }

    void LateUpdate()
    {
        if (target == null || nowCamera == null)
            return;
        if (nowCamera.isFirstPerson)
        {
            transform.position = target.position + Vector3.up * nowCamera.height;
            transform.forward = target.forward;
            return;
        }
        Vector3 wanted = target.position - target.forward * nowCamera.distance + Vector3.up * nowCamera.height;
        transform.position += (wanted - transform.position) * Mathf.Min(1f, damping * Time.deltaTime);
        transform.forward = target.position - transform.position;
    }
}
