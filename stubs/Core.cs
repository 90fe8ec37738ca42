// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour and the coroutine yield types): a plain headless replacement, driven by
// the player loop in EngineHost.cs. Only what the game's scripts call is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object stays an ordinary reference here and does not compare equal to null,
    /// unlike Unity, where == null is true once an object is destroyed.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public virtual string name { get; set; }

        public static void Destroy(Object obj) => EngineHost.Destroy(obj);

        // Scenes are never unloaded here, so every object already outlives a scene load.
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>
        /// Only a GameObject can be copied here, and a component fails the cast, unlike Unity,
        /// which clones the component's object and returns the copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)EngineHost.Clone((GameObject)(Object)original);

        /// <summary>
        /// Gives only the name, unlike Unity, which adds the type in parentheses.
        /// </summary>
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        // In the scene: not a registered prefab, not a copy being built, not destroyed.
        [NonSerialized] internal bool live;
        internal bool self = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            Attach(transform = new Transform());
            live = inScene;
            if (inScene)
            {
                EngineHost.objects.Add(this);
            }
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => self;
        public bool activeInHierarchy => self && live && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            self = value;
            EngineHost.Changed(this, was);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy)
            {
                EngineHost.Wake(c);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A plain string comparison, so an undefined tag just gives false, unlike Unity, which
        /// reports an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>Finds an active object of the scene by name.</summary>
        public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>Calls the named method on every MonoBehaviour of an active object.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
            {
                // A component without the method is skipped silently, unlike Unity's default
                // SendMessage, which logs an error when nothing receives the message.
                EngineHost.Call(mb, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public bool CompareTag(string tag) => go.CompareTag(tag);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        Vector3 local;
        Vector3 euler;

        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 position
        {
            // World position is only the sum of the parents' local offsets, ignoring parent
            // rotation and scale, unlike Unity.
            get => parentT == null ? local : parentT.position + local;
            set => local = parentT == null ? value : value - parentT.position;
        }

        /// <summary>Each angle reads back between 0 and 360, as the engine reports it.</summary>
        public Vector3 eulerAngles
        {
            get => euler;
            set => euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Transform parent { get => parentT; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
            EngineHost.Changed(gameObject, was);
        }

        /// <summary>Moves along the object's own axes (rotated by its euler angles, z then x then y).</summary>
        public void Translate(Vector3 t)
        {
            double rx = euler.x * Math.PI / 180, ry = euler.y * Math.PI / 180, rz = euler.z * Math.PI / 180;
            double x = t.x * Math.Cos(rz) - t.y * Math.Sin(rz), y = t.x * Math.Sin(rz) + t.y * Math.Cos(rz), z = t.z;
            double y2 = y * Math.Cos(rx) - z * Math.Sin(rx), z2 = y * Math.Sin(rx) + z * Math.Cos(rx);
            double x3 = x * Math.Cos(ry) + z2 * Math.Sin(ry), z3 = -x * Math.Sin(ry) + z2 * Math.Cos(ry);
            position += new Vector3((float)x3, (float)y2, (float)z3);
        }

        static float Wrap(float a) => ((a % 360) + 360) % 360;
    }

    public class Behaviour : Component
    {
        bool on = true;
        [NonSerialized] internal bool onEnabled;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                if (!awoken || !gameObject.activeInHierarchy)
                {
                    return;
                }
                if (value)
                {
                    EngineHost.Wake(this);
                }
                else
                {
                    EngineHost.Disable(this);
                }
            }
        }

        public bool isActiveAndEnabled => on && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => EngineHost.invokes.RemoveAll(i => i.Target == this);
        public void CancelInvoke(string methodName) => EngineHost.invokes.RemoveAll(i => i.Target == this && i.Method == methodName);
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine);
    }

    public sealed class Coroutine { }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
