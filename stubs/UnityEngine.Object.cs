// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour): objects and components.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of engine objects; a m_Destroyed object compares equal to null, as in Unity.</summary>
    public class Object
    {
        internal bool m_Destroyed;
        string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        static bool dead(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
        public static bool operator ==(Object a, Object b) { return dead(a) || dead(b) ? dead(a) && dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !dead(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
        /// <summary>Destroyed at the end of the frame.</summary>
        public static void Destroy(Object obj) { if (!dead(obj) && !Engine.doomed.Contains(obj)) Engine.doomed.Add(obj); }
        /// <summary>
        /// This stub keeps the root of whatever object is given; Unity keeps only root objects and
        /// does nothing for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { Engine.Root(target as GameObject ?? ((Component)target).gameObject).keep = true; }
        public static Object FindObjectOfType(Type type)
        {
            foreach (var g in Engine.objects)
                if (g.activeInHierarchy)
                    foreach (var c in g.components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>Script base. Awake, Start, Update, OnDestroy, OnApplicationPause are found by name (Engine).</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started, m_Resolved;
        internal System.Reflection.MethodInfo m_Update;
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return Engine.StartRoutine(this, Engine.Call(this, methodName, new object[0]) as IEnumerator, methodName); }
        public Coroutine StartCoroutine(string methodName, object value) { return Engine.StartRoutine(this, Engine.Call(this, methodName, new[] { value }) as IEnumerator, methodName); }
        public void StopCoroutine(string methodName)
        {
            foreach (var r in Engine.routines) if (ReferenceEquals(r.owner, this) && r.name == methodName) r.done = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool asset, keep, active = true;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        /// <summary>A new object in the scene (root, active).</summary>
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            // Every object here gets a RectTransform; Unity gives a new GameObject a plain
            // Transform.
            transform = new RectTransform { m_GameObject = this };
            components.Add(transform);
            if (!asset) Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool inScene { get { return !Engine.Root(this).asset; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.AwakePending(); else Engine.StopInactive();
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T) return (T)(object)c;
            return default(T);
        }

        /// <summary>This object's or a descendant's (depth first), only on active objects.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            foreach (var c in components) if (c is T) return (T)(object)c;
            foreach (Transform t in transform)
            {
                var r = t.gameObject.GetComponentInChildren<T>();
                if (r != null) return r;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            components.Add(c);
            var b = c as MonoBehaviour;
            if (b != null) { Engine.pending.Add(b); Engine.AwakePending(); }
            return c;
        }

        public void SendMessage(string methodName) { Engine.Send(this, methodName, new object[0]); }
        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, new[] { value }); }

        /// <summary>An active object of the scene with that name.</summary>
        public static GameObject Find(string name)
        {
            foreach (var g in Engine.objects) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }
}
