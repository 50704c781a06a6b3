// A plain stand-in for the Unity engine: values, input, time, sound and physics parts.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float k) => new(a.x * k, a.y * k);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator +(Vector3 a, Vector2 b) => new(a.x + b.x, a.y + b.y, a.z);
}

public struct Quaternion
{
    public static Quaternion identity;
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random
{
    static System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
    public static float timeScale = 1, time;
}

public static class PlayerPrefs
{
    /// <summary>
    /// Kept in memory only, so values last one run, where Unity saves PlayerPrefs between runs.
    /// </summary>
    static Dictionary<string, int> ints = new();
    public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value) => ints[key] = value;
}

// Set by the start.
public static class Input
{
    public static bool held;
    public static Vector3 mousePosition;
    internal static bool was, up;
    /// <summary>
    /// The button argument is ignored, unlike Unity, so every button reads as the one flag.
    /// </summary>
    public static bool GetMouseButton(int button) => held;
    public static bool GetMouseButtonUp(int button) => up;
}

// A screen point is the same world point.
public class Camera : Component
{
    /// <summary>
    /// Here the last camera to wake; Unity's is the first enabled camera tagged MainCamera.
    /// </summary>
    public static Camera main;
    void Awake() => main = this;
    public Vector3 ScreenToWorldPoint(Vector3 position) => position;
}

// A named blank placeholder.
public class AudioClip : Object
{
}

// No sound device: prints the clip's name.
public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
}

public class TextMesh : Component
{
    public string text;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
}

public class Collider2D : Component
{
    public bool isTrigger;
    internal virtual float Radius => 0;
    internal virtual Vector2 Half => default;
}

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;
    internal override float Radius => radius * Math.Max(transform.localScale.x, transform.localScale.y);
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size;
    internal override Vector2 Half => new(size.x * transform.localScale.x / 2, size.y * transform.localScale.y / 2);
}

public class Collision2D
{
    public GameObject gameObject;
}
