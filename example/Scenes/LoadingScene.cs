/*
 * Registers the Loading scene, whose LoadingAnimate is given the Loading component on the same
 * object and the LoadingCar rect, with a fixed "Loading..." label.
 */
using UnityEngine;

/// <summary>
/// The loading scene every scene change passes through.
/// </summary>
public static class LoadingScene
{
    public static void Register()
    {
        Host.RegisterScene("Loading", Build);
    }

    static void Build()
    {
        GameObject go = Make.UI("Loading");
        LoadingAnimate anim = go.AddComponent<LoadingAnimate>();
        anim.loading = go.AddComponent<Loading>();
        anim.car = (RectTransform)Make.UI("LoadingCar", go.transform).transform;
        Make.Text("LoadingText", go.transform, "Loading...");
    }
}
