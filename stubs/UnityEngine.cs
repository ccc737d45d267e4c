// A plain stand-in for the Unity engine, not the engine: the members that src/ and the start call, and a frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

public record struct Vector2(float x, float y)
{
    public static Vector2 operator *(Vector2 vector, float factor) => new(vector.x * factor, vector.y * factor);
    public static implicit operator Vector2(Vector3 vector) => new(vector.x, vector.y);
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => new();
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color red => new(1, 0, 0, 1);
    public static Color white => new(1, 1, 1, 1);
    public static Color black => new(0, 0, 0, 1);
}

public static class Mathf
{
    public static float PingPong(float t, float length) => length - Math.Abs(t % (2 * length) - length);
}

public static class Time
{
    public static float time, timeScale = 1;
}

public static class Random
{
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + System.Random.Shared.NextSingle() * (maxInclusive - minInclusive);
    public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
}

public record Sprite(string name);

public record AudioClip(string name);

public class GameObject
{
    public string name, tag;
    public bool activeSelf = true;
    public List<Component> components = new();
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;
    /// <summary>
    /// Only the object's own activeSelf is checked, so a child of a deactivated parent is still
    /// found, unlike Unity, which skips objects inactive in the hierarchy.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public Transform GetChild(int index) => Engine.objects.Select(o => o.transform).Where(t => t.parent == this).ElementAt(index);
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
    public void AddForce(Vector2 force) => velocity = new(velocity.x + force.x * Engine.frameTime, velocity.y + force.y * Engine.frameTime);
}

public class Collider2D : Component { }

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public Color color = Color.white;
}

public class AudioSource : Component
{
    public AudioClip clip, playing;
    public float volume = 1;
    public void Play() => playing = clip;
}

public enum TouchPhase { Began, Ended }

public record struct Touch(TouchPhase phase);

public static class Input
{
    public static List<Touch> touches = new();
    public static int touchCount => touches.Count;
    public static Touch GetTouch(int index) => touches[index];
}

public static class PlayerPrefs
{
    static string file;
    static Dictionary<string, int> values;

    public static string path
    {
        get => file;
        set => values = File.Exists(file = value) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(value)) : new();
    }

    static PlayerPrefs() => path = "PlayerPrefs.json";
    public static int GetInt(string key, int defaultValue) => values.GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value) => values[key] = value;
    public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(values));
}

public record WaitForSeconds(float seconds);

// The engine's part: a Frame is 0.02 s of game time, times Time.timeScale.
public static class Engine
{
    public const float frameTime = 0.02f;
    public static List<GameObject> objects = new();
    public static List<(GameObject, GameObject)> contacts = new();
    // What builds each scene, registered by the start.
    public static Dictionary<int, Action> scenes = new();
    internal static int? scene;
    static List<(IEnumerator routine, float resume)> routines = new();

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    static void Call(string method, IEnumerable<GameObject> owners, params object[] arguments)
    {
        foreach (var behaviour in owners.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()))
        {
            // Only non-public instance methods are looked up, so a public Start, Update or
            // OnTriggerEnter2D is never called here, unlike Unity, which calls these messages
            // whatever their access.
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(behaviour, arguments);
        }
    }

    static void Load()
    {
        if (scene is int index)
        {
            objects.Clear();
            routines.Clear();
            scene = null;
            scenes[index]();
            Call("Start", objects);
        }
    }

    public static void Frame()
    {
        Load();
        var step = frameTime * Time.timeScale;
        Time.time += step;
        foreach (var body in objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Rigidbody2D>()))
        {
            body.velocity.y -= 9.81f * body.gravityScale * step;
            body.transform.position += new Vector3(body.velocity.x * step, body.velocity.y * step, 0);
        }
        // Frozen physics meets nothing.
        foreach (var (first, second) in step > 0 ? contacts : new())
        {
            // Each listed pair gets OnTriggerEnter2D both ways whether or not either object has a
            // collider, unlike Unity, which needs colliders and a trigger to send it.
            Call("OnTriggerEnter2D", new[] { first }, second.GetComponent<Collider2D>());
            Call("OnTriggerEnter2D", new[] { second }, first.GetComponent<Collider2D>());
        }
        contacts.Clear();
        Call("Update", objects);
        var due = routines.FindAll(r => r.resume <= Time.time);
        routines.RemoveAll(due.Contains);
        due.ForEach(r => Resume(r.routine));
        Input.touches.Clear();
        Load();
    }
}
