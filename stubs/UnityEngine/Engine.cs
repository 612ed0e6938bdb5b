// Stand-in for the Unity engine (player loop and host API): the engine can't be had here; the host drives frames and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        static string s_dataFolder;

        public static string DataFolder
        {
            get
            {
                if (s_dataFolder == null) DataFolder = Path.Combine(Path.GetTempPath(), "engine-data");
                return s_dataFolder;
            }
            set
            {
                s_dataFolder = Path.GetFullPath(value);
                foreach (string d in new[] { "", "persistent", "cache", "data", "streaming" })
                    Directory.CreateDirectory(Path.Combine(s_dataFolder, d));
                PlayerPrefs.Reload();
            }
        }

        public static string ResourcesFolder { get; set; }
        public static Func<string, GameObject> SceneBuilder { get; set; }

        public static void LoadScene(string name) { Engine.LoadSceneNow(name, false); }
        public static void RunFrames(int n) { for (int i = 0; i < n && !Engine.s_quit; i++) Engine.Frame(); }

        public static int RunUntilQuit(int maxFrames)
        {
            int n = 0;
            while (n < maxFrames && !Engine.s_quit) { Engine.Frame(); n++; }
            return n;
        }

        public static bool QuitRequested { get { return Engine.s_quit; } }

        // The device pausing / resuming the app: OnApplicationPause(paused) and OnApplicationFocus(!paused) on the scripts.
        public static void Pause(bool paused)
        {
            Engine.Broadcast("OnApplicationPause", paused);
            Engine.Broadcast("OnApplicationFocus", !paused);
        }

        public static void Reset() { Engine.ResetAll(); }

        // Requests meant for other hosts go to GAME_SERVER_URL; without it nothing leaves this machine.
        // A plug-in's HTTP transfer finishes before the next frame, as the engine's own do.
        public static void WaitBeforeNextFrame(System.Threading.Tasks.Task task) { Engine.AddWait(task); }
        public static string RedirectUrl(string url)
        {
            Uri u;
            if (!Uri.TryCreate(url, UriKind.Absolute, out u)) return url;
            if (u.Scheme != "http" && u.Scheme != "https") return url;
            if (u.IsLoopback) return url;
            string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (string.IsNullOrEmpty(server)) throw new InvalidOperationException("no network here: " + u.Scheme + "://" + u.Authority + " is not reachable (GAME_SERVER_URL is not set)");
            Uri s = new Uri(server);
            if (!s.IsLoopback) throw new InvalidOperationException("no network here: GAME_SERVER_URL must point at this machine");
            return s.Scheme + "://" + s.Authority + u.PathAndQuery;
        }
    }

    internal static class Engine
    {
        internal const float FrameTime = 1f / 30f;

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_startQueue = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly HashSet<Object> s_dontDestroy = new HashSet<Object>();
        static readonly List<Object> s_assets = new List<Object>();
        internal static readonly List<Action> s_mainThread = new List<Action>();
        internal static bool s_quit;
        static bool s_quitSent;
        internal static bool s_inFrame;
        static string s_pendingScene; static bool s_pendingAdditive; static AsyncOperation s_pendingOp;
        static readonly List<KeyValuePair<string, AsyncOperation>> s_asyncLoads = new List<KeyValuePair<string, AsyncOperation>>();

        class InvokeEntry { public MonoBehaviour target; public string method; public float due; public float repeat; }

        // Object's == treats every destroyed object as null, so lists of objects are searched by reference.
        internal static int IndexRef<T>(List<T> list, T item) where T : class
        {
            for (int i = 0; i < list.Count; i++) if (ReferenceEquals(list[i], item)) return i;
            return -1;
        }
        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = IndexRef(list, item);
            if (i >= 0) list.RemoveAt(i);
        }

        // --- registry ---------------------------------------------------------------------
        internal static void Register(GameObject go) { s_objects.Add(go); }
        internal static void RegisterAsset(Object o) { s_assets.Add(o); }
        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            s_behaviours.Add(mb); mb.m_registered = true;
            if (s_defer) s_deferred.Add(mb);
        }

        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            foreach (GameObject g in s_objects.ToArray()) if (!g.m_destroyed) yield return g;
        }

        internal static int RootIndex(Transform t)
        {
            int i = 0;
            foreach (GameObject g in s_objects)
            {
                if (g.m_transform.m_parent != null || g.m_destroyed) continue;
                if (g.m_transform == t) return i;
                i++;
            }
            return 0;
        }

        internal static List<Object> AllObjectsOfType(Type type, bool includeInactive)
        {
            List<Object> r = new List<Object>();
            foreach (GameObject g in s_objects.ToArray())
            {
                if (g.m_destroyed || (!includeInactive && !g.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(g)) r.Add(g);
                foreach (Component c in g.m_components)
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) r.Add(c);
            }
            foreach (Object a in s_assets)
                if (!a.m_destroyed && type.IsInstanceOfType(a)) r.Add(a);
            return r;
        }

        // --- lifecycle --------------------------------------------------------------------
        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || c.m_gameObject.m_isTemplate) return;
            s_behaviours.Add(mb);
            mb.m_registered = true;
            if (s_defer) { s_deferred.Add(mb); return; }
            Sync(mb);
        }

        // While the host builds a scene, Awake/OnEnable wait until the whole scene is there, as on a scene load.
        static bool s_defer;
        static readonly List<MonoBehaviour> s_deferred = new List<MonoBehaviour>();

        // Brings one behaviour's Awake/OnEnable/OnDisable state in line with its object's state.
        static void Sync(MonoBehaviour mb)
        {
            if (mb.m_destroyed || s_defer) return;
            GameObject go = mb.m_gameObject;
            bool active = go.activeInHierarchy;
            if (active && !mb.m_awakeCalled)
            {
                mb.m_awakeCalled = true;
                Messages.CallLifecycle(mb, "Awake");
                if (mb.m_destroyed) return;
                active = go.activeInHierarchy;
            }
            bool shouldRun = active && mb.m_enabled;
            if (shouldRun && !mb.m_onEnableCalled)
            {
                mb.m_onEnableCalled = true;
                if (!mb.m_startCalled && !mb.m_startQueued) { mb.m_startQueued = true; s_startQueue.Add(mb); }
                Messages.CallLifecycle(mb, "OnEnable");
            }
            else if (!shouldRun && mb.m_onEnableCalled)
            {
                mb.m_onEnableCalled = false;
                Messages.CallLifecycle(mb, "OnDisable");
            }
            if (!go.activeInHierarchy) StopCoroutines(mb, c => true);
        }

        static void SyncTree(GameObject go)
        {
            if (go.m_destroyed || go.m_isTemplate) return;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) Sync(mb);
            }
            foreach (Transform t in go.m_transform.m_children.ToArray()) SyncTree(t.m_gameObject);
        }

        internal static void Activated(GameObject go) { SyncTree(go); }
        internal static void Deactivating(GameObject go) { go.m_activeSelf = false; SyncTree(go); }
        internal static void ParentChanged(GameObject go, bool wasActive)
        {
            if (wasActive != go.activeInHierarchy) SyncTree(go);
        }
        internal static void OnBehaviourEnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null && b.m_gameObject != null && !b.m_gameObject.m_isTemplate && mb.m_registered) Sync(mb);
        }

        static void RunStarts()
        {
            while (s_startQueue.Count > 0)
            {
                MonoBehaviour[] q = s_startQueue.ToArray();
                s_startQueue.Clear();
                foreach (MonoBehaviour mb in q)
                {
                    mb.m_startQueued = false;
                    if (mb.m_destroyed || mb.m_startCalled) continue;
                    if (!mb.m_enabled || !mb.m_gameObject.activeInHierarchy) continue; // queued again on OnEnable
                    mb.m_startCalled = true;
                    Messages.CallLifecycle(mb, "Start");
                }
            }
        }

        static void CallAll(string method)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (mb.m_destroyed || !mb.m_startCalled || !mb.m_enabled || !mb.m_gameObject.activeInHierarchy) continue;
                if (!Messages.Has(mb.GetType(), method)) continue;
                Messages.CallLifecycle(mb, method);
            }
        }

        // Cameras render (nothing is drawn): the scripts on an enabled camera's object get OnPreRender and OnPostRender.
        static void RenderCameras()
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (mb.m_destroyed || !mb.m_startCalled || !mb.m_enabled || !mb.m_gameObject.activeInHierarchy) continue;
                Camera cam = mb.m_gameObject.GetComponent<Camera>();
                if (cam == null || !cam.enabled) continue;
                if (Messages.Has(mb.GetType(), "OnPreRender")) Messages.CallLifecycle(mb, "OnPreRender");
                if (!mb.m_destroyed && Messages.Has(mb.GetType(), "OnPostRender")) Messages.CallLifecycle(mb, "OnPostRender");
            }
        }

        internal static void Broadcast(string method, object arg)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (mb.m_destroyed || !mb.m_gameObject.activeInHierarchy) continue;
                if (!Messages.Has(mb.GetType(), method)) continue;
                if (arg == null) Messages.CallLifecycle(mb, method);
                else Messages.CallLifecycle(mb, method, arg);
            }
        }

        // --- frame ------------------------------------------------------------------------
        static float s_fixedAccum;

        internal static void Frame()
        {
            s_inFrame = true;
            try
            {
                Time.BeginFrame();
                FinishTransfers();
                RunMainThreadWork();
                RunStarts();
                s_fixedAccum += Time.deltaTime;
                int fixedSteps = 0;
                // At most ten FixedUpdate steps run in one frame, and any time left over stays in
                // the accumulator for later frames; Unity instead bounds the catch-up through
                // Time.maximumDeltaTime, not through a count of steps.
                while (s_fixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f && fixedSteps < 10)
                {
                    s_fixedAccum -= Time.fixedDeltaTime;
                    fixedSteps++;
                    CallAll("FixedUpdate");
                }
                CallAll("Update");
                RunInvokes();
                RunCoroutines(false);
                RunStarts();
                CallAll("LateUpdate");
                RenderCameras();
                RunCoroutines(true);
                // Delayed destroys are carried out here, after the cameras' render callbacks and
                // the end-of-frame coroutines; Unity finishes them after the Update loop but
                // before rendering.
                RunDestroys(false);
                AdvanceAsyncLoads();
            }
            finally { s_inFrame = false; }
            if (s_quit && !s_quitSent)
            {
                s_quitSent = true;
                Broadcast("OnApplicationQuit", null);
                return;
            }
            if (s_pendingScene != null)
            {
                string name = s_pendingScene; bool additive = s_pendingAdditive; AsyncOperation op = s_pendingOp;
                s_pendingScene = null; s_pendingOp = null;
                LoadSceneNow(name, additive);
                if (op != null) { op.m_progress = 1f; op.m_isDone = true; }
            }
        }

        static void RunMainThreadWork()
        {
            Action[] work;
            lock (s_mainThread) { work = s_mainThread.ToArray(); s_mainThread.Clear(); }
            foreach (Action a in work)
            {
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
        }

        // --- coroutines -------------------------------------------------------------------
        internal static void StartCoroutine(Coroutine c)
        {
            s_coroutines.Add(c);
            Step(c);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
                if (c.m_owner == owner && !c.m_done && match(c)) { c.m_done = true; s_coroutines.Remove(c); }
        }

        static void Step(Coroutine c)
        {
            c.m_wait = null;
            while (!c.m_done)
            {
                if (c.m_owner.m_destroyed) { Finish(c); return; }
                IEnumerator top = c.m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (c.m_done) return; // stopped from inside
                if (!moved)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator)
                {
                    c.m_stack.Push((IEnumerator)cur);
                    continue;
                }
                Coroutine inner = cur as Coroutine;
                if (inner != null && inner.m_done) continue;
                c.m_wait = cur;
                c.m_waitFrame = Time.frameCount;
                c.m_waitAtEnd = s_endPhase;
                WaitForSeconds ws = cur as WaitForSeconds;
                if (ws != null) c.m_waitUntil = Time.time + ws.m_Seconds;
                if (cur == null) c.m_wait = s_nullWait;
                return;
            }
        }

        static readonly object s_nullWait = new object();
        static bool s_endPhase;

        static void Finish(Coroutine c)
        {
            c.m_done = true;
            s_coroutines.Remove(c);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.m_wait;
            if (w is WaitForEndOfFrame) return endOfFrame && !(c.m_waitFrame == Time.frameCount && c.m_waitAtEnd);
            if (endOfFrame) return false;
            if (w == s_nullWait || w == null) return Time.frameCount > c.m_waitFrame;
            if (w is WaitForSeconds) return Time.time >= c.m_waitUntil && Time.frameCount > c.m_waitFrame;
            Coroutine inner = w as Coroutine;
            if (inner != null) return inner.m_done;
            AsyncOperation op = w as AsyncOperation;
            if (op != null) return op.isDone;
            WWW www = w as WWW;
            if (www != null) return www.isDone;
            Networking.UnityWebRequestAsyncOperation rq = w as Networking.UnityWebRequestAsyncOperation;
            if (rq != null) return rq.isDone;
            return Time.frameCount > c.m_waitFrame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.m_done) continue;
                if (c.m_owner.m_destroyed || !c.m_owner.m_gameObject.activeInHierarchy) { Finish(c); continue; }
                if (Ready(c, endOfFrame))
                {
                    s_endPhase = endOfFrame;
                    try { Step(c); } finally { s_endPhase = false; }
                }
            }
        }

        // --- invoke -----------------------------------------------------------------------
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            s_invokes.Add(new InvokeEntry { target = mb, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            s_invokes.RemoveAll(e => e.target == mb && (method == null || e.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return s_invokes.Exists(e => e.target == mb && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (!s_invokes.Contains(e)) continue;
                if (e.target.m_destroyed) { s_invokes.Remove(e); continue; }
                if (Time.time < e.due) continue;
                if (e.repeat > 0f) e.due += e.repeat; else s_invokes.Remove(e);
                Messages.Call(e.target, e.method, null, false);
            }
        }

        // --- destroy ----------------------------------------------------------------------
        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.m_destroyed) return;
            s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void RunDestroys(bool all)
        {
            bool again = true;
            while (again)
            {
                again = false;
                for (int i = 0; i < s_destroyQueue.Count; i++)
                {
                    KeyValuePair<Object, float> kv = s_destroyQueue[i];
                    if (!all && kv.Value > Time.time) continue;
                    s_destroyQueue.RemoveAt(i);
                    DestroyNow(kv.Key);
                    again = true;
                    break;
                }
            }
        }

        internal static void MarkDontDestroy(Object target)
        {
            GameObject go = target as GameObject;
            Component c = target as Component;
            if (c != null) go = c.m_gameObject;
            // A component or a child object makes its whole root tree survive scene loads; Unity
            // honours DontDestroyOnLoad only for root objects or components on them, and warns
            // otherwise.
            if (go != null) s_dontDestroy.Add(go.m_transform.root.m_gameObject);
            else if (!ReferenceEquals(target, null)) s_dontDestroy.Add(target);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null) { DestroyGameObject(go); return; }
            Transform tr = obj as Transform;
            if (tr != null) { Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead."); return; }
            Component c = obj as Component;
            if (c != null)
            {
                DestroyComponent(c);
                if (c.m_gameObject != null) RemoveRef(c.m_gameObject.m_components, c);
                return;
            }
            ScriptableObject so = obj as ScriptableObject;
            if (so != null) { Messages.CallLifecycle(so, "OnDisable"); Messages.CallLifecycle(so, "OnDestroy"); }
            obj.m_destroyed = true;
            RemoveRef(s_assets, obj);
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_onEnableCalled) { mb.m_onEnableCalled = false; Messages.CallLifecycle(mb, "OnDisable"); }
                if (mb.m_awakeCalled) Messages.CallLifecycle(mb, "OnDestroy");
                StopCoroutines(mb, x => true);
                CancelInvoke(mb, null);
                RemoveRef(s_behaviours, mb); mb.m_registered = false;
            }
            c.m_destroyed = true;
        }

        static void CollectTree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform t in go.m_transform.m_children) CollectTree(t.m_gameObject, into);
        }

        static void DestroyGameObject(GameObject go)
        {
            List<GameObject> tree = new List<GameObject>();
            CollectTree(go, tree);
            foreach (GameObject g in tree)
            {
                if (g.m_destroyed) continue;
                foreach (Component c in g.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_onEnableCalled) { mb.m_onEnableCalled = false; Messages.CallLifecycle(mb, "OnDisable"); }
                }
            }
            foreach (GameObject g in tree)
            {
                if (g.m_destroyed) continue;
                foreach (Component c in g.m_components.ToArray())
                    if (!c.m_destroyed) DestroyComponent(c);
                g.m_destroyed = true;
                RemoveRef(s_objects, g);
                s_dontDestroy.Remove(g);
            }
            Transform p = go.m_transform.m_parent;
            if (p != null) RemoveRef(p.m_children, go.m_transform);
        }

        // --- scenes -----------------------------------------------------------------------
        internal static string s_sceneName = "";
        internal static int s_sceneIndex;
        static readonly List<string> s_sceneNames = new List<string>();

        internal static void RequestLoad(string name, bool additive, AsyncOperation op)
        {
            if (!s_inFrame && op == null && !s_loading) { LoadSceneNow(name, additive); return; }
            s_pendingScene = name; s_pendingAdditive = additive; s_pendingOp = op;
        }

        internal static AsyncOperation RequestLoadAsync(string name, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            s_asyncLoads.Add(new KeyValuePair<string, AsyncOperation>(name + (additive ? "\n+" : ""), op));
            Application.s_isLoadingLevel = true;
            return op;
        }

        static void AdvanceAsyncLoads()
        {
            foreach (KeyValuePair<string, AsyncOperation> kv in s_asyncLoads.ToArray())
            {
                AsyncOperation op = kv.Value;
                // An async load reports 0.9 progress after a single frame and, once activation is
                // allowed, completes with the next end-of-frame scene load; Unity's progress
                // follows the real loading work.
                if (op.m_progress < 0.9f) { op.m_progress = 0.9f; continue; }
                if (!op.allowSceneActivation || s_pendingScene != null) continue;
                s_asyncLoads.Remove(kv);
                bool additive = kv.Key.EndsWith("\n+");
                s_pendingScene = additive ? kv.Key.Substring(0, kv.Key.Length - 2) : kv.Key;
                s_pendingAdditive = additive; s_pendingOp = op;
            }
        }

        internal static int SceneCount { get { return s_sceneNames.Count; } }

        internal static string SceneNameAt(int index)
        {
            return index >= 0 && index < s_sceneNames.Count ? s_sceneNames[index] : null;
        }

        internal static int SceneIndexOf(string name)
        {
            int i = s_sceneNames.IndexOf(name);
            // Any scene name is accepted and gets the next free index the first time it is seen,
            // so indices follow load order; Unity takes build indices from the build settings and
            // refuses to load a scene that is not listed there.
            if (i < 0) { s_sceneNames.Add(name); i = s_sceneNames.Count - 1; }
            return i;
        }

        static bool s_loading;

        internal static void LoadSceneNow(string name, bool additive)
        {
            bool outer = !s_loading;
            s_loading = true;
            try { LoadSceneCore(name, additive); }
            finally { if (outer) s_loading = false; }
        }

        static void LoadSceneCore(string name, bool additive)
        {
            bool first = s_sceneName.Length == 0;
            if (!additive)
            {
                foreach (GameObject g in s_objects.ToArray())
                {
                    if (g.m_destroyed || g.m_transform.m_parent != null) continue;
                    if (s_dontDestroy.Contains(g)) continue;
                    DestroyGameObject(g);
                }
                s_destroyQueue.RemoveAll(kv => kv.Key.m_destroyed);
                s_sceneName = name;
                s_sceneIndex = SceneIndexOf(name);
                Time.LevelLoaded();
            }
            Application.s_isLoadingLevel = s_asyncLoads.Count > 0;
            // Each scene load writes a log line, which Unity does not do.
            Debug.Log("scene: " + name);
            Func<string, GameObject> builder = EngineHost.SceneBuilder;
            if (builder != null)
            {
                bool outerDefer = !s_defer;
                s_defer = true;
                try { builder(name); }
                catch (Exception e) { Debug.LogException(e); }
                finally
                {
                    if (outerDefer)
                    {
                        s_defer = false;
                        MonoBehaviour[] list = s_deferred.ToArray();
                        s_deferred.Clear();
                        foreach (MonoBehaviour mb in list) Sync(mb);
                    }
                }
            }
            if (!additive && !first) Broadcast("OnLevelWasLoaded", s_sceneIndex);
        }

        // --- reset ------------------------------------------------------------------------
        internal static void ResetAll()
        {
            foreach (GameObject g in s_objects.ToArray())
                if (!g.m_destroyed && g.m_transform.m_parent == null) DestroyGameObject(g);
            foreach (GameObject g in s_objects.ToArray()) if (!g.m_destroyed) DestroyGameObject(g);
            s_objects.Clear(); s_behaviours.Clear(); s_startQueue.Clear(); s_coroutines.Clear();
            s_invokes.Clear(); s_destroyQueue.Clear(); s_dontDestroy.Clear(); s_assets.Clear();
            s_asyncLoads.Clear(); s_transfers.Clear();
            lock (s_mainThread) s_mainThread.Clear();
            s_pendingScene = null; s_pendingOp = null; s_loading = false; s_defer = false; s_deferred.Clear();
            s_quit = false; s_quitSent = false; s_sceneName = ""; s_sceneIndex = 0; s_sceneNames.Clear();
            s_fixedAccum = 0f;
            Application.s_isLoadingLevel = false;
            Time.ResetTime();
            Resources.ClearCache();
            PlayerPrefs.Reload();
            Application.ClearLogCallbacks();
        }

        internal static void Post(Action a) { lock (s_mainThread) s_mainThread.Add(a); }

        // HTTP transfers run on background tasks; each one started in a frame is finished (waited for, up to a
        // time limit) at the start of the next frame, so the game sees it complete one frame later.
        static readonly List<KeyValuePair<System.Threading.Tasks.Task<HttpResult>, Action<HttpResult>>> s_transfers =
            new List<KeyValuePair<System.Threading.Tasks.Task<HttpResult>, Action<HttpResult>>>();

        internal static void AddTransfer(System.Threading.Tasks.Task<HttpResult> task, Action<HttpResult> done)
        {
            s_transfers.Add(new KeyValuePair<System.Threading.Tasks.Task<HttpResult>, Action<HttpResult>>(task, done));
        }

        // Transfers of the plug-in stand-ins (UniWeb), waited for in the same way.
        static readonly List<System.Threading.Tasks.Task> s_waits = new List<System.Threading.Tasks.Task>();
        internal static void AddWait(System.Threading.Tasks.Task task) { lock (s_waits) s_waits.Add(task); }

        static void FinishTransfers()
        {
            System.Threading.Tasks.Task[] waits;
            lock (s_waits) { waits = s_waits.ToArray(); s_waits.Clear(); }
            foreach (var w in waits)
                try { w.Wait(TimeSpan.FromSeconds(90)); } catch (Exception) { }
            if (s_transfers.Count == 0) return;
            var list = s_transfers.ToArray();
            s_transfers.Clear();
            foreach (var kv in list)
            {
                HttpResult r;
                try { r = kv.Key.Wait(TimeSpan.FromSeconds(90)) ? kv.Key.Result : new HttpResult { networkError = "Request timeout" }; }
                catch (Exception e) { r = new HttpResult { networkError = e.Message }; }
                try { kv.Value(r); } catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
