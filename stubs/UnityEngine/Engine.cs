// A plain stand-in for the Unity engine, written from how src/ calls it; the host runs it with Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
}

public struct LayerMask
{
    public int value;

    public static implicit operator int(LayerMask mask) => mask.value;
}

public enum KeyCode { LeftArrow, RightArrow, Space, E, Escape, Mouse0 }

public enum ForceMode2D { Impulse }

public static class Mathf
{
    public static float Sqrt(float f) => MathF.Sqrt(f);
}

public static class Random
{
    static readonly System.Random random = new();

    public static int Range(int min, int max) => random.Next(min, max);
    public static float Range(float min, float max) => min + random.NextSingle() * (max - min);
}

public static class Time
{
    /// <summary>
    /// The frame time is fixed at 0.02 s in Update as well, unlike Unity, where Update's deltaTime
    /// varies with the frame rate.
    /// </summary>
    public const float deltaTime = 0.02f;
    public static float time;
}

public static class Input
{
    internal static readonly HashSet<KeyCode> held = new(), down = new();

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    /// <summary>
    /// The axis name is ignored and every axis reads the arrow keys, unlike Unity, which looks the
    /// name up in the input settings.
    /// </summary>
    public static float GetAxisRaw(string axis) => (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
    public static void Press(KeyCode key) => _ = held.Add(key) && down.Add(key);
    public static void Release(KeyCode key) => held.Remove(key);
}

public class Object
{
    public string name;

    /// <summary>
    /// A destroyed object still converts to true here, unlike Unity, where it compares equal to
    /// null.
    /// </summary>
    public static implicit operator bool(Object o) => o != null;

    public static T[] FindObjectsOfType<T>() where T : Component =>
        GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

    public static GameObject Instantiate(GameObject original, Transform parent = null)
    {
        var map = new Dictionary<Object, Object>();
        var copy = original.Copy(parent, map);
        foreach (var c in map.Values.OfType<Component>())
            foreach (var f in c.GetType().GetFields(Engine.Members))
                if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped))
                    f.SetValue(c, mapped);
        foreach (var b in map.Values.OfType<MonoBehaviour>())
            Engine.Awake(b);
        return copy;
    }

    /// <summary>
    /// Removal happens at once, unlike Unity, which delays destruction until after the current
    /// update loop.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        obj.Children().ForEach(Destroy);
        GameObject.all.Remove(obj);
    }
}

public class GameObject : Object
{
    internal static readonly List<GameObject> all = new();
    internal readonly List<Component> components = new();
    public string tag;
    public int layer;

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        all.Add(this);
    }

    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);
    public Transform transform => (Transform)components[0];

    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    internal List<GameObject> Children() => all.Where(g => g.transform.parent == transform).ToList();

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
    {
        var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
        copy.transform.parent = parent;
        copy.transform.localPosition = parent == null ? transform.position : transform.localPosition;
        map[this] = copy;
        map[transform] = copy.transform;
        foreach (var c in components.Skip(1))
            copy.components.Add((Component)(map[c] = c.Clone()));
        Children().ForEach(child => child.Copy(copy.transform, map));
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;

    internal Component Clone() => (Component)MemberwiseClone();
}

public class Transform : Component
{
    public Transform parent;
    public Vector2 localPosition;

    public Vector2 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value + parent.position * -1;
    }
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;

    public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
}

public record WaitForSeconds(float seconds);

public class Sprite : Object
{
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;

    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
}

public class Collider2D : Component
{
    public Vector2 size = new(1, 1);
    public bool isTrigger;

    // Below 0 on both axes is an overlap with a box of that size at that point.
    internal Vector2 Gap(Vector2 point, Vector2 around = default)
    {
        var p = transform.position;
        return new(Math.Abs(point.x - p.x) - (size.x + around.x) / 2, Math.Abs(point.y - p.y) - (size.y + around.y) / 2);
    }

    internal bool Overlaps(Collider2D other) => Gap(other.transform.position, other.size) is var g && g.x < 0 && g.y < 0;
}

public static class Physics2D
{
    public static Vector2 gravity = new(0, -9.81f);
    internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new();

    /// <summary>
    /// The circle is tested as a square, on each axis separately, unlike Unity's true circle test.
    /// </summary>
    public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
        Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0
            && c.Gap(point) is var g && g.x <= radius && g.y <= radius);

    internal static void Step()
    {
        var colliders = Object.FindObjectsOfType<Collider2D>();
        foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
        {
            var box = body.GetComponent<Collider2D>();
            var t = body.transform;
            body.velocity.y += gravity.y * body.gravityScale * Time.deltaTime;
            t.position += body.velocity * Time.deltaTime;
            // Only falling bodies are resolved, by snapping them onto the top of a solid box,
            // unlike Unity, which resolves contacts in every direction.
            foreach (var c in colliders.Where(c => c != box && !c.isTrigger && body.velocity.y < 0))
                if (c.Overlaps(box))
                    (t.position, body.velocity.y) = (new(t.position.x, c.transform.position.y + (c.size.y + box.size.y) / 2), 0);
        }
        foreach (var a in colliders.Where(c => c.isTrigger))
            foreach (var b in colliders.Where(c => c != a && c.GetComponent<Rigidbody2D>()))
            {
                bool touching = a.Overlaps(b);
                if (touching != contacts.Contains((a, b)))
                {
                    string message = touching ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                    _ = touching ? contacts.Add((a, b)) : contacts.Remove((a, b));
                    Engine.Send(a.gameObject.components, message, b);
                    Engine.Send(b.gameObject.components, message, a);
                }
            }
    }
}

public static class Engine
{
    internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly List<(IEnumerator routine, float at)> routines = new();
    static MonoBehaviour[] Live => Object.FindObjectsOfType<MonoBehaviour>();

    public static void Frame()
    {
        foreach (var b in Live.Where(b => !b.awoken))
            Awake(b);
        foreach (var b in Live.Where(b => !b.started))
        {
            b.started = true;
            Send(new[] { b }, "Start");
        }
        Send(Live, "FixedUpdate");
        Physics2D.Step();
        Send(Live, "Update");
        foreach (var r in routines.Where(r => r.at <= Time.time).ToList())
        {
            routines.Remove(r);
            Run(r.routine);
        }
        Time.time += Time.deltaTime;
        Input.down.Clear();
    }

    public static void Unload()
    {
        GameObject.all.Clear();
        routines.Clear();
        Physics2D.contacts.Clear();
        Input.held.Clear();
        Input.down.Clear();
        Time.time = 0;
    }

    internal static void Run(IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? Time.deltaTime)));
    }

    internal static void Awake(MonoBehaviour b)
    {
        b.awoken = true;
        Send(new[] { b }, "Awake");
    }

    internal static void Send(IEnumerable<Component> targets, string message, object arg = null)
    {
        foreach (var b in targets.OfType<MonoBehaviour>())
        {
            var method = b.GetType().GetMethod(message, Members);
            method?.Invoke(b, method.GetParameters().Length > 0 ? new[] { arg } : null);
        }
    }
}
