// Stand-in for Unity's player loop (life cycle, Invoke, coroutines, Destroy, scene roots, clicks), Time, Input and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Drives the scene by hand: each Frame advances a simulated clock by 0.02 seconds and runs
    /// pending Starts, Updates, due Invokes and coroutines, then deferred Destroys and a queued
    /// scene load, so time moves only as the host calls Frame or Run. Life-cycle messages reach
    /// parameterless methods by reflection, cached per type and name, and any exception they throw
    /// is logged without stopping the frame.
    /// </summary>
    public static class Engine
    {
        internal sealed record Invocation(MonoBehaviour c, string method, double at);

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Component> pendingStarts = new List<Component>(), updating = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;
        static bool inFrame, inEndOfFrame;
        internal static bool clicked;
        internal static int? pendingScene;
        internal static double time => frame * 0.02;

        // One frame: Starts, Updates, due Invokes, coroutine steps, then end of frame.
        public static void Frame()
        {
            inFrame = true;
            frame++;
            try
            {
                RunStarts();
                foreach (var c in updating.ToArray())
                    if (!c.destroyed && Enabled(c) && c.gameObject.activeInHierarchy) Call(c, "Update");
                foreach (var i in invokes.ToArray())
                    if (i.at <= time + 1e-6 && invokes.Remove(i) && !i.c.destroyed) Call(i.c, i.method, true);
                foreach (var co in coroutines.ToArray())
                    if (co.kind != 2 && frame >= co.frameAt && (co.kind == 0 || time + 1e-6 >= co.at)) Step(co);
                inEndOfFrame = true;
                foreach (var co in coroutines.ToArray())
                    if (co.kind == 2 && frame >= co.frameAt) Step(co);
                for (int n = 0; pendingDestroys.Count > 0 && n < 100; n++)
                {
                    var list = pendingDestroys.ToArray();
                    pendingDestroys.Clear();
                    foreach (var o in list) DestroyNow(o);
                }
                if (pendingScene is int s)
                {
                    pendingScene = null;
                    LoadScene(s);
                }
            }
            finally
            {
                inFrame = inEndOfFrame = clicked = false;
                updating.RemoveAll(c => c.destroyed);
            }
        }

        public static void Run(float seconds)
        {
            // Run(0.1f) gives 0.1f / 0.02 = 5.0000000745, which rounds to 5, so five frames;
            // without the rounding the ceiling would give six.
            for (int n = (int)Math.Ceiling(Math.Round(seconds / 0.02, 4)); n > 0; n--) Frame();
        }

        public static void Click(GameObject go)
        {
            clicked = true;
            if (go is null || go.destroyed || !go.activeInHierarchy) return;
            var g = go.GetComponent<UI.Graphic>();
            if (g is not null && !g.raycastTarget) return;
            foreach (var c in go.components.ToArray())
                if (c is IPointerClickHandler h && !c.destroyed && Enabled(c))
                    try { h.OnPointerClick(new PointerEventData()); }
                    catch (Exception x) { Log(x); }
        }

        public static void Reset()
        {
            for (int n = 0; roots.Count > 0 && n < 10; n++)
                foreach (var g in roots.ToArray()) DestroyNow(g);
            foreach (var co in coroutines) co.done = true;
            coroutines.Clear();
            pendingStarts.Clear();
            updating.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            pendingScene = null;
            clicked = false;
        }

        internal static void Log(Exception x)
        {
            if (x is TargetInvocationException t && t.InnerException != null) x = t.InnerException;
            Debug.Log("Exception: " + x);
        }

        static bool Enabled(Component c) => c is not Behaviour b || b.enabled;

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            return m;
        }

        static void Call(Component c, string name, bool invoke = false)
        {
            var m = Method(c.GetType(), name);
            if (m == null)
            {
                if (invoke) Debug.Log("Trying to Invoke method: " + c.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            try { m.Invoke(c, null); }
            catch (Exception x) { Log(x); }
        }

        // Life cycle
        internal static void Wake(Component c)
        {
            if (c is Transform) return;
            if (!c.awoken)
            {
                c.awoken = true;
                pendingStarts.Add(c);
                Call(c, "Awake");
            }
            if (!c.onEnabled && Enabled(c) && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                c.onEnabled = true;
                Call(c, "OnEnable");
            }
        }

        static void Disable(Component c)
        {
            StopCoroutines(c);
            if (!c.onEnabled) return;
            c.onEnabled = false;
            Call(c, "OnDisable");
        }

        internal static void Activation(GameObject g, bool on)
        {
            if (on && !g.activeInHierarchy) return;
            foreach (var c in g.components.ToArray())
                if (!on) Disable(c);
                else if (!c.destroyed && g.activeInHierarchy) Wake(c);
            foreach (var t in g.transform.children.ToArray())
                if (t.gameObject.activeSelf) Activation(t.gameObject, on);
        }

        static void RunStarts()
        {
            var wait = new List<Component>();
            for (int i = 0; i < pendingStarts.Count; i++)
            {
                var c = pendingStarts[i];
                if (c.destroyed || c.started) continue;
                if (!Enabled(c) || !c.gameObject.activeInHierarchy) { wait.Add(c); continue; }
                c.started = true;
                updating.Add(c);
                Call(c, "Start");
            }
            pendingStarts.Clear();
            pendingStarts.AddRange(wait);
        }

        // Hierarchy
        internal static void Move(GameObject g, Transform p)
        {
            var t = g.transform;
            if (ReferenceEquals(t.parentT, p)) return;
            bool was = g.activeInHierarchy;
            if (t.parentT is null) roots.Remove(g); else t.parentT.children.Remove(t);
            t.parentT = p;
            if (p is null) roots.Add(g); else p.children.Add(t);
            if (g.activeInHierarchy != was) Activation(g, !was);
        }

        internal static GameObject Find(string path)
        {
            var level = roots.Select(g => g.transform).ToArray();
            return path.Contains('/') ? Walk(level, path.TrimStart('/').Split('/'), 0) : Search(level, path);
        }

        static GameObject Walk(IEnumerable<Transform> level, string[] names, int i)
        {
            foreach (var t in level)
                if (t.gameObject.activeSelf && t.name == names[i])
                {
                    var r = i == names.Length - 1 ? t.gameObject : Walk(t.children, names, i + 1);
                    if (r is not null) return r;
                }
            return null;
        }

        static GameObject Search(IEnumerable<Transform> level, string name)
        {
            foreach (var t in level)
                if (t.gameObject.activeSelf)
                {
                    var r = t.name == name ? t.gameObject : Search(t.children, name);
                    if (r is not null) return r;
                }
            return null;
        }

        // Destroy
        internal static void Destroy(Object o)
        {
            if (o is null || o.destroyed || o is Transform || pendingDestroys.Contains(o)) return;
            pendingDestroys.Add(o);
        }

        static void Each(GameObject g, Action<Component> a)
        {
            foreach (var c in g.components.ToArray()) a(c);
            foreach (var t in g.transform.children.ToArray()) Each(t.gameObject, a);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                Each(g, Disable);
                Each(g, c => { if (c.awoken) Call(c, "OnDestroy"); });
                var t = g.transform;
                if (t.parentT is null) roots.Remove(g); else t.parentT.children.Remove(t);
                Each(g, c => { StopCoroutines(c); c.destroyed = c.gameObject.destroyed = true; });
            }
            else if (o is Component c)
            {
                Disable(c);
                if (c.awoken) Call(c, "OnDestroy");
                StopCoroutines(c);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void LoadScene(int index)
        {
            if (!SceneManager.builders.TryGetValue(index, out var build))
            {
                Debug.Log("Scene with build index " + index + " couldn't be loaded");
                return;
            }
            foreach (var g in roots.ToArray()) if (!g.keep) DestroyNow(g);
            SceneManager.active = index;
            try { build(); }
            catch (Exception x) { Log(x); }
        }

        // Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void StopCoroutines(Component c)
        {
            foreach (var co in coroutines.ToArray())
                if (ReferenceEquals(co.owner, c)) { co.done = true; coroutines.Remove(co); }
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                var e = co.stack.Peek();
                bool more = false;
                try { more = e.MoveNext(); }
                catch (Exception x) { Log(x); co.stack.Clear(); }
                if (co.done) return;
                if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); }
                    continue;
                }
                var y = e.Current;
                // A yielded nested IEnumerator runs inline, but a yielded Coroutine, WWW or any
                // other value waits only one frame, whereas Unity waits for a yielded Coroutine to
                // finish.
                if (y is IEnumerator sub) { co.stack.Push(sub); continue; }
                co.kind = 0;
                co.frameAt = frame + 1;
                if (y is WaitForSeconds w) { co.kind = 1; co.at = time + w.seconds; }
                else if (y is WaitForEndOfFrame) { co.kind = 2; co.frameAt = inFrame && !inEndOfFrame ? frame : frame + 1; }
                return;
            }
        }

        // Instantiate
        internal static Object Clone(Object original, Transform parent)
        {
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var root = Copy(src, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (var (a, b) in pairs)
            {
                // Copies every field declared below MonoBehaviour, private and non-serialized ones
                // too, where Unity's Instantiate copies only serialized fields; references into
                // the cloned tree are remapped to the copies.
                for (var t = a.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(b, Remap(f.GetValue(a), map));
                if (a is Behaviour ba) ((Behaviour)b).enabled = ba.enabled;
            }
            // The parent does not change the copy's position, whatever worldPositionStays was
            // passed.
            root.transform.parentT = parent;
            if (parent is null) roots.Add(root); else parent.children.Add(root.transform);
            if (root.activeInHierarchy) Activation(root, true);
            return (Object)map[original];
        }

        static GameObject Copy(GameObject s, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(s.name, false) { tag = s.tag, active = s.active };
            var t = g.transform;
            t.position = s.transform.position;
            t.localScale = s.transform.localScale;
            t.rotation = s.transform.rotation;
            map[s] = g;
            map[s.transform] = t;
            foreach (var c in s.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var ct in s.transform.children)
            {
                var child = Copy(ct.gameObject, map, pairs).transform;
                child.parentT = t;
                t.children.Add(child);
            }
            return g;
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var r) ? r : v;
            if (v is Array a)
            {
                var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) n.Add(Remap(x, map));
                return n;
            }
            if (v is UnityEvent e)
            {
                var n = (UnityEvent)Activator.CreateInstance(v.GetType(), true);
                n.listeners.AddRange(e.listeners);
                return n;
            }
            return v;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal int kind, frameAt; // kind: 0 next frame, 1 seconds, 2 end of frame
        internal double at;
        internal bool done;
        internal Coroutine() { }
    }

    public static class Time
    {
        /// <summary>
        /// Simulated time, the frame count times 0.02, not wall time.
        /// </summary>
        public static float time => (float)Engine.time;
        /// <summary>
        /// Fixed, where Unity's deltaTime is the real length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Input
    {
        /// <summary>
        /// True only for button 0 after an Engine.Click, until the current or next Frame ends;
        /// touchCount is always 0, and no real device is read.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.clicked;
        public static int touchCount => 0;
    }
}
