// Stand-in for the Unity player loop (UnityEngine): scenes, frames, messages, Instantiate, Destroy, and the Host
// surface a console program drives it with (the only API here that Unity does not have).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine;

public static class Host
{
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    static readonly Dictionary<int, GameObject> pressed = new Dictionary<int, GameObject>();

    public static void RegisterScene(string name, Action build) => scenes[name] = build;
    public static void RegisterResource(string path, Object asset) => Resources.registered[path] = asset;

    // Objects made by build are dormant assets: no messages, not in the scene, kept across loads.
    public static GameObject Prefab(Func<GameObject> build)
    {
        Engine.assetMode++;
        try { return build(); }
        finally { Engine.assetMode--; }
    }

    public static void LoadScene(string name)
    {
        if (!scenes.TryGetValue(name, out var build))
        {
            Debug.LogError("Scene '" + name + "' is not registered.");
            return;
        }
        foreach (var g in Engine.objects.ToArray()) if (g.transform.parent is null && !g.kept) Engine.DestroyNow(g);
        Application.loadedLevelName = name;
        Engine.loading = true;
        Engine.hold++;
        try { build(); }
        finally { Engine.Release(); Engine.loading = false; }
        var next = Engine.pendingLoad;
        Engine.pendingLoad = null;
        if (next != null) LoadScene(next);
    }

    public static void Frame() => Engine.Frame();
    public static void Run(float seconds) { for (int i = (int)Math.Round(seconds / Engine.Dt); i > 0; i--) Engine.Frame(); }
    public static void PressKey(KeyCode k) => Input.next.Add(k);
    public static void Tilt(Vector3 a) => Input.acceleration = a;

    public static bool Click(GameObject go)
    {
        var b = go != null ? go.GetComponent<Button>() : null;
        if (b == null || !b.isActiveAndEnabled || !b.interactable) return false;
        b.onClick.Invoke();
        return true;
    }

    public static void PointerDown(GameObject go, Vector2 pos, int pointerId = 0)
    {
        pressed[pointerId] = go;
        Pointer<IPointerDownHandler>(go, pos, pointerId, (h, e) => h.OnPointerDown(e));
    }

    // A release on the object that was pressed is also a click.
    public static void PointerUp(GameObject go, Vector2 pos, int pointerId = 0)
    {
        Pointer<IPointerUpHandler>(go, pos, pointerId, (h, e) => h.OnPointerUp(e));
        if (pressed.TryGetValue(pointerId, out var p) && ReferenceEquals(p, go)) Pointer<IPointerClickHandler>(go, pos, pointerId, (h, e) => h.OnPointerClick(e));
        pressed.Remove(pointerId);
    }

    // As in Unity's event system, the nearest object from go upwards that handles the event gets it.
    static void Pointer<T>(GameObject go, Vector2 pos, int id, Action<T, PointerEventData> f)
    {
        var e = new PointerEventData { position = pos, pointerId = id };
        for (var t = go != null && go.activeInHierarchy ? go.transform : null; t is object; t = t.parent)
        {
            bool any = false;
            foreach (var h in t.gameObject.GetComponents<T>())
                if (!(h is Behaviour b) || b.isActiveAndEnabled) { f(h, e); any = true; }
            if (any) return;
        }
    }

    // OnTriggerEnter/Exit (the 2D ones when a side has a Collider2D) to both objects, each given the other's
    // collider (added if missing). While in, both get OnTriggerStay each frame.
    public static void Trigger(GameObject trigger, GameObject other, bool enter)
    {
        Engine.Touch(trigger, other, enter ? "OnTriggerEnter" : "OnTriggerExit");
        Engine.contacts.RemoveAll(c => ReferenceEquals(c[0], trigger) && ReferenceEquals(c[1], other));
        if (enter) Engine.contacts.Add(new[] { trigger, other });
    }

    // One line per active object, two spaces of indent per depth, with its texts, sprites, fills and values.
    public static string Screen()
    {
        var sb = new StringBuilder();
        foreach (var g in Engine.objects.ToArray()) if (g.transform.parent is null) Line(sb, g, 0);
        return sb.ToString();
    }

