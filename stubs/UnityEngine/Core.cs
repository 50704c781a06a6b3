// A plain stand-in for the Unity engine: objects, messages, frames and a plain 2D physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    // Falls with each new object, as in the engine.
    static int next;
    internal int id = --next;
    internal bool destroyed;
    public string name;
    public int GetInstanceID() => id;
    public static implicit operator bool(Object o) => o is not null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);

    // Carried out at the end of the frame.
    public static void Destroy(Object o) => Engine.doomed.Add(o);

    public static T[] FindObjectsOfType<T>(bool includeInactive = false) =>
        Engine.objects.Where(o => includeInactive || o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();

    // Fields that point into the original point into the copy.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The rotation argument is ignored and the copy keeps the original's name, while Unity
        // appends "(Clone)" to it.
        var copy = new GameObject(original.name) { tag = original.tag, transform = new() { position = position, localScale = original.transform.localScale } };
        var map = new Dictionary<Object, Object> { [original] = copy };
        // MemberwiseClone copies every field, private ones included, where Unity's Instantiate
        // copies only serialized fields.
        copy.components = original.components.Select(c => (Component)(map[c] = (Object)c.MemberwiseClone())).ToList();
        foreach (var k in copy.components)
        {
            k.id = --next;
            foreach (var f in k.GetType().GetFields(Members))
            {
                if (f.GetValue(k) is Object o && map.TryGetValue(o, out var v)) f.SetValue(k, v);
            }
        }
        copy.components.ToList().ForEach(k => Engine.Send(k, "Awake"));
        return copy;
    }
}

public class Transform
{
    public Vector3 position, localScale = new Vector3(1, 1, 1);
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    public Transform transform = new();
    internal List<Component> components = new();

    /// <summary>
    /// The default name here is empty and the tag null, where Unity uses "New Game Object" and
    /// "Untagged".
    /// </summary>
    public GameObject(string name = "")
    {
        this.name = name;
        Engine.objects.Add(this);
    }

    public bool CompareTag(string tag) => this.tag == tag;
    /// <summary>
    /// Only sets the flag: no OnEnable or OnDisable message is sent, unlike Unity.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        Engine.Send(c, "Awake");
        return c;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    // On scaled time.
    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
}

// The host's part, which the start drives.
public static class Engine
{
    public static List<GameObject> objects = new();
    internal static List<Object> doomed = new();
    internal static List<(MonoBehaviour b, string m, float due)> invokes = new();
    internal static int load = -1;
    static HashSet<(Collider2D, Collider2D)> touching = new();
    static HashSet<Component> started = new();

    // Physics comes before Update, and a click in the Update phase.
    public static void Frame(float deltaTime, Action click = null)
    {
        (Input.up, Input.was) = (Input.was && !Input.held, Input.held);
        var all = Object.FindObjectsOfType<Component>();
        foreach (var c in all.Where(started.Add)) Send(c, "Start");
        Time.time += deltaTime *= Time.timeScale;
        if (deltaTime > 0) Step(deltaTime);
        foreach (var c in all) Send(c, "Update");
        click?.Invoke();
        foreach (var i in invokes.FindAll(i => i.due <= Time.time))
        {
            invokes.Remove(i);
            Send(i.b, i.m);
        }
        if (load >= 0) doomed.AddRange(objects);
        doomed.ForEach(o => o.destroyed = true);
        doomed.Clear();
        objects.RemoveAll(o => o.destroyed);
        if (load < 0) return;
        (int scene, load) = (load, -1);
        SceneManagement.SceneManager.scenes[scene]();
    }

    // Found by name, private too; inactive objects get none.
    internal static void Send(Component c, string message, params object[] args)
    {
        if (c && c.gameObject.activeSelf) c.GetType().GetMethod(message, Object.Members)?.Invoke(c, args);
    }

    static void SendBoth(Collider2D a, Collider2D b, string message, bool collision)
    {
        foreach (var (x, y) in new[] { (a, b), (b, a) })
        {
            x.gameObject.components.ToList().ForEach(c => Send(c, message, collision ? new Collision2D { gameObject = y.gameObject } : y));
        }
    }

    // A solid touch pushes the two apart and takes out their velocity into each other.
    static void Step(float dt)
    {
        foreach (var r in Object.FindObjectsOfType<Rigidbody2D>())
        {
            r.velocity.y -= 9.81f * r.gravityScale * dt;
            r.transform.position += r.velocity * dt;
        }
        var cols = Object.FindObjectsOfType<Collider2D>();
        var pairs = cols.SelectMany((a, i) => cols.Skip(i + 1).Select(b => b.Radius == 0 ? (a: b, b: a) : (a, b))).Where(p => p.b.Radius > 0).ToArray();
        HashSet<(Collider2D, Collider2D)> now = new();
        // Later passes settle stacks.
        for (int pass = 0; pass < 8; pass++)
        {
            foreach (var (a, b) in pairs)
            {
                // From a's nearest point to b's center; a circle is a box of no size.
                Vector2 h = a.Half, d = (Vector2)b.transform.position - a.transform.position;
                Vector2 e = d - new Vector2(Mathf.Clamp(d.x, -h.x, h.x), Mathf.Clamp(d.y, -h.y, h.y));
                float dist = MathF.Sqrt(e.x * e.x + e.y * e.y), pen = a.Radius + b.Radius - dist;
                if (pen < -0.01f) continue;
                var n = dist > 0 ? e * (1 / dist) : new Vector2(0, 1);
                // Only Enter and Stay reach triggers and only Enter reaches collisions here; Unity
                // also sends OnCollisionStay2D and the Exit messages.
                bool first = pass == 0 && now.Add((a, b)) && !touching.Contains((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    if (pass == 0) SendBoth(a, b, first ? "OnTriggerEnter2D" : "OnTriggerStay2D", false);
                    continue;
                }
                if (first) SendBoth(a, b, "OnCollisionEnter2D", true);
                Rigidbody2D ra = a.GetComponent<Rigidbody2D>(), rb = b.GetComponent<Rigidbody2D>();
                var r = rb.velocity - (ra ? ra.velocity : default);
                float w = ra ? 0.5f : 0, v = Math.Min(0, r.x * n.x + r.y * n.y);
                pen = Math.Max(pen, 0);
                a.transform.position += n * (-pen * w);
                b.transform.position += n * (pen * (1 - w));
                if (ra) ra.velocity += n * (v * w);
                rb.velocity += n * (-v * (1 - w));
            }
        }
        touching = now;
    }
}
