// Stand-in for the Unity engine's player loop, and its Time, Input, Screen, Debug, SceneManager
// and Resources: not the engine. Host is the stand-in's own API, not Unity's: the host program
// registers scenes and resources with it, runs frames and presses keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Timer { public MonoBehaviour owner; public string method; public double at; public float rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> resourceMakers = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static int building;
        internal static double clock;
        static string pendingScene;

        public const int FramesPerSecond = 60;

        /// <summary>The loaded objects, those kept across scenes included.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);
        public static string SceneName { get; private set; }

        public static void AddScene(string name, Action build) => scenes[name] = build;
        public static void AddResource(string name, Func<Object> make) => resourceMakers[name] = make;
        public static void PressKey(KeyCode key) => pressed.Add(key);

        /// <summary>Replaces the loaded scene with the one registered under that name, keeping the
        /// objects marked DontDestroyOnLoad; the new objects wake once all are built.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("no scene named " + name);
            foreach (var o in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) DestroyNow(o);
            SceneName = name;
            building++;
            try { build(); }
            finally { building--; }
            Wake();
        }

        /// <summary>Wakes every loaded object that has not woken yet.</summary>
        public static void Wake()
        {
            int was = building;
            building = 0;
            try { foreach (var o in objects.Where(o => o.transform.parent == null).ToList()) Wake(o); }
            finally { building = was; }
        }

        /// <summary>Awake and OnEnable for the scripts that have not woken; with reenable, OnEnable
        /// for the woken ones too.</summary>
        internal static void Wake(GameObject root, bool reenable = false)
        {
            foreach (var g in root.Tree(true).ToList())
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                {
                    if (b.destroyed || !g.activeInHierarchy) continue;
                    bool fresh = !b.awoken;
                    if (fresh) { b.awoken = true; Call(b, "Awake"); }
                    if ((fresh || reenable) && g.activeInHierarchy && b.enabled) Call(b, "OnEnable");
                }
        }

        /// <summary>Runs frames for that many seconds of game time.</summary>
        public static void Wait(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds * FramesPerSecond); i < n; i++) Frame();
        }

        public static void Frame()
        {
            clock += 1.0 / FramesPerSecond;
            keysDown.Clear();
            keysDown.UnionWith(pressed);
            pressed.Clear();
            RunAll("FixedUpdate");
            RunAll("Update");
            foreach (var t in invokes.Where(t => t.at <= clock + 1e-6).OrderBy(t => t.at).ToList())
            {
                if (!invokes.Contains(t)) continue;
                if (t.rate < 0 || !t.owner) invokes.Remove(t); else t.at += t.rate;
                if (t.owner) Call(t.owner, t.method);
            }
            foreach (var c in coroutines.Where(c => !c.endOfFrame && c.at <= clock + 1e-6).ToList()) Step(c);
            RunAll("LateUpdate");
            foreach (var c in coroutines.Where(c => c.endOfFrame).ToList()) Step(c);
            foreach (var o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingScene != null) { var name = pendingScene; pendingScene = null; LoadScene(name); }
        }

        static void RunAll(string method)
        {
            foreach (var b in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
            {
                if (!b.isActiveAndEnabled) continue;
                if (!b.started) { b.started = true; Call(b, "Start"); }
                Call(b, method);
            }
        }

        /// <summary>Runs a coroutine to its next yield, and schedules the step after it.</summary>
        internal static void Step(Coroutine c)
        {
            coroutines.Remove(c);
            if (!c.owner) return;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(c.owner, "coroutine", e); return; }
            if (!more) return;
            c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
            c.at = clock + (c.routine.Current is WaitForSeconds w ? w.seconds : 1e-9);
            coroutines.Add(c);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c)
            {
                if (c is Behaviour b && b.awoken && b.isActiveAndEnabled) Call(b, "OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (o is not GameObject root) { o.destroyed = true; return; }
            if (root.activeInHierarchy) root.SetActive(false);
            foreach (var g in root.Tree(false).ToList())
            {
                g.destroyed = true;
                g.components.ForEach(x => x.destroyed = true);
                objects.Remove(g);
            }
            root.transform.parent = null;
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a script's method by name, with no argument, if it has one. An error is
        /// printed and the frame goes on, as in the engine.</summary>
        internal static void Call(Behaviour b, string method)
        {
            var m = Find(b.GetType(), method);
            if (m != null && m.GetParameters().Length == 0) Invoke(m, b, null);
        }

        internal static void Invoke(MethodInfo m, object target, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(target, m.Name, e.InnerException); }
        }

        static void Report(object target, string method, Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine($"{e.GetType().Name} in {target.GetType().Name}.{method}: {e.Message}");
        }

        /// <summary>Errors thrown by scripts during frames, newest last.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static Object Load(string name)
        {
            if (resources.TryGetValue(name, out var r)) return r;
            if (!resourceMakers.TryGetValue(name, out var make)) return null;
            building++;
            try { r = make(); }
            finally { building--; }
            if (r is GameObject g)
                foreach (var x in g.Tree(false)) { x.asset = true; objects.Remove(x); }
            return resources[name] = r;
        }

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Destroys everything, the kept objects too, and clears timers, keys and loaded
        /// resources: a fresh start for the next run.</summary>
        public static void Reset()
        {
            foreach (var o in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(o);
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            resources.Clear();
            pressed.Clear();
            keysDown.Clear();
            Errors.Clear();
            pendingScene = null;
            clock = 0;
        }
    }

    public static class Time
    {
        public static float time => (float)Host.clock;
        public static float deltaTime => 1f / Host.FramesPerSecond;
    }

    public static class Input
    {
        /// <summary>True during the frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.Load(path);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
    }
}
