using UnityEngine;

/// <summary>
/// The game's time scale: pauses set it to 0, slow motion to 0.5, play to 1.
/// </summary>
public static class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
