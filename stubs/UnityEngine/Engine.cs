// Stand-in for the Unity engine's player loop: the scene, the frame (a fixed 0.1 s), the messages
// called by name (Awake, OnEnable, Start, Update, OnDisable, OnTriggerEnter/Exit), coroutines,
// Time and Input. Game code that throws in a frame or a handler is printed as "EXCEPTION: ..."
// and the game goes on, as Unity's player does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        public static bool QuitRequested { get; internal set; }
        public static IReadOnlyList<GameObject> Roots => roots;

        /// <summary>Puts a built object into the scene under parent, which starts it.</summary>
        public static void AddToScene(GameObject go, Transform parent)
        {
            go.inScene = true;
            go.transform.SetParent(parent, false);
        }

        /// <summary>Empties the scene and the engine's state, as a new start of the player.</summary>
        public static void Reset()
        {
            roots.ForEach(r => r.MarkDestroyed());
            roots.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            Input.Clear();
            QuitRequested = false;
            PlayerPrefs.Reload();
            Resources.cache.Clear();
        }

        public static void Frame()
        {
            var behaviours = Scene(false).SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => b.running && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in behaviours.Where(b => b.running)) Send(b, "Update");
            foreach (var b in behaviours.Where(b => b.running))
                foreach (var c in b.coroutines.ToList())
                    if (Time.time >= c.resumeAt && c.frame != Time.frameCount) Step(b, c);
            Input.EndFrame();
            Time.frameCount++;
            Time.time += Time.deltaTime;
        }

        internal static void Step(MonoBehaviour owner, Coroutine c)
        {
            c.frame = Time.frameCount;
            bool more = Guard(() => c.routine.MoveNext());
            if (!more) { owner.coroutines.Remove(c); return; }
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds - 0.0001f : 0;
        }

        /// <summary>Brings each behaviour under go to the state its activity asks for: Awake once,
        /// then OnEnable or OnDisable when it starts or stops running.</summary>
        internal static void Refresh(GameObject go)
        {
            foreach (var t in go.transform.Walk().ToList())
                foreach (var b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    bool run = !b.destroyed && t.gameObject.activeInHierarchy && b.enabled;
                    if (run && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
                    run = !b.destroyed && t.gameObject.activeInHierarchy && b.enabled;
                    if (run == b.running) continue;
                    b.running = run;
                    if (!run) b.coroutines.Clear();
                    Send(b, run ? "OnEnable" : "OnDisable");
                }
        }

        public static void Send(Component c, string message, params object[] args)
        {
            var m = FindMethod(c.GetType(), message, args.Length);
            if (m != null) Guard(() => m.Invoke(c, args));
        }

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (messages.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
                if (found != null) break;
            }
            return messages[(type, name)] = found;
        }

        /// <summary>Runs game code, printing what it throws as Unity's player logs it.</summary>
        public static bool Guard(Func<bool> action)
        {
            try { return action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.WriteLine("EXCEPTION: " + e.GetType().Name + ": " + e.Message);
                return false;
            }
        }

        public static void Guard(Action action) => Guard(() => { action(); return true; });

        /// <summary>The scene's objects in hierarchy order.</summary>
        public static IEnumerable<Transform> Scene(bool includeHidden) => roots.ToList().SelectMany(r => r.transform.Walk(includeHidden));

        public static string PathOf(Transform t) => (t.parent == null ? "" : PathOf(t.parent) + "/") + t.gameObject.name.Replace("(Clone)", "");

        /// <summary>The objects whose path ends with path ("(Clone)" ignored), in hierarchy order.</summary>
        public static IEnumerable<GameObject> FindAll(string path, bool includeHidden)
        {
            var want = path.Replace("(Clone)", "").Split('/');
            return Scene(includeHidden).Where(t => includeHidden || t.gameObject.activeInHierarchy)
                .Where(t => PathOf(t).Split('/') is var have && have.Length >= want.Length && have.Skip(have.Length - want.Length).SequenceEqual(want))
                .Select(t => t.gameObject);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float deltaTime => 0.1f;
    }

    public enum KeyCode { None, Escape, W, A, S, D, I, Z, X, C, V, T }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
        public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Clear() { held.Clear(); EndFrame(); }
    }
}
