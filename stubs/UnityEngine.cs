// A plain stand-in for the Unity engine, with only the members that src/ and example/ call. It does
// the geometry (rotations, camera rays, box colliders); it draws nothing and steps no physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public float this[int i] => i == 0 ? x : i == 1 ? y : z;
    public float magnitude => (float) Math.Sqrt(x*x + y*y + z*z);
    public Vector3 normalized => this*(1/magnitude);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b*-1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x*d, a.y*d, a.z*d);
    public static Vector3 Cross(Vector3 a, Vector3 b) =>
        new Vector3(a.y*b.z - a.z*b.y, a.z*b.x - a.x*b.z, a.x*b.y - a.y*b.x);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion {
    public Vector3 axis;
    public float w;

    public static Quaternion AngleAxis(float angle, Vector3 axis) {
        var half = angle*Math.PI/360;
        return new Quaternion {axis = axis.normalized*(float) Math.Sin(half), w = (float) Math.Cos(half)};
    }

    public static Vector3 operator *(Quaternion q, Vector3 v) {
        var t = Vector3.Cross(q.axis, v)*2;
        return v + t*q.w + Vector3.Cross(q.axis, t);
    }
}

public struct Color {
    public float r, g, b;
    public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
    private static byte ToByte(float v) => (byte) Math.Round(v*255);
    public static implicit operator Color32(Color c) => new Color32 {r = ToByte(c.r), g = ToByte(c.g), b = ToByte(c.b)};
}

public struct Color32 { public byte r, g, b; }
public struct Ray { public Vector3 origin, direction; }
public struct RaycastHit { public Collider collider; }

public enum PrimitiveType { Cube }
public enum KeyCode { Escape }

public class GameObject {
    // Every object made since the player cleared the scene.
    public static readonly List<GameObject> sceneObjects = new List<GameObject>();
    private readonly List<Component> components = new List<Component>();
    public readonly Transform transform;

    public GameObject() {
        transform = AddComponent<Transform>();
        sceneObjects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new() {
        var component = new T {gameObject = this};
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public static GameObject CreatePrimitive(PrimitiveType type) {
        var primitive = new GameObject();
        primitive.AddComponent<Renderer>();
        primitive.AddComponent<Collider>();
        return primitive;
    }
}

public class Component {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public class Transform : Component {
    public Vector3 position, localScale = new Vector3(1, 1, 1), forward = new Vector3(0, 0, 1);

    // Faces the point, with the world's up; facing its own position keeps the facing.
    public void LookAt(Vector3 worldPosition) {
        var direction = worldPosition - position;
        if (direction.magnitude > 0) {
            forward = direction.normalized;
        }
    }
}

public class Camera : Component {
    /// <summary>
    /// This stub fixes the screen at 800 by 600 pixels with a 60-degree field of view, where Unity
    /// uses the real screen and the camera's own settings.
    /// </summary>
    private const float ScreenWidth = 800, ScreenHeight = 600, FieldOfView = 60;
    public Color backgroundColor;
    /// <summary>
    /// Gives the first camera in the scene and throws if there is none, unlike Unity, which looks
    /// for an enabled camera tagged MainCamera and gives null when it finds none.
    /// </summary>
    public static Camera main => GameObject.sceneObjects.Select(o => o.GetComponent<Camera>()).First(c => c != null);

    // A perspective ray through a pixel, origin bottom left.
    public Ray ScreenPointToRay(Vector3 pos) {
        var forward = transform.forward;
        var right = Vector3.Cross(new Vector3(0, 1, 0), forward).normalized;
        var tan = (float) Math.Tan(FieldOfView*Math.PI/360);
        var dx = (2*pos.x/ScreenWidth - 1)*tan*ScreenWidth/ScreenHeight;
        var dy = (2*pos.y/ScreenHeight - 1)*tan;
        var direction = forward + right*dx + Vector3.Cross(forward, right)*dy;
        return new Ray {origin = transform.position, direction = direction.normalized};
    }
}

// A unit box scaled by localScale. Entry: how far along the ray it enters it, or infinity.
public class Collider : Component {
    internal float Entry(Ray ray) {
        float near = 0, far = float.PositiveInfinity;
        for (var a = 0; a < 3; a++) {
            var centre = transform.position[a] - ray.origin[a];
            var t1 = (centre - transform.localScale[a]/2)/ray.direction[a];
            var t2 = (centre + transform.localScale[a]/2)/ray.direction[a];
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
        }

        return near <= far && near > 0 ? near : float.PositiveInfinity;
    }
}

public class Rigidbody : Component { public bool useGravity = true; }

public class Material {
    public Color color;
    public Material() { }
    public Material(Material source) { color = source.color; }
}

public class Renderer : Component {
    public Material material;
    public bool receiveShadows;
    public Rendering.ShadowCastingMode shadowCastingMode;
}

public static class Physics {
    public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
        var nearest = GameObject.sceneObjects.Select(o => o.GetComponent<Collider>()).Where(c => c != null)
            .MinBy(c => c.Entry(ray));
        var hit = nearest?.Entry(ray) < float.PositiveInfinity;
        hitInfo = new RaycastHit {collider = hit ? nearest : null};
        return hit;
    }
}

// What the player feeds for the current frame.
public static class Input {
    public static string heldKeys = "";
    public static bool leftButtonHeld, escapeDown;
    public static Vector3 mousePosition;
    /// <summary>
    /// True if the name occurs anywhere in the fed line, so "d" counts as held for "dw", unlike
    /// Unity, which checks the one named key.
    /// </summary>
    public static bool GetKey(string name) => heldKeys.Contains(name);
    /// <summary>
    /// Ignores the key and reports the escape flag for any code, where Unity checks the given key.
    /// </summary>
    public static bool GetKeyDown(KeyCode key) => escapeDown;
    public static bool GetMouseButton(int button) => button == 0 && leftButtonHeld;
}

public static class Time { public static float deltaTime = 1/60f; }

public static class Application {
    // Ends the player's frame loop, not the process.
    public static bool quitRequested;
    public static void Quit() { quitRequested = true; }
}
