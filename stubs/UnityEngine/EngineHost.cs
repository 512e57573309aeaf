// Stand-in for the engine player's side: scene building, the frame loop, lifecycle calls, destroy, input feed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Hooks
    {
        internal MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit;
    }

    internal sealed class Invocation
    {
        internal MonoBehaviour owner;
        internal MethodInfo method;
        internal double at;
        internal int minFrame;
        internal bool cancelled;
    }

    public static class EngineHost
    {
        public static TextWriter Log = Console.Out;
        public static bool LogActivation = true;
        public static int Exceptions;
        public static bool QuitRequested { get; set; }
        public static string RequestedScene { get; set; }

        static string s_dataPath;
        public static string DataPath
        {
            get { return s_dataPath ?? (s_dataPath = FindDataPath()); }
            set { s_dataPath = value; }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Component> tickers = new List<Component>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
        static readonly Dictionary<Type, Hooks> s_hooks = new Dictionary<Type, Hooks>();
        static List<MonoBehaviour> s_cloning;
        static bool building;
        internal static double now;
        internal static bool inEndOfFrame;

        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static string FindDataPath()
        {
            var env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
            if (!string.IsNullOrEmpty(env)) return env.Replace('\\', '/');
            for (var d = new DirectoryInfo(Path.GetDirectoryName(typeof(EngineHost).Assembly.Location)); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(Path.Combine(d.FullName, "Assets"), "StreamingAssets")))
                    return Path.Combine(d.FullName, "Assets").Replace('\\', '/');
            return (Directory.GetCurrentDirectory() + "/Assets").Replace('\\', '/');
        }

        public static void BeginScene() { building = true; }

        public static void EndScene()
        {
            building = false;
            var list = deferred.ToArray();
            deferred.Clear();
            foreach (var mb in list)
            {
                // All deferred Awake calls run before any OnEnable; Unity instead calls each
                // script's OnEnable right after its own Awake.
                if (mb.destroyed || mb.awoken || !mb.m_gameObject.activeInHierarchy) continue;
                mb.awoken = true;
                Call(mb, mb.hooks.Awake, null);
            }
            foreach (var mb in list) Refresh(mb);
        }

        public static void Frame(float dt = 0.02f)
        {
            Time.s_frame++;
            Time.s_delta = dt;
            now += dt;
            Input.NextFrame();
            foreach (var op in operations.ToArray()) op.Advance();
            operations.RemoveAll(o => o.isDone);
            var snap = behaviours.ToArray();
            foreach (var mb in snap)
            {
                if (!mb.live || mb.started || mb.destroyed) continue;
                mb.started = true;
                Call(mb, mb.hooks.Start, null);
            }
            // FixedUpdate runs exactly once per Frame whatever dt is; Unity runs it zero or more
            // times on a fixed timestep.
            foreach (var mb in snap) if (mb.live && mb.started && !mb.destroyed) Call(mb, mb.hooks.FixedUpdate, null);
            foreach (var mb in snap) if (mb.live && mb.started && !mb.destroyed) Call(mb, mb.hooks.Update, null);
            RunRoutines(false);
            RunInvokes();
            foreach (var mb in snap) if (mb.live && mb.started && !mb.destroyed) Call(mb, mb.hooks.LateUpdate, null);
            inEndOfFrame = true;
            RunRoutines(true);
            inEndOfFrame = false;
            foreach (var c in tickers.ToArray()) if (!c.destroyed) c.Tick(dt);
            foreach (var d in doomed.ToArray())
            {
                if (now + 1e-5 < d.Value) continue;
                doomed.Remove(d);
                DestroyNow(d.Key);
            }
        }

        public static void FeedKeys(params KeyCode[] keys) { foreach (var k in keys) Input.pending.Add(k); }

        public static void FeedMouse(Vector3 position, int button = 0)
        {
            Input.s_mouse = position;
            if (button >= 0) Input.pending.Add(KeyCode.Mouse0 + button);
        }

        public static void FillPlaceholders(Component c)
        {
            for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(Declared))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (f.GetValue(c) != null) continue;
                    var ft = f.FieldType;
                    object v = null;
                    if (ft == typeof(GameObject)) v = NewPlaceholder(f.Name);
                    else if (ft == typeof(Transform)) v = NewPlaceholder(f.Name).transform;
                    else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract) v = NewPlaceholder(f.Name).AddComponent(ft);
                    else if (ft == typeof(AnimationCurve)) v = new AnimationCurve();
                    else if (ft == typeof(Events.UnityEvent)) v = new Events.UnityEvent();
                    if (v != null) f.SetValue(c, v);
                }
        }

        public static void Reset()
        {
            foreach (var go in objects)
            {
                // Objects are only marked destroyed, with no OnDisable or OnDestroy, unlike a
                // Unity scene unload, which calls both.
                go.destroyed = true;
                foreach (var c in go.comps) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            tickers.Clear();
            routines.Clear();
            operations.Clear();
            invokes.Clear();
            doomed.Clear();
            deferred.Clear();
            building = false;
            now = 0;
            Time.s_frame = 0;
            Time.s_delta = 0;
            Input.Clear();
            QuitRequested = false;
            RequestedScene = null;
            Exceptions = 0;
            Resources.cache.Clear();
            PlayerPrefs.prefs = null;
            Screen.SetResolution(1280, 720, false);
            SceneManagement.SceneManager.active = "";
        }

        internal static GameObject NewPlaceholder(string name)
        {
            var g = new GameObject(name);
            g.placeholder = true;
            return g;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            go.scene = building;
        }

        internal static void Added(Component c)
        {
            if (c is AudioSource || c is Video.VideoPlayer) tickers.Add(c);
            var mb = c as MonoBehaviour;
            if (mb == null || c.m_gameObject.asset) return;
            Hooks h;
            if (!s_hooks.TryGetValue(c.GetType(), out h))
            {
                var t = c.GetType();
                s_hooks[t] = h = new Hooks
                {
                    Awake = Method(t, "Awake"), OnEnable = Method(t, "OnEnable"), Start = Method(t, "Start"),
                    Update = Method(t, "Update"), FixedUpdate = Method(t, "FixedUpdate"), LateUpdate = Method(t, "LateUpdate"),
                    OnDisable = Method(t, "OnDisable"), OnDestroy = Method(t, "OnDestroy"), OnApplicationQuit = Method(t, "OnApplicationQuit"),
                };
            }
            mb.hooks = h;
            behaviours.Add(mb);
            if (building) deferred.Add(mb);
            else if (s_cloning != null) s_cloning.Add(mb);
            else Refresh(mb);
        }

        internal static MethodInfo Method(Type t, string name)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        internal static void Refresh(MonoBehaviour mb)
        {
            var go = mb.m_gameObject;
            if (building || mb.destroyed || go == null || go.asset || mb.hooks == null) return;
            if (!mb.awoken)
            {
                if (!go.activeInHierarchy) return;
                mb.awoken = true;
                Call(mb, mb.hooks.Awake, null);
                if (mb.destroyed) return;
            }
            bool want = mb.m_enabled && go.activeInHierarchy;
            if (want == mb.live) return;
            mb.live = want;
            Call(mb, want ? mb.hooks.OnEnable : mb.hooks.OnDisable, null);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (var c in go.comps.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null) continue;
                if (!nowActive) StopRoutines(mb, null);
                Refresh(mb);
            }
            foreach (var ch in go.transform.children.ToArray())
                if (ch.m_gameObject.m_active) ActivationChanged(ch.m_gameObject, nowActive);
        }

        internal static void Call(object target, MethodInfo m, object[] args)
        {
            if (m == null) return;
            try
            {
                // Any hook returning an IEnumerator is started as a coroutine; Unity does this for
                // Start but not for Update, FixedUpdate or LateUpdate.
                var e = m.Invoke(target, args) as IEnumerator;
                if (e != null) ((MonoBehaviour)target).StartCoroutine(e);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            Exceptions++;
            var stack = e.StackTrace ?? "";
            int cut = stack.IndexOf("System.Reflection.", StringComparison.Ordinal);
            if (cut >= 0) stack = stack.Substring(0, Math.Max(0, stack.LastIndexOf('\n', cut)));
            Log.WriteLine("exception: " + e.GetType().Name + ": " + e.Message + "\n" + stack.TrimEnd());
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (var c in routines.ToArray()) if (c.Ready(endOfFrame)) c.Step();
            routines.RemoveAll(c => c.done);
        }

        internal static void StopRoutines(MonoBehaviour mb, IEnumerator routine)
        {
            foreach (var c in routines)
                if (c.owner == (object)mb && (routine == null || c.routine == routine)) c.done = true;
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float time)
        {
            var m = Method(mb.GetType(), name);
            if (m == null)
            {
                Log.WriteLine("error: Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new Invocation { owner = mb, method = m, at = now + time, minFrame = Time.s_frame + 1 });
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (inv.cancelled || Time.s_frame < inv.minFrame || now + 1e-5 < inv.at) continue;
                inv.cancelled = true;
                if (!inv.owner.destroyed) Call(inv.owner, inv.method, null);
            }
            invokes.RemoveAll(i => i.cancelled);
        }

        static void CancelInvokes(MonoBehaviour mb)
        {
            foreach (var inv in invokes) if (inv.owner == (object)mb) inv.cancelled = true;
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            doomed.Add(new KeyValuePair<Object, double>(obj, now + t));
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            var go = o as GameObject;
            var c = o as Component;
            if (go != null)
            {
                var p = go.transform.m_parent;
                if (p != null) p.children.Remove(go.transform);
                Teardown(go);
            }
            else if (c is Transform) Log.WriteLine("error: Destroying the transform component is not permitted.");
            else if (c != null)
            {
                Kill(c);
                if (c.m_gameObject != null) c.m_gameObject.comps.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Teardown(GameObject go)
        {
            foreach (var c in go.comps.ToArray()) Kill(c);
            foreach (var ch in go.transform.children.ToArray()) Teardown(ch.m_gameObject);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Kill(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopRoutines(mb, null);
                CancelInvokes(mb);
                if (mb.live)
                {
                    mb.live = false;
                    Call(mb, mb.hooks.OnDisable, null);
                }
                if (mb.awoken) Call(mb, mb.hooks.OnDestroy, null);
                behaviours.Remove(mb);
            }
            tickers.Remove(c);
            c.destroyed = true;
        }

        internal static void Quit()
        {
            QuitRequested = true;
            foreach (var mb in behaviours.ToArray())
                if (mb.awoken && !mb.destroyed && mb.m_gameObject.activeInHierarchy) Call(mb, mb.hooks.OnApplicationQuit, null);
        }

        internal static IEnumerable<Component> LiveComponents(Type t)
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.comps) if (!c.destroyed && t.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static Object Clone(Object original, Transform parent)
        {
            var srcGo = original as GameObject;
            var srcComp = original as Component;
            if (srcGo == null && srcComp == null)
            {
                var o = original.CloneRaw();
                o.name = original.name + "(Clone)";
                return o;
            }
            if (srcGo == null) srcGo = srcComp.m_gameObject;
            var map = new Dictionary<Object, Object>();
            var pending = new List<MonoBehaviour>();
            var prev = s_cloning;
            s_cloning = pending;
            GameObject copy;
            try
            {
                copy = CopyTree(srcGo, null, map);
            }
            finally
            {
                s_cloning = prev;
            }
            copy.name = srcGo.name + "(Clone)";
            foreach (var v in map.Values)
            {
                var c = v as Component;
                if (c == null) continue;
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(Declared))
                    {
                        var r = f.GetValue(c) as Object;
                        Object to;
                        // Only direct Object fields and Object arrays are remapped to the copies;
                        // references held in lists or nested objects still point at the original,
                        // whereas Unity's Instantiate remaps those too.
                        if (r != null && map.TryGetValue(r, out to)) f.SetValue(c, to);
                        var a = f.GetValue(c) as Object[];
                        if (a == null) continue;
                        a = (Object[])a.Clone();
                        for (int i = 0; i < a.Length; i++)
                            if (a[i] != null && map.TryGetValue(a[i], out to)) a[i] = to;
                        f.SetValue(c, a);
                    }
            }
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (var mb in pending) Refresh(mb);
            return srcComp == null ? copy : map[srcComp];
        }

        static GameObject CopyTree(GameObject src, GameObject parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, false);
            map[src] = g;
            map[src.transform] = g.transform;
            g.m_active = src.m_active;
            g.placeholder = src.placeholder;
            g.scene |= src.scene;
            g.tag = src.tag;
            g.layer = src.layer;
            if (parent != null)
            {
                g.transform.m_parent = parent.transform;
                parent.transform.children.Add(g.transform);
            }
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (var sc in src.comps)
            {
                if (sc is Transform || sc.destroyed) continue;
                var c = (Component)Activator.CreateInstance(sc.GetType(), true);
                for (var t = sc.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    if (t == typeof(MonoBehaviour)) continue;
                    // Every declared field, serialized or not, is copied by reference; Unity's
                    // Instantiate copies only serialized fields and duplicates nested lists and
                    // serializable classes rather than sharing them.
                    foreach (var f in t.GetFields(Declared)) f.SetValue(c, f.GetValue(sc));
                }
                map[sc] = c;
                g.Attach(c);
            }
            foreach (var ch in src.transform.children) CopyTree(ch.m_gameObject, g, map);
            return g;
        }
    }
}
