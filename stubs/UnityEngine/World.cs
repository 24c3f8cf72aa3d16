// A plain stand-in for the Unity engine (not Unity's code): messages, life cycle, frames, scenes, input and time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static int loading;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // the most derived declaration of a message, private ones included
        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static bool Send(Component c, string name, object arg = null)
        {
            var m = Find(c.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            try
            {
                m.Invoke(c, ps.Length == 0 ? null : new[] { arg is string s && ps[0].ParameterType != typeof(string)
                    ? Convert.ChangeType(s, ps[0].ParameterType) : arg });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
            return true;
        }

        // Awake (first time) and OnEnable for an object that is now active, and its children
        internal static void Wake(GameObject go)
        {
            if (loading > 0 || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c.destroyed) continue;
                if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
                if (!c.live && (c as Behaviour)?.enabled != false && go.activeInHierarchy) { c.live = true; Send(c, "OnEnable"); }
            }
            foreach (var child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static void Sleep(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c.live) { c.live = false; Send(c, "OnDisable"); }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Sleep(child.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Sleep(go);
                void Tree(GameObject g)
                {
                    foreach (var c in g.components.ToArray())
                    {
                        if (c.awoken) Send(c, "OnDestroy");
                        c.destroyed = true;
                    }
                    g.destroyed = true;
                    objects.Remove(g);
                    foreach (var child in g.transform.children.ToArray()) Tree(child.gameObject);
                }
                Tree(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                if (c.live) { c.live = false; Send(c, "OnDisable"); }
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        // deep copy: the object, its children and components; references inside the copy point at the copy
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            loading++;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, map);
            foreach (var c in map.Values.OfType<Component>())
                foreach (var f in Fields(c.GetType()))
                {
                    var v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
                    else if (v is Object[] arr && arr.Any(x => x is not null && map.ContainsKey(x)))
                    {
                        var a = (Object[])arr.Clone();
                        for (int i = 0; i < a.Length; i++) if (a[i] is not null && map.TryGetValue(a[i], out var m)) a[i] = m;
                        f.SetValue(c, a);
                    }
                }
            loading--;
            if (parent != null) copy.transform.Attach(parent);
            Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            // Every copied object gets "(Clone)" added to its name, children included. Unity adds
            // it only to the root of the copy and keeps the children's names.
            var go = new GameObject(src.name + "(Clone)") { layer = src.layer, tag = src.tag };
            if (!src.activeSelf) go.SetActive(false);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.components.Where(x => x is not Transform))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                // Fields are copied by assignment, so a list or other plain object is shared
                // between the source and the copy. Unity's Instantiate gives the copy its own
                // duplicate of such serialized data.
                foreach (var f in Fields(c.GetType())) f.SetValue(n, f.GetValue(c));
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (var child in src.transform.children) CopyTree(child.gameObject, map).transform.Attach(go.transform);
            return go;
        }

        // what Unity serializes: public or [SerializeField] fields; every field of the engine's own components
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (t.Assembly == typeof(World).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        yield return f;
        }

        internal static bool Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) return false;
            c.wait = c.routine.Current;
            if (c.wait is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            return true;
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());

        static void Each(string message)
        {
            foreach (var b in Behaviours())
                if (b.live && b.started && b.gameObject.activeInHierarchy) Send(b, message);
        }

        static void StartPending()
        {
            foreach (var b in Behaviours())
                if (b.live && !b.started && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start"); }
        }

        internal static void Frame()
        {
            Time.time += Time.deltaTime;
            Input.NextFrame();
            StartPending();
            // This stub calls FixedUpdate exactly once per frame, with the same fixed step as
            // deltaTime. Unity calls it zero or more times per frame, depending on fixedDeltaTime.
            Each("FixedUpdate");
            Physics2D.Step();
            StartPending();
            Each("Update");
            foreach (var a in objects.ToArray().SelectMany(o => o.components.OfType<Animator>().ToArray()))
                if (a.live && a.gameObject.activeInHierarchy) a.Advance(Time.deltaTime);
            foreach (var c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                if (c.wait is WaitForSeconds && Time.time < c.resumeAt) continue;
                if (c.wait is AsyncOperation op && !op.isDone) continue;
                if (!Step(c)) coroutines.Remove(c);
            }
            Each("LateUpdate");
            foreach (var d in destroyQueue.ToArray())
                if (d.time <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.obj); }
        }
    }

    // Host calls: not Unity's; what the example program and the tests use to play the engine's part
    public static class Host
    {
        public static string scene;

        public static void RegisterScene(string name, Action build) => World.scenes[name] = build;
        public static void RunFrames(int n) { for (int i = 0; i < n; i++) World.Frame(); }
        public static void NameLayer(int layer, string name) => LayerMask.names[layer] = name;

        public static void SetInput(IEnumerable<string> buttons, IDictionary<string, float> axes)
        {
            Input.next = new HashSet<string>(buttons);
            Input.nextAxes = new Dictionary<string, float>(axes);
        }

        // an asset: not in the scene, only copied by Instantiate
        public static void MakePrefab(GameObject go)
        {
            go.prefab = true;
            World.objects.Remove(go);
            foreach (var child in go.transform.children) MakePrefab(child.gameObject);
        }

        // an active object by its name, or else by the name of one of its components
        public static GameObject Find(string name) => World.objects.Where(o => o.activeInHierarchy)
            .OrderBy(o => o.name == name ? 0 : 1).FirstOrDefault(o => o.name == name || o.components.Any(c => c.GetType().Name == name));

        // a UI button's click or an animation event: the method by name on the object's scripts
        public static bool Call(GameObject go, string method, object arg = null)
        {
            bool found = false;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray()) found |= World.Send(b, method, arg);
            return found;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 1f / 60f;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static HashSet<string> next = new HashSet<string>();
        internal static Dictionary<string, float> nextAxes = new Dictionary<string, float>();
        static HashSet<string> held = new HashSet<string>(), previous = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        internal static void NextFrame()
        {
            previous = held;
            held = new HashSet<string>(next);
            axes = new Dictionary<string, float>(nextAxes);
        }

        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => held.Contains(name) && !previous.Contains(name);
        public static bool GetButtonUp(string name) => !held.Contains(name) && previous.Contains(name);
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
        /// <summary>
        /// Both axis calls return the value the host set, unchanged. In Unity, GetAxis applies
        /// smoothing and sensitivity, and only GetAxisRaw returns the unsmoothed value.
        /// </summary>
        public static float GetAxisRaw(string name) => GetAxis(name);
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "Assembly-CSharp");
        public static event Action quitting;

        public static string persistentDataPath
        {
            get
            {
                // a folder that cannot be made (a read-only home) still gives its path: the file calls fail instead
                try { Directory.CreateDirectory(path); } catch (IOException) { } catch (UnauthorizedAccessException) { }
                return path;
            }
            set => path = value;
        }

        /// <summary>
        /// This stub only raises the quitting event and keeps running. Unity's Quit ends the
        /// player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json with IncludeFields writes public fields and public properties, and it
        /// skips private [SerializeField] fields. Unity's JsonUtility writes public and
        /// [SerializeField] fields but no properties.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float resumeAt;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// A coroutine that yields this resumes in the next frame's coroutine pass. In Unity it resumes
    /// at the end of the same frame, after rendering.
    /// </summary>
    public sealed class WaitForEndOfFrame { }

    public class AsyncOperation
    {
        /// <summary>
        /// This stub always reports done. In Unity it stays false until the operation finishes.
        /// </summary>
        public bool isDone => true;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // unloads the scene (objects kept by DontDestroyOnLoad stay), builds the new one, then wakes it
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            foreach (var go in World.objects.ToArray())
                if (go.transform.parent == null && !go.kept) World.DestroyNow(go);
            World.loading++;
            // The scene is built at once, inside the call, and a coroutine that waits on the
            // returned operation goes on at its next step. Unity's LoadSceneAsync loads over later
            // frames.
            try { World.scenes[sceneName](); }
            finally { World.loading--; }
            Host.scene = sceneName;
            foreach (var go in World.objects.ToArray())
                if (go.transform.parent == null) World.Wake(go);
            return new AsyncOperation();
        }
    }
}
