using System;

/// <summary>
/// One camera view: behind the target at distance and height, or first person at the target.
/// </summary>
[Serializable]
public class SmoothFollowData
{
    public string name;
    public bool isFirstPerson;
    public float distance = 8f;
    public float height = 3f;
}
