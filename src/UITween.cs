using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A UI piece shown and hidden by name: every UITween registers under tweenName when it wakes, so
/// ShowTween / HideTween act on all pieces of that name. Pieces that start hidden set startHidden.
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName;
    public bool startHidden;

    private static Dictionary<string, List<UITween>> tweens = new Dictionary<string, List<UITween>>();

    void Awake()
    {
        GetTweens(tweenName).Add(this);
        if (startHidden)
        {
            gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        GetTweens(tweenName).Remove(this);
    }

    private static List<UITween> GetTweens(string name)
    {
        List<UITween> list;
        if (!tweens.TryGetValue(name, out list))
        {
            list = new List<UITween>();
            tweens[name] = list;
        }
        return list;
    }

    public static void ShowTween(string name)
    {
        foreach (UITween tween in GetTweens(name).ToArray())
        {
            tween.gameObject.SetActive(true);
        }
    }

    public static void HideTween(string name)
    {
        foreach (UITween tween in GetTweens(name).ToArray())
        {
            tween.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Puts the pieces hidden at once, ready for a ShowTween.
    /// </summary>
    public static void SetTweenHide(string name)
    {
        HideTween(name);
    }
}
