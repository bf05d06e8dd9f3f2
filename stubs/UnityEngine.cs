// A plain stand-in for the Unity engine: only what the scripts, the host and the tests call; what a player sees or hears prints a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine;

public class Object
{
    public string name;
}

public class GameObject : Object
{
    public Transform transform = new Transform();
    List<Component> components = new List<Component>();

    public GameObject(string name) => this.name = name;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this, name = name };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    // Calls the method of that name on every script of the object, as Unity's SendMessage does
    public void SendMessage(string methodName, object value = null)
    {
        foreach (MonoBehaviour script in components.OfType<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            // A script without the method is passed over in silence here, where Unity by default
            // logs an error when no script receives the message.
            method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    // The running coroutines and the seconds each still waits, for the host to step
    public static Dictionary<IEnumerator, float> coroutines = new Dictionary<IEnumerator, float>();

    /// <summary>
    /// The first step runs only at the host's next frame, whereas Unity runs the routine at once up
    /// to its first yield; no Coroutine is returned.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) => coroutines[routine] = 0;

    public static void print(object message) => Console.WriteLine(message);

    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        Console.WriteLine("spawned " + original.name);
        // Gives an empty object with the original's name, where Unity copies the original's
        // components and adds (Clone) to the name.
        return new GameObject(original.name) { transform = { parent = parent } };
    }
}

public class Transform
{
    public Vector3 position;
    public Transform parent;
    public Numerics.Quaternion rotation = Numerics.Quaternion.Identity;

    const float degree = (float)Math.PI / 180;

    public void Rotate(Vector3 eulers) => rotation *= Numerics.Quaternion.CreateFromYawPitchRoll(eulers.y * degree, eulers.x * degree, eulers.z * degree);

    public Vector3 TransformDirection(Vector3 direction)
    {
        Numerics.Vector3 turned = Numerics.Vector3.Transform(new Numerics.Vector3(direction.x, direction.y, direction.z), rotation);
        return new Vector3(turned.X, turned.Y, turned.Z);
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public float mass;
    // The force and torque added during a frame, for the host's physics step
    public Vector3 force, torque;

    public void AddRelativeForce(Vector3 force) => this.force += force;

    public void AddRelativeTorque(Vector3 torque) => this.torque += torque;
}

public struct ContactPoint
{
    public Vector3 point;
}

public class Collision
{
    public BoxCollider collider;
    public Vector3 relativeVelocity;
    public ContactPoint[] contacts;
}

public class BoxCollider : Behaviour { }
public class Canvas : Behaviour { }
public class AudioClip : Object { }
public class Texture2D : Object { }

public class AudioSource : Component
{
    bool playing;

    public void PlayOneShot(AudioClip clip)
    {
        playing = true;
        Console.WriteLine("sound " + clip.name);
    }

    public void Stop()
    {
        if (playing)
        {
            Console.WriteLine("sound stopped");
        }
        playing = false;
    }
}

public struct Rect
{
    public float width;

    /// <summary>
    /// Only the width is kept; Unity's Rect also keeps x, y and height.
    /// </summary>
    public Rect(float x, float y, float width, float height) => this.width = width;
}

public static class GUI
{
    // The last rectangle drawn with each texture, by the texture's name
    public static Dictionary<string, Rect> drawn = new Dictionary<string, Rect>();

    public static void DrawTexture(Rect position, Texture2D image) => drawn[image.name] = position;
}

// Saved to a file in the working folder, which the next run reads
public static class PlayerPrefs
{
    const string file = "PlayerPrefs.txt";
    static Dictionary<string, int> values = File.Exists(file)
        ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
        : new Dictionary<string, int>();

    public static int GetInt(string key) => values.GetValueOrDefault(key);

    public static void SetInt(string key, int value) => values[key] = value;

    public static void Save() => File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
}

public static class Application
{
    // The scene asked for, which the host loads at the next frame
    public static string levelToLoad;

    public static void LoadLevel(string name)
    {
        levelToLoad = name;
        Console.WriteLine("scene " + name);
    }
}

public static class Random
{
    static System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);
}

public class WaitForSeconds
{
    public float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}
