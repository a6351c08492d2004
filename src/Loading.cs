using UnityEngine;

/// <summary>
/// The Loading scene's component: LoadScene passes through the loading scene, which loads the
/// remembered target after delay seconds.
/// </summary>
public class Loading : MonoBehaviour
{
    private static string targetScene = "Cover";

    public float delay = 0.5f;

    public static void LoadScene(string scene, string loadingScene)
    {
        ChangeScene.lastSceneName = Application.loadedLevelName;
        targetScene = scene;
        Application.LoadLevel(loadingScene);
    }

    void Start()
    {
        // Scenes may be left paused (a win sets the scale to 0); every scene starts at normal time.
        TimeManager.scale = 1;
        Invoke("LoadTarget", delay);
    }

    void LoadTarget()
    {
        Application.LoadLevel(targetScene);
    }
}
