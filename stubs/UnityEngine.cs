// A plain stand-in for the Unity engine: only what src/ calls, and a frame loop to drive it.
global using Mathf = System.Math;
global using Quaternion = System.Numerics.Quaternion;
global using Vector3 = System.Numerics.Vector3;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class SerializeField : Attribute { }

public class Object
{
    public string name;

    /// <summary>
    /// Only null counts as false here, while in Unity an object that has been destroyed also
    /// compares false.
    /// </summary>
    public static implicit operator bool(Object obj) => obj != null;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag, transform = { position = position } };
        copy.components.AddRange(original.components.Select(component => (Component)component.MemberwiseClone()));
        copy.components.ForEach(component => component.gameObject = copy);
        return copy;
    }

    /// <summary>
    /// Removes the object from the scene at once and takes only a GameObject, while Unity's Destroy
    /// waits until the end of the frame and also accepts a component.
    /// </summary>
    public static void Destroy(Object obj) => GameObject.scene.Remove((GameObject)obj);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class MonoBehaviour : Component
{
    public bool enabled = true;
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
}

public class Transform : Component { public Vector3 position; }

// A box around the position.
public class Collider2D : Component { public Vector3 size; }

public class Rigidbody2D : Component
{
    public Vector3 velocity;

    // The force acts for one physics step of 0.02 s on a mass of 1.
    public void AddForce(Vector2 force) => velocity += new Vector3(force.x, force.y, 0) * 0.02f;
}

public class GameObject : Object
{
    public static List<GameObject> scene = new();
    public string tag;
    public bool activeSelf = true;
    public Transform transform = new();
    public List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        scene.Add(this);
    }

    /// <summary>
    /// Only hides the object from the host's listing: Frame still updates and collides its
    /// components, unlike Unity, where an inactive object's scripts stop.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string tag) => this.tag == tag;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    /// <summary>
    /// Can return an inactive object, unlike Unity, which searches only active ones.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => scene.Find(obj => obj.CompareTag(tag));
}

public record struct Vector2(float x, float y)
{
    public static Vector2 down => new(0, -1);
    public static Vector2 operator *(Vector2 vector, float factor) => new(vector.x * factor, vector.y * factor);
}

public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }

public class WaitForSeconds(float seconds) { public float seconds = seconds; }

public static class Time
{
    public static float timeScale = 1;
    public static float time => Engine.frames / 60;
}

public static class Screen { public static int width = 1280; }

public static class Application
{
    public static bool quitting;
    public static void Quit() => quitting = true;
}

// Kept in memory for the run.
public static class PlayerPrefs
{
    static Dictionary<string, int> ints = new();
    public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value) => ints[key] = value;
}

public enum KeyCode { Escape, LeftArrow, RightArrow }

public enum TouchPhase { Began }

public record struct Touch(TouchPhase phase, Vector2 position);

// Fed by the host for one frame.
public static class Input
{
    public static KeyCode? key;
    public static Touch[] touches = [];
    public static bool GetKeyDown(KeyCode code) => key == code;
    public static int touchCount => touches.Length;
    public static Touch GetTouch(int index) => touches[index];
}

// The frame loop: the host calls Frame once a frame of 1/60 s.
public static class Engine
{
    public static float frames; // scaled, since the start
    static List<(IEnumerator routine, float until)> waiting = new();
    static HashSet<object> touching = new();

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext()) waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    // The scripts' messages are private: found by name.
    static void Send(Component script, string message, params object[] args) =>
        script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(script, args);

    public static void Frame()
    {
        if (SceneManager.pending is string name)
        {
            SceneManager.pending = null;
            GameObject.scene.Clear();
            waiting.Clear();
            SceneManager.scenes[name]();
        }
        frames += Time.timeScale;
        var components = GameObject.scene.SelectMany(obj => obj.components).ToList();
        foreach (var body in components.OfType<Rigidbody2D>()) body.transform.position += body.velocity * Time.timeScale / 60;

        var overlaps = new HashSet<object>();
        foreach (var a in components.OfType<Collider2D>())
            foreach (var b in components.OfType<Collider2D>())
                if (a != b && Vector3.Abs(a.transform.position - b.transform.position) * 2 - a.size - b.size is { X: < 0, Y: < 0 }
                    && overlaps.Add((a, b)) && !touching.Contains((a, b)))
                    a.gameObject.components.ForEach(script => Send(script, "OnTriggerEnter2D", b));
        touching = overlaps;

        foreach (var script in components.OfType<MonoBehaviour>())
            if (script.enabled)
            {
                if (!script.started) Send(script, "Start");
                script.started = true;
                Send(script, "Update");
            }
        foreach (var wait in waiting.Where(wait => Time.time >= wait.until).ToList())
        {
            waiting.Remove(wait);
            Resume(wait.routine);
        }
        Input.key = null;
        Input.touches = [];
    }
}
