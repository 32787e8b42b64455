// Stand-in for Unity: the player's frame loop (the host drives it): MonoBehaviour messages, coroutines, Invoke, await continuations, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine.StandIn
{
    public static class EngineLoop
    {
        /// <summary>The game time one frame lasts, in seconds (Time.deltaTime at timeScale 1).</summary>
        public static float FrameStep { get; set; } = 1f / 30f;

        public static int FramesRun { get; private set; }

        /// <summary>Set by Application.Quit: RunFrames returns after the current frame.</summary>
        public static bool QuitRequested { get; private set; }

        /// <summary>Runs after the behaviours' Update (before coroutines and await continuations) each frame.</summary>
        public static event Action UpdateHook;
        /// <summary>Runs after the behaviours' LateUpdate each frame.</summary>
        public static event Action LateUpdateHook;

        public static LoopSynchronizationContext Context { get; } = new LoopSynchronizationContext();

        private static readonly List<GameObject> gameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        private static readonly List<(Object target, float due)> destroyQueue = new List<(Object, float)>();
        private static readonly List<Action> frameActions = new List<Action>();
        private static bool inFrame;
        private static float fixedAccumulator;

        // ---- running ----

        /// <summary>Runs the given number of frames (fewer if Application.Quit is called).</summary>
        public static void RunFrames(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++)
                RunFrame();
        }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, Invoke, await continuations, LateUpdate, end of frame, Destroy.</summary>
        public static void RunFrame()
        {
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(Context);
            Context.BindToCurrentThread();
            inFrame = true;
            try
            {
                FramesRun++;
                Time.BeginFrame(FrameStep);
                RunFrameActions();
                RunPendingStarts();

                fixedAccumulator += Time.deltaTime;
                int steps = 0;
                // Catch-up is capped at 8 fixed steps per frame, and the backlog is then dropped,
                // whereas Unity bounds catch-up by Time.maximumDeltaTime, not by a step count.
                while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f && steps < 8)
                {
                    fixedAccumulator -= Time.fixedDeltaTime;
                    steps++;
                    Time.BeginFixedStep();
                    Broadcast(m => m.FixedUpdate, true);
                    Coroutines.Resume(Coroutines.Phase.Fixed);
                    Time.EndFixedStep();
                }
                if (steps == 8)
                    fixedAccumulator = 0f;

                Broadcast(m => m.Update, true);
                RunHook(UpdateHook);
                Coroutines.Resume(Coroutines.Phase.Update);
                Invokes.Run();
                Context.RunPending();

                Broadcast(m => m.LateUpdate, true);
                RunHook(LateUpdateHook);
                RunDestroyQueue();

                Coroutines.Resume(Coroutines.Phase.EndOfFrame);
                RunDestroyQueue();
                Compact();
            }
            finally
            {
                inFrame = false;
                if (previous != null && previous != Context)
                    SynchronizationContext.SetSynchronizationContext(previous);
            }
            // Only OnApplicationQuit is sent, and the objects are left in place, whereas Unity,
            // when quitting, also tears the scene down, sending OnDisable and OnDestroy.
            if (QuitRequested)
                SendToAll("OnApplicationQuit", null);
        }

        /// <summary>Sends OnApplicationFocus(focused) to every behaviour and raises Application.focusChanged.</summary>
        public static void SetFocus(bool focused)
        {
            SendToAll("OnApplicationFocus", new object[] { focused });
            Application.RaiseFocusChanged(focused);
        }

        internal static void RequestQuit() => QuitRequested = true;

        /// <summary>Runs an action at the start of the next frame (stand-ins that complete work a frame later).</summary>
        public static void NextFrame(Action action)
        {
            lock (frameActions)
                frameActions.Add(action);
        }

        private static void RunFrameActions()
        {
            Action[] run;
            lock (frameActions)
            {
                if (frameActions.Count == 0)
                    return;
                run = frameActions.ToArray();
                frameActions.Clear();
            }
            foreach (var a in run)
                Guard(a);
        }

        private static void RunHook(Action hook)
        {
            if (hook == null)
                return;
            foreach (Action a in hook.GetInvocationList())
                Guard(a);
        }

        internal static void Guard(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>Installs the loop's SynchronizationContext on this thread if the thread has none yet.</summary>
        internal static void EnsureContext()
        {
            if (SynchronizationContext.Current == null)
            {
                SynchronizationContext.SetSynchronizationContext(Context);
                Context.BindToCurrentThread();
            }
        }

        // ---- registry ----

        internal static void Register(GameObject go)
        {
            if (go.registered)
                return;
            go.registered = true;
            go.sceneHandle = SceneManagement.SceneManager.ActiveHandle;
            gameObjects.Add(go);
        }

        /// <summary>A hierarchy moved under an asset becomes part of it; one moved out of an asset into a scene joins the scene.</summary>
        internal static void SetAsset(GameObject go, bool asset)
        {
            go.isAsset = asset;
            if (!asset)
                Register(go);
            foreach (var child in go.transformRef.children)
                SetAsset(child.gameObjectRef, asset);
        }

        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            for (int i = 0; i < gameObjects.Count; i++)
            {
                var go = gameObjects[i];
                if (!go.destroyed && !go.isAsset)
                    yield return go;
            }
        }

        internal static List<GameObject> LiveGameObjectsSnapshot() => new List<GameObject>(LiveGameObjects());

        internal static int RootIndex(Transform t)
        {
            int index = 0;
            foreach (var go in LiveGameObjects())
            {
                if (go.transformRef.parentRef != null)
                    continue;
                if (ReferenceEquals(go.transformRef, t))
                    return index;
                index++;
            }
            return 0;
        }

        internal static IEnumerable<Object> FindLive(Type type, bool includeInactive)
        {
            bool wantsGameObject = type == typeof(GameObject);
            foreach (var go in new List<GameObject>(LiveGameObjects()))
            {
                if (!includeInactive && !go.activeInHierarchy)
                    continue;
                if (wantsGameObject)
                {
                    yield return go;
                    continue;
                }
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c))
                        yield return c;
            }
        }

        private static void Compact()
        {
            gameObjects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        // ---- components and messages ----

        /// <summary>Adds a component; prefabPart: a script a placeholder prefab holds, whose references it fills (one added at run time has none).</summary>
        internal static Component AddComponent(GameObject go, Type type, bool runLifecycle, bool prefabPart = false)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError($"AddComponent asking for invalid type {type}");
                return null;
            }
            if (type.IsAbstract || type.IsInterface)
            {
                Debug.LogError($"AddComponent: cannot add the abstract type {type.Name}");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(go.transformRef is RectTransform))
                    RectTransform.Replace(go);
                return go.transformRef;
            }
            if (type.IsDefined(typeof(DisallowMultipleComponent), true))
            {
                // Only a component of exactly this type blocks the add here, whereas Unity's
                // DisallowMultipleComponent also counts subtypes.
                foreach (var c in go.components)
                    if (!c.destroyed && c.GetType() == type)
                    {
                        Debug.LogError($"Can't add component '{type.Name}' to {go.name} because such a component is already added to the game object!");
                        return null;
                    }
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (needed != null && !needed.IsAbstract && go.GetComponent(needed) == null)
                        AddComponent(go, needed, runLifecycle, prefabPart);

            var component = Create(type, go);
            go.components.Add(component);
            if (component is MonoBehaviour mb)
            {
                SerializedFields.Initialize(mb);
                if (go.placeholder && prefabPart)
                    SerializedFields.FillPlaceholderReferences(mb);
                RegisterBehaviour(mb);
                if (runLifecycle && go.activeInHierarchy)
                    Activate(mb);
            }
            return component;
        }

        /// <summary>Adds the behaviour to the update list, after those of a lower or equal DefaultExecutionOrder.</summary>
        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            var attr = (DefaultExecutionOrder)Attribute.GetCustomAttribute(mb.GetType(), typeof(DefaultExecutionOrder), true);
            mb.executionOrder = attr?.order ?? 0;
            int i = behaviours.Count;
            while (i > 0 && behaviours[i - 1].executionOrder > mb.executionOrder)
                i--;
            behaviours.Insert(i, mb);
        }

        /// <summary>Makes the component with gameObject set before its constructor runs, so field initializers see it.</summary>
        internal static Component Create(Type type, GameObject go)
        {
            // Because gameObject is set before the constructor runs, field initializers and
            // constructors can use it here, whereas Unity reports an error when gameObject is read
            // from a MonoBehaviour constructor.
            var component = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            component.gameObjectRef = go;
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                ctor?.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            component.gameObjectRef = go;
            return component;
        }

        /// <summary>Awake (once) and OnEnable when enabled; queues Start.</summary>
        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed)
                return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, Messages.Of(mb.GetType()).Awake, null);
                if (mb.destroyed || !mb.gameObjectRef.activeInHierarchy)
                    return;
            }
            if (mb.enabled && !mb.onEnableSent)
            {
                mb.onEnableSent = true;
                Call(mb, Messages.Of(mb.GetType()).OnEnable, null);
                if (!mb.started && !mb.startPending)
                {
                    mb.startPending = true;
                    pendingStarts.Add(mb);
                }
            }
        }

        internal static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
        {
            if (mb.onEnableSent)
            {
                mb.onEnableSent = false;
                Call(mb, Messages.Of(mb.GetType()).OnDisable, null);
            }
            if (stopCoroutines)
                Coroutines.StopAll(mb);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset)
                return;
            var list = new List<MonoBehaviour>();
            CollectForActivation(go, list, true);
            foreach (var mb in list)
            {
                if (mb.destroyed)
                    continue;
                if (nowActive)
                {
                    if (mb.gameObjectRef.activeInHierarchy)
                        Activate(mb);
                }
                else
                    Deactivate(mb, true);
            }
        }

        // The behaviours of go and of the children under it that are activeSelf (parents first).
        private static void CollectForActivation(GameObject go, List<MonoBehaviour> list, bool isRoot)
        {
            if (!isRoot && !go.activeSelf)
                return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                    list.Add(mb);
            foreach (var child in go.transformRef.children.ToArray())
                CollectForActivation(child.gameObjectRef, list, false);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.destroyed || mb.gameObjectRef == null || !mb.gameObjectRef.activeInHierarchy)
                return;
            if (mb.enabled)
                Activate(mb);
            else
                Deactivate(mb, false);
        }

        private static void RunPendingStarts()
        {
            if (pendingStarts.Count == 0)
                return;
            var run = pendingStarts.ToArray();
            pendingStarts.Clear();
            foreach (var mb in run)
            {
                if (mb.destroyed)
                    continue;
                if (!mb.isActiveAndEnabled)
                {
                    mb.startPending = false;
                    continue;
                }
                mb.startPending = false;
                mb.started = true;
                var start = Messages.Of(mb.GetType()).Start;
                if (start == null)
                    continue;
                if (Call(mb, start, null) is IEnumerator routine && !mb.destroyed)
                    Coroutines.Start(mb, routine, null);
            }
        }

        private static void Broadcast(Func<Messages, MethodInfo> pick, bool needsStarted)
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.onEnableSent || (needsStarted && !mb.started))
                    continue;
                var m = pick(Messages.Of(mb.GetType()));
                if (m != null && mb.enabled && mb.gameObjectRef.activeInHierarchy)
                    Call(mb, m, null);
            }
        }

        private static void SendToAll(string message, object[] args)
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.destroyed || mb.gameObjectRef.isAsset)
                    continue;
                var m = Messages.Find(mb.GetType(), message, args?.Length ?? 0);
                if (m != null)
                    Call(mb, m, args);
            }
        }

        /// <summary>Calls a script method, logging what it throws as Unity does.</summary>
        internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            if (m == null)
                return null;
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, mb);
            }
            catch (Exception e)
            {
                Debug.LogException(e, mb);
            }
            return null;
        }

        /// <summary>Calls a method by name (any visibility) with none or one argument; used by StartCoroutine(string) and Invoke.</summary>
        internal static object CallByName(MonoBehaviour mb, string methodName, object value)
        {
            // If no parameterless method is found, a one-parameter method is also accepted and
            // called with the value, null for Invoke, whereas Unity's Invoke calls only
            // parameterless methods.
            var m = Messages.Find(mb.GetType(), methodName, value == null ? 0 : 1) ?? Messages.Find(mb.GetType(), methodName, 1);
            if (m == null)
            {
                Debug.LogError($"Trying to call the method {mb.GetType().Name}.{methodName}, which couldn't be found.");
                return null;
            }
            return Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            if (!inFrame && delay <= 0f && !(obj is Component) && !(obj is GameObject))
            {
                DestroyNow(obj);
                return;
            }
            destroyQueue.Add((obj, Time.time + Math.Max(0f, delay)));
        }

        private static void RunDestroyQueue()
        {
            if (destroyQueue.Count == 0)
                return;
            float now = Time.time;
            var due = new List<Object>();
            for (int i = 0; i < destroyQueue.Count; i++)
                if (destroyQueue[i].due <= now)
                {
                    due.Add(destroyQueue[i].target);
                    destroyQueue.RemoveAt(i--);
                }
            foreach (var o in due)
                DestroyNow(o);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj))
                return;
            if (obj is GameObject go)
                DestroyGameObject(go);
            else if (obj is Transform t)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
                DestroyComponent(c);
            else
            {
                obj.destroyed = true;
                obj.OnDestroyed();
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            // OnDisable of everything first (as deactivation), then OnDestroy, then the hierarchy goes.
            if (go.activeInHierarchy)
            {
                var list = new List<MonoBehaviour>();
                CollectForActivation(go, list, true);
                foreach (var mb in list)
                    Deactivate(mb, true);
            }
            var all = new List<GameObject>();
            CollectHierarchy(go, all);
            foreach (var g in all)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed)
                    {
                        Coroutines.StopAll(mb);
                        Invokes.Cancel(mb, null);
                        if (mb.awoken)
                            Call(mb, Messages.Of(mb.GetType()).OnDestroy, null);
                    }
            go.transformRef.parentRef?.children.Remove(go.transformRef);
            foreach (var g in all)
            {
                foreach (var c in g.components)
                {
                    c.destroyed = true;
                    c.OnDestroyed();
                }
                g.destroyed = true;
            }
        }

        private static void CollectHierarchy(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var child in go.transformRef.children)
                CollectHierarchy(child.gameObjectRef, all);
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.gameObjectRef.activeInHierarchy)
                    Deactivate(mb, true);
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
                if (mb.awoken)
                    Call(mb, Messages.Of(mb.GetType()).OnDestroy, null);
            }
            c.gameObjectRef.components.Remove(c);
            c.destroyed = true;
            c.OnDestroyed();
        }

        /// <summary>Destroys every scene object not marked DontDestroyOnLoad (a single-mode scene load).</summary>
        internal static void DestroySceneObjects()
        {
            foreach (var go in new List<GameObject>(LiveGameObjects()))
                if (go.transformRef.parentRef == null && !go.dontDestroyOnLoad && !go.destroyed)
                    DestroyNow(go);
        }

        // ---- assets ----

        private static string assetsRoot;

        /// <summary>The repository's Assets/ folder (found by walking up from the program to the folder holding Game.sln).</summary>
        public static string AssetsRoot
        {
            get
            {
                if (assetsRoot == null)
                {
                    var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
                    while (dir != null && !System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "Game.sln")))
                        dir = dir.Parent;
                    assetsRoot = dir != null ? System.IO.Path.Combine(dir.FullName, "Assets") : System.IO.Path.Combine(AppContext.BaseDirectory, "Assets");
                }
                return assetsRoot;
            }
            set => assetsRoot = value;
        }
    }
}
