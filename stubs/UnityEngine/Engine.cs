// Stands in for Unity (UnityEngine): the engine's own loop, which Unity runs and the game never calls. The start
// program drives it: Reset, the scene table, LoadScene, Step/Run; it calls the scripts' lifecycle methods as Unity
// does (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnLevelWasLoaded), runs Invoke and the
// coroutines on a simulated clock of fixed frames (1/30 s), destroys objects at the end of the frame and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each Step moves the clock on by this fixed amount, so Time.deltaTime is always 1/30 s;
        /// in Unity it follows the real time each frame took.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        // The scene table: each scene that the code loads by name, built by the start program.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static string DataFolder { get; private set; }
        internal static string AssetsFolder { get; private set; }
        internal static int FrameCount { get; private set; }
        internal static float Now { get; private set; }
        public static int ExceptionCount { get; private set; }
        public static bool QuitRequested { get; set; }
        internal static Action<string> Log = line => Console.Error.WriteLine(line);

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> s_Routines = new List<Routine>();
        static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<WWW> s_Requests = new List<WWW>();
        static int s_Building;
        static string s_PendingLevel;
        static AsyncOperation s_PendingAsync;
        internal static string LoadedLevelName = "";

        sealed class Routine
        {
            public MonoBehaviour Owner;
            public Stack<IEnumerator> Stack = new Stack<IEnumerator>();
            public object Wait;
            public float WaitUntil;
            public int NotBefore;
            public string Method;
            public Coroutine Handle;
        }
        sealed class PendingInvoke
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
            public int NotBefore;
        }

        // Starts afresh: every object destroyed, the clock at 0, the data folder given.
        public static void Reset(string dataFolder, string assetsFolder)
        {
            foreach (GameObject go in s_Objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            s_Objects.Clear(); s_Behaviours.Clear(); s_Routines.Clear(); s_Invokes.Clear(); s_Destroys.Clear(); s_Requests.Clear();
            Scenes.Clear();
            Resources.ClearCache();
            s_Building = 0; s_PendingLevel = null; s_PendingAsync = null; LoadedLevelName = "";
            FrameCount = 0; Now = 0; ExceptionCount = 0; QuitRequested = false;
            Random.Reset(1);
            AndroidDevice.Reset();
            DataFolder = dataFolder;
            AssetsFolder = assetsFolder;
            System.IO.Directory.CreateDirectory(Application.persistentDataPath);
            PlayerPrefs.Load();
        }

        public static IEnumerable<GameObject> SceneObjects() { return s_Objects.Where(g => !g.m_Destroyed).ToList(); }

        public static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }

        // The object and its descendants, depth first; inactive ones skipped unless asked for.
        internal static IEnumerable<GameObject> Tree(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) yield break;
            yield return go;
            foreach (Transform child in go.transform.m_Children.ToList())
                foreach (GameObject g in Tree(child.gameObject, includeInactive)) yield return g;
        }

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        // Objects built from a scene or a prefab wake only when the whole tree is built and wired.
        internal static T Build<T>(Func<T> build)
        {
            s_Building++;
            try { return build(); }
            finally { s_Building--; }
        }
        // Live objects from scene text (the format of prefab files: see Serialization.cs); used by the scene table.
        public static List<GameObject> BuildText(string text, string source)
        {
            List<GameObject> roots = Build(() => PrefabReader.Read(text, source, false));
            foreach (GameObject go in roots) Activate(go);
            return roots;
        }

        internal static void Activate(GameObject root)
        {
            if (s_Building > 0) return;
            foreach (GameObject go in Tree(root, true).ToList()) Wake(go);
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || c.gameObject.m_IsAsset) return;
            s_Behaviours.Add(b);
            if (s_Building == 0) Wake(c.gameObject);
        }

        static void Wake(GameObject go)
        {
            if (go.m_Destroyed || go.m_IsAsset || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.m_Components.OfType<MonoBehaviour>().ToList())
            {
                if (b.m_Destroyed || !go.activeInHierarchy) continue;
                if (!b.m_Awoken) { b.m_Awoken = true; Messages.Lifecycle(b, "Awake"); }
                if (b.m_Enabled && !b.m_OnEnabled && !b.m_Destroyed && go.activeInHierarchy) { b.m_OnEnabled = true; Messages.Lifecycle(b, "OnEnable"); }
            }
        }

        static void Sleep(GameObject go)
        {
            foreach (MonoBehaviour b in go.m_Components.OfType<MonoBehaviour>().ToList())
            {
                s_Routines.RemoveAll(r => r.Owner == (object)b);
                if (b.m_OnEnabled) { b.m_OnEnabled = false; Messages.Lifecycle(b, "OnDisable"); }
            }
        }

        internal static void ActiveChanged(GameObject root)
        {
            if (root.m_IsAsset || s_Building > 0) return;
            foreach (GameObject go in Tree(root, true).ToList())
            {
                if (go.activeInHierarchy) Wake(go);
                else Sleep(go);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour m = b as MonoBehaviour;
            if (m == null || !m.m_Awoken || m.m_Destroyed || !m.gameObject.activeInHierarchy) return;
            if (m.m_Enabled && !m.m_OnEnabled) { m.m_OnEnabled = true; Messages.Lifecycle(m, "OnEnable"); }
            else if (!m.m_Enabled && m.m_OnEnabled) { m.m_OnEnabled = false; Messages.Lifecycle(m, "OnDisable"); }
        }

        internal static void QueueDestroy(Object obj, float t) { s_Destroys.Add(new KeyValuePair<Object, float>(obj, Now + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> tree = Tree(go, true).ToList();
                foreach (GameObject g in tree)
                    foreach (MonoBehaviour b in g.m_Components.OfType<MonoBehaviour>().ToList()) DestroyBehaviour(b);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components) c.m_Destroyed = true;
                    g.m_Destroyed = true;
                    s_Objects.Remove(g);
                }
                if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
                return;
            }
            Component comp = obj as Component;
            if (comp != null && !(comp is Transform))
            {
                if (comp is MonoBehaviour mb) DestroyBehaviour(mb);
                comp.m_Destroyed = true;
                comp.gameObject.m_Components.Remove(comp);
                return;
            }
            if (comp == null) obj.m_Destroyed = true;
        }

        static void DestroyBehaviour(MonoBehaviour b)
        {
            if (b.m_Destroyed) return;
            s_Routines.RemoveAll(r => r.Owner == (object)b);
            s_Invokes.RemoveAll(i => i.Owner == (object)b);
            if (b.m_OnEnabled) { b.m_OnEnabled = false; Messages.Lifecycle(b, "OnDisable"); }
            if (b.m_Awoken) Messages.Lifecycle(b, "OnDestroy");
            b.m_Destroyed = true;
            s_Behaviours.Remove(b);
        }

        // Invoke
        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            s_Invokes.Add(new PendingInvoke { Owner = owner, Method = method, Due = Now + time, NotBefore = FrameCount + 1 });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(i => i.Owner == (object)owner && (method == null || i.Method == method));
        }

        // Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { Owner = owner, Method = method, Handle = new Coroutine() };
            r.Stack.Push(routine);
            s_Routines.Add(r);
            Advance(r);
            return r.Handle;
        }
        internal static void StopCoroutines(MonoBehaviour owner, string method)
        {
            foreach (Routine r in s_Routines.Where(r => r.Owner == (object)owner && (method == null || r.Method == method)).ToList())
            {
                r.Handle.m_Done = true;
                s_Routines.Remove(r);
            }
        }

        // Runs the routine up to its next yield.
        static void Advance(Routine r)
        {
            while (true)
            {
                IEnumerator top = r.Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Exception(e); moved = false; r.Stack.Clear(); }
                if (!moved)
                {
                    if (r.Stack.Count > 0) r.Stack.Pop();
                    if (r.Stack.Count == 0) { r.Handle.m_Done = true; s_Routines.Remove(r); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { r.Stack.Push(nested); continue; }
                r.Wait = y;
                r.NotBefore = FrameCount + 1;
                r.WaitUntil = y is WaitForSeconds w ? Now + w.m_Seconds : 0;
                return;
            }
        }

        static bool Ready(Routine r, bool endOfFrame)
        {
            if (FrameCount < r.NotBefore) return false;
            object w = r.Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Now >= r.WaitUntil - 1e-4f;
            if (w is WWW www) return www.isDone;
            if (w is AsyncOperation op) return op.isDone;
            if (w is Coroutine c) return c.m_Done;
            return true;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in s_Routines.ToList())
            {
                if (!s_Routines.Contains(r)) continue;
                if (r.Owner.m_Destroyed) { s_Routines.Remove(r); continue; }
                if (Ready(r, endOfFrame)) Advance(r);
            }
        }

        internal static void Exception(Exception e)
        {
            while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            ExceptionCount++;
            Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // One frame, as Unity runs it.
        public static void Step()
        {
            FrameCount++;
            Now += FrameTime;
            WWW.CompletePending();
            if (s_PendingAsync != null) s_PendingAsync.Tick();

            List<MonoBehaviour> live = s_Behaviours.ToList();
            foreach (MonoBehaviour b in live)
                if (!b.m_Destroyed && !b.m_Started && b.isActiveAndEnabled)
                {
                    b.m_Started = true;
                    if (Messages.Lifecycle(b, "Start") is IEnumerator routine) StartCoroutine(b, routine, "Start");
                }
            foreach (MonoBehaviour b in live)
                if (!b.m_Destroyed && b.m_Started && b.isActiveAndEnabled) Messages.Lifecycle(b, "Update");

            foreach (PendingInvoke i in s_Invokes.Where(i => FrameCount >= i.NotBefore && Now >= i.Due - 1e-4f).OrderBy(i => i.Due).ToList())
            {
                if (!s_Invokes.Remove(i) || i.Owner.m_Destroyed) continue;
                if (Messages.Find(i.Owner.GetType(), i.Method, 0) == null)
                    Debug.LogError("Trying to Invoke method: " + i.Owner.GetType().Name + "." + i.Method + " couldn't be called.");
                else Messages.Call(i.Owner, i.Method, null, false);
            }
            RunRoutines(false);

            foreach (MonoBehaviour b in live)
                if (!b.m_Destroyed && b.m_Started && b.isActiveAndEnabled) Messages.Lifecycle(b, "LateUpdate");
            RunRoutines(true);

            foreach (KeyValuePair<Object, float> d in s_Destroys.Where(d => d.Value <= Now + 1e-4f).ToList())
            {
                s_Destroys.Remove(d);
                DestroyNow(d.Key);
            }
            if (s_PendingLevel != null)
            {
                string level = s_PendingLevel;
                s_PendingLevel = null;
                LoadScene(level, true);
            }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        // Scenes
        internal static void RequestLevel(string name) { s_PendingLevel = name; }
        internal static AsyncOperation RequestLevelAsync(string name)
        {
            s_PendingAsync = new AsyncOperation(name);
            return s_PendingAsync;
        }
        internal static void AsyncReady(AsyncOperation op)
        {
            if (op == s_PendingAsync) { s_PendingAsync = null; s_PendingLevel = op.m_Level; }
        }

        // The first scene, as Unity starts it; a later one (Application.LoadLevel) also sends OnLevelWasLoaded.
        public static void LoadScene(string name) { LoadScene(name, false); }
        static void LoadScene(string name, bool levelWasLoaded)
        {
            Action build;
            if (!Scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in s_Objects.Where(g => g.transform.parent == null && !g.m_DontDestroy).ToList()) DestroyNow(go);
            List<GameObject> before = s_Objects.ToList();
            Build<int>(() => { build(); return 0; });
            foreach (GameObject go in s_Objects.Except(before).Where(g => g.transform.parent == null).ToList()) Activate(go);
            LoadedLevelName = name;
            if (!levelWasLoaded) return;
            // The index sent is the scene's position among the scene table's keys, not its
            // build-settings index as in Unity.
            int index = Scenes.Keys.ToList().IndexOf(name);
            foreach (MonoBehaviour b in s_Behaviours.ToList())
                if (!b.m_Destroyed && b.gameObject.activeInHierarchy) Messages.Call(b, "OnLevelWasLoaded", index, false);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool m_Done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // A scene loading in the background: it reaches 0.9 over a few frames, and loads once activation is allowed.
    public class AsyncOperation : YieldInstruction
    {
        internal string m_Level;
        float m_Progress;
        bool m_Done;
        internal AsyncOperation(string level) { m_Level = level; m_Done = level == null; if (m_Done) m_Progress = 1; }
        public bool allowSceneActivation { get; set; } = true;
        public float progress { get { return m_Progress; } }
        public bool isDone { get { return m_Done; } }
        internal void Tick()
        {
            // Progress rises by a fixed 0.3 a frame, so a load reaches 0.9 on the third Tick and
            // finishes on the fourth if activation is allowed; in Unity the pace follows the
            // actual loading work.
            if (m_Progress < 0.9f) m_Progress = Math.Min(0.9f, m_Progress + 0.3f);
            else if (allowSceneActivation) { m_Progress = 1; m_Done = true; Engine.AsyncReady(this); }
        }
    }
}