    static void Line(StringBuilder sb, GameObject go, int depth)
    {
        if (!go.activeSelf) return;
        sb.Append(' ', depth * 2).Append(go.name);
        foreach (var c in go.components)
        {
            if (c is Text t && t.enabled) sb.Append("  text=\"").Append((t.text ?? "").Replace("\n", "\\n")).Append('"');
            if (c is Image im && im.enabled && im.overrideSprite != null) sb.Append("  sprite=").Append(im.overrideSprite.name);
            if (c is Image i && i.enabled && i.fillAmount < 1f) sb.Append("  fill=").Append(i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            if (c is Slider sl) sb.Append("  value=").Append(sl.value.ToString("0.##", CultureInfo.InvariantCulture));
            if (c is Button b && !b.interactable) sb.Append("  [disabled]");
        }
        sb.Append('\n');
        foreach (var k in go.transform.kids) Line(sb, k.gameObject, depth + 1);
    }

    // Destroys every object (kept ones too) and forgets scenes, resources, time, keys and tilt. PlayerPrefs stay.
    public static void Reset()
    {
        for (int i = 0; i < 5 && Engine.objects.Count > 0; i++)
            foreach (var g in Engine.objects.ToArray()) if (g.transform.parent is null) Engine.DestroyNow(g);
        Engine.Clear();
        scenes.Clear();
        pressed.Clear();
        Resources.registered.Clear();
        Input.down.Clear();
        Input.next.Clear();
        Input.acceleration = Vector3.zero;
        Application.loadedLevelName = "";
        Random.InitState(0);
        PlayerPrefs.loaded = null;
    }
}

internal static class Engine
{
    /// <summary>
    /// Every frame advances game time by exactly 0.02 seconds times timeScale, so time never
    /// depends on the wall clock, unlike Unity, where Time.deltaTime varies with each frame's real
    /// duration.
    /// </summary>
    internal const float Dt = 0.02f;
    const double Eps = 1e-5;
    internal static readonly List<GameObject> objects = new List<GameObject>(), pending = new List<GameObject>();
    internal static readonly List<Inv> invokes = new List<Inv>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
    internal static readonly List<GameObject[]> contacts = new List<GameObject[]>();
    internal static int hold, assetMode, frame;
    internal static bool inFrame, loading;
    internal static string pendingLoad;
    internal static double time, dt, udt;
    internal static float timeScale = 1f;

    internal sealed class Inv
    {
        internal MonoBehaviour mb;
        internal string name;
        internal double at;
        internal float rate;
        internal bool dead;
    }

    internal static void Clear()
    {
        objects.Clear(); pending.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); contacts.Clear();
        hold = assetMode = frame = 0;
        inFrame = loading = false;
        pendingLoad = null;
        time = dt = udt = 0;
        timeScale = 1f;
    }

    internal static void Created(GameObject go)
    {
        if (assetMode > 0) go.asset = true;
        else
        {
            objects.Add(go);
            if (hold > 0) pending.Add(go);
        }
    }

    internal static void Collect(Transform t, List<GameObject> list, bool inactive = true)
    {
        if (!inactive && !t.gameObject.activeInHierarchy) return;
        list.Add(t.gameObject);
        foreach (var k in t.kids) Collect(k, list, inactive);
    }

    static List<MonoBehaviour> Behaviours(List<GameObject> gos)
    {
        var l = new List<MonoBehaviour>();
        foreach (var g in gos) l.AddRange(g.GetComponents<MonoBehaviour>());
        return l;
    }

    // Awake on first activation, then OnEnable / OnDisable, for go (and children when deep); waits while building.
    internal static void Refresh(GameObject go, bool deep)
    {
        if (go.asset || go.destroyed) return;
        var gos = new List<GameObject>();
        if (deep) Collect(go.transform, gos); else gos.Add(go);
        if (hold > 0) pending.AddRange(gos);
        else foreach (var mb in Behaviours(gos)) UpdateState(mb);
    }

    internal static void Release()
    {
        if (--hold > 0) return;
        var gos = pending.ToArray();
        pending.Clear();
        foreach (var g in gos) Refresh(g, false);
    }

    static void UpdateState(MonoBehaviour mb)
    {
        var go = mb.gameObject;
        if (mb.destroyed) return;
        if (!mb.awoken && go.activeInHierarchy) { mb.awoken = true; Call(mb, "Awake"); }
        bool want = !mb.destroyed && mb.enabled && go.activeInHierarchy;
        if (want == mb.onEnabled) return;
        mb.onEnabled = want;
        Call(mb, want ? "OnEnable" : "OnDisable");
        if (!go.activeInHierarchy) foreach (var c in coroutines) if (ReferenceEquals(c.owner, mb)) c.done = true;
    }

