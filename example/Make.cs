/*
 * Creates GameObjects for the example scenes and returns the new object or its added component, so
 * a scene's Build can create, parent and set up a piece in one expression. Plain objects and UI
 * objects take separate paths because a UI object must hold a RectTransform. Every typed helper
 * goes through one of those two.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Small builders for the example scenes: plain objects, UI pieces and components.
public static class Make
{
    public static GameObject Obj(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // Passing false keeps the new object's local position, rotation and scale, so it lands
            // at its parent's origin instead of keeping a world position.
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    public static GameObject Obj(string name, GameObject parent)
    {
        // A null GameObject parent maps to a null Transform, so the object stays at the scene
        // root.
        return Obj(name, parent == null ? null : parent.transform);
    }

    // A UI object: it gets a RectTransform before its parent is set.
    public static GameObject UI(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>();
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    public static T AddUI<T>(string name, Transform parent = null) where T : Component
    {
        return UI(name, parent).AddComponent<T>();
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        Text t = AddUI<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, float fill = 1f)
    {
        Image i = AddUI<Image>(name, parent);
        i.fillAmount = fill;
        return i;
    }

    public static Button Button(string name, Transform parent, UnityAction onClick = null)
    {
        GameObject go = UI(name, parent);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        if (onClick != null)
        {
            b.onClick.AddListener(onClick);
        }
        return b;
    }

    public static Slider Slider(string name, Transform parent, float value = 0f)
    {
        Slider s = AddUI<Slider>(name, parent);
        s.value = value;
        return s;
    }
}
