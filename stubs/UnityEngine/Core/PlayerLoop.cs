// Stand-in for Unity's player loop (see README). Everything runs on the thread that calls Frame(); Post() is the
// only entry from other threads. A frame: posted actions, Start of new behaviours, FixedUpdate and WaitForFixedUpdate
// (one fixed step per 1/60 s of scaled time), Update, coroutines, LateUpdate, WaitForEndOfFrame, destroys, Input.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public static readonly List<Assembly> GameAssemblies = new List<Assembly>();
        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static double fixedTime;

        public static void Post(Action a) => posted.Enqueue(a);
        public static GameObject[] RootObjects() => roots.ToArray();

        public static void Frame()
        {
            while (posted.TryDequeue(out var a)) try { a(); } catch (Exception e) { Debug.LogException(e); }
            Time.frameCount++;
            // Time advances by a fixed 1/60 s times timeScale each frame, however long the frame
            // took. Unity measures the real time between frames.
            Time.now += Time.deltaTime;
            behaviours.RemoveAll(m => m.destroyed);
            foreach (var m in behaviours.ToArray())
                if (!m.started && m.isActiveAndEnabled && !m.destroyed) { m.started = true; Send(m, "Start"); }
            // Unity's default fixed step is 0.02 s, but here it is 1/60 s. So at timeScale 1
            // exactly one fixed step runs per frame, at timeScale 2 two run, and at 0.5 one runs
            // every other frame.
            while (fixedTime + Time.fixedDeltaTime <= Time.now + 1e-9)
            {
                fixedTime += Time.fixedDeltaTime;
                Each("FixedUpdate");
                Resume(0);
            }
            Each("Update");
            Resume(1);
            Each("LateUpdate");
            Resume(2);
            for (List<Object> due; (due = doomed.Where(d => d.at <= Time.now + 1e-9).Select(d => d.obj).ToList()).Count > 0;)
            {
                doomed.RemoveAll(d => due.Contains(d.obj));
                due.ForEach(Kill);
            }
            Input.EndFrame();
        }
        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }
        static int Frames(float seconds) => (int)Math.Ceiling(seconds / Time.Step - 1e-6);
        public static void RunFor(float seconds) => RunFrames(Frames(seconds));

        // destroys everything (also DontDestroyOnLoad objects) and starts time again; for tests
        public static void Reset()
        {
            foreach (var g in roots.ToArray()) Kill(g);
            roots.Clear(); behaviours.Clear(); routines.Clear(); doomed.Clear(); posted.Clear();
            Time.now = fixedTime = 0; Time.frameCount = 0; Time.timeScale = 1; Time.fixedDeltaTime = Time.Step;
            Resources.cache.Clear();
        }
        // SceneManager.LoadScene: the scene's roots go at the end of the frame, DontDestroyOnLoad ones stay
        public static void DestroyScene() { foreach (var g in roots) if (!g.keep) Destroy(g, 0); }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        // calls a parameterless method by name (private or public, declared on the type or a base); errors are logged
        internal static object Send(MonoBehaviour m, string name)
        {
            var t = m.GetType();
            if (!methods.TryGetValue((t, name), out var mi))
            {
                for (var b = t; mi == null && b != typeof(MonoBehaviour); b = b.BaseType)
                    mi = b.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(t, name)] = mi;
            }
            try { return mi?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Debug.LogException(e); return null; }
        }
        static void Each(string message)
        {
            foreach (var m in behaviours.ToArray()) if (m.started && m.isActiveAndEnabled && !m.destroyed) Send(m, message);
        }

        // Brings the object and its children in line with their active state (all flags first, then the messages):
        // Awake once, OnEnable/OnDisable, and coroutines stop when an object goes inactive.
        internal static void Refresh(GameObject g)
        {
            var changed = new List<GameObject>();
            Mark(g, changed);
            foreach (var x in changed)
                foreach (var m in x.comps.OfType<MonoBehaviour>().ToArray()) { if (!x.live) StopRoutines(r => r.owner == m); Sync(m); }
        }
        static void Mark(GameObject g, List<GameObject> changed)
        {
            bool now = !g.destroyed && g.self && (g.tr.par is null ? !g.asset : g.tr.par.go.live);
            if (now == g.live) return;
            g.live = now;
            changed.Add(g);
            foreach (var k in g.tr.kids) Mark(k.go, changed);
        }
        internal static void Sync(MonoBehaviour m)
        {
            if (m.destroyed) return;
            if (m.go.live && !m.awoken) { m.awoken = true; Send(m, "Awake"); }
            bool on = m.enabled && m.go.live;
            if (on != m.onEnabled) { m.onEnabled = on; Send(m, on ? "OnEnable" : "OnDisable"); }
        }

        // ---- destroy ----
        internal static void Destroy(Object o, float t) { if (o is not null) doomed.Add((o, Time.now + t)); }
        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is Transform) { Debug.LogError("Destroying the transform component is not permitted: " + o.name); return; }
            var g = o as GameObject;
            var cs = g is not null ? g.Tree().SelectMany(x => x.comps).ToList() : o is Component k ? new List<Component> { k } : new List<Component>();
            var ms = cs.OfType<MonoBehaviour>().ToList();
            foreach (var m in ms)
            {
                StopRoutines(r => r.owner == m);
                if (m.onEnabled) { m.onEnabled = false; Send(m, "OnDisable"); }
            }
            foreach (var m in ms) if (m.awoken) Send(m, "OnDestroy");
            o.destroyed = true;
            foreach (var c in cs) c.destroyed = true;
            if (o is Component oc) oc.go.comps.Remove(oc);
            if (g is null) return;
            foreach (var x in g.Tree()) { x.destroyed = true; x.live = false; }
            if (g.tr.par is null) roots.Remove(g); else g.tr.par.kids.Remove(g.tr);
        }

        // ---- coroutines ----
        internal static Coroutine StartRoutine(MonoBehaviour m, IEnumerator e, string method)
        {
            if (e == null) return null;
            if (!m.go.live) { Debug.LogError("Coroutine couldn't be started because the game object '" + m.name + "' is inactive!"); return null; }
            var c = new Coroutine { owner = m, method = method };
            c.stack.Push(e);
            routines.Add(c);
            Step(c);
            return c;
        }
        internal static void StopRoutines(Predicate<Coroutine> which)
        {
            foreach (var c in routines) if (which(c)) c.done = true;
            routines.RemoveAll(c => c.done);
        }
        // runs the routine until it yields something to wait for; a yielded IEnumerator runs nested
        static void Step(Coroutine c)
        {
            while (true)
            {
                var e = c.stack.Peek();
                bool more = false;
                try { more = e.MoveNext(); }
                catch (Exception x) { Debug.LogException(x); c.done = c.failed = true; }
                if (!c.done && !more) { c.stack.Pop(); if (c.stack.Count > 0) continue; c.done = true; }
                if (c.done) { routines.Remove(c); return; }
                if (e.Current is IEnumerator n) { c.stack.Push(n); continue; }
                c.wait = e.Current;
                c.frame = Time.frameCount;
                if (c.wait is WaitForSeconds w) c.until = Time.now + w.seconds;
                return;
            }
        }
        // phase 0: after FixedUpdate, 1: after Update, 2: end of frame
        static void Resume(int phase)
        {
            foreach (var c in routines.ToArray()) if (!c.done && Ready(c, phase)) Step(c);
        }
        static bool Ready(Coroutine c, int phase) => c.wait switch
        {
            WaitForFixedUpdate => phase == 0,
            WaitForEndOfFrame => phase == 2,
            _ when phase != 1 || c.frame >= Time.frameCount => false,
            WaitForSeconds => Time.now >= c.until - 1e-9,
            Coroutine o => o.done && !o.failed,
            AsyncOperation a => a.isDone,
            _ => true,
        };
    }
}
