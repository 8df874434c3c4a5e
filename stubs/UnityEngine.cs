// Stand-in for the Unity engine, not Unity: what the scripts call, and Engine, a frame loop for a host.
global using Vector3 = System.Numerics.Vector3;
global using Quaternion = System.Numerics.Quaternion;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum Space { World, Self }
public enum ForceMode { Impulse }
public enum SendMessageOptions { DontRequireReceiver }
public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
public struct Ray { }
public struct RaycastHit { }

// Vector3 and Quaternion are System.Numerics' own, with Unity's names added.
public static class Numerics
{
    extension(Vector3)
    {
        public static Vector3 forward => Vector3.UnitZ;
    }

    extension(Quaternion)
    {
        public static Quaternion identity => Quaternion.Identity;

        public static Quaternion Euler(float x, float y, float z) =>
            Quaternion.CreateFromYawPitchRoll(float.DegreesToRadians(y), float.DegreesToRadians(x), float.DegreesToRadians(z));

        public static Vector3 operator *(Quaternion rotation, Vector3 vector) => Vector3.Transform(vector, rotation);
    }
}

public class Object
{
    public string name;

    /// <summary>
    /// Only the components are copied, shallowly, onto a new object that is always active. Children
    /// are not cloned, unlike Unity, which copies the whole hierarchy and keeps the original's
    /// active state.
    /// </summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var source = original as GameObject ?? ((Component)original).gameObject;
        var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
        foreach (var c in source.components.Skip(1))
            copy.Add((Component)c.MemberwiseClone());
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return original is Component c0 ? copy.components[source.components.IndexOf(c0)] : copy;
    }

    /// <summary>
    /// Only a GameObject may be passed here, because a component fails the cast; Unity instead
    /// removes just that component.
    /// </summary>
    public static void Destroy(Object obj) => Engine.dead.Add((GameObject)obj);
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.Scene.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public bool activeInHierarchy => activeSelf && transform.parent?.gameObject.activeInHierarchy != false;
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string tag) => this.tag == tag;
    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => Engine.Scene.Find(o => o.activeInHierarchy && o.name == name);

    internal Component Add(Component c)
    {
        c.gameObject = this;
        components.Add(c);
        return c;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public void SendMessageUpwards(string methodName, SendMessageOptions options)
    {
        for (var t = transform; t != null; t = t.parent)
            foreach (var b in t.Scripts())
                b.Call(methodName);
    }

    internal List<MonoBehaviour> Scripts() => gameObject.components.OfType<MonoBehaviour>().ToList();
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(string methodName) => Call(methodName);

    // An IEnumerator method runs as a coroutine.
    internal void Call(string methodName, params object[] args)
    {
        var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m?.Invoke(this, args) is IEnumerator routine)
            Engine.Step(this, routine);
    }
}

public class Transform : Component
{
    /// <summary>
    /// position is a world position kept per object and does not follow parent, unlike Unity, where
    /// a child moves with its parent.
    /// </summary>
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Transform parent;
    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

    public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
        position += relativeTo == Space.Self ? rotation * translation : translation;

    public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
    {
        var turn = Quaternion.Euler(eulers.X, eulers.Y, eulers.Z);
        rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
    }
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public float mass = 1;

    public void AddForce(Vector3 force, ForceMode mode) => velocity += force * (1 / mass);

    public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
    {
        float share = 1 - Vector3.Distance(transform.position, explosionPosition) / explosionRadius;
        var away = transform.position - explosionPosition + new Vector3(0, upwardsModifier, 0);
        if (share > 0)
            velocity += Vector3.Normalize(away) * (explosionForce * share / mass);
    }
}

public class Collider : Component
{
    public float radius = 0.5f;
}

public static class Physics
{
    public static Collider[] OverlapSphere(Vector3 position, float radius) =>
        Engine.Scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>())
            .Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
}

public class Camera : Component
{
    public static Camera main =>
        Engine.Scene.Find(o => o.activeInHierarchy && o.CompareTag("MainCamera"))?.GetComponent<Camera>();

    /// <summary>
    /// The point is ignored and an empty ray comes back, unlike Unity, which casts from the camera
    /// through that screen point.
    /// </summary>
    public Ray ScreenPointToRay(Vector3 position) => new Ray();
}

public class Renderer : Component { }
public class AudioClip : Object { }

