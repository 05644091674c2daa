// The host's own part of the Unity stand-in: scene loading and the frame loop that Unity's player
// runs (lifecycle messages, coroutines, tweens). The player program registers the scenes and drives
// it; src/ never calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame advances time by exactly this step, whereas Unity's frame time varies with
        /// the real frame rate.
        /// </summary>
        public const float step = 0.02f;
        public static TextWriter output = Console.Out;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        public static string sceneName;
        public static bool quit;
        public static KeyCode keyUp;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> persistent = new HashSet<GameObject>();
        internal static readonly List<Func<bool>> tickers = new List<Func<bool>>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static double time;
        static int frame;
        static bool building;
        static string pendingScene;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public int frame;
            public double until;
        }

        public static void Print(string line) { output.WriteLine(line); }

        // Destroys everything, the objects kept across scenes too.
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) go.DestroyNow();
            persistent.Clear();
            routines.Clear();
            tickers.Clear();
            sceneName = pendingScene = null;
            quit = false;
        }

        // Objects made by build get their field values and listeners before any Awake runs.
        public static void Build(Action build)
        {
            int before = roots.Count;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in roots.Skip(before).ToArray()) Activate(go);
        }

        // A prefab: an object kept out of the scene, that gets no messages until Instantiate copies it.
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        // The scene is replaced at the end of the frame.
        internal static void RequestLoad(string name) { pendingScene = name; }

        static void Load(string name)
        {
            string found = scenes.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
            if (found == null)
            {
                Print("error: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in roots.ToArray())
                if (!persistent.Contains(go)) go.DestroyNow();
            sceneName = found;
            Print("scene: " + found);
            Build(scenes[found]);
        }

        public static void Frame()
        {
            frame++;
            time = frame * (double)step;
            RunStarts();
            // FixedUpdate runs exactly once per frame here. Unity runs it as many times as its
            // fixed timestep fits into the elapsed time, possibly none.
            foreach (MonoBehaviour b in Behaviours()) Live(b, "FixedUpdate");
            foreach (MonoBehaviour b in Behaviours()) Live(b, "Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r)) continue;
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frame && time >= r.until - 1e-4 && !Advance(r)) routines.Remove(r);
            }
            // No LateUpdate is sent here, unlike Unity, which sends it each frame after Update and
            // coroutines.
            foreach (Func<bool> tick in tickers.ToArray())
                if (!tick()) tickers.Remove(tick);
            keyUp = KeyCode.None;
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
            RunStarts();
        }

        // Start runs once, before the first Update, for enabled components of active objects.
        static void RunStarts()
        {
            MonoBehaviour[] waiting;
            while ((waiting = Behaviours().Where(b => !b.started).ToArray()).Length > 0)
                foreach (MonoBehaviour b in waiting)
                {
                    b.started = true;
                    Live(b, "Start");
                }
        }

        static void Live(MonoBehaviour b, string message)
        {
            if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, message, null);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();
        }

        public static IEnumerable<GameObject> Objects() { return roots.ToArray().SelectMany(Tree); }

        public static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
                foreach (GameObject o in Tree(child.gameObject)) yield return o;
        }

        internal static bool InScene(GameObject go)
        {
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            return roots.Contains(go);
        }

        // Awake when an object is first active in hierarchy, OnEnable on every activation.
        internal static void Activate(GameObject go)
        {
            if (building || !go.activeInHierarchy || !InScene(go)) return;
            foreach (Component c in go.components.ToArray()) Awaken(c);
            foreach (Transform child in go.transform) Activate(child.gameObject);
        }

        internal static void Awaken(Component c)
        {
            if (building) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake", null);
            }
            if (c is Behaviour b && b.enabled) Call(c, "OnEnable", null);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                methods[key] = m;
            }
            return m;
        }

        // Calls a message on a component if it has it; what it throws is printed, as Unity logs it.
        internal static bool Call(Component c, string name, object[] args)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return false;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Print("error: " + e.InnerException); }
            return true;
        }

        // Runs to the first yield at once.
        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            Routine r = new Routine { owner = owner, body = body, name = name };
            if (Advance(r)) routines.Add(r);
        }

        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            routines.RemoveAll(r => r.owner == owner && (name == null || r.name == name));
        }

        static bool Advance(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            // Only WaitForSeconds delays a routine. Any other yielded value, a nested coroutine
            // included, resumes it on the next frame, unlike Unity, which waits for a yielded
            // coroutine to finish.
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.frame = frame;
            r.until = time + (wait != null ? wait.seconds : 0f);
            return true;
        }
    }
}
