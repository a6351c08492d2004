// Stand-in for Unity's value types and static services (UnityEngine): vectors, Quaternion, Color, Mathf, Random,
// Time, KeyCode, Input, Application, Resources, Debug, PlayerPrefs and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

#pragma warning disable 660, 661
namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new Vector2(0, 0);
    public static Vector2 one => new Vector2(1, 1);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 left => new Vector3(-1, 0, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 back => new Vector3(0, 0, -1);
    public float sqrMagnitude => x * x + y * y + z * z;
    public float magnitude => Mathf.Sqrt(sqrMagnitude);
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
    public void Normalize() => this = normalized;
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
    public static float Angle(Vector3 from, Vector3 to)
    {
        float d = Mathf.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
        return d < 1e-15f ? 0f : (float)Math.Acos(Mathf.Clamp(Dot(from, to) / d, -1f, 1f)) * Mathf.Rad2Deg;
    }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
}

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x, a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = 2f * Vector3.Cross(u, v);
        return v + q.w * t + Vector3.Cross(u, t);
    }
    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        var n = axis.normalized;
        float h = angle * Mathf.Deg2Rad * 0.5f, s = Mathf.Sin(h);
        return new Quaternion(n.x * s, n.y * s, n.z * s, Mathf.Cos(h));
    }
    // Unity's order: z, then x, then y (degrees).
    public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    public Vector3 eulerAngles
    {
        get
        {
            float m12 = 2 * (y * z - w * x), ex, ey, ez = 0;
            if (Math.Abs(m12) < 0.99999f)
            {
                ex = (float)Math.Asin(-m12);
                ey = Mathf.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                ez = Mathf.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
            }
            else
            {
                ex = m12 < 0 ? Mathf.PI / 2 : -Mathf.PI / 2;
                ey = Mathf.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
            }
            return new Vector3(Mathf.Repeat(ex * Mathf.Rad2Deg, 360), Mathf.Repeat(ey * Mathf.Rad2Deg, 360), Mathf.Repeat(ez * Mathf.Rad2Deg, 360));
        }
    }
    // Facing forward with the world up as up.
    public static Quaternion LookRotation(Vector3 forward)
    {
        var f = forward.normalized;
        return Euler(-(float)Math.Asin(Mathf.Clamp(f.y, -1, 1)) * Mathf.Rad2Deg, Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
    }
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public Color(float r, float g, float b) : this(r, g, b, 1f) { }
    public static Color red => new Color(1, 0, 0);
    public static Color green => new Color(0, 1, 0);
    public static Color blue => new Color(0, 0, 1);
    public static Color white => new Color(1, 1, 1);
    public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
    public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
    public static Color operator *(Color x, float d) => new Color(x.r * d, x.g * d, x.b * d, x.a * d);
    public static Color Lerp(Color x, Color y, float t) => x + (y - x) * Mathf.Clamp01(t);
}

public static class Mathf
{
    public const float PI = (float)Math.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;
    public static float Abs(float f) => Math.Abs(f);
    public static float Min(float a, float b) => a < b ? a : b;
    public static int Min(int a, int b) => a < b ? a : b;
    public static float Max(float a, float b) => a > b ? a : b;
    public static int Max(int a, int b) => a > b ? a : b;
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static float Clamp01(float value) => Clamp(value, 0f, 1f);
    public static float Repeat(float t, float length) => Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
    public static float Sqrt(float f) => (float)Math.Sqrt(f);
    public static float Sin(float f) => (float)Math.Sin(f);
    public static float Cos(float f) => (float)Math.Cos(f);
    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
}

public static class Random
{
    static System.Random rng = new System.Random(0);
    public static void InitState(int seed) => rng = new System.Random(seed);
    public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
    /// <summary>
    /// The result here never equals max, because NextDouble stays below 1. Unity's float
    /// Random.Range can also return max.
    /// </summary>
    public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
}

