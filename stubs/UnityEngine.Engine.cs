// Stand-in for the Unity engine (player loop, Time, coroutines, yield instructions); Engine is the control for the player stand-in and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time per frame.</summary>
        public static float frameTime = 1f / 30f;
        public static string sceneName;
        /// <summary>Live objects of the scene and DontDestroyOnLoad ones, in creation order.</summary>
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> pending = new List<MonoBehaviour>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static bool loading;
        internal static int frameCount;
        static int tapFrame = -1;
        internal static bool tapped { get { return tapFrame == frameCount; } }
        static double now;
        static readonly object[] none = new object[0];
        static Dictionary<Type, Dictionary<string, MethodInfo[]>> methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        /// <summary>One frame: scene activation, Awake/Start, Update, coroutines, end of frame, Destroy queue.</summary>
        public static void Frame()
        {
            frameCount++;
            now += frameTime;
            Time.time = (float)now;
            // deltaTime is always the fixed frameTime, unlike Unity, where it is the measured
            // length of the last frame. Time.time is therefore frames times frameTime; for
            // example, 30 frames at 1/30 give 1 second.
            Time.deltaTime = frameTime;
            if (loads.Count > 0 && loads[0].allowSceneActivation && loads[0].frame < frameCount)
            {
                var op = loads[0];
                loads.RemoveAt(0);
                op.isDone = true;
                LoadScene(op.scene);
            }
            AwakePending();
            var live = new List<MonoBehaviour>();
            foreach (var g in objects)
                if (g.activeInHierarchy)
                    foreach (var c in g.components) if (c is MonoBehaviour) live.Add((MonoBehaviour)c);
            foreach (var b in live)
                if (!b.m_Started && Runs(b))
                {
                    b.m_Started = true;
                    var e = Call(b, "Start", none) as IEnumerator;
                    if (e != null) StartRoutine(b, e, "Start");
                }
            foreach (var b in live)
            {
                if (!b.m_Resolved) { b.m_Update = Method(b.GetType(), "Update", 0); b.m_Resolved = true; }
                if (b.m_Started && b.m_Update != null && Runs(b)) Invoke(b, b.m_Update, none);
            }
            Resume(false);
            Resume(true);
            while (doomed.Count > 0)
            {
                var d = doomed.ToArray();
                doomed.Clear();
                foreach (var o in d) Kill(o);
            }
            routines.RemoveAll(r => r.done);
        }

        /// <summary>Frames until that much game time has passed.</summary>
        public static void Run(float seconds)
        {
            for (double end = now + seconds - 1e-6; now < end;) Frame();
        }

        /// <summary>Replaces the scene: destroys its objects (not DontDestroyOnLoad ones) and its pending loads, builds the new one, then Awake.</summary>
        public static void LoadScene(string name)
        {
            foreach (var g in objects.ToArray()) if (g.transform._parent == null && !g.keep) Kill(g);
            loads.Clear();
            sceneName = name;
            loading = true;
            try { if (SceneManager.sceneBuilder != null) SceneManager.sceneBuilder(name); }
            finally { loading = false; }
            AwakePending();
        }

        /// <summary>OnApplicationPause(paused) on every live component.</summary>
        public static void Pause(bool paused)
        {
            foreach (var g in objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour && ((MonoBehaviour)c).m_Awoken) Call(c, "OnApplicationPause", new object[] { paused });
        }

        /// <summary>A touch on the screen: the next frame reports one (Input.touchCount 1, mouse button 0 down), then none.</summary>
        public static void Tap() { tapFrame = frameCount + 1; }

        /// <summary>Destroys everything, clears the queues, time 0, reloads PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) if (g.transform._parent == null) Kill(g);
            objects.Clear(); pending.Clear(); routines.Clear(); doomed.Clear(); loads.Clear();
            now = 0; Time.time = 0; Time.deltaTime = 0; frameCount = 0; tapFrame = -1;
            sceneName = null; loading = false;
            PlayerPrefs.Load();
        }

        /// <summary>An object outside the scene (a prefab asset): never found, no Awake/Update.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name, true); }

        internal static GameObject Root(GameObject g)
        {
            while (g.transform._parent != null) g = g.transform._parent.gameObject;
            return g;
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.m_Destroyed && b.m_Awoken && b.enabled && b.gameObject.activeInHierarchy && b.gameObject.inScene;
        }

        /// <summary>Awake for waiting components whose object is now active in the scene (deferred while loading).</summary>
        internal static void AwakePending()
        {
            if (loading) return;
            var list = pending;
            pending = new List<MonoBehaviour>();
            var rest = new List<MonoBehaviour>();
            foreach (var b in list)
            {
                if (b.m_Destroyed || b.m_Awoken) continue;
                if (!b.gameObject.inScene) continue; // a prefab asset's: never awoken, its copies queue their own
                if (!b.gameObject.activeInHierarchy) { rest.Add(b); continue; }
                b.m_Awoken = true;
                Call(b, "Awake", none);
            }
            rest.AddRange(pending);
            pending = rest;
        }

        internal static void StopInactive()
        {
            foreach (var r in routines) if (!r.owner.gameObject.activeInHierarchy) r.done = true;
        }

        internal static void Moved(GameObject g, bool wasIn)
        {
            if (wasIn != g.inScene) Each(g, x => { if (wasIn) objects.Remove(x); else objects.Add(x); });
            StopInactive();
            AwakePending();
        }

        static void Each(GameObject g, Action<GameObject> f)
        {
            f(g);
            foreach (var c in g.transform.children.ToArray()) Each(c.gameObject, f);
        }

        /// <summary>The instance method (any access, also inherited) with that name and 0 or 1 parameters.</summary>
        internal static MethodInfo Method(Type t, string name, int argc)
        {
            Dictionary<string, MethodInfo[]> byName;
            MethodInfo[] m;
            if (!methods.TryGetValue(t, out byName)) methods[t] = byName = new Dictionary<string, MethodInfo[]>();
            if (!byName.TryGetValue(name, out m))
            {
                byName[name] = m = new MethodInfo[2];
                for (var s = t; s != null && s != typeof(MonoBehaviour); s = s.BaseType)
                    foreach (var x in s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        int n = x.GetParameters().Length;
                        if (x.Name == name && n < 2 && m[n] == null) m[n] = x;
                    }
            }
            return m[argc];
        }

        /// <summary>Calls a method by name as the engine does: missing is fine, exceptions are logged.</summary>
        internal static object Call(Component c, string name, object[] args)
        {
            var m = Method(c.GetType(), name, args.Length);
            return m == null ? null : Invoke(c, m, args);
        }

        static object Invoke(Component c, MethodInfo m, object[] args)
        {
            try { return m.Invoke(c, args); }
            catch (Exception e) { Debug.LogError(e is TargetInvocationException ? e.InnerException : e); return null; }
        }

        internal static void Send(GameObject g, string name, object[] args)
        {
            bool found = false;
            if (g.activeInHierarchy)
                foreach (var c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour)) continue;
                    var m = Method(c.GetType(), name, args.Length);
                    if (m == null && args.Length == 1) m = Method(c.GetType(), name, 0);
                    if (m == null) continue;
                    found = true;
                    Invoke(c, m, m.GetParameters().Length == 0 ? none : args);
                }
            // A missing receiver only logs a plain message here, unlike Unity's default
            // SendMessage, which logs an error.
            if (!found) Debug.Log("SendMessage " + name + " has no receiver on " + g.name);
        }

        internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator e, string name)
        {
            if (e == null) return null;
            if (!b.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                return null;
            }
            var r = new Coroutine { owner = b, name = name };
            r.stack.Push(e);
            routines.Add(r);
            Step(r);
            return r;
        }

        static void Step(Coroutine r)
        {
            r.frame = frameCount;
            r.wait = null;
            while (!r.done)
            {
                var top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); r.done = true; return; }
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) r.done = true;
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
                r.wait = y;
                if (y is WaitForSeconds) r.until = now + ((WaitForSeconds)y).seconds;
                return;
            }
        }

        /// <summary>Resumes coroutines whose wait is over (after Update, or at the end of the frame).</summary>
        static void Resume(bool endOfFrame)
        {
            foreach (var r in routines.ToArray())
            {
                var w = r.wait;
                if (r.done || (w is WaitForEndOfFrame) != endOfFrame || (!endOfFrame && r.frame == frameCount)) continue;
                bool ready = w is WaitForSeconds ? now >= r.until - 1e-6
                    : w is AsyncOperation ? ((AsyncOperation)w).isDone
                    : w is Coroutine ? ((Coroutine)w).done : true;
                if (ready) Step(r);
            }
        }

        /// <summary>Destroys now: OnDestroy (for awoken components), then the object is null.</summary>
        static void Kill(Object o)
        {
            if (o.m_Destroyed) return;
            var g = o as GameObject;
            if (ReferenceEquals(g, null))
            {
                var c = (Component)o;
                var b = c as MonoBehaviour;
                if (b != null && b.m_Awoken) Call(b, "OnDestroy", none);
                c.m_Destroyed = true;
                c.m_GameObject.components.Remove(c);
                foreach (var r in routines) if (ReferenceEquals(r.owner, c)) r.done = true;
                return;
            }
            if (g.transform._parent != null) g.transform._parent.children.Remove(g.transform);
            KillTree(g);
        }

        static void KillTree(GameObject g)
        {
            foreach (var c in g.components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b != null && b.m_Awoken) Call(b, "OnDestroy", none);
            }
            foreach (var t in g.transform.children.ToArray()) KillTree(t.gameObject);
            foreach (var c in g.components) c.m_Destroyed = true;
            g.m_Destroyed = true;
            objects.Remove(g);
            foreach (var r in routines) if (ReferenceEquals(r.owner.m_GameObject, g)) r.done = true;
        }

        /// <summary>Instantiate: copies the object, its children and components; references inside the copy point into it.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            var src = original as GameObject ?? ((Component)original).gameObject;
            var copy = CloneTree(src, null, map);
            copy.name = src.name + "(Clone)";
            copy.transform.position = position ?? src.transform.position;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (var kv in map)
            {
                // Only MonoBehaviours get their fields copied. Other components are created fresh,
                // so their state is not carried over, unlike Unity's Instantiate, which copies
                // their serialized data.
                if (!(kv.Key is MonoBehaviour)) continue;
                // Every instance field is copied, including private and non-serialized ones,
                // unlike Unity, which copies only serialized fields.
                for (var t = kv.Key.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(kv.Value, Remap(f.GetValue(kv.Key), map));
                ((Behaviour)kv.Value).enabled = ((Behaviour)kv.Key).enabled;
            }
            AwakePending();
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { active = src.active };
            var s = (RectTransform)src.transform;
            var t = (RectTransform)g.transform;
            map[src] = g;
            map[s] = t;
            t.localPosition = s.localPosition; t.localScale = s.localScale; t.rotation = s.rotation; t.sizeDelta = s.sizeDelta;
            if (parent != null) { t._parent = parent; parent.children.Add(t); }
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = g;
                g.components.Add(n);
                map[c] = n;
                if (n is MonoBehaviour) pending.Add((MonoBehaviour)n);
            }
            foreach (var ch in s.children) CloneTree(ch.gameObject, t, map);
            return g;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            var o = v as Object;
            Object r;
            if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out r) ? r : v;
            var a = v as Array;
            if (a != null && a.Rank == 1)
            {
                a = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            // Only one-dimensional arrays and List<> get a new container here. Any other
            // reference, such as a Dictionary or a plain class instance, stays shared between the
            // original and the copy. Unity instead gives the copy its own serialized data.
            if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in (IList)v) n.Add(Remap(x, map));
                return n;
            }
            return v;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A running coroutine (a stack of nested IEnumerators).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
    }

    /// <summary>A scene load (SceneManager.LoadSceneAsync): progress stays 0.9 until activation is allowed.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal int frame;
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress never shows less than 0.9 here, unlike Unity, where it rises from 0 while the
        /// scene loads.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.9f; } }
    }
}