    static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

    // Message methods by name, private and inherited ones too: [0] takes no parameter, [1] takes one.
    static MethodInfo[] Methods(Type type, string name)
    {
        if (methods.TryGetValue((type, name), out var ms)) return ms;
        ms = new MethodInfo[2];
        for (var t = type; t != typeof(Object); t = t.BaseType)
            foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name == name && m.GetParameters().Length < 2 && ms[m.GetParameters().Length] == null) ms[m.GetParameters().Length] = m;
        return methods[(type, name)] = ms;
    }

    // With send, a one-parameter method gets arg. Exceptions are logged, as Unity does.
    internal static bool Call(Component target, string name, object arg = null, bool send = false)
    {
        var ms = Methods(target.GetType(), name);
        var m = ms[0];
        if (send && ms[1] != null && (arg == null ? m == null : ms[1].GetParameters()[0].ParameterType.IsInstanceOfType(arg))) m = ms[1];
        if (m == null) return false;
        try { m.Invoke(target, m == ms[0] ? null : new[] { arg }); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        return true;
    }

    internal static bool Send(GameObject go, string name, object arg)
    {
        bool any = false;
        if (go != null && go.activeInHierarchy)
            foreach (var c in go.GetComponents<MonoBehaviour>()) if (!c.destroyed) any |= Call(c, name, arg, true);
        return any;
    }

    internal static void Touch(GameObject a, GameObject b, string message)
    {
        bool two = a.GetComponent<Collider2D>() != null || b.GetComponent<Collider2D>() != null;
        Send(a, two ? message + "2D" : message, Col(b, two));
        Send(b, two ? message + "2D" : message, Col(a, two));
    }

    static Component Col(GameObject g, bool two)
    {
        if (two) return g.GetComponent<Collider2D>() ?? g.AddComponent<Collider2D>();
        return g.GetComponent<Collider>() ?? g.AddComponent<BoxCollider>();
    }

    static void Phase(string name, bool start = false)
    {
        var live = new List<MonoBehaviour>();
        foreach (var g in objects.ToArray()) if (g.activeInHierarchy) live.AddRange(g.GetComponents<MonoBehaviour>());
        foreach (var mb in live)
        {
            if (!mb.onEnabled || mb.destroyed || mb.started != !start) continue;
            mb.started = true;
            Call(mb, name);
        }
    }

    // One frame: pending Starts, FixedUpdate (time running), Update, Invokes and coroutines, LateUpdate,
    // then the due destroys and a pending level load.
    internal static void Frame()
    {
        inFrame = true;
        var keys = Input.down;
        Input.down = Input.next;
        Input.next = keys;
        frame++;
        udt = Dt;
        dt = Dt * timeScale;
        time += dt;
        try { Loop(); }
        finally { inFrame = false; }
        var next = pendingLoad;
        pendingLoad = null;
        if (next != null) Host.LoadScene(next);
    }

    static void Loop()
    {
        Phase("Start", true);
        if (timeScale > 0)
        {
            // FixedUpdate runs exactly once per frame here while timeScale is above zero, whereas
            // Unity runs it zero or more times a frame to keep a fixed time step.
            Phase("FixedUpdate");
            contacts.RemoveAll(c => !c[0].activeInHierarchy || !c[1].activeInHierarchy);
            foreach (var c in contacts.ToArray()) Touch(c[0], c[1], "OnTriggerStay");
        }
        Phase("Update");
        foreach (var inv in invokes.ToArray())
            while (!inv.dead && inv.at <= time + Eps)
            {
                inv.dead = inv.rate <= 0 || inv.mb.destroyed;
                inv.at += inv.rate;
                if (!inv.mb.destroyed) Call(inv.mb, inv.name);
            }
        invokes.RemoveAll(i => i.dead);
        foreach (var c in coroutines.ToArray())
            if (!c.done && c.frame < frame) Step(c);
        coroutines.RemoveAll(c => c.done);
        Phase("LateUpdate");
        var due = destroys.FindAll(d => d.Value <= time + Eps);
        destroys.RemoveAll(d => d.Value <= time + Eps);
        foreach (var d in due) DestroyNow(d.Key);
        Input.down.Clear();
    }

    // To the next yield, which waits a frame.
    internal static void Step(Coroutine c)
    {
        if (!c.owner.destroyed && c.owner.gameObject.activeInHierarchy)
        {
            try
            {
                if (c.routine.MoveNext())
                {
                    // The yielded value is never read, so WaitForSeconds, a nested coroutine or
                    // null all resume on the next frame, unlike Unity, which waits out the time or
                    // the nested routine first.
                    c.frame = frame;
                    return;
                }
            }
            catch (Exception ex) { Debug.LogException(ex); }
        }
        c.done = true;
    }

    internal static void DestroyNow(Object o)
    {
        if (!(o is GameObject go) || go.destroyed) return;
        var gos = new List<GameObject>();
        Collect(go.transform, gos);
        var mbs = Behaviours(gos);
        foreach (var mb in mbs) if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
        foreach (var mb in mbs) if (mb.awoken) Call(mb, "OnDestroy");
        foreach (var g in gos)
        {
            g.destroyed = true;
            foreach (var k in g.components) k.destroyed = true;
            objects.Remove(g);
        }
        var t = go.transform;
        t.p?.kids.Remove(t);
        t.p = null;
    }

    static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

    // Copies a hierarchy with its components' inspector fields; messages wait until the copy is complete.
    internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
    {
        if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
        // Only a GameObject can be copied: passing a component throws InvalidCastException here,
        // whereas Unity clones the component's GameObject and returns the copied component.
        var src = (GameObject)original;
        var map = new Dictionary<Object, Object>();
        hold++;
        try
        {
            var root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (var kv in map) if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, kv.Value, map, 0);
            var t = root.transform;
            if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
            else { t.position = src.transform.position; t.rotation = src.transform.rotation; }
            return root;
        }
        finally { Release(); }
    }

    static GameObject CloneTree(GameObject s, Dictionary<Object, Object> map)
    {
        var g = new GameObject(s.name) { tag = s.tag, active = s.active };
        map[s] = g;
        var st = s.transform;
        if (st is RectTransform sr) g.AddComponent<RectTransform>().sizeDelta = sr.sizeDelta;
        var t = g.transform;
        t.lp = st.lp;
        t.lr = st.lr;
        t.ls = st.ls;
        map[st] = t;
        foreach (var c in s.components)
        {
            if (c is Transform) continue;
            var n = (Component)Activator.CreateInstance(c.GetType(), true);
            n.gameObject = g;
            g.components.Add(n);
            map[c] = n;
        }
        foreach (var k in st.kids) CloneTree(k.gameObject, map).transform.SetParent(t, false);
        return g;
    }

    static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

    // Inspector fields: public or [SerializeField] instance fields, base classes' too, delegates left out.
    static FieldInfo[] Fields(Type type)
    {
        if (fields.TryGetValue(type, out var fs)) return fs;
        var l = new List<FieldInfo>();
        for (var t = type; t != typeof(Component) && t != typeof(object); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                    && !typeof(Delegate).IsAssignableFrom(f.FieldType)) l.Add(f);
        return fields[type] = l.ToArray();
    }

    static void CopyFields(object s, object d, Dictionary<Object, Object> map, int depth)
    {
        foreach (var f in Fields(s.GetType())) f.SetValue(d, CopyValue(f.GetValue(s), map, depth));
    }

    // Objects of the copied hierarchy become their copies; arrays, lists, UnityEvents and [Serializable] game
    // classes are copied; anything else is shared.
    static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
    {
        if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
        var t = v?.GetType();
        if (v is null || t.IsValueType || v is string) return v;
        if (v is Events.UnityEventBase e) return e.Clone(map);
        if (v is Array a)
        {
            var r = Array.CreateInstance(t.GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth), i);
            return r;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            var r = (IList)Activator.CreateInstance(t);
            foreach (var x in (IList)v) r.Add(CopyValue(x, map, depth));
            return r;
        }
        // A List or array is copied element by element, but any other System type, such as a
        // Dictionary, is shared with the original here, whereas Unity does not serialize a
        // Dictionary and leaves the copy's field at its own initial value.
        if (!t.IsSerializable || depth > 8 || (t.Namespace ?? "").StartsWith("System")) return v;
        var c = memberwise.Invoke(v, null);
        CopyFields(v, c, map, depth + 1);
        return c;
    }
}
