// Stand-in for the Unity engine (UnityEngine): EngineLoop, the frame driver (lifecycle calls, coroutines, Invoke, Destroy, scenes) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time, s_Realtime;
        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Advances by each Step's dt, counting simulated seconds however long a Step really takes,
        /// unlike Unity, which reads the wall clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)s_Realtime; } }
        /// <summary>
        /// No smoothing: it equals deltaTime, where Unity gives a smoothed average of recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        /// <summary>
        /// No Step calls FixedUpdate, so this value drives nothing here; Unity calls FixedUpdate
        /// every fixedDeltaTime of game time.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>The host's driver: runs frames on a simulated clock.</summary>
    public static class EngineLoop
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> s_DelayedDestroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static int s_AssetDepth;
        static string s_PendingScene;

        class InvokeEntry { public MonoBehaviour Owner; public string Method; public double Due; public float Repeat; }

        // Unity's main-thread SynchronizationContext: an await begun in a frame resumes in a later frame, on the engine's
        // thread. Reset starts a new one, so a continuation of an earlier run never reaches the next.
        sealed class FrameContext : System.Threading.SynchronizationContext
        {
            internal readonly System.Collections.Concurrent.ConcurrentQueue<Action> Posted = new System.Collections.Concurrent.ConcurrentQueue<Action>();
            public override void Post(System.Threading.SendOrPostCallback d, object state) { Posted.Enqueue(() => d(state)); }
        }
        static FrameContext s_Context = new FrameContext();

        public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Live scene objects (not assets), in creation order.</summary>
        public static IEnumerable<GameObject> SceneObjects { get { return s_Objects.Where(g => !g.m_Destroyed).ToArray(); } }

        /// <summary>SceneManager.LoadScene(name) destroys the roots not kept by DontDestroyOnLoad, then calls build.</summary>
        public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

        /// <summary>GameObjects created inside this scope are assets (prefab templates): no lifecycle calls.</summary>
        public static IDisposable AssetScope() { s_AssetDepth++; return new Scope(); }
        sealed class Scope : IDisposable
        {
            bool m_Disposed;
            public void Dispose() { if (!m_Disposed) { m_Disposed = true; s_AssetDepth--; } }
        }
        internal static bool InAssetScope { get { return s_AssetDepth > 0; } }

        /// <summary>Destroys every object at once (OnDisable and OnDestroy, as Destroy does), time to 0, reloads PlayerPrefs, clears the Resources cache.</summary>
        public static void Reset()
        {
            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed) DestroyNow(go);
            foreach (var go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (var c in go.m_Components) c.m_Destroyed = true;
            }
            s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear();
            s_DestroyQueue.Clear(); s_DelayedDestroys.Clear();
            s_PendingScene = null; s_AssetDepth = 0;
            Time.s_Time = Time.s_Realtime = 0;
            Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.frameCount = 0; Time.timeScale = 1f;
            Input.ResetState();
            GUIInput.ResetState();
            PlayerPrefs.Reload();
            Resources.ClearCache();
            Camera.s_Fallback = null;
            s_Context = new FrameContext();
        }

        /// <summary>One frame: time, Start, Update, await continuations, coroutines, Invoke timers, LateUpdate, OnGUI, end of frame, destroys, scene load.</summary>
        public static void Step(float dt = 1f / 30f)
        {
            var outerContext = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(s_Context);
            Input.BeginFrame();
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.s_Time += Time.deltaTime;
            Time.s_Realtime += dt;
            Time.frameCount++;

            RunStarts();
            CallAll("Update");
            for (int n = s_Context.Posted.Count; n > 0 && s_Context.Posted.TryDequeue(out Action posted); n--)
            {
                try { posted(); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
            ResumeCoroutines(false);
            RunInvokes();
            CallAll("LateUpdate");
            GUIInput.BeginPass();
            CallAll("OnGUI");
            GUIInput.EndPass();
            ResumeCoroutines(true);
            ProcessDestroys();
            LoadPendingScene();
            Input.EndFrame();
            System.Threading.SynchronizationContext.SetSynchronizationContext(outerContext);
        }

        /// <summary>Runs frames of dt until `seconds` of simulated time have passed.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            int frames = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < frames; i++) Step(dt);
        }

        /// <summary>App to background (true) and back (false): OnApplicationPause and OnApplicationFocus on every live component.</summary>
        public static void SetPaused(bool paused)
        {
            var live = s_Behaviours.Where(b => !b.m_Destroyed).ToArray();
            string first = paused ? "OnApplicationPause" : "OnApplicationFocus", second = paused ? "OnApplicationFocus" : "OnApplicationPause";
            foreach (var b in live) if (!b.m_Destroyed) Call(b, first, first == "OnApplicationPause" ? paused : !paused);
            foreach (var b in live) if (!b.m_Destroyed) Call(b, second, second == "OnApplicationPause" ? paused : !paused);
        }

        // ---- objects and lifecycle ----
        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static void MakeLive(GameObject root)
        {
            void Mark(GameObject g)
            {
                g.m_IsAsset = false;
                s_Objects.Add(g);
                foreach (Transform c in g.transform) Mark(c.gameObject);
            }
            Mark(root);
            RefreshTree(root);
        }

        internal static void RefreshTree(GameObject go)
        {
            if (go.m_IsAsset || go.m_Destroyed) return;
            foreach (var c in go.m_Components.ToArray()) RefreshComponent(c);
            foreach (Transform child in go.transform) RefreshTree(child.gameObject);
        }

        // Awake on first activation, then OnEnable/OnDisable to match activeInHierarchy && enabled.
        internal static void RefreshComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || mb.m_Destroyed || mb.m_GameObject.m_IsAsset) return;
            var go = mb.m_GameObject;
            bool active = go.activeInHierarchy;
            if (active && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                s_Behaviours.Add(mb);
                Call(mb, "Awake");
                if (mb.m_Destroyed) return;
                active = go.activeInHierarchy;
            }
            bool want = active && mb.m_Enabled;
            if (want && !mb.m_OnEnabled) { mb.m_OnEnabled = true; Call(mb, "OnEnable"); }
            else if (!want && mb.m_OnEnabled) { mb.m_OnEnabled = false; Call(mb, "OnDisable"); }
            if (!go.activeInHierarchy) StopCoroutines(mb, co => true);
        }

        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Started || !mb.m_OnEnabled || mb.m_Destroyed) continue;
                    mb.m_Started = any = true;
                    if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (var mb in s_Behaviours.ToArray())
                if (mb.m_Started && mb.m_OnEnabled && !mb.m_Destroyed) Call(mb, message);
        }

        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            string key = type.AssemblyQualifiedName + ":" + name + ":" + paramCount;
            lock (s_Methods)
            {
                if (s_Methods.TryGetValue(key, out var m)) return m;
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == paramCount && !x.IsGenericMethodDefinition);
                return s_Methods[key] = m;
            }
        }

        static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null); }
            catch (Exception e) { Debug.LogException(e); return null; }
        }

        internal static bool CallMessage(MonoBehaviour mb, string name, object value)
        {
            if (FindMethod(mb.GetType(), name, 1) != null) { Call(mb, name, value); return true; }
            if (FindMethod(mb.GetType(), name, 0) != null) { Call(mb, name); return true; }
            return false;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.m_Destroyed || owner.m_GameObject.m_IsAsset || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Root = routine };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var co in s_Coroutines) if (co.m_Owner == (object)owner && match(co)) co.m_Done = true;
        }

        // Runs a coroutine until its next wait; a yielded IEnumerator runs nested, at once.
        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.m_Done = true; return; }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count > 0) continue;
                    co.m_Done = true;
                    foreach (var waiter in s_Coroutines.ToArray()) // a coroutine waiting on this one goes on at once
                        if (waiter.m_Wait == co && !waiter.m_Done) Advance(waiter);
                    return;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                co.m_Wait = y;
                co.m_YieldFrame = Time.frameCount;
                if (y is WaitForSeconds ws) co.m_ResumeAt = Time.s_Time + ws.m_Seconds;
                return;
            }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy) { co.m_Done = true; continue; }
                if (Ready(co, endOfFrame)) Advance(co);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is Coroutine inner) return inner.m_Done;
            if (co.m_YieldFrame >= Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.s_Time + 1e-5 >= co.m_ResumeAt;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = Time.s_Time + time, Repeat = repeat });
        }
        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(e => e.Owner == (object)owner && (method == null || e.Method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Any(e => e.Owner == (object)owner && (method == null || e.Method == method));
        }
        static void RunInvokes()
        {
            foreach (var e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e)) continue;
                if (e.Owner.m_Destroyed) { s_Invokes.Remove(e); continue; }
                if (Time.s_Time + 1e-5 < e.Due) continue;
                if (e.Repeat < 0f) s_Invokes.Remove(e); else e.Due += e.Repeat;
                if (FindMethod(e.Owner.GetType(), e.Method, 0) == null)
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                else Call(e.Owner, e.Method);
            }
        }

        // ---- Destroy ----
        internal static void QueueDestroy(Object obj, float t)
        {
            if (t > 0f) s_DelayedDestroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
            else if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
        }

        static void ProcessDestroys()
        {
            var due = s_DelayedDestroys.Where(d => Time.s_Time + 1e-5 >= d.Value).ToArray();
            s_DelayedDestroys.RemoveAll(d => Time.s_Time + 1e-5 >= d.Value);
            foreach (var d in due) QueueDestroy(d.Key, 0f);
            while (s_DestroyQueue.Count > 0)
            {
                var o = s_DestroyQueue[0];
                s_DestroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.m_Destroyed) return;
            if (o is GameObject go) DestroyGameObject(go);
            else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
            else if (o is Component c)
            {
                DestroyCallbacks(c);
                c.m_GameObject.m_Components.RemoveAll(x => ReferenceEquals(x, c));
                c.m_Destroyed = true;
            }
            else o.m_Destroyed = true;
        }

        static readonly HashSet<GameObject> s_Dying = new HashSet<GameObject>();
        static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed || !s_Dying.Add(go)) return;
            foreach (var c in go.m_Components.ToArray()) DestroyCallbacks(c);
            foreach (Transform child in go.transform) DestroyGameObject(child.gameObject);
            go.transform.Detach();
            s_Objects.RemoveAll(g => ReferenceEquals(g, go));
            foreach (var c in go.m_Components) c.m_Destroyed = true;
            go.m_Destroyed = true;
            s_Dying.Remove(go);
        }

        static void DestroyCallbacks(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.m_Destroyed) return;
            if (mb.m_OnEnabled) { mb.m_OnEnabled = false; Call(mb, "OnDisable"); }
            if (mb.m_Awoken) Call(mb, "OnDestroy");
            s_Behaviours.RemoveAll(b => ReferenceEquals(b, mb));
            StopCoroutines(mb, co => true);
            CancelInvokes(mb, null);
        }

        // ---- scenes ----
        internal static void RequestScene(string name) { s_PendingScene = name; }

        static void LoadPendingScene()
        {
            if (s_PendingScene == null) return;
            string name = s_PendingScene;
            s_PendingScene = null;
            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.transform.parent == null && !go.m_KeepOnLoad) DestroyNow(go);
            if (s_Scenes.TryGetValue(name, out var build)) build();
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
        }
    }
}
