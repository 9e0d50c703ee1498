// Stand-in for the Unity engine's player loop (not Unity's code): life cycle, coroutines, Instantiate,
// Destroy, scenes and prefabs. The host calls Frame once a frame and registers its scenes and prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
    }

    public class WaitForSeconds
    {
        internal float left;
        public WaitForSeconds(float seconds) { left = seconds; }
    }

    public class WaitUntil
    {
        internal Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static GameObject prefabRoot;
        static int suspended;
        internal static string pendingScene;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null && o != prefabRoot).ToList();

        public static GameObject NewPrefab(string path)
        {
            if (prefabRoot == null)
            {
                prefabRoot = new GameObject("Prefabs");
                prefabRoot.SetActive(false);
            }
            var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            go.transform.SetParent(prefabRoot.transform);
            prefabs[path] = go;
            return go;
        }

        internal static GameObject Prefab(string path) => prefabs.TryGetValue(path, out var go) ? go : null;

        public static bool Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var live = Behaviours();
            foreach (var b in live.Where(b => !b.started))
            {
                if (!b.live) continue;
                b.started = true;
                if (Call(b, "Start") is IEnumerator routine) StartCoroutine((MonoBehaviour)b, routine);
            }
            foreach (var b in live.Where(b => b.live && b.started)) Call(b, "Update");
            foreach (var c in coroutines.ToList()) Resume(c, deltaTime);
            return EndOfFrame();
        }

        static List<Behaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).Where(b => b.live).ToList();

        static bool EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                Kill(obj as GameObject ?? ((Component)obj).gameObject);
            }
            if (pendingScene == null) return false;
            string scene = pendingScene;
            pendingScene = null;
            foreach (var root in Roots) Kill(root);
            suspended++;
            // A scene name with no registered builder throws KeyNotFoundException here after the
            // old roots are gone, unlike Unity, where loading an unknown scene logs an error and
            // keeps the current scene.
            Scenes[scene]();
            suspended--;
            foreach (var root in Roots) Refresh(root);
            return true;
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            go.transform.SetParent(null);
            go.SetActive(false);
            foreach (var t in Tree(go.transform).Reverse())
            {
                foreach (var b in t.gameObject.components.OfType<Behaviour>().Where(b => b.awoke)) Call(b, "OnDestroy");
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(c => c.destroyed = true);
                objects.Remove(t.gameObject);
            }
        }

        static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.children.ToList().SelectMany(Tree));

        internal static void Refresh(GameObject go)
        {
            if (suspended > 0 || go.destroyed) return;
            foreach (var t in Tree(go.transform))
            {
                bool active = t.gameObject.activeInHierarchy;
                foreach (var b in t.gameObject.components.OfType<Behaviour>().ToList())
                {
                    if (active && !b.live)
                    {
                        b.live = true;
                        if (!b.awoke)
                        {
                            b.awoke = true;
                            Call(b, "Awake");
                        }
                        Call(b, "OnEnable");
                    }
                    else if (!active && b.live)
                    {
                        b.live = false;
                        Call(b, "OnDisable");
                    }
                }
            }
        }

        internal static object Call(Component target, string method)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) return m.Invoke(target, null);
            }
            return null;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Resume(c, 0);
            return c;
        }

        static void Resume(Coroutine c, float deltaTime)
        {
            if (!c.owner.live || c.owner.destroyed)
            {
                coroutines.Remove(c);
                return;
            }
            if (c.wait is WaitForSeconds w && (w.left -= deltaTime) > 1e-4f) return;
            if (c.wait is WaitUntil u && !u.predicate()) return;
            while (c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                if (!top.MoveNext())
                {
                    c.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                // Any other yielded object, a Coroutine from StartCoroutine included, only defers
                // the routine to the next frame here, unlike Unity, where yielding a Coroutine
                // waits until that routine ends.
                c.wait = top.Current;
                if (c.wait is WaitUntil first && first.predicate()) continue;
                return;
            }
            coroutines.Remove(c);
        }

        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            suspended++;
            var copy = CloneTree(source, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            copy.transform.SetParent(parent);
            suspended--;
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            }
            foreach (var child in source.transform.children)
            {
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        static void CopyFields(object source, object copy, Dictionary<Object, Object> map)
        {
            for (var t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public fields marked [NonSerialized] or of types Unity does not serialize,
                    // such as delegates or dictionaries, are copied here too, while Unity's
                    // Instantiate leaves them as the new object's constructor set them.
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField))) f.SetValue(copy, Remap(f.GetValue(source), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Remap(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(Remap(item, map));
                    return copy;
                case UnityEvent e:
                    var ev = new UnityEvent();
                    foreach (var d in e.calls)
                    {
                        ev.AddListener(d.Target is Object target && map.TryGetValue(target, out var to)
                            ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), to, d.Method)
                            : d);
                    }
                    return ev;
                // Any other value, such as a [Serializable] class instance or such a list element,
                // is shared between original and copy here, unlike Unity's Instantiate, which
                // copies serialized plain classes by value.
                default:
                    return value;
            }
        }
    }
}
