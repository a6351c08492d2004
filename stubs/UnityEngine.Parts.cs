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
    /// <summary>
    /// Any name gives a new shader here, where Unity returns null for a shader it cannot find.
    /// </summary>
    public static Shader Find(string name) => new Shader { name = name };
}

public class Material : Object
{
    readonly Dictionary<string, object> props = new Dictionary<string, object>();
    public Material(Shader shader) { }
    public Material(Material source)
    {
        name = source.name;
        props = new Dictionary<string, object>(source.props);
    }
    public Color color { get => props.TryGetValue("_Color", out var c) && c is Color v ? v : Color.white; set => props["_Color"] = value; }
    public Texture mainTexture => props.TryGetValue("_MainTex", out var t) ? t as Texture : null;
    public void SetTexture(string name, Texture value) => props[name] = value;
}

public class Renderer : Component
{
    [SerializeField] Material[] m_Materials = new Material[0];
    bool instanced;
    public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set { m_Materials = new[] { value }; instanced = false; } }
    public Material material { get { Instance(); return sharedMaterial; } set { m_Materials = new[] { value }; instanced = true; } }

    // Like Unity, the first use of material gives this renderer its own copies.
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
                // Unity returns null when no enabled camera is tagged MainCamera; this stub falls
                // back to the first active camera.
                first = first ?? c;
            }
            return first;
        }
    }
}

public sealed class Light : Behaviour
{
    public Color color = Color.white;
}

public sealed class Projector : Behaviour { }

[System.Flags]
public enum RigidbodyConstraints
{
    FreezePositionY = 4, FreezeRotationX = 16, FreezeRotationZ = 64
}

public class Rigidbody : Component
{
    public Vector3 velocity, centerOfMass;
    public RigidbodyConstraints constraints;
}

public class Collider : Component
{
    public bool isTrigger;
}

public class BoxCollider : Collider { }

public class Collider2D : Behaviour
{
    public bool isTrigger;
}

public class CharacterController : Collider
{
    /// <summary>
    /// The motion is applied whole, with no collision or slope checks, and nothing is returned,
    /// unlike Unity's Move, which returns CollisionFlags.
    /// </summary>
    public void Move(Vector3 motion)
    {
        transform.position += motion;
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
}

public static class RectTransformUtility
{
    // The rect is centred on its position and sizeDelta big, in screen pixels.
    public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
    {
        Vector2 c = rect.position, h = rect.sizeDelta * 0.5f;
        // The camera, pivot, scale and rotation are ignored, unlike Unity, which tests the rect's
        // corners through the camera.
        return Mathf.Abs(screenPoint.x - c.x) <= h.x && Mathf.Abs(screenPoint.y - c.y) <= h.y;
    }
}
