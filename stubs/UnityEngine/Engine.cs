// A plain stand-in for the Unity engine (4.x API): the frame loop that the host calls once a frame,
// coroutines, loading, input, time and plain physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<Object> dying = new HashSet<Object>();
        internal static int levelToLoad = -1;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake, int frame)> routines =
            new List<(MonoBehaviour, IEnumerator, float, int)>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // What the host makes here stays out of the frame loop until it is copied in.
        public static void Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (var child in prefab.transform.children) Prefab(child.gameObject);
        }

        // The play button: time starts again and level n is built afresh.
        public static void Play(int level)
        {
            objects.ForEach(o => o.keep = false);
            dying.Clear();
            routines.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Load(level);
        }

        // One frame of 1/30 s of real time.
        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = Time.timeScale / 30;
            Time.time += Time.deltaTime;
            var live = objects.ToList();
            foreach (var b in Behaviours(live).Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
            foreach (var b in Behaviours(live).Where(b => !b.started && b.enabled)) { b.started = true; Call(b, "Start"); }
            foreach (var b in Behaviours(live).Where(b => b.started && b.enabled)) Call(b, "Update");
            foreach (var r in routines.ToList())
                if (!r.owner) routines.Remove(r);
                else if (r.frame < Time.frameCount && r.wake <= Time.time) { routines.Remove(r); StartCoroutine(r.owner, r.routine); }
            Physics(live);
            foreach (var b in Behaviours(live).Where(b => b.enabled)) Call(b, "OnGUI");
            foreach (var o in dying.Where(o => o.dieAt <= Time.time).ToList()) Kill(o);
            if (levelToLoad >= 0) Load(levelToLoad);
            Input.keys.Clear();
            Input.touches.Clear();
        }

        static List<MonoBehaviour> Behaviours(List<GameObject> live) => live.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        internal static List<Collider> Colliders() => objects.SelectMany(o => o.GetComponents<Collider>()).ToList();

        // Messages are found by name, public or not; one that returns an IEnumerator runs as a coroutine.
        internal static void Call(MonoBehaviour b, string name, object value = null)
        {
            var m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator e) StartCoroutine(b, e);
        }

        // Runs to the first yield now; WaitForSeconds counts scaled seconds, anything else waits a frame.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0, Time.frameCount));
        }

        static void Physics(List<GameObject> live)
        {
            var colliders = Colliders();
            foreach (var body in live.SelectMany(o => o.GetComponents<Rigidbody>()))
            {
                if (body.useGravity) body.velocity.y -= 9.81f * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
                var me = body.collider;
                if (!me || me.isTrigger) continue;
                foreach (var c in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject))
                    if (!me.Overlaps(c, out var push)) touching.Remove((me, c));
                    else
                    {
                        body.transform.position += push;
                        body.velocity = Vector3.zero;
                        var contact = new ContactPoint { point = c.ClosestPointOnBounds(body.transform.position), normal = push * (1 / push.magnitude) };
                        if (touching.Add((me, c))) body.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = c.gameObject, contacts = new[] { contact } });
                    }
            }
            foreach (var t in colliders.Where(c => c.isTrigger))
                foreach (var c in colliders.Where(c => c.gameObject != t.gameObject && (c is CharacterController || c.rigidbody)))
                    if (!t.Overlaps(c, out _)) touching.Remove((t, c));
                    else if (touching.Add((t, c)))
                    {
                        t.gameObject.SendMessage("OnTriggerEnter", c);
                        c.gameObject.SendMessage("OnTriggerEnter", t);
                    }
        }

        static void Kill(Object o)
        {
            dying.Remove(o);
            o.destroyed = true;
            if (o is Component c)
            {
                c.gameObject.comps.Remove(c);
                return;
            }
            var g = (GameObject)o;
            objects.Remove(g);
            g.transform.parent?.children.Remove(g.transform);
            foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
        }

        // Clears every object not kept by DontDestroyOnLoad, then has the host build the level.
        static void Load(int level)
        {
            foreach (var g in objects.Where(g => !g.keep && g.transform.parent == null).ToList()) Kill(g);
            levelToLoad = -1;
            Application.loadedLevel = level;
            Application.levelBuilder(level);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // The host sets what happens in the next frame: keys that go down, touches that begin, and whether
    // the mouse button is held.
    public static class Input
    {
        public static readonly List<string> keys = new List<string>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static bool mouse;

        public static bool GetKeyDown(string name) => keys.Contains(name);

        public static bool GetMouseButton(int button) => button == 0 && mouse;

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
    }

    // Keeps ints for the run; a key never set reads 0.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static Action<int> levelBuilder; // the host builds level n, as a scene would
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index) => Engine.levelToLoad = index;

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }
}
