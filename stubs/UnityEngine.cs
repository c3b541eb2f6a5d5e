// A plain stand-in for the Unity engine: only what src/ and example/ call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public float magnitude => System.MathF.Sqrt(x * x + y * y + z * z);
}

public struct Quaternion { public static Quaternion LookRotation(Vector3 forward) => default; }

public static class Random
{
    public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Time { public static float time, deltaTime; }

public record WaitForSeconds(float seconds);

public enum ForceMode { Impulse }

public struct RaycastHit { public Collider collider; }

public class Object
{
    /// <summary>
    /// Only null tests false here; in Unity a destroyed object also tests false, but Destroy below
    /// leaves it true.
    /// </summary>
    public static implicit operator bool(Object o) => o is not null;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, GameObject parent = null)
    {
        var copy = new GameObject(original.tag, parent, original.components.Select(c => (Component)c.MemberwiseClone()).ToArray());
        copy.transform.position = position;
        original.children.ForEach(child => Instantiate(child, position, rotation, copy));
        return copy;
    }

    /// <summary>
    /// Removes only a root object, and at once; Unity also destroys children, after the frame.
    /// </summary>
    public static void Destroy(GameObject gameObject) => Scene.objects.Remove(gameObject);
}

public class GameObject : Object
{
    public string tag;
    public Transform transform;
    public List<Component> components;
    public List<GameObject> children = new();

    public GameObject(string tag = null, GameObject parent = null, params Component[] components)
    {
        this.tag = tag;
        transform = new Transform { gameObject = this, parent = parent?.transform };
        (parent?.children ?? Scene.objects).Add(this);
        this.components = components.ToList();
        this.components.ForEach(c => c.gameObject = this);
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public IEnumerable<GameObject> All() => children.SelectMany(c => c.All()).Prepend(this);
    public static GameObject[] FindGameObjectsWithTag(string tag) => Scene.All<GameObject>().Where(g => g.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    Vector3 local;
    public Transform parent;
    public Quaternion rotation;
    public Vector3 forward;
    /// <summary>
    /// A child reports its parent's position and ignores its own offset; Unity combines the
    /// parent's transform with the local position.
    /// </summary>
    public Vector3 position { get => parent ? parent.position : local; set => local = value; }
    public Transform root => parent ? parent.root : this;
    public void LookAt(Vector3 target) => forward = (target + position * -1) * (1 / (target + position * -1).magnitude);
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Scene.Run(routine);
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    public List<AudioClip> played = new();
    public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
}

public class Collider : Component { }

public class Rigidbody : Component
{
    public Vector3 velocity, angularVelocity;
    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    public void AddTorque(float x, float y, float z, ForceMode mode) => angularVelocity += new Vector3(x, y, z);
}

public static class Physics
{
    public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance) =>
        Scene.All<Collider>().Where(c => direction.magnitude > 0 && (c.transform.position + origin * -1).magnitude <= radius + maxDistance)
            .Select(c => new RaycastHit { collider = c }).ToArray();
}

public static class Scene
{
    public static List<GameObject> objects = new();
    static HashSet<MonoBehaviour> started = new();
    static List<(IEnumerator routine, float due)> routines = new();

    public static IEnumerable<T> All<T>() => objects.SelectMany(g => g.All()).SelectMany(g => g.components.Prepend<object>(g)).OfType<T>();

    public static void Clear() => (objects, started, routines) = (new(), new(), new());

    public static void Run(IEnumerator routine)
    {
        // Every yield must be a WaitForSeconds; Unity also accepts null and other yield values.
        if (routine.MoveNext()) routines.Add((routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
    }

    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var scripts = All<MonoBehaviour>().ToList();
        scripts.Where(started.Add).ToList().ForEach(s => Call(s, "Start"));
        scripts.ForEach(s => Call(s, "Update"));
        var due = routines.FindAll(r => r.due <= Time.time);
        routines.RemoveAll(due.Contains);
        due.ForEach(r => Run(r.routine));
    }

    /// <summary>
    /// Only non-public Start and Update are called; Unity calls them whatever their access.
    /// </summary>
    static void Call(MonoBehaviour s, string name) => s.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(s, null);
}
