// Stand-in for the Unity engine's frame loop, time, input, camera, settings and the small services
// the game calls. No rendering, no physics response, no audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the host calls: a frame, prefabs kept out of the scene, and a reset for tests.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(GameObject obj, float time)> due = new List<(GameObject, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;
            public int frame;
        }

        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name) { prefab = true };
            objects.Remove(go);
            return go;
        }

        /// <summary>Awake, Start, Update, coroutines, physics events, then the destroys that are due.</summary>
        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            Input.Step();
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (!b.awoken && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            }
            var running = behaviours.Where(b => b.awoken && b.enabled && b.gameObject.activeInHierarchy).ToList();
            foreach (var b in running.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in running.Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy))
                Send(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (r.frame < frame)
                    r.wait -= Time.deltaTime;
                if (r.owner.destroyed || (r.frame < frame && r.wait <= 0 && !Step(r)))
                    routines.Remove(r);
            }
            // Physics messages come after Update and coroutines here, while Unity runs its physics
            // step and sends trigger and collision messages before Update.
            Physics2D.Step();
            foreach (var d in due.Where(d => d.time <= Time.time).ToList())
            {
                due.Remove(d);
                DestroyNow(d.obj);
            }
            Input.wasHeld = Input.held;
        }

        public static void Reset()
        {
            foreach (var go in objects.ToList())
                DestroyNow(go);
            due.Clear();
            routines.Clear();
            Physics2D.touching.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.held = Input.wasHeld = false;
            Input.mousePosition = new Vector3();
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
                return;
            foreach (var child in objects.Where(o => o.transform.parent == go.transform).ToList())
                DestroyNow(child);
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            objects.Remove(go);
            behaviours.RemoveAll(b => b.gameObject == go);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            if (Step(r))
                routines.Add(r);
        }

        /// <summary>Runs to the next yield: null waits a frame, WaitForSeconds that much scaled time.</summary>
        static bool Step(Routine r)
        {
            if (!r.steps.MoveNext())
                return false;
            r.frame = frame;
            r.wait = r.steps.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        internal static void Send(MonoBehaviour b, string name, object arg = null)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time;
        /// <summary>
        /// Every frame lasts exactly one sixtieth of a second here, unlike Unity, where
        /// unscaledDeltaTime is the measured length of the last frame.
        /// </summary>
        public static float unscaledDeltaTime => 1f / 60;
        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    /// <summary>The host sets the finger's position and whether it is held; Down and Up are the change
    /// since the last frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool held;
        internal static bool wasHeld;
        static bool down, up;

        internal static void Step()
        {
            down = held && !wasHeld;
            up = !held && wasHeld;
        }

        /// <summary>
        /// The button argument is ignored, so every button reads as the one finger, unlike Unity,
        /// which tracks each mouse button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButtonUp(int button) => up;
        public static bool GetMouseButton(int button) => held;
    }

    /// <summary>Orthographic, 100 screen pixels a world unit, a 1080 x 1920 screen centred on it.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>
        /// Ignores the point's z and the camera's size and projection, always using 100 pixels a
        /// unit, unlike Unity, which maps through the camera's actual view.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            new Vector3(transform.position.x + (p.x - 540) / 100, transform.position.y + (p.y - 960) / 100);
    }

    /// <summary>Ints in a text file, one key=value a line, read at first use and written at each SetInt.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, int> values;

        /// <summary>PLAYERPREFS, else playerprefs.txt in the working folder; setting it rereads.</summary>
        public static string path
        {
            get => file ?? Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
            set
            {
                file = value;
                values = null;
            }
        }

        static Dictionary<string, int> Values()
        {
            if (values == null)
                values = File.Exists(path)
                    ? File.ReadAllLines(path).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            return values;
        }

        public static bool HasKey(string key) => Values().ContainsKey(key);
        public static int GetInt(string key) => Values().TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            // Writes the file on every SetInt, while Unity keeps changes in memory until
            // PlayerPrefs.Save or a normal quit.
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color yellow => new Color { r = 1, g = 0.92f, b = 0.016f, a = 1 };
    }

    /// <summary>Editor drawing: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour { }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class ParticleSystem : Component
    {
        public float time;

        public void Simulate(float t, bool withChildren = true, bool restart = true) => time = restart ? t : time + t;
    }
}