public class AudioSource : Component
{
    public AudioClip clip;
    public bool loop, isPlaying;

    public void Play()
    {
        isPlaying = true;
        Debug.Log(gameObject.name + " plays " + clip.name + (loop ? " (loop)" : ""));
    }

    public void Stop() => isPlaying = false;
    public void PlayOneShot(AudioClip clip) => Debug.Log(gameObject.name + " plays " + clip.name);
}

public class Animator : Component
{
    string lastTrigger;

    public void SetTrigger(string name)
    {
        if (name != lastTrigger)
            Debug.Log(gameObject.name + " trigger " + name);
        lastTrigger = name;
    }
}

public class NavMeshAgent : Component
{
    public float speed = 3.5f;
    internal Vector3? destination;

    /// <summary>
    /// Always reports success and only stores a point that the frame loop walks toward in a
    /// straight line, with no navigation mesh as Unity uses.
    /// </summary>
    public bool SetDestination(Vector3 target) { destination = target; return true; }
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public static class Input
{
    internal static bool buttonDown;
    public static Vector3 mousePosition;
    public static bool GetMouseButtonDown(int button) => buttonDown && button == 0;
}

public static class Time
{
    public static float deltaTime, realtimeSinceStartup, timeScale = 1;
}

public static class Random
{
    static readonly System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

// Unity's part, for a host that builds a scene in code.
public static class Engine
{
    public static readonly List<GameObject> Scene = new();
    internal static readonly HashSet<GameObject> dead = new();
    static readonly HashSet<MonoBehaviour> enabled = new(), started = new();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new();
    static HashSet<(Collider, Collider)> touching = new();
    static float time;

    public static void PressMouseButton() => Input.buttonDown = true;

    public static void Reset()
    {
        Scene.Clear();
        routines.Clear();
        time = Time.realtimeSinceStartup = 0;
        Time.timeScale = 1;
    }

    internal static void Step(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    static List<MonoBehaviour> Behaviours() => Scene.SelectMany(o => o.transform.Scripts()).ToList();

    public static void Frame(float seconds)
    {
        Time.realtimeSinceStartup += seconds;
        Time.deltaTime = seconds * Time.timeScale;
        time += Time.deltaTime;
        foreach (var b in Behaviours())
        {
            bool on = b.gameObject.activeInHierarchy;
            if (on ? enabled.Add(b) : enabled.Remove(b))
                b.Call(on ? "OnEnable" : "OnDisable");
            if (on && started.Add(b))
                b.Call("Start");
        }
        foreach (var b in Behaviours().Where(b => enabled.Contains(b) && b.gameObject.activeInHierarchy))
            b.Call("Update");
        foreach (var r in routines.Where(r => r.due <= time).ToList())
        {
            routines.Remove(r);
            Step(r.owner, r.routine);
        }
        foreach (var t in Scene.Where(o => o.activeInHierarchy).Select(o => o.transform))
        {
            // Velocity is applied with no gravity, unlike a Unity Rigidbody, which falls by
            // default.
            t.position += (t.GetComponent<Rigidbody>()?.velocity ?? Vector3.Zero) * Time.deltaTime;
            var agent = t.GetComponent<NavMeshAgent>();
            if (agent?.destination is Vector3 target && target != t.position)
            {
                var way = target - t.position;
                t.position += Vector3.Normalize(way) * Math.Min(way.Length(), agent.speed * Time.deltaTime);
            }
        }
        // Any two overlapping colliders on different objects raise OnTriggerEnter on both sides'
        // scripts when they start touching. No trigger flag or Rigidbody is needed, unlike Unity.
        var now = new HashSet<(Collider, Collider)>();
        foreach (var a in Physics.OverlapSphere(Vector3.Zero, float.PositiveInfinity))
            foreach (var b in Physics.OverlapSphere(a.transform.position, a.radius))
                if (b.gameObject != a.gameObject && now.Add((a, b)) && !touching.Contains((a, b)))
                    foreach (var m in a.Scripts())
                        m.Call("OnTriggerEnter", b);
        touching = now;
        foreach (var o in dead)
        {
            Scene.Remove(o);
            routines.RemoveAll(r => r.owner.gameObject == o);
            Debug.Log($"{o.name} destroyed at {time:F2}s");
        }
        dead.Clear();
        Input.buttonDown = false;
    }
}
