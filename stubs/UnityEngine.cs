// Stand-in for the Unity engine and its Android bridge; Engine drives it for the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static List<GameObject> objects = new();
    internal static Dictionary<string, GameObject> resources = new();
    static List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new();
    static HashSet<MonoBehaviour> started = new();
    static HashSet<(Collider, Collider)> overlaps = new();
    static float time;
    internal static bool quit;

    public static void NewScene()
    {
        objects.Clear(); resources.Clear(); routines.Clear(); started.Clear(); overlaps.Clear();
        time = 0; quit = false;
    }

    // A prefab: kept out of the scene; with a path, Resources.Load gives it.
    public static GameObject Prefab(GameObject go, string path = null) { objects.Remove(go); if (path != null) resources[path] = go; return go; }

    internal static List<T> Live<T>() => objects.Where(o => o.Live).SelectMany(o => o.components.OfType<T>()).ToList();

    static void Send(MonoBehaviour mb, string message, params object[] args) =>
        mb.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(mb, args);

    // Runs one frame of the given step; false once the game has quit.
    public static bool Frame(float step)
    {
        Time.deltaTime = step;
        OVRInput.NextFrame();
        foreach (var mb in Live<MonoBehaviour>().Where(started.Add)) Send(mb, "Start");
        foreach (var mb in Live<MonoBehaviour>().Where(mb => started.Contains(mb) && mb.gameObject.Live)) Send(mb, "Update");
        foreach (var trigger in Live<Collider>().Where(c => c.isTrigger))
            foreach (var other in Live<Collider>().Where(c => c.gameObject != trigger.gameObject))
            {
                // Entry is sent with no Rigidbody and only to the trigger's own scripts, unlike
                // Unity, which needs a Rigidbody on one side and messages both objects.
                if ((trigger.transform.position - other.transform.position).magnitude >= trigger.radius + other.radius)
                    overlaps.Remove((trigger, other));
                else if (overlaps.Add((trigger, other)) && other.gameObject.Live)
                    foreach (var mb in trigger.gameObject.components.OfType<MonoBehaviour>()) Send(mb, "OnTriggerEnter", other);
            }
        routines.RemoveAll(r => r.owner.gameObject.destroyed);
        foreach (var due in routines.Where(r => r.due <= time + 1e-4f).ToList()) { routines.Remove(due); Run(due.owner, due.routine); }
        objects.RemoveAll(o => o.destroyed);
        time += step;
        return !quit;
    }

    internal static void Run(MonoBehaviour owner, IEnumerator routine)
    {
        // A yield that is not WaitForSeconds is due at the current time, so a routine started in
        // Start or Update resumes in the same frame, unlike Unity, where yield return null waits a
        // frame.
        if (routine.MoveNext())
            routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }
}

public class Object
{
    public string name;

    /// <summary>
    /// Only a GameObject can be passed and there is no delay argument, unlike Unity's Destroy,
    /// which also takes components and an optional delay.
    /// </summary>
    public static void Destroy(GameObject obj) => obj.destroyed = true;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The copy keeps the original's name, unlike Unity, which appends "(Clone)".
        var copy = new GameObject(original.name) { tag = original.tag, transform = new() { position = position, rotation = rotation } };
        foreach (var c in original.components) copy.components.Add(c.CopyTo(copy));
        return copy;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform = new();
    internal List<Component> components = new();
    internal bool destroyed;
    internal bool Live => activeSelf && !destroyed;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name) { this.name = name; Engine.objects.Add(this); }

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();

    internal Component CopyTo(GameObject go) { var c = (Component)MemberwiseClone(); c.gameObject = go; return c; }
}

public class MonoBehaviour : Component { public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine); }

public class Transform
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public void Translate(Vector3 translation) => position += rotation * translation;
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 forward => new(0, 0, 1);
    public float magnitude => MathF.Sqrt(Dot(this, this));
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new(0, 0, 0, 1);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = Vector3.Cross(u, v) * 2;
        return v + t * q.w + Vector3.Cross(u, t);
    }
}

public static class Time { public static float deltaTime; }

public static class Mathf { public const float Infinity = float.PositiveInfinity; }

public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }

public static class Resources { public static Object Load(string path) => Engine.resources.GetValueOrDefault(path); }

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Application { public static void Quit() => Engine.quit = true; }

public class AudioClip : Object { }

// No speaker here: a clip played is printed.
public class AudioSource : Component
{
    /// <summary>
    /// The volume argument is ignored, unlike Unity, which plays the clip at that volume.
    /// </summary>
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) =>
        Console.WriteLine($"sound {clip.name} at {position}");
}

// One plain shape: a sphere around the object's position.
public class Collider : Component
{
    public float radius = 0.5f;
    public bool isTrigger;
}

public struct Ray
{
    public Vector3 origin, direction;
    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit { public Collider collider; public Vector3 point; }

public static class Physics
{
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = default;
        foreach (var c in Engine.Live<Collider>())
        {
            var toCenter = c.transform.position - ray.origin;
            float along = Vector3.Dot(toCenter, ray.direction);
            float inside = c.radius * c.radius - Vector3.Dot(toCenter, toCenter) + along * along;
            float distance = along - MathF.Sqrt(inside);
            if (inside < 0 || distance < 0 || distance > maxDistance) continue;
            maxDistance = distance;
            hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * distance };
        }
        return hitInfo.collider != null;
    }
}

// No Java VM here: a call answers its type's default, an AndroidJavaObject a new empty one.
public class AndroidJavaObject
{
    public AndroidJavaObject(string className) { }
    public T Call<T>(string methodName) => GetStatic<T>(methodName);
    public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default;
}

public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
