// Stand-in for the Unity player's loop: the scene's objects, one frame at a time (Start, Update,
// coroutines, Invoke, 2D triggers, destroys), Instantiate's copying and messages by method name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Object> _destroys = new List<Object>();
        static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal class Pending
        {
            public readonly MonoBehaviour target;
            public readonly string method;
            public readonly float time;
            public Pending(MonoBehaviour p_target, string p_method, float p_time) { target = p_target; method = p_method; time = p_time; }
        }

        /// <summary>The active objects of the scene, roots and children, in creation order.</summary>
        public static IEnumerable<GameObject> ActiveObjects { get { return objects.Where(o => o.activeInHierarchy); } }

        /// <summary>Empties the scene for a fresh load and resets time and input.</summary>
        public static void Clear()
        {
            // The objects are only flagged destroyed, with no OnDisable or OnDestroy message,
            // unlike a Unity scene load, which sends both to the behaviours it unloads.
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear(); invokes.Clear(); _destroys.Clear(); _contacts.Clear();
            Time.Reset();
            Input.Release();
            Input.EndFrame();
            Camera.main = null;
        }

        /// <summary>Runs one frame of p_deltaTime seconds of unscaled time.</summary>
        public static void Frame(float p_deltaTime)
        {
            Time.Advance(p_deltaTime);
            List<Behaviour> live = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components)
                    if (c is Behaviour b && b.isOn) live.Add(b);
            foreach (Behaviour b in live)
                if (b.isOn && !b.started)
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator e && b is MonoBehaviour m) m.StartCoroutine(e);
                }
            // Only Start and Update are called each frame; Unity also calls FixedUpdate and
            // LateUpdate, which never run in this stub.
            foreach (Behaviour b in live)
                if (b.isOn && b.started && !b.destroyed) Call(b, "Update");
            // Coroutines advance only on behaviours that were on at the frame's start, so
            // disabling a MonoBehaviour pauses its coroutines here, while Unity keeps running them
            // until the object is deactivated or destroyed.
            foreach (Behaviour b in live)
                if (b is MonoBehaviour m)
                    foreach (Coroutine c in m.routines.ToArray())
                        if (!c.done && c.resumeFrame < Time.frameCount && Ready(c)) Step(m, c);
            foreach (Pending p in invokes.Where(p => p.time <= Time.time).ToArray())
            {
                invokes.Remove(p);
                if (!p.target.destroyed) Call(p.target, p.method);
            }
            // Trigger messages come once per frame, after Update, coroutines and Invoke, while
            // Unity sends them from its fixed-step physics update, which runs before Update.
            Triggers();
            Input.EndFrame();
            foreach (Object o in _destroys.ToArray()) Remove(o);
            _destroys.Clear();
        }

        static bool Ready(Coroutine c)
        {
            return c.waitFor != null ? c.waitFor.done : Time.time >= c.resumeAt;
        }

        // Runs a coroutine up to its next yield.
        internal static void Step(MonoBehaviour m, Coroutine c)
        {
            c.waitFor = null;
            c.resumeAt = 0;
            c.resumeFrame = Time.frameCount;
            while (c.stack.Count > 0 && !c.done)
            {
                IEnumerator e = c.stack.Peek();
                if (!e.MoveNext()) { c.stack.Pop(); continue; }
                object y = e.Current;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                else if (y is Coroutine inner) c.waitFor = inner;
                else if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                return;
            }
            c.done = true;
            m.routines.Remove(c);
        }

        internal static void Destroy(Object o)
        {
            if (o != null && !_destroys.Contains(o)) _destroys.Add(o);
        }

        static void Remove(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                go.SetActive(false);
                foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
                foreach (Component c in go.components) Kill(c);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b) b.enabled = false;
                Kill(c);
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>
        /// No OnDestroy message is sent, unlike Unity, which calls OnDestroy on each destroyed
        /// MonoBehaviour that had been awoken.
        /// </summary>
        static void Kill(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour m) { m.StopAllCoroutines(); invokes.RemoveAll(p => p.target == m); }
        }

        /// <summary>Calls a method by name, private ones too, as Unity sends its messages.</summary>
        internal static object Call(Component target, string method, object arg = null, bool withArg = false)
        {
            int count = withArg ? 1 : 0;
            var key = (target.GetType(), method, count);
            if (!_methods.TryGetValue(key, out MethodInfo info))
            {
                for (Type t = target.GetType(); t != null && info == null; t = t.BaseType)
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(mi => mi.Name == method && mi.GetParameters().Length == count);
                _methods[key] = info;
            }
            try
            {
                return info == null ? null : info.Invoke(target, withArg ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                // The method's exception is rethrown to the caller, so a throw in Update stops the
                // rest of the frame, while Unity logs an exception from a message and carries on
                // with the other objects.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }

        // Every pair of enabled trigger colliders on different bodies that overlap gets
        // OnTriggerEnter2D once, and OnTriggerExit2D when they part.
        static void Triggers()
        {
            List<Collider2D> all = new List<Collider2D>();
            foreach (GameObject go in objects)
                foreach (Component c in go.components)
                    if (c is Collider2D col && col.isOn) all.Add(col);
            var now = new HashSet<(Collider2D, Collider2D)>();
            var bodies = all.Select(c => c.GetComponentInParent<Rigidbody2D>()).ToArray();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((bodies[i] != null || bodies[j] != null) && !ReferenceEquals(bodies[i], bodies[j]) && all[i].Overlaps(all[j]))
                        now.Add((all[i], all[j]));
            foreach (var pair in now)
                if (!_contacts.Contains(pair)) Send(pair, "OnTriggerEnter2D");
            foreach (var pair in _contacts)
                if (!now.Contains(pair)) Send(pair, "OnTriggerExit2D");
            _contacts = now;
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            if (pair.a.gameObject.activeInHierarchy && pair.b.gameObject) pair.a.gameObject.SendMessage(message, pair.b);
            if (pair.b.gameObject.activeInHierarchy && pair.a.gameObject) pair.b.gameObject.SendMessage(message, pair.a);
        }

        /// <summary>Makes p_go an asset: it and its children are never woken, only copied.</summary>
        public static GameObject MakePrefab(GameObject p_go)
        {
            p_go.isPrefab = true;
            p_go.RefreshActive();
            return p_go;
        }

        // Instantiate: copies the tree; fields are copied as Unity serializes them, references
        // into the copied tree point into the copy.
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.RefreshActive();
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            Transform t = go.transform, s = source.transform;
            if (parent != null) { parent.children.Add(t); typeof(Transform).GetField("_parent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(t, parent); }
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            if (s is RectTransform rs) ((RectTransform)t).sizeDelta = rs.sizeDelta;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = go.Attach(c.GetType());
            foreach (Transform child in s.children) CopyTree(child.gameObject, t, map);
            typeof(GameObject).GetField("_active", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(go, source.activeSelf);
            return go;
        }

        static readonly Assembly _engine = typeof(World).Assembly;

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = t.Assembly == _engine ? !f.IsNotSerialized : (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField));
                    if (serialized && !f.IsInitOnly && Copyable(f.FieldType)) f.SetValue(to, Map(f.GetValue(from), map));
                }
        }

        static bool Copyable(Type t)
        {
            // Arrays of arrays and lists of lists pass here and get copied, and so does any
            // struct, while Unity's serializer skips nested collections and structs without
            // [Serializable].
            if (t.IsArray) return Copyable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Map(item, map));
                return copy;
            }
            object plain = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, plain, map);
            return plain;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
