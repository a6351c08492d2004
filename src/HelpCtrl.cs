/*
 * Shows the Help tween on enable; OnBack changes to the Cover scene.
 */
using UnityEngine;

public class HelpCtrl : MonoBehaviour
{

    void OnEnable()
    {
        UITween.ShowTween("Help");
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2f);
    }
}
