// Stand-in for Unity's built-in components and assets (UnityEngine): camera, renderers, materials, textures,
// sprites, lights, plain bodies and colliders (no physics), gizmos.
using System.Collections.Generic;

namespace UnityEngine;

public class Texture : Object { }

public class Texture2D : Texture
{
    public Texture2D(int width, int height) { }
}

public sealed class Sprite : Object { }

public sealed class Shader : Object
{
    public static Shader Find(string name) => new Shader { name = name };
}

public class Material : Object
{
    readonly Dictionary<string, object> props = new Dictionary<string, object>();
    public Shader shader;
    public Material(Shader shader) { this.shader = shader; }
    public Material(Material source)
    {
        shader = source.shader;
        name = source.name;
        props = new Dictionary<string, object>(source.props);
    }
    public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
    public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
    public void SetColor(string name, Color value) => props[name] = value;
    public Color GetColor(string name) => props.TryGetValue(name, out var c) && c is Color v ? v : Color.white;
    public void SetTexture(string name, Texture value) => props[name] = value;
    public Texture GetTexture(string name) => props.TryGetValue(name, out var t) ? t as Texture : null;
}

public class Renderer : Component
{
    public bool enabled = true, isVisible = true;
    [SerializeField] Material[] m_Materials = new Material[0];
    bool instanced;
    public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set { m_Materials = new[] { value }; instanced = false; } }
    public Material[] sharedMaterials { get => (Material[])m_Materials.Clone(); set { m_Materials = value; instanced = false; } }
    public Material material { get { Instance(); return sharedMaterial; } set { m_Materials = new[] { value }; instanced = true; } }
    public Material[] materials { get { Instance(); return sharedMaterials; } set { m_Materials = value; instanced = true; } }

    // Like Unity, the first use of material(s) gives this renderer its own copies.
    void Instance()
    {
        if (instanced) return;
        instanced = true;
        for (int i = 0; i < m_Materials.Length; i++)
            if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
    }
}

public class MeshRenderer : Renderer { }

public sealed class Camera : Behaviour
{
    public float fieldOfView = 60f;

    // The first active camera tagged MainCamera, else the first active camera.
    public static Camera main
    {
        get
        {
            Camera first = null;
            foreach (var g in Engine.objects)
            {
                var c = g.activeInHierarchy ? g.GetComponent<Camera>() : null;
                if (c == null || !c.enabled) continue;
                if (g.tag == "MainCamera") return c;
                first = first ?? c;
            }
            return first;
        }
    }
}

public sealed class Light : Behaviour
{
    public Color color = Color.white;
    public float intensity = 1f;
}

public sealed class Projector : Behaviour { }

[System.Flags]
public enum RigidbodyConstraints
{
    None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
}

public class Rigidbody : Component
{
    public Vector3 velocity, angularVelocity, centerOfMass;
    public RigidbodyConstraints constraints;
    public bool isKinematic;
}

public class Collider : Component
{
    public bool enabled = true, isTrigger;
}

public class BoxCollider : Collider { }

public class Collider2D : Behaviour
{
    public bool isTrigger;
}

public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

public class CharacterController : Collider
{
    public bool isGrounded => true;
    public CollisionFlags Move(Vector3 motion)
    {
        transform.position += motion;
        return CollisionFlags.Below;
    }
}

public static class Physics
{
    public static Vector3 gravity = new Vector3(0, -9.81f, 0);
}

public static class Gizmos
{
    public static Color color;
    public static void DrawSphere(Vector3 center, float radius) { }
    public static void DrawWireSphere(Vector3 center, float radius) { }
    public static void DrawLine(Vector3 from, Vector3 to) { }
}

public static class RectTransformUtility
{
    // The rect is centred on its position and sizeDelta big, in screen pixels.
    public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
    {
        Vector2 c = rect.position, h = rect.sizeDelta * 0.5f;
        return Mathf.Abs(screenPoint.x - c.x) <= h.x && Mathf.Abs(screenPoint.y - c.y) <= h.y;
    }
}
