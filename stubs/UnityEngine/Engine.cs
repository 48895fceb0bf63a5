// Stand-in for the Unity player itself: the frame loop, the scripts' messages, coroutines, Invoke, scene loading and end-of-frame destruction.
// Not part of Unity's API: the start (example/) and the tests drive the game through it, as Unity's player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal sealed class SceneData
    {
        static int _nextHandle = 1;
        public readonly int Handle = _nextHandle++;
        public readonly string Name;
        public bool IsLoaded;
        public SceneData(string name) { Name = name; }
    }

    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<SceneData> _scenes = new List<SceneData>();
        static readonly List<(Object target, float time)> _destroyQueue = new List<(Object, float)>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<Invocation> _invocations = new List<Invocation>();
        static readonly List<LoadRequest> _loads = new List<LoadRequest>();
        static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        static SceneData _active, _loading;
        static readonly SceneData _dontDestroyOnLoad = new SceneData("DontDestroyOnLoad") { IsLoaded = true };
        static int _suspended;

        /// <summary>Set by Application.Quit: the start ends its loop.</summary>
        public static bool QuitRequested { get; internal set; }

        static Engine() { Reset(); }

        #region Driving the player
        /// <summary>Registers the method that builds a scene's objects, as the scene file would hold them.</summary>
        public static void RegisterScene(string name, Action builder) { _builders[name] = builder; }

        public static bool IsSceneRegistered(string name) { return name != null && _builders.ContainsKey(name); }

        /// <summary>Creates a prefab asset: it is never awake, and Instantiate copies it into the scene.</summary>
        public static GameObject CreatePrefab(string name, bool rectTransform = true) { return new GameObject(name, true, rectTransform); }

        /// <summary>Builds objects as a scene load does: no messages until all has been built, then Awake and OnEnable.</summary>
        public static void Build(Action build)
        {
            int before = _objects.Count;
            _suspended++;
            try { build(); }
            finally { _suspended--; }
            if (_suspended == 0)
                foreach (var go in _objects.Skip(before).ToList()) Activate(go);
        }

        public static void Frames(int count) { for (int i = 0; i < count && !QuitRequested; i++) Step(); }

        /// <summary>One frame: loads, Start, FixedUpdate (one fixed step a frame), Update, Invoke, coroutines, LateUpdate, end of frame, then destruction.</summary>
        public static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            Rewired.ReInput.BeginFrame();
            ProcessLoads();
            StartPhase();
            SendToAll("FixedUpdate");
            SendToAll("Update");
            RunInvocations();
            RunCoroutines(false);
            SendToAll("LateUpdate");
            RunCoroutines(true);
            ProcessDestroyQueue();
        }

        /// <summary>Ends every object as quitting does (OnDisable, OnDestroy), then clears scenes, time and input for a fresh start.</summary>
        public static void Reset()
        {
            // No OnApplicationQuit is sent before these, though Unity's player sends it to every
            // script before quitting.
            foreach (var go in _objects.Where(g => !g._destroyed && g.transform.parent == null).ToList())
                try { DestroyNow(go); }
                catch (Exception e) { Debug.LogException(e); }
            foreach (var go in _objects) MarkDestroyed(go);
            _objects.Clear();
            _scenes.Clear();
            _destroyQueue.Clear();
            _coroutines.Clear();
            _invocations.Clear();
            _loads.Clear();
            _suspended = 0;
            _loading = null;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            Rewired.ReInput.Reset();
            _active = new SceneData("Untitled") { IsLoaded = true };
            _scenes.Add(_active);
        }
        #endregion

        #region Objects
        internal static void Register(GameObject go)
        {
            go._scene = _loading ?? _active;
            _objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects() { return _objects.Where(g => !g._destroyed && !g.IsAsset).ToList(); }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            var active = LiveObjects().Where(g => g.activeInHierarchy);
            // Asking for Object gives only active GameObjects here, while Unity also returns their
            // components and other loaded objects.
            if (type == typeof(GameObject) || type == typeof(Object)) return active.Cast<Object>();
            return active.SelectMany(g => g._components.Where(type.IsInstanceOfType)).Cast<Object>();
        }

        internal static GameObject Find(string path)
        {
            bool fromRoot = path.StartsWith("/");
            var parts = path.Trim('/').Split('/');
            foreach (var go in LiveObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                var t = go.transform;
                int i = parts.Length - 1;
                while (i > 0 && t.parent != null && t.parent.name == parts[i - 1]) { t = t.parent; i--; }
                if (i == 0 && (!fromRoot || t.parent == null)) return go;
            }
            return null;
        }

        internal static IEnumerable<GameObject> Roots(SceneData scene) { return LiveObjects().Where(g => g.transform.parent == null && g._scene == scene); }

        internal static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go._scene = _dontDestroyOnLoad;
        }
        #endregion

        #region Messages
        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (_messages.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
                if (found != null) break;
            }
            return _messages[(type, name)] = found;
        }

        internal static object Send(Object target, string name)
        {
            var method = FindMessage(target.GetType(), name);
            if (method == null) return null;
            try
            {
                return method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void ComponentAdded(Component component)
        {
            if (component is MonoBehaviour mb && _suspended == 0 && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb._awoken)
            {
                mb._awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb._enableSent && !mb._destroyed && mb.gameObject.activeInHierarchy)
            {
                mb._enableSent = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            if (_suspended > 0 || !go.activeInHierarchy) return;
            foreach (var mb in go._components.OfType<MonoBehaviour>().ToList()) Wake(mb);
            foreach (var child in go.transform._children.ToList())
                if (child.gameObject._activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            if (_suspended > 0) return;
            foreach (var mb in go._components.OfType<MonoBehaviour>().ToList())
            {
                StopCoroutines(mb, c => true);
                if (!mb._enableSent) continue;
                mb._enableSent = false;
                Send(mb, "OnDisable");
            }
            foreach (var child in go.transform._children.ToList())
                if (child.gameObject._activeSelf) Deactivate(child.gameObject);
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Activate(go);
            else if (wasActive && !now) Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!(behaviour is MonoBehaviour mb) || _suspended > 0 || !mb._awoken || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Wake(mb);
            else if (mb._enableSent)
            {
                mb._enableSent = false;
                Send(mb, "OnDisable");
            }
        }

        /// <summary>Sends a message to the awake scripts on an active object, and with children to those below it too.</summary>
        internal static void SendToScripts(GameObject go, string message, bool children)
        {
            if (_suspended > 0 || go == null || !go.activeInHierarchy) return;
            var scripts = children ? go.GetComponentsInChildren<MonoBehaviour>() : go.GetComponents<MonoBehaviour>();
            foreach (var mb in scripts)
                if (mb._awoken && !mb._destroyed) Send(mb, message);
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<MonoBehaviour>()).ToList();
        }

        static void StartPhase()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var pending = Running().Where(mb => mb._awoken && !mb._started && mb.enabled).ToList();
                if (pending.Count == 0) return;
                foreach (var mb in pending)
                {
                    if (mb._destroyed || mb._started || !mb.isActiveAndEnabled) continue;
                    mb._started = true;
                    if (Send(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
                }
            }
        }

        static void SendToAll(string message)
        {
            foreach (var mb in Running())
                if (mb._started && !mb._destroyed && mb.isActiveAndEnabled) Send(mb, message);
        }
        #endregion

        #region Coroutines and Invoke
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine);
            _coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in _coroutines.Where(c => c.Owner == (object)owner && which(c)).ToList()) c.Done = true;
            _coroutines.RemoveAll(c => c.Done);
        }

        static void Advance(Coroutine c)
        {
            while (!c.Done)
            {
                var top = c.Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.Done = true;
                    return;
                }
                if (!moved)
                {
                    c.Stack.Pop();
                    if (c.Stack.Count == 0) c.Done = true;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.Stack.Push(nested);
                    continue;
                }
                c.Wait = top.Current;
                c.YieldFrame = Time.frameCount;
                c.ResumeTime = top.Current is WaitForSeconds w ? Time.time + w.Seconds : 0f;
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.Wait)
            {
                case WaitForSeconds _: return Time.time >= c.ResumeTime - 1e-5f;
                case CustomYieldInstruction custom: return !custom.keepWaiting;
                case Coroutine other: return other.Done;
                case AsyncOperation operation: return operation.isDone;
                default: return Time.frameCount > c.YieldFrame;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in _coroutines.ToList())
            {
                if (c.Done) continue;
                if (c.Owner._destroyed || !c.Owner.gameObject.activeInHierarchy) { c.Done = true; continue; }
                if ((c.Wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (endOfFrame || Ready(c)) Advance(c);
            }
            _coroutines.RemoveAll(c => c.Done);
        }

        sealed class Invocation
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time, Repeat;
        }

        internal static void ScheduleInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            _invocations.Add(new Invocation { Owner = owner, Method = method, Time = UnityEngine.Time.time + delay, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            _invocations.RemoveAll(i => i.Owner == (object)owner && (method == null || i.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return _invocations.Any(i => i.Owner == (object)owner && i.Method == method);
        }

        static void RunInvocations()
        {
            foreach (var call in _invocations.Where(i => i.Time <= Time.time + 1e-5f).ToList())
            {
                if (call.Repeat > 0) call.Time += call.Repeat;
                else _invocations.Remove(call);
                // A method name that no parameterless method matches is skipped silently, where
                // Unity logs an error for it.
                if (!call.Owner._destroyed) Send(call.Owner, call.Method);
            }
            _invocations.RemoveAll(i => i.Owner._destroyed);
        }
        #endregion

        #region Destruction
        internal static void QueueDestroy(Object target, float delay) { _destroyQueue.Add((target, Time.time + delay)); }

        static void ProcessDestroyQueue()
        {
            var due = _destroyQueue.Where(d => d.time <= Time.time + 1e-5f).ToList();
            _destroyQueue.RemoveAll(d => d.time <= Time.time + 1e-5f);
            foreach (var (target, _) in due) DestroyNow(target);
        }

        internal static void DestroyNow(Object target)
        {
            if (target._destroyed) return;
            switch (target)
            {
                case GameObject go:
                    if (go.activeInHierarchy) Deactivate(go);
                    foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true))
                        if (mb._awoken) Send(mb, "OnDestroy");
                    go.transform.parent?._children.Remove(go.transform);
                    MarkDestroyed(go);
                    _objects.RemoveAll(g => g._destroyed);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component component:
                    if (component is MonoBehaviour mb2)
                    {
                        StopCoroutines(mb2, c => true);
                        if (mb2._enableSent) { mb2._enableSent = false; Send(mb2, "OnDisable"); }
                        if (mb2._awoken) Send(mb2, "OnDestroy");
                    }
                    component.gameObject._components.Remove(component);
                    component._destroyed = true;
                    break;
                default:
                    // ScriptableObjects and other non-scene objects are only marked, with no
                    // OnDisable or OnDestroy, which Unity sends to a ScriptableObject being
                    // destroyed.
                    target._destroyed = true;
                    break;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (var child in go.transform._children) MarkDestroyed(child.gameObject);
            foreach (var component in go._components) component._destroyed = true;
            go._destroyed = true;
        }
        #endregion

        #region Scenes
        sealed class LoadRequest
        {
            public string Name;
            public LoadSceneMode Mode;
            public AsyncOperation Operation;
            public bool Loaded;
        }

        internal static SceneData ActiveScene { get { return _active; } }
        internal static IReadOnlyList<SceneData> Scenes { get { return _scenes; } }

        internal static bool SetActiveScene(SceneData scene)
        {
            if (scene == null || !scene.IsLoaded || !_scenes.Contains(scene)) return false;
            _active = scene;
            return true;
        }

        internal static bool RequestLoad(string name, LoadSceneMode mode, AsyncOperation operation)
        {
            if (!IsSceneRegistered(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return false;
            }
            _loads.Add(new LoadRequest { Name = name, Mode = mode, Operation = operation });
            return true;
        }

        static void ProcessLoads()
        {
            while (_loads.Count > 0)
            {
                var request = _loads[0];
                if (request.Operation != null)
                {
                    if (!request.Loaded)
                    {
                        request.Loaded = true;
                        request.Operation.progress = 0.9f;
                        return;
                    }
                    if (!request.Operation.allowSceneActivation) return;
                }
                _loads.RemoveAt(0);
                Load(request.Name, request.Mode);
                request.Operation?.Finish();
            }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var old in _scenes.ToList()) Unload(old);
            var scene = new SceneData(name);
            _scenes.Add(scene);
            if (mode == LoadSceneMode.Single || _active == null) _active = scene;
            _loading = scene;
            _suspended++;
            try { _builders[name](); }
            finally
            {
                _suspended--;
                _loading = null;
            }
            scene.IsLoaded = true;
            foreach (var root in Roots(scene)) Activate(root);
            SceneManager.RaiseSceneLoaded(new Scene(scene), mode);
        }

        internal static bool Unload(SceneData scene)
        {
            if (scene == null || !_scenes.Contains(scene)) return false;
            foreach (var root in Roots(scene)) DestroyNow(root);
            _scenes.Remove(scene);
            scene.IsLoaded = false;
            if (_active == scene) _active = _scenes.FirstOrDefault();
            SceneManager.RaiseSceneUnloaded(new Scene(scene));
            return true;
        }
        #endregion
    }
}
