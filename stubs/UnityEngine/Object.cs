// Stand-in for the Unity engine: objects, game objects, components, transforms and the frame loop the host steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string n;
        public string name
        {
            get => this is Component c && c.gameObject != null ? c.gameObject.name : n;
            set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else n = value; }
        }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object o) { if (o) Host.pending.Add(o); }
        public static void DestroyImmediate(Object o) => Host.Kill(o);
        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).transform.root.gameObject.keep = true;


        public static T[] FindObjectsOfType<T>() where T : Object => Host.All<T>().ToArray();
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var src = (original as Component)?.gameObject ?? (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            var clone = Host.Clone(src, map);
            clone.name = src.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component k && !(k is Transform)) Host.CopyFields(k, (Component)pair.Value, map);
            clone.transform.SetParent(parent, false);
            if (clone.activeInHierarchy) clone.Activate(true);
            return (T)map[original];
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool active = true, keep, asset;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.all.Add(this);
        }

        internal void Attach(Component c) { c.gameObject = this; comps.Add(c); }

        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && !asset && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool v)
        {
            if (v == active) return;
            var was = activeInHierarchy;
            active = v;
            if (was != activeInHierarchy) Activate(v);
        }

        internal void Activate(bool on)
        {
            foreach (var c in comps.ToArray().OfType<Behaviour>())
            {
                if (on && !c.awoken) { c.awoken = true; Host.Call(c, "Awake"); }
                if (c.enabled && c.awoken && !c.destroyed) Host.Call(c, on ? "OnEnable" : "OnDisable");
            }
            foreach (var t in transform.kids.ToArray()) if (t.gameObject.active) t.gameObject.Activate(on);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Host.Serialize(c);
            if (c is Behaviour b && activeInHierarchy)
            {
                b.awoken = true; Host.Call(b, "Awake");
                if (b.enabled && !b.destroyed) Host.Call(b, "OnEnable");
            }
            return c;
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type t) => comps.FirstOrDefault(t.IsInstanceOfType);
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(l, includeInactive);
            return l.ToArray();
        }
        void Collect<T>(List<T> l, bool inactive)
        {
            if (!inactive && !(activeInHierarchy || asset && active)) return;
            l.AddRange(comps.OfType<T>());
            foreach (var t in transform.kids) t.gameObject.Collect(l, inactive);
        }
        /// <summary>
        /// This search also walks through inactive objects, while Unity's GetComponentInParent
        /// without includeInactive returns only components on active GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T c && c != null) return c;
            return default;
        }

        /// <summary>
        /// A message that no behaviour handles is dropped silently here, unlike Unity, whose
        /// SendMessage defaults to RequireReceiver and logs an error.
        /// </summary>
        public void SendMessage(string method, object arg = null)
        {
            foreach (var c in comps.ToArray().OfType<MonoBehaviour>()) Host.Call(c, method, arg);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool awoken, started, on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (gameObject != null && gameObject.activeInHierarchy && awoken) Host.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => on && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component, IEnumerable
    {
        internal Transform p;
        internal List<Transform> kids = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>
        /// Position adds the parent's position to the local one and ignores the parent's rotation
        /// and scale, unlike Unity, which carries localPosition through the parent's full rotation
        /// and scale.
        /// </summary>
        public Vector3 position
        {
            get => p == null ? localPosition : p.position + localPosition;
            set => localPosition = p == null ? value : value - p.position;
        }
        /// <summary>
        /// Rotation here adds Euler angles to the parent's, while Unity multiplies the quaternions;
        /// the two agree only for turns about one shared axis.
        /// </summary>
        public Quaternion rotation
        {
            get => p == null ? localRotation : Quaternion.Euler(p.eulerAngles + localRotation.eulerAngles);
            set => localRotation = p == null ? value : Quaternion.Euler(value.eulerAngles - p.eulerAngles);
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Transform parent { get => p; set => SetParent(value, true); }
        public Transform root => p == null ? this : p.root;
        public void SetParent(Transform t, bool worldPositionStays = true)
        {
            var pos = position; var rot = rotation;
            var was = gameObject.activeInHierarchy;
            p?.kids.Remove(this);
            p = t;
            t?.kids.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (was != gameObject.activeInHierarchy) gameObject.Activate(!was);
        }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var n in path.Split('/'))
                if ((t = t?.kids.FirstOrDefault(k => k.gameObject.name == n)) == null) return null;
            return t;
        }
        /// <summary>
        /// This Translate moves along world axes, unlike Unity's, which defaults to Space.Self and
        /// moves along the transform's own rotated axes.
        /// </summary>
        public void Translate(Vector3 v) => position += v;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public IEnumerator GetEnumerator() => kids.ToList().GetEnumerator();
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type t) { m_Type0 = t; }
    }

    // The host's part of the engine: the frame loop, prefab assets and a reset for tests.
    public static class Host
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal static List<Object> pending = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static IReadOnlyList<GameObject> Objects => all;

        // A prefab asset: never awoken, updated or found; Instantiate gives live copies.
        public static GameObject Prefab(string name, Transform parent = null)
        {
            var g = new GameObject(name) { asset = true };
            if (parent != null) g.transform.SetParent(parent, false);
            return g;
        }

        /// <summary>
        /// A step runs only Start, Update and LateUpdate, then the deferred destroys, while Unity's
        /// frame also runs FixedUpdate, physics callbacks and coroutines.
        /// </summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            var live = All<MonoBehaviour>();
            foreach (var c in live) if (!c.started && c.isActiveAndEnabled) { c.started = true; Call(c, "Start"); }
            foreach (var c in live) if (c.started && c.isActiveAndEnabled) Call(c, "Update");
            foreach (var c in live) if (c.started && c.isActiveAndEnabled) Call(c, "LateUpdate");
            Flush();
            Input.EndFrame();
        }

        // Sends an engine message (OnApplicationQuit, OnApplicationPause with its bool...) to every live behaviour.
        public static void Broadcast(string message, object arg = null)
        {
            foreach (var c in All<MonoBehaviour>()) Call(c, message, arg);
        }

        internal static List<T> All<T>() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().ToList();

        public static void Flush()
        {
            while (pending.Count > 0)
            {
                var l = pending.ToList();
                pending.Clear();
                foreach (var o in l) Kill(o);
            }
        }

        public static void Reset()
        {
            foreach (var g in all) { g.destroyed = true; g.comps.ForEach(c => c.destroyed = true); }
            all.Clear(); pending.Clear();
            Time.Reset(); Input.EndFrame(); Input.SetMouse(Vector3.zero, false); Input.EndFrame();
            Screen.width = 1000; Screen.height = 800;
            Resources.prefabs.Clear();
            SceneManagement.SceneManager.Reset();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        internal static void Kill(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                foreach (var t in g.transform.kids.ToArray()) Kill(t.gameObject);
                var was = g.activeInHierarchy;
                foreach (var c in g.comps.ToArray().OfType<Behaviour>())
                {
                    if (was && c.enabled) Call(c, "OnDisable");
                    if (c.awoken) Call(c, "OnDestroy");
                }
                foreach (var c in g.comps) c.destroyed = true;
                g.transform.p?.kids.Remove(g.transform);
                g.destroyed = true;
                all.Remove(g);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.awoken)
                {
                    if (b.isActiveAndEnabled) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.comps.Remove(c);
            }
            else o.destroyed = true;
        }

        static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(Flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        // Calls a message method by name (no argument, or one argument if given and the method takes one).
        internal static void Call(Component c, string name, object arg = null)
        {
            var m = (arg != null ? Find(c.GetType(), name, 1) : null) ?? Find(c.GetType(), name, 0) ?? Find(c.GetType(), name, 1);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Flags))
                    if (!f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        static bool Creatable(Type t) => t.IsClass && !typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(string) &&
            (t.IsDefined(typeof(SerializableAttribute), false) || typeof(Events.UnityEventBase).IsAssignableFrom(t) ||
             t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && t.GetConstructor(Type.EmptyTypes) != null;

        // Like Unity's serializer: null serialized fields of serializable classes, UnityEvents and Lists are created.
        internal static void Serialize(object c)
        {
            foreach (var f in Fields(c.GetType()))
                if (f.GetValue(c) == null && Creatable(f.FieldType) && !f.FieldType.IsArray)
                {
                    var v = Activator.CreateInstance(f.FieldType);
                    f.SetValue(c, v);
                    if (f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.IsClass) Serialize(v);
                }
        }

        internal static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { active = src.active, tag = src.tag };
            map[src] = g; map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (var c in src.comps)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                if (c is Behaviour b) ((Behaviour)n).on = b.on;
                map[c] = n;
            }
            foreach (var k in src.transform.kids) Clone(k.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case Events.UnityEventBase _: return Activator.CreateInstance(v.GetType());
                case Array a when !a.GetType().GetElementType().IsValueType:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Copy(arr.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) list.Add(Copy(x, map));
                    return list;
            }
            var t = v.GetType();
            if (!t.IsClass || t == typeof(string) || !t.IsDefined(typeof(SerializableAttribute), false) || t.GetConstructor(Type.EmptyTypes) == null) return v;
            var copy = Activator.CreateInstance(t);
            CopyFields(v, copy, map);
            return copy;
        }
    }
}
