// A plain stand-in for the Unity engine, not the engine: only the members that src/ and the start call, and
// Engine.Frame, a frame loop that plays the engine's part. Nothing is drawn or heard; the start names contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector2(float x, float y)
{
    public static Vector2 operator *(Vector2 vector, float factor) => new Vector2(vector.x * factor, vector.y * factor);
    public static implicit operator Vector2(Vector3 vector) => new Vector2(vector.x, vector.y);
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => new Vector3();
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color red => new Color(1, 0, 0, 1);
    public static Color white => new Color(1, 1, 1, 1);
    public static Color black => new Color(0, 0, 0, 1);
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
    static System.Random generator = new();
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
    public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
}

public class Object
{
    public string name;
}

public class Sprite : Object { }

public class AudioClip : Object { }

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    public List<Component> components = new();
    public Transform transform;
    public GameObject gameObject => this;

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
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
    // The force acts for one physics step on a mass of 1.
    public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x * Engine.frameTime, velocity.y + force.y * Engine.frameTime);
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
    static string file = "PlayerPrefs.txt";
    static Dictionary<string, int> values;

    // The file that Save writes; its values are read on first use after the path is set.
    public static string path
    {
        get => file;
        set => (file, values) = (value, null);
    }

    static Dictionary<string, int> Values => values ??= File.Exists(file)
        ? File.ReadLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
        : new();

    public static int GetInt(string key, int defaultValue) => Values.GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value) => Values[key] = value;
    public static void Save() => File.WriteAllLines(file, Values.Select(pair => $"{pair.Key}={pair.Value}"));
}

public record WaitForSeconds(float seconds);

// The engine's part: each Frame is 0.02 s of game time, scaled by Time.timeScale.
public static class Engine
{
    public const float frameTime = 0.02f;
    public static List<GameObject> objects = new();
    public static List<(GameObject, GameObject)> contacts = new();
    internal static int? scene;
    static List<(IEnumerator routine, float resume)> routines = new();

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    static IEnumerable<MonoBehaviour> Behaviours(params GameObject[] owners) => owners.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    static void Call(IEnumerable<MonoBehaviour> behaviours, string method, params object[] arguments)
    {
        foreach (var behaviour in behaviours)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(behaviour, arguments);
        }
    }

    // Builds the scene that LoadScene asked for, then starts each active behaviour that has not started.
    static void Begin()
    {
        if (scene is int index)
        {
            objects.Clear();
            routines.Clear();
            scene = null;
            SceneManagement.SceneManager.scenes[index]();
        }
        var fresh = Behaviours(objects.ToArray()).Where(b => !b.started).ToList();
        fresh.ForEach(b => b.started = true);
        Call(fresh, "Start");
    }

    public static void Frame()
    {
        Begin();
        if (Time.timeScale > 0)
        {
            var step = frameTime * Time.timeScale;
            Time.time += step;
            foreach (var body in objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Rigidbody2D>()))
            {
                body.velocity.y -= 9.81f * body.gravityScale * step;
                body.transform.position += new Vector3(body.velocity.x * step, body.velocity.y * step, 0);
            }
            foreach (var (first, second) in contacts.Where(c => c.Item1.activeSelf && c.Item2.activeSelf))
            {
                Call(Behaviours(first), "OnTriggerEnter2D", second.GetComponent<Collider2D>());
                Call(Behaviours(second), "OnTriggerEnter2D", first.GetComponent<Collider2D>());
            }
        }
        contacts.Clear();
        Call(Behaviours(objects.ToArray()), "Update");
        foreach (var routine in routines.Where(r => r.resume <= Time.time).ToList())
        {
            routines.Remove(routine);
            Resume(routine.routine);
        }
        Input.touches.Clear();
        Begin();
    }
}
