// A stand-in for the Unity engine: only the members that the scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    private bool destroyed;

    // an object counts as true until it is destroyed
    public static implicit operator bool(Object obj)
    {
        return obj != null && !obj.destroyed;
    }

    /// <summary>
    /// Destroy takes effect at once: the object is marked destroyed, unparented and removed from
    /// the scene, whereas Unity's Destroy waits until the end of the current frame.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        obj.destroyed = true;
        obj.transform.parent = null;
        GameObject.scene.Remove(obj);
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform { get { return gameObject.transform; } }

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }
}

public class MonoBehaviour : Component
{
    private List<IEnumerator> coroutines = new List<IEnumerator>();

    // the first step runs at once, the others in the frames after
    public void StartCoroutine(IEnumerator routine)
    {
        IEnumerator coroutine = Run(routine);
        if (coroutine.MoveNext())
        {
            coroutines.Add(coroutine);
        }
    }

    public void StopAllCoroutines()
    {
        coroutines.Clear();
    }

    // the host calls it after each frame's Update
    public void StepCoroutines()
    {
        coroutines.RemoveAll(coroutine => !coroutine.MoveNext());
    }

    // a frame a step: the routine goes on when its wait is over, or the routine that it yields has ended
    private static IEnumerator Run(IEnumerator routine)
    {
        while (routine.MoveNext())
        {
            if (routine.Current is WaitForSeconds wait)
            {
                for (float end = Time.time + wait.seconds; Time.time < end; )
                {
                    yield return null;
                }
            }
            else
            {
                IEnumerator inner = Run((IEnumerator)routine.Current);
                while (inner.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }
}

public class GameObject : Object
{
    // the objects of the loaded scene, in the order they were made
    public static List<GameObject> scene = new List<GameObject>();
    public string tag;
    public bool activeSelf = true;
    public Transform transform;
    private List<Component> components = new List<Component>();

    public GameObject()
    {
        transform = AddComponent<Transform>();
        scene.Add(this);
    }

    public GameObject gameObject { get { return this; } }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    /// <summary>
    /// SetActive here only sets the flag: it calls no OnEnable or OnDisable and does not hide
    /// children, unlike Unity's SetActive.
    /// </summary>
    public void SetActive(bool value)
    {
        activeSelf = value;
    }

    // calls the method of that name, private or not, on each component that has it
    public void SendMessage(string methodName, object value = null)
    {
        // Components without the method are silently skipped, while Unity's SendMessage by default
        // logs an error when no component has the method.
        foreach (Component component in components.ToArray())
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public static GameObject FindGameObjectWithTag(string tag)
    {
        return FindGameObjectsWithTag(tag).FirstOrDefault();
    }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        return scene.Where(obj => obj.activeSelf && obj.tag == tag).ToArray();
    }
}

public class Transform : Component
{
    private Vector3 worldPosition;
    private Transform parentTransform;
    private List<Transform> children = new List<Transform>();

    // a parent's move carries its children
    public Vector3 position
    {
        get { return worldPosition; }
        set
        {
            foreach (Transform child in children)
            {
                child.position += value - worldPosition;
            }
            worldPosition = value;
        }
    }

    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    public Transform GetChild(int index)
    {
        return children[index];
    }

    public void Translate(Vector3 translation)
    {
        position += translation;
    }
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static implicit operator Vector3(Vector2 v)
    {
        return new Vector3(v.x, v.y, 0);
    }

    public override string ToString()
    {
        return $"({x:F2}, {y:F2})";
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 down { get { return new Vector3(0, -1, 0); } }
    public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
    public Vector3 normalized { get { return magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3(); } }

    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3 operator -(Vector3 a, Vector3 b)
    {
        return a + b * -1;
    }

    public static Vector3 operator *(Vector3 a, float d)
    {
        return new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return a + (b - a) * t;
    }

    public override string ToString()
    {
        return $"({x:F2}, {y:F2}, {z:F2})";
    }
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public bool isKinematic;
}

public class Camera : Component
{
    public float orthographicSize;
}

public class Collider2D : Component
{
}

public class Collision2D
{
    public GameObject gameObject;
}

public class AudioClip : Object
{
    public float length;
}

public class AudioSource : Component
{
    public AudioClip clip;
    private float start, end;

    public bool isPlaying { get { return Time.time >= start && Time.time < end; } }

    public void Play()
    {
        PlayDelayed(0);
    }

    public void PlayDelayed(float delay)
    {
        start = Time.time + delay;
        end = start + clip.length;
    }
}

public class WaitForSeconds
{
    public float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 s per frame and writable here, whereas Unity's deltaTime varies with the frame
    /// rate and both fields are read-only.
    /// </summary>
    public static float deltaTime = 0.02f;
    public static float time;
}

public enum KeyCode
{
    W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow
}

public static class Input
{
    // set by the host: the axes held, and the keys that went down this frame
    public static Dictionary<string, float> axes = new Dictionary<string, float>();
    public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

    public static float GetAxisRaw(string axisName)
    {
        return axes.GetValueOrDefault(axisName);
    }

    public static bool GetKeyDown(KeyCode key)
    {
        return keysDown.Contains(key);
    }
}

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}
