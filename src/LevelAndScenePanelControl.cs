using UnityEngine;

/// <summary>
/// The garage's level panel: Show opens it, Hide (its back button) closes it.
/// </summary>
public class LevelAndScenePanelControl : MonoBehaviour
{
    public static LevelAndScenePanelControl instance;

    public GameObject panel;
    public bool isShow;

    void Awake()
    {
        instance = this;
        isShow = panel.activeSelf;
    }

    public void Show()
    {
        panel.SetActive(true);
        isShow = true;
    }

    public void Hide()
    {
        panel.SetActive(false);
        isShow = false;
    }
}
