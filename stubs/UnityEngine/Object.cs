// Stand-in for Unity's UnityEngine: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Written from the game's own calls; the world they live in is in World.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object x ? this == x : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object p_obj) { World.Destroy(p_obj); }
        /// <summary>The main scene is the only one, so every object already lives as long as the run.</summary>
        public static void DontDestroyOnLoad(Object p_obj) { }
        public static Object Instantiate(Object p_original) { return World.Clone(p_original); }
        public static T Instantiate<T>(T p_original) where T : Object { return (T)World.Clone(p_original); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool _active = true;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            World.objects.Add(this);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && _active && (transform.parent == null ? !isPrefab : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            RefreshActive();
        }

        internal void RefreshActive()
        {
            bool active = activeInHierarchy;
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && !b.destroyed) b.Sync(active);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.RefreshActive();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = Attach(type);
            c.gameObject.RefreshActive();
            return c;
        }
        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go._active) return;
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// A component with no method of that name is passed over silently, unlike Unity's
        /// SendMessage, whose default option logs an error when no receiver is found.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m && !m.destroyed) World.Call(m, methodName, value, value != null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, isOn, started;
        public bool enabled
        {
            get { return _enabled; }
            set { if (_enabled == value) return; _enabled = value; if (gameObject != null) Sync(gameObject.activeInHierarchy); }
        }
        public bool isActiveAndEnabled { get { return isOn; } }

        // Awake once the object is first active in the hierarchy; OnEnable/OnDisable as that changes.
        internal void Sync(bool active)
        {
            if (active && !awoken)
            {
                awoken = true;
                World.Call(this, "Awake");
                active = gameObject.activeInHierarchy && !destroyed;
            }
            bool want = active && _enabled;
            if (want && !isOn)
            {
                isOn = true;
                World.Call(this, "OnEnable");
            }
            else if (!want && isOn)
            {
                isOn = false;
                World.Call(this, "OnDisable");
            }
            if (!active && this is MonoBehaviour m) m.StopAllCoroutines();
        }
    }

    public class Coroutine
    {
        internal readonly IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal int resumeFrame;
        internal Coroutine waitFor;
        internal bool done;
        internal Coroutine(IEnumerator e) { root = e; stack.Push(e); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        /// <summary>
        /// The routine starts even when the object is inactive, while Unity refuses to start a
        /// coroutine on an inactive game object and logs an error instead.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(routine);
            routines.Add(c);
            World.Step(this, c);
            return c;
        }
        public void StopCoroutine(IEnumerator routine) { routines.RemoveAll(c => ReferenceEquals(c.root, routine) && (c.done = true)); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.done = true; routines.Remove(routine); } }
        public void StopAllCoroutines() { foreach (Coroutine c in routines) c.done = true; routines.Clear(); }

        public void Invoke(string methodName, float time) { World.invokes.Add(new World.Pending(this, methodName, Time.time + time)); }
        public bool IsInvoking(string methodName) { return World.invokes.Exists(p => p.target == this && p.method == methodName); }
        public void CancelInvoke(string methodName) { World.invokes.RemoveAll(p => p.target == this && p.method == methodName); }
        public void CancelInvoke() { World.invokes.RemoveAll(p => p.target == this); }

        public static void print(object message) { Debug.Log(message); }
    }
}
