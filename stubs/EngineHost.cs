// Stand-in for the Unity engine's player loop and asset registry: the host's side of the headless
// engine. A host (the example, the tests) builds a scene in code, registers prefabs, sets input and
// runs frames; this class calls the scripts' lifecycle methods, Invokes and coroutines in the
// engine's order. The engine itself is not rebuilt: there is no rendering or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Video;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>One frame of the loop, in unscaled seconds.</summary>
        public const float FrameSeconds = 0.02f;

        internal sealed class Invocation
        {
            public MonoBehaviour Target;
            public string Method;
            public double Due;
            public float Rate;
        }

        sealed class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public object Wait;
            public double Until;
            public int Frame, FixedStep;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int frame, fixedStep;
        static bool inFrame;

        /// <summary>Where Application.persistentDataPath points.</summary>
        public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "persistent");
        /// <summary>Where Resources.Load looks for files.</summary>
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static int ActiveScene { get; internal set; }
        public static string LastOpenedURL { get; internal set; }
        public static int VibrateCount { get; internal set; }

        /// <summary>Forgets every object, prefab, Invoke and coroutine, and sets time, input and the scene back.</summary>
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            prefabs.Clear();
            routines.Clear();
            doomed.Clear();
            frame = fixedStep = 0;
            Time.Reset();
            Input.Reset();
            ActiveScene = 0;
            LastOpenedURL = null;
            VibrateCount = 0;
        }

        /// <summary>Makes an object a prefab: it leaves the scene and takes no part in the loop.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            SetLive(prefab, false);
            prefab.self = true;
            prefabs[path] = prefab;
        }

        internal static GameObject Prefab(string path) => prefabs.TryGetValue(path, out var p) ? p : null;

        public static void SetAxis(string name, float value) => Input.axes[name] = value;

        public static void SetTouches(params Touch[] touches) => Input.touchList = touches;

        public static void SetMouseButton(int button, bool held)
        {
            Input.down[button] = held && !Input.held[button];
            Input.held[button] = held;
        }

        /// <summary>Runs the player loop for a number of unscaled seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameSeconds); i > 0; i--)
            {
                RunFrame();
            }
        }

        /// <summary>One frame: Start, the due FixedUpdates, Update, coroutines, Invokes, video, end of frame.</summary>
        public static void RunFrame()
        {
            inFrame = true;
            frame++;
            Flush();
            // Every frame advances time by the same 0.02 seconds, unlike Unity, where a frame's
            // length follows the real time it took.
            Time.Advance(0.02);
            foreach (var mb in Running(false))
            {
                mb.started = true;
                Call(mb, "Start");
            }
            while (Time.fixedAccum >= Time.fixedDeltaTime - 1e-6)
            {
                Time.fixedAccum -= Time.fixedDeltaTime;
                fixedStep++;
                foreach (var mb in Running(true))
                {
                    Call(mb, "FixedUpdate");
                }
                Resume(r => r.Wait is WaitForFixedUpdate && r.FixedStep < fixedStep);
            }
            foreach (var mb in Running(true))
            {
                Call(mb, "Update");
            }
            // A yielded Coroutine is not a YieldInstruction here, so it resumes on the next frame
            // like null, unlike Unity, which waits for that nested coroutine to finish.
            Resume(r => r.Wait is WaitForSeconds ? Time.now >= r.Until - 1e-6 : !(r.Wait is YieldInstruction) && r.Frame < frame);
            RunInvokes();
            foreach (var player in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<VideoPlayer>().ToArray())
            {
                if (player.enabled)
                {
                    player.Advance();
                }
            }
            Resume(r => r.Wait is WaitForEndOfFrame);
            Flush();
            Input.down = new bool[3];
            inFrame = false;
        }

        static IEnumerable<MonoBehaviour> Running(bool started)
        {
            foreach (var go in objects.ToArray())
            {
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.started == started && !mb.destroyed && mb.isActiveAndEnabled)
                    {
                        yield return mb;
                    }
                }
            }
        }

        // ---- lifecycle ----

        internal static void Changed(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now && !was)
            {
                Activate(go);
            }
            else if (was && !now)
            {
                Deactivate(go);
            }
        }

        static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                Wake(c);
            }
            foreach (var t in go.transform.children.ToArray())
            {
                if (go.activeInHierarchy && t.gameObject.self)
                {
                    Activate(t.gameObject);
                }
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    routines.RemoveAll(r => r.Owner == mb);
                }
                if (c is Behaviour b)
                {
                    Disable(b);
                }
            }
            foreach (var t in go.transform.children.ToArray())
            {
                if (t.gameObject.self)
                {
                    Deactivate(t.gameObject);
                }
            }
        }

        /// <summary>Awake once, then OnEnable if enabled, while the object stays active.</summary>
        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !b.onEnabled && !b.destroyed && c.gameObject.activeInHierarchy)
            {
                b.onEnabled = true;
                Call(c, "OnEnable");
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (b.onEnabled)
            {
                b.onEnabled = false;
                Call(b, "OnDisable");
            }
        }

        /// <summary>Calls a method by name, whatever its access, through base classes; false if there is none.</summary>
        internal static bool Call(object target, string name, object arg = null)
        {
            var m = Find(target.GetType(), name, arg == null ? 0 : 1) ?? Find(target.GetType(), name, 0);
            if (m == null)
            {
                return false;
            }
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
            return true;
        }

        static MethodInfo Find(Type type, string name, int count)
        {
            if (!methods.TryGetValue((type, name, count), out var m))
            {
                for (var t = type; m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == count);
                }
                methods[(type, name, count)] = m;
            }
            return m;
        }

        // ---- Invoke and coroutines ----

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
        {
            invokes.Add(new Invocation { Target = target, Method = method, Due = Time.now + time, Rate = rate });
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.OrderBy(i => i.Due).ToArray())
            {
                while (invokes.Contains(i) && Time.now >= i.Due - 1e-6)
                {
                    if (i.Rate > 0)
                    {
                        i.Due += i.Rate;
                    }
                    else
                    {
                        invokes.Remove(i);
                    }
                    Call(i.Target, i.Method);
                }
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { Owner = owner, Body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            if (!r.Body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.Wait = r.Body.Current;
            r.Frame = frame;
            r.FixedStep = fixedStep;
            if (r.Wait is WaitForSeconds w)
            {
                r.Until = Time.now + w.seconds;
            }
        }

        static void Resume(Func<Routine, bool> ready)
        {
            foreach (var r in routines.ToArray())
            {
                if (routines.Contains(r) && ready(r))
                {
                    Step(r);
                }
            }
        }

        // ---- Destroy and Instantiate ----

        internal static void Destroy(Object o)
        {
            if (o == null || o.destroyed)
            {
                return;
            }
            if (inFrame)
            {
                doomed.Add(o);
            }
            else
            {
                Kill(o);
            }
        }

        static void Flush()
        {
            while (doomed.Count > 0)
            {
                var o = doomed[0];
                doomed.RemoveAt(0);
                Kill(o);
            }
        }

        /// <summary>
        /// Destroying never calls OnDestroy on the scripts, unlike Unity. Only OnDisable runs,
        /// through Deactivate or Disable.
        /// </summary>
        static void Kill(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                go.transform.parentT?.children.Remove(go.transform);
                go.transform.parentT = null;
                Forget(go);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b)
                {
                    Disable(b);
                }
                c.gameObject.components.Remove(c);
                Forget(c);
            }
        }

        static void Forget(Object o)
        {
            o.destroyed = true;
            if (o is GameObject go)
            {
                go.live = false;
                objects.Remove(go);
                foreach (var c in go.components)
                {
                    Forget(c);
                }
                foreach (var t in go.transform.children)
                {
                    Forget(t.gameObject);
                }
            }
            else if (o is MonoBehaviour mb)
            {
                invokes.RemoveAll(i => i.Target == mb);
                routines.RemoveAll(r => r.Owner == mb);
            }
        }

        static void SetLive(GameObject go, bool live)
        {
            go.live = live;
            objects.Remove(go);
            if (live)
            {
                objects.Add(go);
            }
            foreach (var t in go.transform.children)
            {
                SetLive(t.gameObject, live);
            }
        }

        /// <summary>
        /// Copies an object with its children and components. The copies' fields that refer to
        /// objects inside the original point at the matching copies; the copy then joins the scene.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = Copy(original, null, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component from)
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            root.name = original.name + "(Clone)";
            SetLive(root, true);
            if (root.activeInHierarchy)
            {
                Activate(root);
            }
            return root;
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, self = src.self };
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null)
            {
                go.transform.parentT = parent;
                parent.children.Add(go.transform);
            }
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var t in src.transform.children)
            {
                Copy(t.gameObject, go.transform, map);
            }
            return go;
        }

        // A script's public fields are copied, as the engine serializes them; the stand-in's own
        // components copy all their state but the engine's bookkeeping.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A private field of the game's scripts is never copied, even one that Unity
                    // would serialize because it is marked SerializeField.
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (engine || f.IsPublic))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var m) ? m : o;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        array.SetValue(Remap(array.GetValue(i), map), i);
                    }
                    return array;
                case IList l when value.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var x in l)
                    {
                        list.Add(Remap(x, map));
                    }
                    return list;
                default:
                    // A plain class instance held in a field is shared by the original and the
                    // copy, unlike Unity, which gives the copy its own copy of a serializable
                    // class.
                    return value;
            }
        }
    }
}