public static class Time
{
    public static float deltaTime => (float)Engine.dt;
    public static float unscaledDeltaTime => (float)Engine.udt;
    public static float time => (float)Engine.time;
    public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = Mathf.Max(0f, value); }
}

public enum KeyCode
{
    None = 0, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow, RightArrow, LeftArrow
}

public static class Input
{
    internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
    public static Vector3 acceleration { get; internal set; }
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    // The input settings' buttons: "Jump" is Space.
    public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);
}

public static class Application
{
    public static string loadedLevelName { get; internal set; } = "";
    public static bool isPlaying => true;
    // Inside a frame (or a scene load) the level loads when that ends.
    public static void LoadLevel(string name)
    {
        if (Engine.inFrame || Engine.loading) Engine.pendingLoad = name; else Host.LoadScene(name);
    }
}

public class TextAsset : Object
{
    public TextAsset(string text) { this.text = text; }
    public string text { get; }
}

public static class Resources
{
    internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
    public static Object Load(string path)
    {
        if (registered.TryGetValue(path, out var o)) return o;
        // A path that was not registered is looked for only as a .json file under a Resources
        // folder beside the program, and it always comes back as a TextAsset. Unity instead loads
        // assets of any type from the project's Resources folders; both give null when nothing is
        // found.
        var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
        return File.Exists(f) ? new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) } : null;
    }
    public static T Load<T>(string path) where T : Object => Load(path) as T;
}

public static class Debug
{
    static void Write(string prefix, object message) => Console.Out.WriteLine(prefix + (message ?? "Null"));
    /// <summary>
    /// The context object is ignored here, and every message goes to standard output. Unity shows
    /// these messages in its console, and there the context marks the object the message is about.
    /// </summary>
    public static void Log(object message, Object context = null) => Write("", message);
    public static void LogError(object message, Object context = null) => Write("Error: ", message);
    public static void LogException(Exception exception) => Write("Exception: ", exception);
}

// Kept in a JSON file (PLAYERPREFS_PATH, else playerprefs.json beside the program), written on every change.
public static class PlayerPrefs
{
    static Dictionary<string, object> data;
    internal static string loaded;
    static Dictionary<string, object> Data
    {
        get
        {
            var p = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
            if (string.IsNullOrEmpty(p)) p = Path.Combine(AppContext.BaseDirectory, "playerprefs.json");
            if (p != loaded)
            {
                loaded = p;
                data = (File.Exists(p) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(p)) : null) ?? new Dictionary<string, object>();
            }
            return data;
        }
    }
    static void Put(string key, object value) { Data[key] = value; Save(); }
    public static void SetInt(string key, int value) => Put(key, (long)value);
    public static void SetString(string key, string value) => Put(key, value);
    public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && v is long l ? (int)l : defaultValue;
    public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    public static void DeleteAll() { Data.Clear(); Save(); }
    static void Save()
    {
        var json = JsonConvert.SerializeObject(Data, Formatting.Indented);
        var dir = Path.GetDirectoryName(loaded);
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        File.WriteAllText(loaded, json);
    }
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

public class HeaderAttribute : Attribute
{
    /// <summary>
    /// The header text is thrown away here. Unity's HeaderAttribute keeps it in its readonly header
    /// field.
    /// </summary>
    public HeaderAttribute(string header) { }
}

public class SpaceAttribute : Attribute
{
    /// <summary>
    /// The height is thrown away here. Unity's SpaceAttribute keeps it in its readonly height
    /// field.
    /// </summary>
    public SpaceAttribute(float height) { }
}

public sealed class RangeAttribute : Attribute
{
    /// <summary>
    /// Both bounds are thrown away here, so the stub checks no range. Unity's RangeAttribute keeps
    /// them in its readonly min and max fields.
    /// </summary>
    public RangeAttribute(float min, float max) { }
}

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class ContextMenu : Attribute
{
    public ContextMenu(string itemName) { }
}

public sealed class ExecuteInEditMode : Attribute { }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    public Type m_Type0;
    public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
}
