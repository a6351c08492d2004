using UnityEngine;

/// <summary>
/// Loads a scene after a delay; lastSceneName is the scene the last change came from.
/// </summary>
public class ChangeScene : MonoBehaviour
{
    public static string lastSceneName = "";

    private string sceneName;

    public static void StartChange(string scene, float delay)
    {
        ChangeScene change = new GameObject("ChangeScene").AddComponent<ChangeScene>();
        change.sceneName = scene;
        change.Invoke("Change", delay);
    }

    void Change()
    {
        lastSceneName = Application.loadedLevelName;
        Application.LoadLevel(sceneName);
    }
}
