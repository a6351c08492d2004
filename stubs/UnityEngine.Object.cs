// Stand-in for the Unity engine core (UnityEngine): Object, GameObject, Component, Transform, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

public class Object
{
    internal string m_Name = "";
    internal bool destroyed;

    public string name
    {
        get { return this is Component c ? c.gameObject.m_Name : m_Name; }
        set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
    }

    public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
    public override int GetHashCode() => base.GetHashCode();

    static bool IsNull(Object o) => o is null || o.destroyed;
    public static implicit operator bool(Object exists) => !IsNull(exists);
    public static bool operator ==(Object x, Object y) => IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y);
    public static bool operator !=(Object x, Object y) => !(x == y);

    public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
    public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

    // Destroyed at the end of the frame (or of the frame t seconds of game time later).
    public static void Destroy(Object obj, float t = 0f)
    {
        // Any Object may be queued, but DestroyNow acts only on a GameObject, so destroying a
        // component here leaves it in place, unlike Unity, which removes it.
        if (!IsNull(obj)) Engine.destroys.Add(new KeyValuePair<Object, double>(obj, t > 0 ? Engine.time + t : double.MinValue));
    }

    public static void DontDestroyOnLoad(Object target)
    {
        // A component argument does nothing here, since only a GameObject is handled; Unity also
        // accepts a component and keeps its GameObject.
        var go = target as GameObject;
        if (go is object) go.transform.root.gameObject.kept = true;
    }

    public static T FindObjectOfType<T>() where T : Object { var all = FindObjectsOfType<T>(); return all.Length > 0 ? all[0] : null; }
    public static T[] FindObjectsOfType<T>() where T : Object
    {
        var list = new List<T>();
        foreach (var g in Engine.objects.ToArray())
        {
            if (!g.activeInHierarchy) continue;
            // Only components are collected, so FindObjectsOfType<GameObject> returns an empty
            // array here, unlike Unity, which returns the active GameObjects.
            foreach (var c in g.components) if (c is T t) list.Add(t);
        }
        return list.ToArray();
    }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool active = true, asset, kept;
    public string tag = "Untagged";

    public GameObject() : this("New Game Object") { }
    public GameObject(string name)
    {
        m_Name = name;
        components.Add(new Transform { gameObject = this });
        Engine.Created(this);
    }

    public Transform transform => (Transform)components[0];
    public GameObject gameObject => this;
    public bool activeSelf => active;
    public bool activeInHierarchy => active && !destroyed && (transform.p is null || transform.p.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (active == value) return;
        active = value;
        Engine.Refresh(this, true);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type componentType)
    {
        foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
        if (typeof(Transform).IsAssignableFrom(componentType))
        {
            if (componentType == typeof(RectTransform) && !(transform is RectTransform)) ReplaceTransform();
            return transform;
        }
        var c = (Component)Activator.CreateInstance(componentType, true);
        c.gameObject = this;
        components.Add(c);
        Engine.Refresh(this, false);
        return c;
    }

    void ReplaceTransform()
    {
        var o = transform;
        var r = new RectTransform { gameObject = this, lp = o.lp, lr = o.lr, ls = o.ls, p = o.p, kids = o.kids };
        foreach (var k in r.kids) k.p = r;
        if (o.p is object) o.p.kids[o.p.kids.IndexOf(o)] = r;
        components[0] = r;
        o.destroyed = true;
    }

    public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default(T); }
    public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
    public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in components) if (c is T t) l.Add(t); return l.ToArray(); }
    public T GetComponentInChildren<T>() { var a = GetComponentsInChildren<T>(); return a.Length > 0 ? a[0] : default(T); }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var gos = new List<GameObject>();
        Engine.Collect(transform, gos, includeInactive);
        var l = new List<T>();
        foreach (var g in gos) l.AddRange(g.GetComponents<T>());
        return l.ToArray();
    }

    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
    {
        if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }
    public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
    {
        bool any = false;
        for (var t = transform; t is object; t = t.p) any |= Engine.Send(t.gameObject, methodName, value);
        if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }

    /// <summary>
    /// The name is matched whole, so a path containing '/' finds nothing here, unlike Unity, which
    /// follows such a path down the hierarchy.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.Find(g => g.m_Name == name && g.activeInHierarchy);
}

