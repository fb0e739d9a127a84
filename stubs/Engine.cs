/*
 * Stand-in for the Unity engine, not the engine itself: the scene, its frame loop, messages sent by
 * name, Invoke, coroutines, Instantiate and Destroy, as far as the scripts in src/ and the host in
 * example/ need them. The console is the screen: Log writes what a player would see or hear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(double at, GameObject owner, Action act)> timers = new List<(double, GameObject, Action)>();
        static double now, fixedNow;
        static bool quiet;
        const double Tolerance = 1e-6;

        class Routine { public MonoBehaviour owner; public IEnumerator it; public double at; }

        public static void Log(string text)
        {
            if (!quiet) Console.WriteLine(text);
        }

        public static void Register(string scene, Action build) => builders[scene] = build;

        /// <summary>
        /// Builds and wakes the scene within this call, unlike Unity, whose SceneManager.LoadScene
        /// finishes loading on the next frame.
        /// </summary>
        public static void Load(string scene)
        {
            quiet = true;
            foreach (var g in Objects.ToList()) Remove(g);
            timers.Clear();
            routines.Clear();
            builders[scene]();
            quiet = false;
            Log($"scene {scene} loaded");
            foreach (var g in Objects.ToList()) if (g.activeInHierarchy) Wake(g);
            StartPass();
        }

        /// <summary>Takes a builder's object and its children out of the scene, as a prefab.</summary>
        public static GameObject Prefab(GameObject g)
        {
            foreach (var p in g.Subtree()) { p.inScene = false; Objects.Remove(p); }
            return g;
        }

        public static GameObject Find(string name) => Objects.FirstOrDefault(g => g.name == name);

        public static T Find<T>() where T : Component =>
            Objects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

        public static void Send(GameObject g, string message, params object[] args)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Send(b, message, args);
        }

        public static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message, args.Length);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
            try { m?.Invoke(b, args); }
            catch (TargetInvocationException e) { Console.WriteLine($"error in {b.GetType().Name}.{message}: {e.InnerException}"); }
        }

        public static void Frame(float dt)
        {
            Time.unscaledDeltaTime = dt;
            StartPass();
            double end = now + dt * Time.timeScale;
            while (fixedNow + Time.fixedDeltaTime <= end + Tolerance)
            {
                fixedNow += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
            }
            now = end;
            Time.deltaTime = dt * Time.timeScale;
            Each("Update");
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.at <= now + Tolerance) Step(r);
            foreach (var t in timers.Where(t => t.at <= now + Tolerance).OrderBy(t => t.at).ToList())
                if (timers.Remove(t) && t.owner.inScene) t.act();
            GUI.labels.Clear();
            Each("OnGUI");
            Graphics.blits.Clear();
            var cam = Camera.main;
            if (cam != null)
                foreach (var b in cam.gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabled))
                    Send(b, "OnRenderImage", new RenderTexture(Screen.width, Screen.height), new RenderTexture(Screen.width, Screen.height));
        }

        static IEnumerable<MonoBehaviour> Live() => Objects.ToList().Where(g => g.inScene && g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(b => b.enabled);

        static void StartPass()
        {
            foreach (var b in Live().Where(b => !b.started).ToList())
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        static void Each(string message)
        {
            foreach (var b in Live())
                if (b.started && b.gameObject.inScene && b.gameObject.activeInHierarchy) Send(b, message);
        }

        internal static void Wake(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (b.enabled) Send(b, "OnEnable");
            }
        }

        internal static void Sleep(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.enabled) Send(b, "OnDisable");
                StopRoutines(b);
            }
        }

        internal static void Later(float delay, GameObject owner, Action act) => timers.Add((now + delay, owner, act));

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            routines.Add(r);
            Step(r);
        }

        internal static void StopRoutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        /// <summary>
        /// Any yielded value other than WaitForSeconds, a nested IEnumerator included, waits just
        /// one frame here; Unity runs a yielded IEnumerator as a nested coroutine.
        /// </summary>
        static void Step(Routine r)
        {
            if (!r.it.MoveNext()) routines.Remove(r);
            else r.at = now + ((r.it.Current as WaitForSeconds)?.seconds ?? 0);
        }

        /// <summary>
        /// Removal sends no OnDisable or OnDestroy to the object's behaviours, unlike Unity's
        /// Destroy, which sends both.
        /// </summary>
        internal static void Remove(GameObject g)
        {
            if (!g.inScene) return;
            Log($"{g.name} removed");
            foreach (var p in g.Subtree())
            {
                p.inScene = false;
                Objects.Remove(p);
                routines.RemoveAll(r => r.owner.gameObject == p);
            }
            g.transform.parent = null;
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>();
            var all = original.Subtree().ToList();
            foreach (var g in all)
            {
                var c = new GameObject(g.name, false) { tag = g.tag, active = g.active };
                map[g] = c;
                foreach (var k in g.components)
                    map[k] = c.Attach((Component)Activator.CreateInstance(k.GetType(), true));
            }
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
            {
                // Copies private fields of classes in this assembly and fields of any type, while
                // Unity's Instantiate copies only serialized fields, that is public or
                // SerializeField ones of serializable types.
                for (var t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || t.Assembly == typeof(Engine).Assembly) && !f.IsDefined(typeof(NonSerializedAttribute)))
                            f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
                if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
            }
            foreach (var g in all.Skip(1)) ((GameObject)map[g]).transform.parent = ((GameObject)map[g.transform.parent.gameObject]).transform;
            var root = (GameObject)map[original];
            root.name += "(Clone)";
            Log($"{root.name} made");
            foreach (var g in all.Select(g => (GameObject)map[g])) { g.inScene = true; Objects.Add(g); }
            foreach (var g in all.Select(g => (GameObject)map[g])) if (g.activeInHierarchy) Wake(g);
            return root;
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            if (value is Array a && !(value is string))
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i), map), i);
                return copy;
            }
            return value != null && map.TryGetValue(value, out var mapped) ? mapped : value;
        }
    }
}
