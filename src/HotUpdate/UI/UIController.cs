/*
 * Creates, shows, hides, queues and destroys UI windows and views, registering each instance under
 * the name TypeUtil.GetTypeName gives for its type. Windows are held in a dictionary of created
 * instances and in an ordered list of the ones opened on canvases directly under Container.UIRoot.
 * Views are held only in their own dictionary. A show requested while an instance is still Loading
 * is parked in a wait table and replayed when the View_Inited event arrives. Several reference
 * counters (full screen, special, hide-all, hide-main, hide-scene, hide-common) feed
 * ValidateCameraCulling, which sets the UI camera mask, the raycasters, the name-bar and scene
 * cameras and the UIScene state. Initialize must run before anything else because it resolves the
 * canvases and cameras that most methods use.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Play;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotUpdate.UI
{
    /// <summary>
    /// Single instance reached through the Singleton base. The cursor state and the key-down
    /// listener lists also live here, beside the window bookkeeping.
    /// </summary>
    public class UIController : Singleton<UIController>
    {
        /// <summary>
        /// Resolved by scene path in Initialize. Its cullingMask is rewritten on every
        /// ValidateCameraCulling pass.
        /// </summary>
        public Camera UiCamera { get; private set; }


        /// <summary>
        /// Enabled only in the normal branch of ValidateCameraCulling, and only while hideSceneUI
        /// is zero. Hide-all and the special layer always turn it off.
        /// </summary>
        public Camera NameBarCamera { get; private set; }

        /// <summary>
        /// Starts at a fixed design size and can only be set inside this class; nothing shown here
        /// changes it afterwards.
        /// </summary>
        public Vector2 UIDefaultSize { get; private set; } = new Vector2(750f, 1334f);


        /// <summary>
        /// 全屏UI的数量
        /// </summary>
        private int fullScreenCount;
        /// <summary>
        /// Only a change between zero and non-zero has side effects; other changes just store the
        /// value. Example: 0→1 turns the scene camera off and hides main and scene UI, 1→3 only
        /// stores, and 3→0 reverses the hiding. SetNotFlyEffect runs after every assignment.
        /// </summary>
        public int FullScreenCount
        {
            get
            {
                return fullScreenCount;
            }
            set
            {
                // The field is assigned before the hide calls because HideMainUI and HideSceneUI
                // trigger ValidateCameraCulling. That pass recomputes the scene camera from
                // fullScreenCount, so it must already see the new non-zero count.
                if (value > fullScreenCount && fullScreenCount == 0)
                {
                    fullScreenCount = value;
                    ChangeSceneCameraEnabled(false);
                    HideMainUI();
                    HideSceneUI();
                }
                else if (value < fullScreenCount && value == 0)
                {
                    fullScreenCount = value;
                    ChangeSceneCameraEnabled(true);
                    ShowMainUI();
                    ShowSceneUI();
                }
                else
                {
                    fullScreenCount = value;
                }

                // Runs on every assignment, including ones that did not cross zero, so the
                // reward-fly flag always follows the latest count.
                SetNotFlyEffect();
            }
        }


        /// <summary>
        /// 已创建的窗口
        /// </summary>
        private readonly Dictionary<string, BaseWindow> windows = new Dictionary<string, BaseWindow>();
        /// <summary>
        /// 当前显示的窗口
        /// </summary>
        private readonly List<BaseWindow> openeds = new List<BaseWindow>();
        /// <summary> 
        /// 特殊根节点
        /// </summary>
        private Transform specialRoot, specialRoot2, specialRootTop;
        /// <summary>
        /// Resolved in Initialize alongside the special roots.
        /// </summary>
        private Transform mainUiRoot;
        /// <summary>
        /// 是否存在已显示的窗口
        /// </summary>
        public bool ExistShowedWindow
        {
            // Counts only windows opened under a UI-root canvas, which are the entries in openeds.
            // Views and windows parented elsewhere do not count.
            get { return openeds.Count > 0; }
        }
        /// <summary>
        /// 已创建的界面
        /// </summary>
        private readonly Dictionary<string, BaseView> views = new Dictionary<string, BaseView>();

        /// <summary>
        /// When set, it replaces toggling Bootstraps.Ins.SceneCamera directly. It is called only
        /// when the requested state differs from the cached one.
        /// </summary>
        private Action<bool> sceneCameraEnabledAction;
        /// <summary>
        /// Nesting counters: each Hide/Show call adds one and each matching Show/UnShow call
        /// removes one, clamped at zero. Only the 0→1 step and any step that reaches zero re-run
        /// ValidateCameraCulling.
        /// </summary>
        private int hideSceneUI, hideMainUI, specialCount, hideAllUI, hideCommonUI;
        /// <summary>
        /// Starts true, so the first request to enable the scene camera does nothing until
        /// something has disabled it.
        /// </summary>
        private bool sceneCameraEnabled = true;
        /// <summary>
        /// Together with openeds.Count, these two flags decide the cursor state in
        /// DoValidateCursor.
        /// </summary>
        private bool isPermanentShowCursor,cursorVisibility;

        /// <summary>
        /// Order matters: Container.Initialize must come before GetCanvas. Both cameras must be
        /// found before ValidateCameraCulling writes to them. If either scene path is missing,
        /// GameObject.Find returns null and the GetComponent call throws.
        /// </summary>
        public override void Initialize()
        {
            //初始化容器
            Container.Initialize();
            specialRoot = Container.GetCanvas(UIRootType.Special);
            specialRoot2 = Container.GetCanvas(UIRootType.Special2);
            specialRootTop = Container.GetCanvas(UIRootType.SpecialTop);
            mainUiRoot = Container.GetCanvas(UIRootType.MainUI);
            UiCamera = GameObject.Find("Cameras/UICamera").GetComponent<Camera>();
            NameBarCamera = GameObject.Find("Cameras/SceneCameraRoot/NameBarCamera").GetComponent<Camera>();
            ValidateCameraCulling();

            // Without this subscription, shows parked by PushToWait would never be replayed.
            EventModule.Ins.WatchEvent(CoreEventCode.View_Inited, OnViewInited);
        }


        public void SetSceneCameraEnabledAction(Action<bool> action)
        {
            sceneCameraEnabledAction = action;
        }

        /// <summary>
        /// The windows table is searched first, then views. If the type name is in neither, the
        /// call does nothing.
        /// </summary>
        public void ReleaseEffect<T>() where T : BaseView
        {
            if (windows.TryGetValue(TypeUtil.GetTypeName(typeof(T)), out BaseWindow window))
            {
                window.ReleaseEffect();
            }
            else if (views.TryGetValue(TypeUtil.GetTypeName(typeof(T)), out BaseView view))
            {
                view.ReleaseEffect();
            }
        }

        /// <summary>
        /// Same lookup order as ReleaseEffect. It passes true to whichever instance it finds.
        /// </summary>
        public void UnLoadAllCacheRes<T>() where T : BaseView
        {
            if (windows.TryGetValue(TypeUtil.GetTypeName(typeof(T)), out BaseWindow window))
            {
                window.UnLoadAllCacheRes(true);
            }
            else if (views.TryGetValue(TypeUtil.GetTypeName(typeof(T)), out BaseView view))
            {
                view.UnLoadAllCacheRes(true);
            }
        }


        /// <summary>
        /// 切换场景相机开关
        /// </summary>
        /// <param name="value"></param>
        private void ChangeSceneCameraEnabled(bool value)
        {
            // Acts only on a real change. This lets ValidateCameraCulling call it on every pass
            // without re-firing the callback or touching the camera.
            if (sceneCameraEnabled != value)
            {
                sceneCameraEnabled = value;
                if (sceneCameraEnabledAction != null)
                {
                    sceneCameraEnabledAction(value);
                }
                else
                {
                    Bootstraps.Ins.SceneCamera.enabled = value;
                }
            }
        }


        /// <summary>
        /// Collects hidden, non-permanent windows and views closed at least `interval` before
        /// `time`, then destroys them. Example: time 100, interval 30: ClosedTime 65 gives 35 and
        /// is collected, ClosedTime 80 gives 20 and is kept. Candidates are gathered first because
        /// Destory removes dictionary entries, which cannot happen while the dictionaries are being
        /// enumerated.
        /// </summary>
        private bool OnTimerClearUnUsed(float time, float interval)
        {
            List<BaseView> temps = new List<BaseView>();
            if (windows.Count > 0)
            {
                foreach (var item in windows.Values)
                {
                    if (item.State == ViewState.Hidden && !item.Permanent && time - item.ClosedTime >= interval)
                    {
                        temps.Add(item);
                    }
                }
            }

            if (views.Count > 0)
            {
                foreach (var item in views.Values)
                {
                    if (item.State == ViewState.Hidden && !item.Permanent && time - item.ClosedTime >= interval)
                    {
                        temps.Add(item);
                    }
                }
            }

            for (int i = temps.Count - 1; i >= 0; i--)
            {
                Destory(temps[i]);
            }

            // True whenever any candidate was found, even if its Destroy returned false and it
            // stayed registered.
            bool b = temps.Count > 0;
            temps.Clear();
            return b;
        }

        /// <summary>
        /// Collects every hidden, non-permanent instance, orders it with BaseView.ReleaseComparer,
        /// and destroys the first `count` in that order. It returns how many it tried. Example: 5
        /// candidates and count 3 destroy indices 2, 1, 0 and return 3. With count 8 the limit
        /// clamps to 5.
        /// </summary>
        private int OnMemoryClearUnUsed(float time, int count)
        {
            List<BaseView> temps = new List<BaseView>();
            if (windows.Count > 0)
            {
                foreach (var item in windows.Values)
                {
                    if (item.State == ViewState.Hidden && !item.Permanent)
                    {
                        temps.Add(item);
                    }
                }
            }

            if (views.Count > 0)
            {
                foreach (var item in views.Values)
                {
                    if (item.State == ViewState.Hidden && !item.Permanent)
                    {
                        temps.Add(item);
                    }
                }
            }

            if (temps.Count > 0)
            {
                temps.Sort(BaseView.ReleaseComparer);
                count = temps.Count > count ? count : temps.Count;
                for (int i = count - 1; i >= 0; i--)
                {
                    Destory(temps[i]);
                }
                temps.Clear();
                return count;
            }
            return 0;
        }

        /// <summary>
        /// Unregisters only when Destroy reports success; otherwise the instance stays in its table
        /// and can be reused. IsWindow selects which of the two dictionaries holds it.
        /// </summary>
        private void Destory(BaseView view)
        {
            if (view.Destroy())
            {
                if (view.IsWindow)
                {
                    windows.Remove(view.Name);
                }
                else
                {
                    views.Remove(view.Name);
                }
            }
        }



        #region 窗口
        /// <summary>
        /// 打开一个窗口
        /// </summary>
        public T OpenWindow<T>(UIRootType root = UIRootType.UI, object data = null, Action<BaseView> callback = null) where T : BaseWindow, new()
        {
            // Uses the root's own canvas as parent and systemId -1.
            return OpenWindow<T>(root, -1, Container.GetCanvas(root), data, callback);
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        /// <param name="parent">父节点</param>
        /// <param name="systemId">窗口的子视图id</param>
        public T OpenWindow<T>(UIRootType root, int systemId, Transform parent, object data = null, Action<BaseView> callback = null) where T : BaseWindow, new()
        {
            string name = TypeUtil.GetTypeName(typeof(T));
            // Any registered instance is reused whatever its state, and it keeps the RootType it
            // was created with. A new instance is created only when the name is not registered.
            BaseWindow window = GetWindow(name, false);
            if (window == null)
            {
                window = new T() { Name = name, RootType = root };
            }
            // Registration, parking while Loading, and the actual show all happen inside
            // ShowWindow.
            ShowWindow(window, systemId, parent, data, callback);
            return window as T;
        }

        /// <summary>
        /// 关闭当前的窗口
        /// </summary>
        public void CloseWindow<T>(bool playCloseAnim = true) where T : BaseWindow, new()
        {
            CloseWindow(TypeUtil.GetTypeName(typeof(T)), playCloseAnim);
        }

        /// <summary>
        /// 获得一个已显示的窗口
        /// </summary>
        public T GetShowedWindow<T>() where T : BaseWindow, new()
        {
            string name = TypeUtil.GetTypeName(typeof(T));
            // Null unless the window is registered and in the Showing or Showed state.
            return GetWindow(name, true) as T;
        }

        public bool HasWindow(string name)
        {
            return windows.ContainsKey(name);
        }

        /// <summary>
        /// 这个界面是否已显示
        /// </summary>
        public bool IsShowedWindow(string name)
        {
            if (windows.TryGetValue(name, out BaseWindow window))
            {
                // A window still animating in (Showing) already counts as shown.
                return window.State == ViewState.Showed || window.State == ViewState.Showing;
            }
            return false;
        }

        /// <summary>
        /// 获得窗口
        /// </summary>
        /// <param name="checkShowed">是否只返回已显示的</param>
        public BaseWindow GetWindow(string name, bool checkShowed)
        {
            if (windows.TryGetValue(name, out BaseWindow window))
            {
                if (checkShowed)
                {
                    // With checkShowed false, any registered window is returned, including Hidden
                    // or Loading ones.
                    return window.State == ViewState.Showed || window.State == ViewState.Showing ? window : null;
                }
                return window;
            }
            return null;
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        /// <param name="parent">父节点</param>
        public void ShowWindow(BaseWindow window, int systemId, Transform parent, object data, Action<BaseView> callback)
        {
            // Registering first lets GetWindow reuse this instance and lets OnViewInited find it.
            // Registering the same name again is a no-op.
            if (!windows.ContainsKey(window.Name))
            {
                windows.Add(window.Name, window);
            }

            // While the asset is loading, the request is parked. A second request before loading
            // finishes overwrites the parked parent, systemId, data and callback.
            if (window.State == ViewState.Loading)
            {
                PushToWait(window, parent, systemId, data, callback);
                return;
            }

            DoShowWindow(window, systemId, parent, data, callback);
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="playCloseAnim">是否播放关闭动画</param>
        public void CloseWindow(bool playCloseAnim)
        {
            //这里是快捷键事件关闭事件
            if (openeds.Count > 0)
            {
                // Only the topmost opened window is considered, and only if ShortcutCloseEnabled
                // is set. An empty list or a disabled flag leaves everything open.
                BaseWindow window = openeds[openeds.Count - 1];
                if (window.ShortcutCloseEnabled)
                {
                    CloseWindow(window);
                }
            }
        }
        public void CloseWindow(string name, bool playCloseAnim)
        {
            if (windows.TryGetValue(name, out BaseWindow window))
            {
                CloseWindow(window);
            }
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void CloseWindow(BaseWindow window)
        {
            // All bookkeeping waits for Hide to call OnCloseWindow, so openeds and the counters
            // stay unchanged until the hide completes.
            window.Hide(OnCloseWindow);
        }

        /// <summary>
        /// Undoes what DoShowWindow did. A UI-root window leaves openeds, a special-root window
        /// releases its specialCount, and a closing full-screen UI-root window re-activates the
        /// windows below it.
        /// </summary>
        private void OnCloseWindow(BaseView baseView)
        {
            BaseWindow window = baseView as BaseWindow;
            Transform parent = window.Transform.parent;
            // openeds holds only windows whose parent canvas sits directly under Container.UIRoot,
            // so this is the same test used when adding.
            if (parent.parent == Container.UIRoot)
            {
                openeds.Remove(window);
            }
            if (IsSpecial(parent))
            {
                UnShowSpecial();
            }
            else
            {
                if (window.IsFullScreen
                    && parent.parent == Container.UIRoot)
                {
                    ValidateOpenedActive();
                }
            }
        }

        /// <summary>
        /// Moves the window under the requested parent if needed, then takes one of two paths. A
        /// hidden, loaded or hiding window is shown fresh. An already showing or shown one is
        /// re-activated and brought to the top of openeds.
        /// </summary>
        private void DoShowWindow(BaseWindow window, int systemId, Transform parent, object data, Action<BaseView> callback)
        {
            if (window.Transform.parent != parent)
            {
                // A shown window that moves off a UI-root canvas leaves openeds. If it was full
                // screen, the windows it covered are re-activated.
                if (window.State == ViewState.Showed
                    && parent.parent != Container.UIRoot
                    && window.Transform.parent.parent == Container.UIRoot)
                {
                    openeds.Remove(window);
                    if (window.IsFullScreen)
                    {
                        ValidateOpenedActive();
                    }
                }
                window.Transform.SetParent(parent);
                // Only the z of the local position is reset; x and y are kept from before the
                // reparent.
                Vector3 pos = window.Transform.localPosition;
                pos.z = 0f;//界面z归0
                window.Transform.localPosition = pos;
            }

            // The window becomes the last sibling so it draws above its siblings, unless
            // IgnoreLayer is set.
            if (parent.parent == Container.UIRoot && !window.IgnoreLayer)
            {
                //UI节点下的界面都置顶
                window.RectTransform.SetAsLastSibling();
            }

            // Fresh show: count a special layer, append to openeds, start Show, pass systemId and
            // data, run the guide check and raise View_Open. The callback goes to Show here
            // instead of being called directly.
            if (window.State == ViewState.Loaded || window.State == ViewState.Hidden || window.State == ViewState.Hiding)
            {
                if (IsSpecial(parent))
                {
                    ShowSpecial();
                }
                if (parent.parent == Container.UIRoot)
                {
                    AddToOpened(window, true);
                }

                window.Show(callback);
                window.SwitchView(systemId, data);
                Singleton<GuideMgr>.Ins.Check(GuideType.Window, window.Name);
                EventModule.Ins.TriggerEvent(CoreEventCode.View_Open, null, window);
                return;
            }
            else
            {
                // The window is already Showing or Showed but may have been deactivated by
                // ValidateOpenedWindowActive. UIScene comes back only without hide-all, and only
                // when no special layer is up or the window itself is on a special root.
                if (!window.View.activeSelf)
                {
                    window.View.SetActive(true);
                    window.OnActiveChanged(true);
                    if (UIScene.Ins.Win == window && hideAllUI <= 0)
                    {
                        if (specialCount <= 0 || IsSpecial(window.Transform.parent))
                        {
                            UIScene.Ins.SetActive(true);
                        }
                    }
                }
            }

            // Brings an already open window to the top. Example: openeds [A, B, C] and showing A
            // again gives [B, C, A] and raises View_Front. Nothing moves if A is already last.
            if (parent.parent == Container.UIRoot
                && openeds.Count > 0
                && openeds[openeds.Count - 1] != window)
            {
                openeds.Remove(window);
                AddToOpened(window, false);
                EventModule.Ins.TriggerEvent(CoreEventCode.View_Front, null, window);
            }
            // On this path SwitchView and the callback run at once, because no show animation is
            // started.
            window.SwitchView(systemId, data);
            if (callback != null)
            {
                callback(window);
            }
        }

        /// <summary>
        /// openeds keeps opening order, so the last entry is always the topmost window.
        /// </summary>
        private void AddToOpened(BaseWindow window, bool isnew)
        {
            openeds.Add(window);
        }

        /// <summary>
        /// 刷新是否应该显示的窗体
        /// </summary>
        public void ValidateOpenedWindowActive(BaseWindow window)
        {
            // Walks down from the top, skipping `window`, and deactivates each window. It stops at
            // the first one already inactive or at a full-screen window still in Showing. Example:
            // [A full Showed, B, C] called with C deactivates B and then A, since A is not
            // Showing. An entry whose View is gone is logged and skipped.
            for (int i = openeds.Count - 1; i >= 0; i--)
            {
                if (openeds[i] != window)
                {
                    if (!openeds[i].View)
                    {
                        LogUtil.LogError("UI界面为空：" + openeds[i].Name);
                        continue;
                    }
                    if (!openeds[i].View.activeSelf)
                    {
                        break;
                    }
                    if (openeds[i].IsFullScreen && openeds[i].State == ViewState.Showing)
                    {
                        break;
                    }
                    openeds[i].View.SetActive(false);
                    openeds[i].OnActiveChanged(false);
                    if (UIScene.Ins.Win == openeds[i])
                    {
                        UIScene.Ins.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// 当看到已打开的界面全屏UI窗口后，所有在其后打开的UI窗口都不会显示
        /// 当关闭这个全屏UI窗口后，显示提前已打开的UI窗口，但只会显示到下一个全屏UI窗口前，之后的窗口还是不显示
        /// </summary>
        private void ValidateOpenedActive()
        {
            // Walks down from the top re-activating windows and stops after the first full-screen
            // one. Example: [A full, B, C full, D] re-activates D and C; A and B are left as they
            // are.
            for (int i = openeds.Count - 1; i >= 0; i--)
            {
                if (!openeds[i].View.activeSelf)
                {
                    openeds[i].View.SetActive(true);
                    openeds[i].OnActiveChanged(true);
                    // Same UIScene rule as in DoShowWindow: never while hide-all is active, and
                    // under a special layer only for a window on a special root.
                    if (UIScene.Ins.Win == openeds[i] && hideAllUI <= 0)
                    {
                        if (specialCount <= 0 || IsSpecial(openeds[i].Transform.parent))
                        {
                            UIScene.Ins.SetActive(true);
                        }
                    }
                }
                if (openeds[i].IsFullScreen)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 关闭所有界面
        /// </summary>
        public void CloseAllWindow(bool isForce = false)
        {
            // Walks backwards so RemoveAt does not skip entries. Only CrossClose windows are
            // closed unless isForce is set. They leave openeds at once, before their hide
            // finishes.
            BaseWindow window;
            for (int i = openeds.Count - 1; i >= 0; i--)
            {
                window = openeds[i];
                if (window.CrossClose || isForce)
                {
                    openeds.RemoveAt(i);
                    window.CloseAC = null;//防止销毁时调用m_CloseAC
                    // OnCloseAllWindow only releases special counts. No full-screen re-activation
                    // runs, since the covered windows are being closed as well.
                    window.Hide(OnCloseAllWindow);
                }
            }

            EventModule.Ins.TriggerEvent(CoreEventCode.View_Close_All_Window);

            // Type 1 drops queued window shows, so a window still loading does not appear after
            // everything was closed.
            ClearWaits(1);
        }
        private void OnCloseAllWindow(BaseView baseView)
        {
            BaseWindow window = baseView as BaseWindow;
            if (IsSpecial(window.Transform.parent))
            {
                UnShowSpecial();
            }
        }

        /// <summary>
        /// 销毁窗口
        /// </summary>
        /// <param name="name">窗口名</param>
        /// <returns>销毁成功返回true</returns>
        public bool DestroyWindow(string name)
        {
            // Returns false for an unknown name, and also when Destroy refuses. In the second case
            // the window stays registered.
            if (windows.TryGetValue(name, out BaseWindow window))
            {
                return DestroyWindow(window);
            }
            return false;
        }
        /// <summary>
        /// 销毁窗口
        /// </summary>
        public bool DestroyWindow(BaseWindow window)
        {
            // Only the windows table entry is removed on success.
            if (window.Destroy())
            {
                windows.Remove(window.Name);
                return true;
            }
            return false;
        }
        #endregion


        #region 界面
        /// <summary>
        /// 这个界面是否已显示
        /// </summary>
        public bool IsShowedView(string name)
        {
            if (views.TryGetValue(name, out BaseView view))
            {
                // Showing counts as shown, the same as for windows.
                return view.State == ViewState.Showed || view.State == ViewState.Showing;
            }
            return false;
        }
        /// <summary>
        /// 获得一个已显示的界面
        /// </summary>
        public T GetShowedView<T>() where T : BaseView, new()
        {
            string name = TypeUtil.GetTypeName(typeof(T));
            return GetView(name, true) as T;
        }

        public T GetView<T>() where T : BaseView, new()
        {
            string name = TypeUtil.GetTypeName(typeof(T));
            return GetView(name, false) as T;
        }

        /// <summary>
        /// 打开一个界面
        /// </summary>
        public T OpenView<T>(UIRootType root = UIRootType.UI, object data = null, bool playOpenAnim = true, Action<BaseView> callback = null) where T : BaseView, new()
        {
            // Like OpenWindow, an existing instance is reused and keeps its original RootType. The
            // parent is always the canvas of the root passed here.
            string name = TypeUtil.GetTypeName(typeof(T));
            BaseView view = GetView(name, false);
            if (view == null)
            {
                view = new T() { Name = name, RootType = root };
            }
            ShowView(view, Container.GetCanvas(root), data, playOpenAnim, callback);
            return (T)view;
        }

        /// <summary>
        /// 关闭一个界面
        /// </summary>
        public void CloseView<T>() where T : BaseView, new()
        {
            CloseView(TypeUtil.GetTypeName(typeof(T)));
        }

        /// <summary>
        /// 获得界面
        /// </summary>
        /// <param name="checkShowed">是否只返回已显示的</param>
        public BaseView GetView(string name, bool checkShowed)
        {
            if (views.TryGetValue(name, out BaseView view))
            {
                if (checkShowed)
                {
                    // With checkShowed false, a Hidden or Loading view is returned as well.
                    return view.State == ViewState.Showed || view.State == ViewState.Showing ? view : null;
                }
                return view;
            }
            return null;
        }

        /// <summary>
        /// 打开一个界面
        /// </summary>
        /// <param name="parent">父节点</param>
        public void ShowView(BaseView view, Transform parent, object data, bool playOpenAnim, Action<BaseView> callback)
        {
            // Registered before any parking so OnViewInited and GetView can find it.
            if (!views.ContainsKey(view.Name))
            {
                views.Add(view.Name, view);
            }

            // Parked with systemId -1 because views have no sub-view id. A later request replaces
            // the parked one.
            if (view.State == ViewState.Loading)
            {
                PushToWait(view, parent, -1, data, callback);
                return;
            }

            DoShowView(view, parent, data, callback);
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public void CloseView(string name)
        {
            if (views.TryGetValue(name, out BaseView view))
            {
                CloseView(view);
            }
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        public void CloseView(BaseView view)
        {
            // A view neither shown nor showing may still be queued for loading. Dequeueing it
            // cancels the deferred show instead of hiding.
            if (view.State != ViewState.Showed && view.State != ViewState.Showing)
            {
                PopFromWait(view);
                return;
            }
            // Bookkeeping happens in OnCloseView once the hide completes.
            view.Hide(OnCloseView);
        }

        /// <summary>
        /// Views never enter openeds, so releasing a special count is the only cleanup needed.
        /// </summary>
        private void OnCloseView(BaseView view)
        {
            Transform parent = view.Transform.parent;
            if (IsSpecial(parent))
            {
                UnShowSpecial();
            }
        }

        /// <summary>
        /// 关闭所有界面
        /// </summary>
        public void CloseAllView()
        {
            // The values are copied into a list first, so the loop does not run over the
            // dictionary while views are being hidden.
            List<BaseView> temps = new List<BaseView>();
            foreach (var item in views)
            {
                temps.Add(item.Value);
            }
            for (int i = temps.Count - 1; i >= 0; i--)
            {
                BaseView view = temps[i];
                // Each view then either leaves the wait table, if not shown, or is hidden.
                view.CloseAC = null;//防止销毁时调用m_CloseAC
                CloseView(view);
            }

            // Type 2 drops queued non-window shows.
            ClearWaits(2);
        }

        /// <summary>
        /// 销毁界面
        /// </summary>
        /// <param name="view">界面</param>
        /// <returns>销毁成功返回true</returns>
        public bool DestroyView(BaseView view)
        {
            // On failure the view stays registered and false is returned.
            if (view.Destroy())
            {
                views.Remove(view.Name);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        /// <param name="parent">父节点</param>
        private void DoShowView(BaseView view, Transform parent, object data, Action<BaseView> callback)
        {
            // Same reparent and z reset as DoShowWindow, but views are never tracked in openeds
            // and get no bring-to-front handling.
            if (view.Transform.parent != parent)
            {
                view.Transform.SetParent(parent);
                Vector3 pos = view.Transform.localPosition;
                pos.z = 0f;//界面z归0
                view.Transform.localPosition = pos;
            }

            if (parent.parent == Container.UIRoot && !view.IgnoreLayer)
            {
                //UI节点下的界面都置顶
                view.RectTransform.SetAsLastSibling();
            }

            // Fresh show path: count a special layer, start Show with the callback, pass data and
            // raise View_Open.
            if (view.State == ViewState.Loaded
                || view.State == ViewState.Hidden || view.State == ViewState.Hiding)
            {
                if (IsSpecial(parent))
                {
                    ShowSpecial();
                }
                view.Show(callback);
                view.SwitchView(-1, data);
                EventModule.Ins.TriggerEvent(CoreEventCode.View_Open, null, view);
            }
            else
            {
                // Already visible: only the data is refreshed and the callback runs at once.
                view.SwitchView(-1, data);
                if (callback != null)
                {
                    callback(view);
                }
            }
        }

        #endregion

        #region 销毁模块

        #region 等待加载用的数据
        /// <summary>
        /// One parked show request, holding the arguments needed to replay DoShowWindow or
        /// DoShowView later.
        /// </summary>
        private class WaitInitViewData
        {
            public BaseView view;
            public Transform parent;
            public int systemId = -1;
            public object data;
            public Action<BaseView> callback;

            /// <summary>
            /// Resets every field, with systemId back to -1, so a pooled record never carries an
            /// old view or callback into its next use.
            /// </summary>
            public void Release()
            {
                view = null;
                parent = null;
                systemId = -1;
                data = null;
                callback = null;
            }
        }

        /// <summary>
        /// Keyed by view name, so each name holds at most one pending request and the latest
        /// request wins.
        /// </summary>
        private readonly Dictionary<string, WaitInitViewData> waits = new Dictionary<string, WaitInitViewData>();
        /// <summary>
        /// Records come from a pool. The last delegate runs Release on each record as it is
        /// restored.
        /// </summary>
        private readonly ObjectPool<WaitInitViewData> waitDataPools = new ObjectPool<WaitInitViewData>(() =>
        {
            return new WaitInitViewData();
        }, 0, 5, null, null, t =>
        {
            (t as WaitInitViewData).Release();
        });
        #endregion

        /// <summary>
        /// An existing record is reused, so repeated requests while loading only overwrite parent,
        /// systemId, data and callback.
        /// </summary>
        private void PushToWait(BaseView view, Transform parent, int systemId = -1, object data = null, Action<BaseView> callback = null)
        {
            if (!waits.TryGetValue(view.Name, out WaitInitViewData waitData))
            {
                waitData = waitDataPools.Take();
                waitData.view = view;
                waits.Add(view.Name, waitData);
            }

            waitData.parent = parent;
            waitData.systemId = systemId;
            waitData.data = data;
            waitData.callback = callback;
        }

        /// <summary>
        /// Cancels a pending show and returns its record to the pool. It does nothing if the view
        /// was not waiting.
        /// </summary>
        private void PopFromWait(BaseView view)
        {
            if (waits.TryGetValue(view.Name, out WaitInitViewData waitData))
            {
                waits.Remove(view.Name);
                waitDataPools.Restore(waitData);
            }
        }

        /// <summary>
        /// 清除正在等待加载的界面
        /// </summary>
        /// <param name="type">1 窗口 2 其他界面</param>
        private void ClearWaits(int type)
        {
            if (waits.Count == 0)
            {
                return;
            }

            List<string> list = new List<string>();
            foreach (var item in waits)
            {
                if (item.Value.view is BaseWindow)
                {
                    if (type == 1)
                    {
                        list.Add(item.Key);
                    }
                }
                else if (type == 2)
                {
                    list.Add(item.Key);
                }
            }
            for (int j = list.Count - 1; j >= 0; j--)
            {
                if (waits.TryGetValue(list[j], out WaitInitViewData waitData))
                {
                    waits.Remove(list[j]);
                    waitDataPools.Restore(waitData);
                }
            }
        }

        #endregion

        /// <summary>
        /// Called when a view finishes loading. If a request is still parked, it is replayed
        /// through the matching DoShow method. A view whose request was cancelled by CloseView or
        /// ClearWaits has no entry and is deactivated instead.
        /// </summary>
        private void OnViewInited(object data)
        {
            BaseView view = data as BaseView;
            //检测视图还在不在
            if (waits.TryGetValue(view.Name, out WaitInitViewData waitData))
            {
                // Removing the entry before the DoShow call also means a repeat View_Inited for
                // the same view finds no entry and deactivates it.
                waits.Remove(view.Name);//先移除 避免循环调用
                // If LoadedCheck fails, the view is deactivated and its parked request is not
                // replayed.
                if (!view.LoadedCheck())
                {
                    GameObjectUtil.SetActive(view.Transform, false);//默认为显示状态需要隐藏
                    return;
                }
                if (view is BaseWindow)
                {
                    DoShowWindow(view as BaseWindow, waitData.systemId, waitData.parent, waitData.data, waitData.callback);
                }
                else
                {
                    DoShowView(view, waitData.parent, waitData.data, waitData.callback);
                }
                // The record goes back to the pool only after the replay has used its fields.
                waitDataPools.Restore(waitData);
            }
            else
            {
                GameObjectUtil.SetActive(view.Transform, false);//默认为显示状态需要隐藏
            }
        }

        public bool IsHideAllUI
        {
            get
            {
                return hideAllUI > 0;
            }
        }

        public bool IsHideMainUI
        {
            get
            {
                // The special layer also counts as hiding main UI, matching the fixed mask used in
                // ValidateCameraCulling's special branch.
                return IsHideAllUI || hideMainUI > 0 || IsShowSpecial;
            }
        }

        public bool IsHideSceneUI
        {
            get
            {
                // Same as IsHideMainUI but driven by the scene counter.
                return IsHideAllUI || hideSceneUI > 0 || IsShowSpecial;
            }
        }

        public bool IsShowSpecial
        {
            get
            {
                return specialCount > 0;
            }
        }

        public bool IsHideCommonUI
        {
            get
            {
                return hideCommonUI > 0;
            }
        }

        /// <summary>
        /// 显示特殊
        /// </summary>
        public void ShowSpecial()
        {
            // Balanced by UnShowSpecial, mainly from the close callbacks of windows and views on
            // special roots. Only the first layer triggers revalidation.
            specialCount++;
            if (specialCount == 1)
            {
                ValidateCameraCulling();
            }
        }

        /// <summary>
        /// Clamped at zero, so an extra call cannot push the count negative and block the next
        /// ShowSpecial.
        /// </summary>
        public void UnShowSpecial()
        {
            specialCount--;
            if (specialCount <= 0)
            {
                specialCount = 0;
                ValidateCameraCulling();
            }
        }

        /// <summary>
        /// Example: HideSceneUI twice makes 2, and one ShowSceneUI leaves 1, so scene UI stays
        /// hidden until the second call.
        /// </summary>
        public void ShowSceneUI()
        {
            hideSceneUI--;
            if (hideSceneUI <= 0)
            {
                hideSceneUI = 0;
                ValidateCameraCulling();
            }
        }

        public void HideSceneUI()
        {
            hideSceneUI++;
            if (hideSceneUI == 1)
            {
                ValidateCameraCulling();
            }
        }

        public void ShowMainUI()
        {
            hideMainUI--;
            if (hideMainUI <= 0)
            {
                hideMainUI = 0;
                ValidateCameraCulling();
            }
        }

        /// <summary>
        /// Also called by the FullScreenCount setter when the count first becomes non-zero.
        /// </summary>
        public void HideMainUI()
        {
            hideMainUI++;
            if (hideMainUI == 1)
            {
                ValidateCameraCulling();
            }
        }

        /// <summary>
        /// Hide-all overrides every other counter in ValidateCameraCulling while it is above zero.
        /// </summary>
        public void HideAllUI()
        {
            hideAllUI++;
            if (hideAllUI == 1)
            {
                ValidateCameraCulling();
            }
        }

        public void UnHideAllUI()
        {
            hideAllUI--;
            if (hideAllUI <= 0)
            {
                hideAllUI = 0;
                ValidateCameraCulling();
            }
        }

        /// <summary>
        /// While active, the normal branch keeps the scene camera on, disables raycasters and hides
        /// UIScene.
        /// </summary>
        public void HideCommonUI()
        {
            hideCommonUI++;
            if (hideCommonUI == 1)
            {
                ValidateCameraCulling();
            }
        }

        public void UnHideCommonUI()
        {
            hideCommonUI--;
            if (hideCommonUI <= 0)
            {
                hideCommonUI = 0;
                ValidateCameraCulling();
            }
        }

        /// <summary>
        /// Priority order is hide-all, then the special layer, then the normal case, in which each
        /// counter adds its own bits to the mask. The mask is assigned once at the end.
        /// </summary>
        private void ValidateCameraCulling()
        {
            int cullingMask;
            if (hideAllUI > 0)
            {
                // A zero mask makes the UI camera render nothing. The scene camera is forced on
                // and the UI raycasters are disabled.
                cullingMask = 0;
                NameBarCamera.enabled = false;
                ChangeSceneCameraEnabled(true);
                Container.SetRaycasterEnabled(false);
                UIScene.Ins.SetActive(false);
            }
            else if (specialCount > 0)
            {
                // A fixed mask under the special layer. Only the special raycaster stays enabled,
                // and UIScene stays visible only if its window is active on a special root.
                cullingMask = 1073742848;
                NameBarCamera.enabled = false;
                if (UIScene.Ins.Showed)
                {
                    if (UIScene.Ins.Win.View.activeSelf && IsSpecial(UIScene.Ins.Win.Transform.parent))
                    {
                        UIScene.Ins.SetActive(true);
                    }
                    else
                    {
                        UIScene.Ins.SetActive(false);
                    }
                }
                Container.SetRaycasterEnabled(false);
                Container.SetSpecialRaycasterEnabled(true);
            }
            else
            {
                cullingMask = 1073741824;
                if (hideCommonUI <= 0)
                {
                    // The scene camera follows the full-screen count only here. Other branches
                    // force it on.
                    cullingMask = cullingMask | 4128;
                    ChangeSceneCameraEnabled(fullScreenCount <= 0);
                    Container.SetRaycasterEnabled(true);
                    Container.SetSpecialRaycasterEnabled(false);
                    if (UIScene.Ins.Showed)
                    {
                        if (UIScene.Ins.Win.View.activeSelf && !IsSpecial(UIScene.Ins.Win.Transform.parent))
                        {
                            UIScene.Ins.SetActive(true);
                        }
                        else
                        {
                            UIScene.Ins.SetActive(false);
                        }
                    }
                }
                else
                {
                    ChangeSceneCameraEnabled(true);
                    Container.SetRaycasterEnabled(false);
                    UIScene.Ins.SetActive(false);
                }
                // Example: hideCommonUI 0, hideSceneUI 2 and hideMainUI 0 give 1073741824 | 4128 |
                // 256 with the name-bar camera off.
                if (hideSceneUI <= 0)
                {
                    cullingMask = cullingMask | 512;
                    NameBarCamera.enabled = true;
                }
                else
                {
                    NameBarCamera.enabled = false;
                }
                if (hideMainUI <= 0)
                {
                    cullingMask = cullingMask | 256;
                }

                // The main UI canvas raycaster is set separately after the general
                // SetRaycasterEnabled call above, so it follows hideMainUI alone.
                Container.SetRaycasterEnabled(UIRootType.MainUI, hideMainUI <= 0);
            }
            UiCamera.cullingMask = cullingMask;
        }

        /// <summary>
        /// A reference comparison against the three roots cached in Initialize; a nested child of a
        /// special root does not match.
        /// </summary>
        public bool IsSpecial(Transform parent)
        {
            return parent == specialRoot || parent == specialRoot2 || parent == specialRootTop;
        }

        #region 鼠标
        /// <summary>
        /// Revalidates only when the flag actually changes.
        /// </summary>
        public void SetCursorPermanentShow(bool show)
        {
            if (show != isPermanentShowCursor)
            {
                isPermanentShowCursor = show;
                ValidateCursor();
            }
        }

        public void SetCursorVisibility(bool visible)
        {
            if (visible != cursorVisibility)
            {
                cursorVisibility = visible;
                //仅在光标改边时校验 ，这样执行 UnHideCursor  HideCursor 会轮替，一个设置true一个false,否者会在交接时闪烁
                ValidateCursor();
            }
        }


        /// <summary>
        /// 校验鼠标显示状态
        /// </summary>
        public void ValidateCursor()
        {
            // The cursor should be visible when it is pinned, when visibility was requested, or
            // when any window is open. The state is re-applied only when this differs from
            // Cursor.visible.
            if ((isPermanentShowCursor || cursorVisibility || openeds.Count > 0) != Cursor.visible)
            {
                DoValidateCursor();
            }
        }

        /// <summary>
        /// Focus changes clear the visibility request. On gaining focus (data true), the cursor
        /// state is re-applied even if Cursor.visible already matches.
        /// </summary>
        private void OnAppFocus(object data)
        {
            cursorVisibility = false;
            if ((bool)data)
            {
                DoValidateCursor();
            }
        }
        private void DoValidateCursor()
        {
            bool trueFalse = isPermanentShowCursor || cursorVisibility || openeds.Count > 0;
            // Visible means unlocked; hidden means CursorLockMode.Locked.
            Cursor.visible = trueFalse;
            if (trueFalse)
            {
                Cursor.lockState = CursorLockMode.None;
            }
            else
            {
                Cursor.lockState = CursorLockMode.Locked;
            }
        }


        /// <summary>
        /// 设置不飞应用特效状态
        /// </summary>
        private void SetNotFlyEffect()
        {
            // The flag is true only while the count is positive and openeds really contains a
            // full-screen window; otherwise it is reset to false.
            if (fullScreenCount > 0)
            {
                foreach (var item in openeds)
                {
                    if (item.IsFullScreen)
                    {
                        Singleton<RewardFlyEffectMgr>.Ins.isNotFlyEffect = true;
                        return;
                    }
                }
            }
            Singleton<RewardFlyEffectMgr>.Ins.isNotFlyEffect = false;
        }

        #endregion

        #region 按键
        public bool IsFocusOnInputText
        {
            get
            {
                // True only when the selected object carries a legacy uGUI InputField. It is false
                // with no EventSystem or no selection.
                EventSystem current = EventSystem.current;
                if (current != null)
                {
                    GameObject go = current.currentSelectedGameObject;
                    return go && go.GetComponent<InputField>() != null;
                }
                return false;
            }
        }
        private readonly List<Action> keyDownListeners = new List<Action>();
        private readonly List<Action> keyDonwListenersOnInput = new List<Action>();
        /// <summary>
        /// Listeners are kept in two lists chosen by the flag, and each list ignores duplicates.
        /// The same action added once with each flag sits in both lists.
        /// </summary>
        public void AddKeyDownListener(Action action,bool isListeneInputText=false)
        {
            if (isListeneInputText)
            {
                if (!keyDonwListenersOnInput.Contains(action))
                {
                    keyDonwListenersOnInput.Add(action);
                }
            }
            else
            {
                if (!keyDownListeners.Contains(action))
                {
                    keyDownListeners.Add(action);
                }
            }
        }

        /// <summary>
        /// Removes the action from both lists, whichever one it was added to.
        /// </summary>
        public void RemoveKeyDownListener(Action action)
        {
            keyDownListeners.Remove(action);
            keyDonwListenersOnInput.Remove(action);
        }

        /// <summary>
        /// On any key press, the input-field list runs while an InputField has focus, and the
        /// regular list runs otherwise. Example: typing "a" into a focused field fires nothing,
        /// while Enter gives "\r" and fires the input listeners.
        /// </summary>
        private void CheckKeyDown()
        {
            if (Input.anyKeyDown)
            {
                if (keyDownListeners.Count > 0 || keyDonwListenersOnInput.Count > 0)
                {
                    if (IsFocusOnInputText)
                    {
                        if (keyDonwListenersOnInput.Count > 0 && (string.IsNullOrEmpty(Input.inputString) || Input.inputString == "\r"))
                        {
                            for (int i = 0; i < keyDonwListenersOnInput.Count; i++)
                            {
                                keyDonwListenersOnInput[i]();
                            }
                        }
                    }
                    else if (keyDownListeners.Count > 0)
                    {
                        for (int i = 0; i < keyDownListeners.Count; i++)
                        {
                            keyDownListeners[i]();
                        }
                    }
                }
            }
        }

        #endregion
    }
}
