// Stand-in for Unity's object model: GameObject, Component, Transform, MonoBehaviour and the
// Unity messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy) called by reflection.
// No rendering: objects keep their state only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class Object
    {
        internal bool destroyed;
        private string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives only the name, while Unity's Object.ToString also adds the type in brackets after
        /// it.
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>
        /// Destruction happens here during the call, and OnDisable and OnDestroy are sent before it
        /// returns, so the object reads as null right away. Unity only marks the object and
        /// destroys it later in the frame, after the current update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.DestroyObject();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
        }
        public static T FindObjectOfType<T>() where T : Object { return Found<T>(false).FirstOrDefault(); }
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object { return Found<T>(includeInactive).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType<T>(false); }
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object { return Found<T>(includeInactive).ToArray(); }

        private static IEnumerable<T> Found<T>(bool includeInactive) where T : Object
        {
            var candidates = typeof(MonoBehaviour).IsAssignableFrom(typeof(T))
                ? GameObject.scripts.OfType<T>()
                : GameObject.Live().SelectMany(g => g.components).OfType<T>();
            return candidates.Where(c => includeInactive || (((Component)(Object)c).gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled)));
        }

        /// <summary>Copies the object's whole hierarchy: components with their fields, references
        /// inside the copied hierarchy pointing at the copies, events new and empty.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasLoading = StandIn.Player.Loading;
            StandIn.Player.Loading = true;
            GameObject copy;
            // Here every field that is not readonly or listed in NotCopied is copied, private ones
            // included, and events start empty. Unity clones by serialization instead: it copies
            // only public and [SerializeField] fields, keeps the persistent listeners of
            // serialized UnityEvents, and leaves other fields at their initial values.
            try { copy = Copy(source, parent, map); foreach (var pair in map) CopyFields(pair.Key, pair.Value, map); }
            finally { StandIn.Player.Loading = wasLoading; }
            if (copy.activeInHierarchy) foreach (var g in copy.Subtree().Where(g => g.activeInHierarchy).ToList()) g.Activate();
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            go.SetActive(source.activeSelf);
            go.transform.SetParent(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
                map[c] = go.GetComponent(c.GetType()) ?? go.AddComponent(c.GetType());
            foreach (var child in source.transform.children.ToList()) Copy(child.gameObject, go.transform, map);
            return go;
        }

        private static readonly HashSet<string> NotCopied = new HashSet<string> { "destroyed", "awoken", "started", "coroutines", "invokes", "children", "_parent", "components", "<gameObject>k__BackingField", "<transform>k__BackingField", "_active" };

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || NotCopied.Contains(f.Name)) continue;
                    var v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) v = mapped;
                    else if (v is Events.UnityEventBase) v = Activator.CreateInstance(v.GetType());
                    f.SetValue(to, v);
                }
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        /// <summary>Every live script, in the order they were added (the frame loop walks these).</summary>
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal readonly List<Component> components = new List<Component>();
        private bool _active = true;
        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Unity gives a new object a plain Transform, and a RectTransform only to objects that
            // UI components need laid out.
            transform = new RectTransform();   // a UI game: every object is laid out on the canvas
            Attach(transform);
            all.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        internal static IEnumerable<GameObject> Live() { return all.Where(g => !g.destroyed).ToList(); }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy { get { return !destroyed && _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            var before = Subtree().Where(g => g.activeInHierarchy).ToList();
            _active = value;
            if (value) foreach (var g in Subtree().Where(g => g.activeInHierarchy)) g.Activate();
            else foreach (var g in before) g.Deactivate();
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var g in child.gameObject.Subtree()) yield return g;
        }

        internal void Activate()
        {
            if (Player.Loading) return;
            foreach (var c in components.OfType<Behaviour>().ToList()) c.Wake();
        }
        internal void Deactivate()
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
            {
                c.StopAllCoroutines();
                if (c.awoken && c.enabled) Messages.Send(c, "OnDisable");
            }
        }

        private void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) scripts.Add(mb);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is Behaviour b && activeInHierarchy && !Player.Loading) b.Wake();
            return c;
        }
        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); if (mb.awoken && mb.enabled && activeInHierarchy) Messages.Send(mb, "OnDisable"); if (mb.awoken) Messages.Send(mb, "OnDestroy"); }
            c.destroyed = true;
            components.Remove(c);
            if (c is MonoBehaviour m) scripts.Remove(m);
        }
        internal void DestroyObject()
        {
            if (destroyed) return;
            foreach (var child in transform.children.ToList()) child.gameObject.DestroyObject();
            bool wasActive = activeInHierarchy;
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
            {
                c.StopAllCoroutines();
                if (c.awoken && c.enabled && wasActive) Messages.Send(c, "OnDisable");
                if (c.awoken) Messages.Send(c, "OnDestroy");
            }
            destroyed = true;
            foreach (var c in components) { c.destroyed = true; if (c is MonoBehaviour m) scripts.Remove(m); }
            transform.SetParent(null);
            all.Remove(this);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type t) { return components.FirstOrDefault(t.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>Calls the named method on every script of the object that has it.</summary>
        public void SendMessage(string methodName)
        {
            // A method name that no script has is skipped silently here. With its default
            // RequireReceiver option, Unity's SendMessage logs an error instead.
            foreach (var c in components.OfType<MonoBehaviour>().ToList()) Messages.Send(c, methodName);
        }

    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        internal bool awoken;
        private bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (!awoken || !gameObject.activeInHierarchy) return;
                Messages.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }

        internal void Wake()
        {
            if (!awoken) { awoken = true; Messages.Send(this, "Awake"); }
            if (_enabled && gameObject.activeInHierarchy) Messages.Send(this, "OnEnable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Player.InvokeEntry> invokes = new List<Player.InvokeEntry>();

        /// <summary>
        /// Runs the routine up to its first yield even when the object is inactive or destroyed.
        /// Unity refuses to start a coroutine on an inactive object and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Advance();
            return co;
        }
        public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; coroutines.Clear(); }

        public void Invoke(string methodName, float time) { invokes.Add(new Player.InvokeEntry(methodName, Time.time + time, -1)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new Player.InvokeEntry(methodName, Time.time + time, repeatRate)); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.Method == methodName); }
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string method;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal int waitFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            method = routine.GetType().Name;
            stack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            switch (waitingOn)
            {
                case null: return !endOfFrame && Time.frameCount > waitFrame;
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds w: return !endOfFrame && Time.time >= w.until;
                case Coroutine c: return c.done;
                case AsyncOperation op: return !endOfFrame && op.isDone;   // resumed after Update, as Unity does
                case CustomYieldInstruction y: return !y.keepWaiting;
                default: return !endOfFrame;
            }
        }

        internal void Advance()
        {
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; stack.Clear(); }
                if (!more)
                {
                    if (stack.Count > 0) stack.Pop();
                    if (stack.Count == 0) { done = true; owner.coroutines.Remove(this); return; }
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                if (current is WaitForSeconds w) w.until = Time.time + w.seconds;
                waitingOn = current;
                waitFrame = Time.frameCount;
                return;
            }
        }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
    }

    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, Type arg = null)
        {
            var key = arg == null ? name : name + "(" + arg.Name + ")";
            if (cache.TryGetValue((type, key), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, arg == null ? Type.EmptyTypes : new[] { arg }, null);
            return cache[(type, key)] = m;
        }

        internal static void Send(Component c, string name, object arg = null)
        {
            var m = Find(c.GetType(), name, arg?.GetType());
            if (m == null) return;
            try
            {
                var r = m.Invoke(c, arg == null ? null : new[] { arg });
                if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }
}
