// Stand-in for Unity's SceneManager. Scenes are not written: the host registers, per scene name,
// which root components the scene holds, and the scene is built from them by this rule:
//   - each root component gets a root GameObject named after its type, all before any field is
//     filled;
//   - each serialized field (public, or private with [SerializeField]) of a project script or
//     plug-in component that is still null is filled as the editor would have it filled:
//       * a GameObject, Transform or component field gets a new child object named after the
//         field, holding a component of that type (and what it requires) - except that a field
//         whose type is a project script already present in the scene gets that instance;
//       * a UnityEvent field gets an empty event; a list or array field an empty one (Unity never
//         leaves a serialized list null); a string field ""; a [Serializable] class (such as
//         AnimationCurve, a linear 0-to-1 curve here) a new instance;
//     and the new components are filled by the same rule;
//   - lists, arrays and anything else a scene sets by hand (cards, sprites, listeners wired in the
//     inspector, objects saved inactive) are set by the scene's Setup step;
//   - then Awake and OnEnable run on every active component, and Start before its first Update.
// LoadScene swaps the scene at the end of the frame, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }


    /// <summary>A scene of the host's table: its root components and what the scene file sets by hand.</summary>
    public class SceneSpec
    {
        public Type[] Roots = new Type[0];
        public Action<SceneObjects> Setup;
    }

    /// <summary>The objects of a scene being built, for the scene table's Setup step.</summary>
    public class SceneObjects
    {
        internal readonly List<GameObject> roots = new List<GameObject>();
        public IEnumerable<GameObject> Roots { get { return roots; } }
        public T Get<T>() where T : Component { return roots.SelectMany(r => r.GetComponentsInChildren<T>(true)).First(); }
        /// <summary>Adds a child object with a component, filled by the scene rule.</summary>
        public T Add<T>(Transform parent, string name) where T : Component { return (T)SceneManager.NewChild(parent, name, typeof(T)); }
        public Component Add(Transform parent, string name, Type type) { return SceneManager.NewChild(parent, name, type); }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, SceneSpec> table = new Dictionary<string, SceneSpec>();
        private static Scene active;
        private static string pending;

        public static void Register(string name, SceneSpec spec) { table[name] = spec; }
        internal static void Clear() { pending = null; active = new Scene(); }

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { pending = sceneName; }

        internal static void EndFrame()
        {
            if (pending == null) return;
            var name = pending;
            pending = null;
            Load(name);
        }

        /// <summary>Unloads the active scene and builds the named one now.</summary>
        public static void Load(string name)
        {
            if (!table.TryGetValue(name, out var spec))
                throw new ArgumentException($"Scene '{name}' is not in the scene table");
            foreach (var g in GameObject.Live().Where(g => g.transform.parent == null)) g.DestroyObject();
            active = new Scene { name = name };
            present.Clear();
            var objects = new SceneObjects();
            Player.Loading = true;
            try
            {
                foreach (var t in spec.Roots)
                {
                    var go = new GameObject(t.Name);
                    objects.roots.Add(go);
                    go.AddComponent(t);
                }
                foreach (var c in objects.roots.SelectMany(r => r.components).ToList()) Fill(c);
                spec.Setup?.Invoke(objects);
            }
            finally { Player.Loading = false; }
            foreach (var root in objects.roots)
                foreach (var g in root.Subtree().Where(g => g.activeInHierarchy).ToList())
                    g.Activate();
        }

        private static bool IsEngineType(Type t) { return t.Assembly == typeof(GameObject).Assembly; }

        /// <summary>A script of the type already in the scene (the first found, remembered).</summary>
        private static readonly Dictionary<Type, Component> present = new Dictionary<Type, Component>();
        private static Component Present(Type t)
        {
            if (present.TryGetValue(t, out var c) && c) return c;
            c = GameObject.scripts.FirstOrDefault(t.IsInstanceOfType);
            if (c != null) present[t] = c;
            return c;
        }

        internal static Component NewChild(Transform parent, string name, Type type)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            var c = type == typeof(GameObject) || type == typeof(Transform) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type);
            foreach (var other in go.components.ToList()) Fill(other);
            return c;
        }

        private static void Fill(Component c)
        {
            if (IsEngineType(c.GetType())) return;
            for (var t = c.GetType(); t != null && !IsEngineType(t); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute))) || f.IsDefined(typeof(SerializeField));
                    if (!serialized || f.IsInitOnly || f.GetValue(c) != null) continue;
                    var ft = f.FieldType;
                    if (ft == typeof(GameObject)) f.SetValue(c, NewChild(c.transform, f.Name, ft).gameObject);
                    else if (typeof(Component).IsAssignableFrom(ft))
                    {
                        var existing = IsEngineType(ft) ? null : Present(ft);
                        if (existing != null) f.SetValue(c, existing);
                        else if (!ft.IsAbstract) f.SetValue(c, NewChild(c.transform, f.Name, ft));
                    }
                    else if (typeof(UnityEventBase).IsAssignableFrom(ft) && !ft.IsAbstract) f.SetValue(c, Activator.CreateInstance(ft));
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                    else if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
                }
            }
        }
    }
}
