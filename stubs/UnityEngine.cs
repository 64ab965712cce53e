// Stand-in for the Unity engine: a plain replacement with the members that src/ calls, and what the
// example and the tests need to drive and read them. It renders nothing, simulates no physics and
// plays no sound; Engine is the host's side: the live scene, the frame loop and the scene builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies a GameObject, its components and its children into the current scene.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component component in original.components)
            {
                copy.components.Add(component.CopyTo(copy));
            }
            for (int i = 0; i < original.transform.childCount; i++)
            {
                Copy(original.transform.GetChild(i).gameObject, copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Destroy takes a GameObject out of the live scene at once, while Unity waits until the
        /// end of the current frame. Destroying a component does nothing here, while Unity removes
        /// the component from its object.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.transform.SetParent(null);
                Engine.Remove(gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Live.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Calls the named method on every behaviour of this object, as physics and UI events arrive.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            // This is a shallow copy. A field that points at the original or its children still
            // points there afterwards, while Unity's Instantiate points such references at the
            // matching parts of the clone.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.After(time, this, () => Call(methodName));

        /// <summary>
        /// Runs the named coroutine to its first yield at once; the rest runs as its waits fall due.
        /// </summary>
        public void StartCoroutine(string methodName) => Engine.Step(this, (IEnumerator)Call(methodName));

        internal object Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(this, args);
        }
    }

    /// <summary>
    /// Holds its position and rotation relative to its parent; the world values follow the parents.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value + -parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Keeps the local position and rotation, so they now count from the new parent.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>
        /// Turns about the object's own axes, in degrees.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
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

        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        /// <summary>
        /// Turns about z, then about x, then about y, in degrees.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

        static Quaternion Axis(float x, float y, float z, float degrees)
        {
            double half = degrees * Math.PI / 360;
            float sin = (float)Math.Sin(half);
            return new Quaternion(x * sin, y * sin, z * sin, (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (dot < 0)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                dot = -dot;
            }
            double angle = Math.Acos(Math.Min(dot, 1)), wa = 1 - t, wb = t;
            if (angle > 1e-4)
            {
                wa = Math.Sin(wa * angle) / Math.Sin(angle);
                wb = Math.Sin(t * angle) / Math.Sin(angle);
            }
            return new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion turned = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(turned.x, turned.y, turned.z);
        }

        /// <summary>
        /// The angles that Euler turns back into this rotation, each from 0 to 360.
        /// </summary>
        public Vector3 eulerAngles => new Vector3(
            Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
            Degrees(Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
            Degrees(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));

        static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public enum KeyCode { W, A, S, D, Escape }

    /// <summary>
    /// The host sets what is held, what went down this frame and the device's tilt.
    /// </summary>
    public static class Input
    {
        public static Vector3 acceleration;
        public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>(), Down = new HashSet<KeyCode>();
        public static bool Tapped;

        public static bool GetKey(KeyCode key) => Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);
        /// <summary>
        /// The button number is ignored, so every button reads the same tap, while Unity reports
        /// each mouse button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => Tapped;
    }

    /// <summary>
    /// Saved preferences, kept in memory. Ints and floats share one store.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public static int GetInt(string key) => (int)GetFloat(key, 0);
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key) => GetFloat(key, 0);
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out float value) ? value : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index) => Engine.Request(index);
        public static void Quit() => Engine.Quitted = true;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// No physics: MovePosition only sets the position.
    /// </summary>
    public class Rigidbody : Component
    {
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class Collider : Component { }

    public class Collision
    {
        public readonly Transform transform;

        public Collision(Transform transform) => this.transform = transform;
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    /// <summary>
    /// Makes no sound; it counts the one-shot sounds that were asked for.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool mute;
        public int shots;

        public void PlayOneShot(AudioClip clip, float volumeScale) => shots++;
    }

    /// <summary>
    /// The host's side: the objects of the live scene, the builder of each scene index, and the frame
    /// loop with its Invokes and coroutine waits, which fall due by scaled time.
    /// </summary>
    public static class Engine
    {
        public const double FrameTime = 0.02;
        public static readonly List<GameObject> Live = new List<GameObject>();
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static bool Quitted;
        static readonly List<(double at, MonoBehaviour owner, Action run)> timers = new List<(double, MonoBehaviour, Action)>();
        static double now;
        static int requested = -1;

        /// <summary>
        /// Takes an object and its children out of the scene, as a prefab that stays an asset.
        /// </summary>
        public static GameObject Asset(GameObject prefab)
        {
            Remove(prefab);
            return prefab;
        }

        internal static void Remove(GameObject gameObject)
        {
            Live.Remove(gameObject);
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                Remove(gameObject.transform.GetChild(i).gameObject);
            }
        }

        internal static void Request(int index) => requested = index;

        internal static void After(double seconds, MonoBehaviour owner, Action run) => timers.Add((now + seconds, owner, run));

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                After((routine.Current as WaitForSeconds)?.seconds ?? 0, owner, () => Step(owner, routine));
            }
        }

        /// <summary>
        /// Drops the old scene with its Invokes and coroutines, and builds the new one.
        /// </summary>
        public static void Load(int index)
        {
            Live.Clear();
            timers.Clear();
            requested = -1;
            Application.loadedLevel = index;
            Scenes[index]();
        }

        public static void Frame()
        {
            double step = FrameTime * Time.timeScale;
            Time.deltaTime = (float)step;
            List<MonoBehaviour> running = Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in running.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            if (Time.timeScale > 0)
            {
                running.ForEach(b => b.Call("FixedUpdate"));
            }
            running.ForEach(b => b.Call("Update"));
            now += step;
            foreach (var timer in timers.Where(t => t.at <= now + 1e-9).OrderBy(t => t.at).ToList())
            {
                timers.Remove(timer);
                // A timer runs whenever its owner is still in the scene, even while the owner is
                // inactive, while Unity stops an object's coroutines when the object is
                // deactivated.
                if (Live.Contains(timer.owner.gameObject))
                {
                    timer.run();
                }
            }
            if (requested >= 0)
            {
                Load(requested);
            }
            Input.Down.Clear();
            Input.Tapped = false;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.Request(sceneBuildIndex);
    }
}
