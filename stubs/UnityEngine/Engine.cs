// Stand-in for Unity's player loop: lifecycle messages, coroutines, Invoke, Destroy, Instantiate, scene switch (Unity engine, not rebuilt).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour target, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int building;
        internal static int prefabDepth;
        internal static bool inFixed;
        static string pendingScene;

        // Stand-ins with process-wide state clear it here.
        internal static event Action resetting;

        internal static void Reset()
        {
            resetting?.Invoke();
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            loads.Clear();
            destroys.Clear();
            assets.Clear();
            building = prefabDepth = 0;
            inFixed = false;
            pendingScene = null;
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.targetFrameRate = -1;
            PlayerPrefs.Load();
        }

        // ---- lifecycle ----

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
                methods[(type, name)] = m = MessageMethod(type, name, null, false, out bool unused);
            return m;
        }

        internal static bool Clickable(Type type) { return Method(type, "OnClick") != null; }

        static object Run(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null)
                return;
            object r = Run(mb, m, null);
            if (r is IEnumerator e && name == "Start")
                StartCoroutine(mb, e);
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && !c.go.isAsset)
            {
                behaviours.Add(mb);
                if (building == 0 && c.go.activeInHierarchy)
                    Wake(mb);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (!Object.Dead(mb) && mb.enabled && mb.go.activeInHierarchy)
                SetOnEnabled(mb, true);
        }

        static void SetOnEnabled(MonoBehaviour mb, bool on)
        {
            if (mb.onEnabled == on)
                return;
            mb.onEnabled = on;
            Call(mb, on ? "OnEnable" : "OnDisable");
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !Object.Dead(mb) && go.activeInHierarchy)
                    Wake(mb);
            foreach (Transform child in go.tr.children.ToArray())
                Activate(child.go);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                    SetOnEnabled(mb, false);
                }
            }
            foreach (Transform child in go.tr.children.ToArray())
                Deactivate(child.go);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (!nowActive)
                Deactivate(go);
            else if (building == 0)
                Activate(go);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.awoken && mb.go.activeInHierarchy)
                SetOnEnabled(mb, mb.enabled);
        }

        static void Each(string name)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.onEnabled && mb.started)
                    Call(mb, name);
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.destroyed || !mb.onEnabled || mb.started)
                        continue;
                    mb.started = any = true;
                    Call(mb, "Start");
                }
            }
        }

        // ---- messages ----

        static MethodInfo MessageMethod(Type type, string name, object value, bool hasValue, out bool withArg)
        {
            withArg = false;
            for (Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                MethodInfo none = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name != name)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0)
                        none = m;
                    else if (ps.Length == 1 && hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    {
                        withArg = true;
                        return m;
                    }
                }
                if (none != null)
                    return none;
            }
            return null;
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (Object.Dead(go) || !go.activeInHierarchy)
                return;
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed)
                    continue;
                MethodInfo m = MessageMethod(mb.GetType(), name, value, hasValue, out bool withArg);
                if (m == null)
                    continue;
                received = true;
                if (Run(mb, m, withArg ? new object[] { value } : null) is IEnumerator e)
                    StartCoroutine(mb, e);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (Object.Dead(mb) || !mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (mb is null ? "" : mb.go.name) + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(mb, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)mb)
                    c.done = true;
        }

        static void Step(Coroutine co)
        {
            co.wait = null;
            co.endOfFrame = false;
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                co.done = true;
                Debug.LogException(e);
                return;
            }
            if (!more || co.done)
            {
                co.done = true;
                return;
            }
            object cur = co.routine.Current;
            co.frame = Time.frameCount;
            if (cur is WaitForSeconds w)
                co.resumeAt = Time.t + w.seconds;
            if (cur is WaitForEndOfFrame)
                co.endOfFrame = true;
            else if (cur is IEnumerator e)
                co.wait = StartCoroutine(co.owner, e);
            else
                co.wait = cur;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.t >= co.resumeAt - 1e-6 && Time.frameCount > co.frame;
                case Coroutine c: return c.done;
                case AsyncOperation a: return a.isDone;
                case CustomYieldInstruction y: return !y.keepWaiting;
                default: return Time.frameCount > co.frame;
            }
        }

        // ---- the frame ----

        internal static float FrameTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }

        // A click from the host is handled like NGUI's UICamera does: in the frame, before Update.
        internal static void Frame(Action click = null)
        {
            try
            {
                Time.Advance(FrameTime);
                SwitchPending();
                RunStarts();
                while (Time.fixedT + Time.fixedDeltaTime <= Time.t + 1e-6)
                {
                    Time.fixedT += Time.fixedDeltaTime;
                    inFixed = true;
                    Each("FixedUpdate");
                    inFixed = false;
                }
                RunStarts();
                click?.Invoke();
                Each("Update");
                foreach (Coroutine co in coroutines.ToArray())
                    if (!co.done && !co.endOfFrame && Ready(co))
                        Step(co);
                foreach (var p in invokes.ToArray())
                {
                    if (p.at > Time.t + 1e-6)
                        continue;
                    invokes.Remove(p);
                    if (Object.Dead(p.target))
                        continue;
                    MethodInfo m = Method(p.target.GetType(), p.method);
                    if (m == null)
                        Debug.LogError("Trying to Invoke method: " + p.target.GetType().Name + "." + p.method + " couldn't be called.");
                    else
                        Run(p.target, m, null);
                }
                Each("LateUpdate");
                // An asynchronous load jumps to progress 0.9 the first time a frame sees it, and
                // switches scene at the end of a later frame once allowSceneActivation is true,
                // with no real loading time in between; in Unity, progress follows the actual
                // load.
                foreach (AsyncOperation op in loads.ToArray())
                {
                    if (op.progress < 0.9f)
                        op.progress = 0.9f;
                    else if (op.allowSceneActivation)
                    {
                        loads.Remove(op);
                        SwitchScene(op.scene);
                        op.progress = 1f;
                        op.isDone = true;
                    }
                }
                foreach (Coroutine co in coroutines.ToArray())
                    if (!co.done && co.endOfFrame)
                        Step(co);
                coroutines.RemoveAll(c => c.done);
                foreach (var d in destroys.ToArray())
                {
                    if (d.at > Time.t + 1e-6)
                        continue;
                    destroys.Remove(d);
                    DestroyNow(d.obj);
                }
                SwitchPending();
            }
            finally
            {
                inFixed = false;
                Input.EndFrame();
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (!Object.Dead(obj))
                destroys.Add((obj, Time.t + delay));
        }

        static void DestroyNow(Object o)
        {
            if (Object.Dead(o))
                return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy)
                    Deactivate(go);
                Kill(go);
                if (!(go.tr.par is null))
                    go.tr.par.children.Remove(go.tr);
                go.tr.par = null;
            }
            else if (o is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                    DestroyBehaviour(mb);
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else
                o.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                    DestroyBehaviour(mb);
            foreach (Transform child in go.tr.children.ToArray())
                Kill(child.go);
            foreach (Component c in go.components)
                c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
            invokes.RemoveAll(p => p.target.destroyed);
        }

        static void DestroyBehaviour(MonoBehaviour mb)
        {
            StopCoroutines(mb);
            SetOnEnabled(mb, false);
            if (mb.awoken)
                Call(mb, "OnDestroy");
            behaviours.Remove(mb);
        }

        // ---- scenes ----

        // The switch comes at the frame's end (at the next frame's start when called between frames).
        internal static bool LoadScene(string name, bool async)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded: no such scene");
                return false;
            }
            if (!async)
                pendingScene = name;
            return true;
        }

        static void SwitchPending()
        {
            if (pendingScene == null)
                return;
            string name = pendingScene;
            pendingScene = null;
            SwitchScene(name);
        }

        static void SwitchScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.tr.par is null && !go.keep)
                    DestroyNow(go);
            building++;
            try
            {
                scenes[name]();
            }
            finally
            {
                building--;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.tr.par is null)
                    Activate(go);
        }

        internal static Object LoadPrefab(string path)
        {
            if (assets.TryGetValue(path, out Object done))
                return done;
            if (!prefabs.TryGetValue(path, out Func<GameObject> build))
                return null;
            return assets[path] = BuildAsset(build);
        }

        // A prefab asset: its objects are in no scene and wake no script.
        internal static GameObject BuildAsset(Func<GameObject> build)
        {
            prefabDepth++;
            building++;
            try
            {
                return build();
            }
            finally
            {
                prefabDepth--;
                building--;
            }
        }

        // ---- find ----

        internal static bool Matches(GameObject go, string path)
        {
            string[] parts = path.Trim('/').Split('/');
            Transform t = go.tr;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t is null || t.go.name != parts[i])
                    return false;
                t = t.par;
            }
            return !path.StartsWith("/") || t is null;
        }

        // Every live object, roots in creation order, each followed by its children.
        internal static List<GameObject> Ordered()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in objects)
                if (go.tr.par is null)
                    AddTree(go, list);
            return list;
        }

        static void AddTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.tr.children)
                AddTree(child.go, list);
        }

        // ---- instantiate ----

        internal static Object Instantiate(Object original, Transform parent, bool hasPose, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).go;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(source, map);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, pair.Value, c.GetType(), map);
            root.objName = source.objName + "(Clone)";
            if (!(parent is null))
                root.tr.SetParent(parent, false);
            if (hasPose)
            {
                root.tr.position = position;
                root.tr.rotation = rotation;
            }
            if (building == 0)
                Activate(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject g, Dictionary<object, object> map)
        {
            GameObject c = new GameObject(g.objName);
            map[g] = c;
            map[g.tr] = c.tr;
            c.selfActive = g.selfActive;
            c.tag = g.tag;
            c.layer = g.layer;
            c.tr.lp = g.tr.lp;
            c.tr.lr = g.tr.lr;
            c.tr.ls = g.tr.ls;
            foreach (Component comp in g.components)
            {
                if (comp is Transform)
                    continue;
                Component n = (Component)Activator.CreateInstance(comp.GetType(), true);
                n.go = c;
                c.components.Add(n);
                map[comp] = n;
                if (n is MonoBehaviour mb && !c.isAsset)
                    behaviours.Add(mb);
            }
            foreach (Transform child in g.tr.children)
            {
                GameObject cc = CopyTree(child.go, map);
                cc.tr.par = c.tr;
                c.tr.children.Add(cc.tr);
            }
            return c;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                    continue;
                // Every instance field declared on the component's own classes is copied here,
                // private and unmarked ones too, while Unity's Instantiate carries over only
                // serialized fields (public or [SerializeField]) and leaves the rest at their
                // defaults.
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object v = Remap(f.GetValue(src), map);
                    if (v != Fresh)
                        f.SetValue(dst, v);
                }
            }
        }

        static readonly object Fresh = new object();

        // References into the copied tree point at the copy; arrays, lists and the game's [Serializable]
        // classes are copied; other collections stay as the constructor made them; the rest is shared.
        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v is null || v is string || v is Delegate)
                return v;
            if (v is Object o)
                return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType)
                return v;
            if (map.TryGetValue(v, out object done))
                return done;
            if (v is Array a && a.Rank == 1)
            {
                Type et = t.GetElementType();
                if (et.IsValueType || et == typeof(string))
                    return a.Clone();
                Array n = Array.CreateInstance(et, a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++)
                    n.SetValue(Element(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                map[v] = n;
                foreach (object x in (IList)v)
                    n.Add(Element(x, map));
                return n;
            }
            if (t.Namespace != null && t.Namespace.StartsWith("System.Collections"))
                return Fresh;
            if (t.Assembly == typeof(Object).Assembly && t.IsDefined(typeof(SerializableAttribute), false))
            {
                object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                map[v] = n;
                CopyFields(v, n, t, map);
                return n;
            }
            // Any other reference, such as an instance of a class without [Serializable] or from
            // another assembly, ends up shared by original and copy; Unity would not serialize
            // such a field, so its clone would not point at the original's object.
            return v;
        }

        static object Element(object x, Dictionary<object, object> map)
        {
            object r = Remap(x, map);
            return r == Fresh ? x : r;
        }
    }

    public class YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal object wait;
        internal double resumeAt;
        internal int frame;
        internal bool endOfFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
