/*
 * Stand-in for the Unity engine's types, not the engine itself: the members that src/ calls, plus
 * GameObject(name), AddComponent and the settable screen size for the host. Audio, animation,
 * particles, GUI, rendering, the browser and Android only keep what they were asked for and write
 * it to the console.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original) => Engine.Clone(original);

        /// <summary>
        /// Destroying a component removes its whole GameObject here, unlike Unity, which removes
        /// only that component; this stub also has no overload without a delay.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            var g = obj as GameObject ?? (obj as Component)?.gameObject;
            Engine.Later(t, g, () => Engine.Remove(g));
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, inScene;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            if (!inScene) return;
            Attach(new Transform());
            this.inScene = true;
            Engine.Objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        /// <summary>
        /// Sends no Awake or OnEnable, unlike Unity, which calls them at once when the object is
        /// active; the new behaviour only gets Start from the next frame's start pass.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal IEnumerable<GameObject> Subtree() =>
            new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Subtree()));

        public void SetActive(bool value)
        {
            if (active == value) return;
            var was = Subtree().Where(g => g.activeInHierarchy).ToList();
            active = value;
            Engine.Log($"{name} {(value ? "shown" : "hidden")}");
            if (!inScene) return;
            foreach (var g in Subtree().ToList())
                if (g.activeInHierarchy && !was.Contains(g)) Engine.Wake(g);
                else if (!g.activeInHierarchy && was.Contains(g)) Engine.Sleep(g);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;

        /// <summary>
        /// Changing enabled only logs here; Unity also sends OnEnable or OnDisable to a
        /// MonoBehaviour whose object is active.
        /// </summary>
        public bool enabled
        {
            get => on;
            set
            {
                if (on != value) Engine.Log($"{gameObject.name}: {GetType().Name} {(value ? "enabled" : "disabled")}");
                on = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public void Invoke(string methodName, float time) =>
            Engine.Later(time, gameObject, () => Engine.Send(this, methodName));

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        public void StopAllCoroutines() => Engine.StopRoutines(this);
    }

    public class Transform : Component
    {
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] Transform parentTransform;
        Vector3 pos, scale = Vector3.one;
        internal Quaternion rotation = new Quaternion(0, 0, 0, 1);

        public Vector3 position
        {
            get => pos;
            set
            {
                Move(value - pos);
                Engine.Log($"{gameObject.name}: position {value}");
            }
        }

        void Move(Vector3 by)
        {
            pos += by;
            foreach (var c in children) c.Move(by);
        }

        public Vector3 localScale
        {
            get => scale;
            set { scale = value; Engine.Log($"{gameObject.name}: scale {value}"); }
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            Move(point + q * (pos - point) - pos);
            rotation = q * rotation;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        /// <summary>Unity's order: z first, then x, then y.</summary>
        public static Quaternion Euler(Vector3 e) =>
            AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);

        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * MathF.PI / 360f, len = MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            var a = axis * (MathF.Sin(half) / len);
            return new Quaternion(a.x, a.y, a.z, MathF.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var t = new Vector3(q.y * v.z - q.z * v.y, q.z * v.x - q.x * v.z, q.x * v.y - q.y * v.x) * 2f;
            return v + t * q.w + new Vector3(q.y * t.z - q.z * t.y, q.z * t.x - q.x * t.z, q.x * t.y - q.y * t.x);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        bool kinematic;

        public bool isKinematic
        {
            get => kinematic;
            set { if (kinematic != value) Engine.Log($"{gameObject.name}: body {(value ? "kinematic" : "dynamic")}"); kinematic = value; }
        }

        /// <summary>
        /// Treats mass as 1 and only changes velocity; unlike a body under Unity's physics, this
        /// body never moves its object.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            velocity += force * Time.fixedDeltaTime;
            Engine.Log($"{gameObject.name}: pushed {force}");
        }

        /// <summary>
        /// Sets only this field; unlike in Unity, the transform does not turn.
        /// </summary>
        public void MoveRotation(Quaternion rot) => rotation = rot;
    }

    /// <summary>
    /// Detects no contacts, unlike Unity's colliders, so OnTriggerEnter comes only from messages
    /// sent by name.
    /// </summary>
    public class Collider : Behaviour { }
    public class MeshRenderer : Behaviour { }
    public class Camera : Behaviour
    {
        /// <summary>
        /// Does not check that the Camera component is enabled, unlike Unity's Camera.main.
        /// </summary>
        public static Camera main =>
            Engine.Objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public float aspect => (float)Screen.width / Screen.height;
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Material : Object { }

    public class AudioSource : Behaviour
    {
        bool muted;

        public bool mute
        {
            get => muted;
            set { if (muted != value) Engine.Log($"{gameObject.name}: {(value ? "muted" : "unmuted")}"); muted = value; }
        }

        public void PlayOneShot(AudioClip clip) => Engine.Log($"{gameObject.name}: plays {clip?.name}{(muted ? " (muted)" : "")}");

        public void Stop() => Engine.Log($"{gameObject.name}: stopped");
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Engine.Log($"{gameObject.name}: animator trigger {name}");
    }

    public class ParticleSystem : Component
    {
        public void Play() => Engine.Log($"{gameObject.name}: particle effect");
    }

    public class RenderTexture : Object
    {
        internal static int temporaries;
        public int width, height;

        internal RenderTexture(int width, int height) { this.width = width; this.height = height; }

        public static RenderTexture GetTemporary(int width, int height)
        {
            temporaries++;
            return new RenderTexture(width, height);
        }

        public static void ReleaseTemporary(RenderTexture temp) => temporaries--;

        public override string ToString() => $"{width}x{height}";
    }

    public static class Graphics
    {
        internal static readonly List<string> blits = new List<string>();

        public static void Blit(RenderTexture source, RenderTexture dest) => blits.Add($"{source} -> {dest}");

        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) => blits.Add($"{source} -> {dest} with {mat?.name}");

        /// <summary>For the host: the last frame's blits and the temporaries still out.</summary>
        public static string LastFrame => $"blits: {string.Join("; ", blits)}; temporaries out: {RenderTexture.temporaries}";
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here for the host; Unity's Screen.width and Screen.height are read-only.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum TextAnchor { UpperCenter }

    public struct Color
    {
        public float r, g, b, a;
        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public struct Rect
    {
        /// <summary>
        /// Ignores its arguments, unlike Unity's Rect, which keeps them.
        /// </summary>
        public Rect(float x, float y, float width, float height) { }
    }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>The labels drawn in the last frame, for the host.</summary>
        public static readonly List<string> labels = new List<string>();

        /// <summary>
        /// Draws nothing and ignores position and style; only the text is kept.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
    }

    public static class Time
    {
        static float scale = 1f;
        public static float deltaTime, unscaledDeltaTime, fixedDeltaTime = 0.02f;

        public static float timeScale
        {
            get => scale;
            set { if (scale != value) Engine.Log($"time scale {value.ToString(CultureInfo.InvariantCulture)}"); scale = value; }
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static void OpenURL(string url) => Engine.Log($"opens {url}");
    }

    /// <summary>Saved values, kept in PlayerPrefs.txt in the current folder as on a device.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Every change rewrites this file at once, while Unity writes saved values on quit or on
        /// PlayerPrefs.Save.
        /// </summary>
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (System.IO.File.Exists(File))
                    foreach (var line in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t', 3)))
                        values[line[1]] = line[0] == "i" ? int.Parse(line[2]) : line[2];
                return values;
            }
        }

        static void Save() => System.IO.File.WriteAllLines(File, Values.Select(p => $"{(p.Value is int ? "i" : "s")}\t{p.Key}\t{p.Value}"));

        public static int GetInt(string key) => Values.TryGetValue(key, out var v) && v is int i ? i : 0;

        public static void SetInt(string key, int value) { Values[key] = value; Save(); }

        public static string GetString(string key, string defaultValue) =>
            Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static void SetString(string key, string value) { Values[key] = value; Save(); }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key) { Values.Remove(key); Save(); }

        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;

        public static float Range(float min, float max) => min + (max - min) * (float)(rng.Next(int.MaxValue) / (double)(int.MaxValue - 1));
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AndroidJavaObject
    {
        /// <summary>
        /// Creates no Java object, unlike Unity's; it only logs the class name and the arguments.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) =>
            Engine.Log($"Android {className}({string.Join(", ", args)})");
    }

    public class ExecuteInEditMode : Attribute { }
    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