public class Component : Object
{
    GameObject m_GameObject;
    public GameObject gameObject { get => m_GameObject; internal set => m_GameObject = value; }
    public Transform transform => m_GameObject.transform;
    public string tag => m_GameObject.tag;
    public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_GameObject.SendMessage(methodName, value, options);
}

public class Transform : Component
{
    internal Vector3 lp, ls = Vector3.one;
    internal Quaternion lr = Quaternion.identity;
    internal Transform p;
    internal List<Transform> kids = new List<Transform>();

    public Vector3 localPosition { get => lp; set => lp = value; }
    public Quaternion localRotation { get => lr; set => lr = value; }
    public Vector3 localScale { get => ls; set => ls = value; }
    public Vector3 position { get => p is null ? lp : p.TransformPoint(lp); set => lp = p is null ? value : p.InverseTransformPoint(value); }
    public Quaternion rotation { get => p is null ? lr : p.rotation * lr; set => lr = p is null ? value : Quaternion.Inverse(p.rotation) * value; }
    public Vector3 eulerAngles => rotation.eulerAngles;
    public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

    public Transform parent { get => p; set => SetParent(value); }
    public Transform root => p is null ? this : p.root;

    public void SetParent(Transform parent) => SetParent(parent, true);
    public void SetParent(Transform parent, bool worldPositionStays)
    {
        if (ReferenceEquals(parent, p)) return;
        bool was = gameObject.activeInHierarchy;
        Vector3 wp = position;
        Quaternion wr = rotation;
        p?.kids.Remove(this);
        p = parent;
        p?.kids.Add(this);
        if (worldPositionStays) { position = wp; rotation = wr; }
        if (was != gameObject.activeInHierarchy) Engine.Refresh(gameObject, true);
    }

    public int GetSiblingIndex() => p is null ? 0 : p.kids.IndexOf(this);

    public Transform Find(string n)
    {
        var t = this;
        foreach (var part in n.Split('/')) if ((t = t.kids.Find(k => k.gameObject.m_Name == part)) is null) return null;
        return t;
    }
    public Transform FindChild(string n) => Find(n);

    public Vector3 TransformPoint(Vector3 v)
    {
        var r = lr * new Vector3(ls.x * v.x, ls.y * v.y, ls.z * v.z) + lp;
        return p is null ? r : p.TransformPoint(r);
    }
    public Vector3 InverseTransformPoint(Vector3 v)
    {
        v = Quaternion.Inverse(lr) * ((p is null ? v : p.InverseTransformPoint(v)) - lp);
        return new Vector3(ls.x == 0 ? 0 : v.x / ls.x, ls.y == 0 ? 0 : v.y / ls.y, ls.z == 0 ? 0 : v.z / ls.z);
    }
    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;

    public void Rotate(Vector3 axis, float angle) => lr = lr * Quaternion.AngleAxis(angle, axis);
}

public sealed class RectTransform : Transform
{
    public Vector2 sizeDelta;
    public Vector2 anchoredPosition { get => lp; set => lp = new Vector3(value.x, value.y, lp.z); }
}

public class Behaviour : Component
{
    [SerializeField] bool m_Enabled = true;
    public bool enabled
    {
        get => m_Enabled;
        set { if (m_Enabled != value) { m_Enabled = value; Engine.Refresh(gameObject, false); } }
    }
    public bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, onEnabled, started;

    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);
    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        Engine.invokes.Add(new Engine.Inv { mb = this, name = methodName, at = Engine.time + time, rate = repeatRate });
    }
    public void CancelInvoke(string methodName)
    {
        foreach (var i in Engine.invokes) if (ReferenceEquals(i.mb, this) && i.name == methodName) i.dead = true;
    }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (!gameObject.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            return null;
        }
        var c = new Coroutine { owner = this, routine = routine };
        Engine.coroutines.Add(c);
        Engine.Step(c);
        return c;
    }
}

public sealed class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal bool done;
    internal int frame = -1;
}
