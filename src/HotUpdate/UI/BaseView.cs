/*
 * Base for every UI view: it loads a prefab and any extra assets asynchronously, counts the extra
 * loads requested before initialization so that initialization waits for all of them, and records
 * every asset id so Destroy or UnLoadAllCacheRes can release them. The State property drives the
 * show and hide sequences, and each completion step checks the state it expects, so a Hide during
 * an open animation, or a second completion call, is ignored. UIController receives the
 * full-screen count and the close and disposal requests, while EventModule announces View_Inited
 * and View_Close. Sprites are tracked per Image with a request token, so only the latest load for
 * an Image applies.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Asset;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace HotUpdate.UI
{
    /// <summary>
    /// 界面基类。子类在构造函数里调用 LoadViewPrefab（和 LoadItemPrefab），预制体和列表项预制体都加载完成后
    /// OnInited、OnFixedLanguage，再派发 View_Inited 由 UIController 显示。
    /// 显示：Show -> OnRegister/OnRegisterHD -> OnShow -> DoAdapt -> OnOpenAnim -> DoOpen -> Showed，
    /// 隐藏：Hide -> OnUnRegister/OnUnRegisterHD -> OnHide -> OnCloseAnim -> DoClose -> Hidden。
    /// </summary>
    public class BaseView
    {
        /// <summary>
        /// Shared counter behind Uid: each new view takes the next value, so the first view gets 1
        /// and no id repeats within a run.
        /// </summary>
        private static int uidSeed;

        /// <summary>
        /// 释放排序：先释放关闭时间早的
        /// </summary>
        public static readonly IComparer<BaseView> ReleaseComparer = Comparer<BaseView>.Create((x, y) => x.ClosedTime.CompareTo(y.ClosedTime));

        /// <summary>
        /// 实例编号
        /// </summary>
        public int Uid { get; } = ++uidSeed;

        /// <summary>
        /// 界面名（类型名）
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 名字先取类型名：已预加载的预制体在构造函数里就加载完成
        /// </summary>
        public BaseView()
        {
            // Runs before the subclass constructor body, so Name is ready before any load callback
            // that logs it.
            Name = TypeUtil.GetTypeName(GetType());
        }

        /// <summary>
        /// 所属根节点
        /// </summary>
        public UIRootType RootType { get; set; }

        /// <summary>
        /// Starts as Loaded with no View; LoadViewPrefab moves it to Loading until the prefab
        /// arrives.
        /// </summary>
        public ViewState State { get; protected set; } = ViewState.Loaded;

        /// <summary>
        /// 预制体是否已加载并初始化
        /// </summary>
        public bool Inited { get; protected set; }

        public GameObject View { get; private set; }

        public Transform Transform { get; private set; }

        public RectTransform RectTransform { get; private set; }

        /// <summary>
        /// 是否窗口
        /// </summary>
        public virtual bool IsWindow
        {
            get { return false; }
        }

        /// <summary>
        /// 全屏界面：显示后隐藏场景和主界面，以及它下面的窗口
        /// </summary>
        public bool IsFullScreen { get; set; }

        /// <summary>
        /// 常驻：关闭后不被定时或内存清理销毁
        /// </summary>
        public bool Permanent { get; set; }

        /// <summary>
        /// 关闭后立即销毁
        /// </summary>
        public bool Disposable { get; set; }

        /// <summary>
        /// 关闭所有窗口时一起关闭
        /// </summary>
        public bool CrossClose { get; set; } = true;

        /// <summary>
        /// 不参与置顶
        /// </summary>
        public bool IgnoreLayer { get; set; }

        /// <summary>
        /// 最后一次关闭的时间
        /// </summary>
        public float ClosedTime { get; private set; }

        /// <summary>
        /// 关闭后的回调
        /// </summary>
        public Action CloseAC { get; set; }

        /// <summary>
        /// 事件模块
        /// </summary>
        protected EventModule Evt
        {
            get { return Singleton<EventModule>.Ins; }
        }

        /// <summary>
        /// 本次打开的回调，打开动画结束时调用
        /// </summary>
        protected Action<BaseView> openCallback;

        private Action<BaseView> closeCallback;
        /// <summary>
        /// Set while this view is counted in UIController.FullScreenCount, so each show adds one
        /// and each completed hide removes exactly that one.
        /// </summary>
        private bool fullScreenCounted;
        /// <summary>
        /// Id of the prefab load; -1 until LoadViewPrefab returns, and reset to -1 after Destroy
        /// releases it.
        /// </summary>
        private int viewAssetId = -1;

        /// <summary>
        /// 界面加载的资源：图片（按 Image）和其他（按编号）
        /// </summary>
        private struct ImageAsset
        {
            /// <summary>
            /// The newest request for this Image; a callback carrying another token is stale.
            /// </summary>
            public int token;
            /// <summary>
            /// Asset id to release for this Image, -1 while the load id is not yet known.
            /// </summary>
            public int id;
        }
        private int loadToken;
        private readonly Dictionary<Image, ImageAsset> imageAssets = new Dictionary<Image, ImageAsset>();
        private readonly List<int> assets = new List<int>();
        /// <summary>
        /// Count of LoadRes calls made before initialization that have not called back yet;
        /// initialization waits for it to reach 0.
        /// </summary>
        private int pendingLoads;

        #region 加载
        /// <summary>
        /// 加载界面预制体（UI/ 下的路径）
        /// </summary>
        protected void LoadViewPrefab(string path)
        {
            // Set before the request because a preloaded prefab can call back inside LoadAsync and
            // set Loaded itself.
            State = ViewState.Loading;
            viewAssetId = Singleton<AssetModule>.Ins.LoadAsync<GameObject>(AssetDefine.ASSET_UI + path, OnViewLoaded);
            // A negative id while still Loading is treated as a failed request that delivered no
            // prefab.
            if (viewAssetId < 0 && State == ViewState.Loading)
            {
                LogUtil.LogError("界面预制体加载失败：" + path);
            }
        }

        private void OnViewLoaded(int id, GameObject asset)
        {
            // A view already destroyed does not instantiate; it hands the asset back.
            if (State == ViewState.Desotryed)
            {
                Singleton<AssetModule>.Ins.Release(id);
                return;
            }
            // With no prefab, the view stays Loading and never initializes.
            if (asset == null)
            {
                LogUtil.LogError("界面预制体加载失败：" + Name);
                return;
            }
            View = Object.Instantiate(asset);
            // Instantiate appends (Clone) to the name; copying the asset name keeps the instance
            // named like its prefab.
            View.name = asset.name;
            Transform = View.transform;
            RectTransform = Transform as RectTransform;
            State = ViewState.Loaded;
            // Example: the constructor calls LoadViewPrefab and two LoadItemPrefab, so
            // pendingLoads is 2. If the prefab arrives first it waits here and the second item
            // callback, seeing 0 and View set, initializes; if both items arrive first they skip
            // because View is null, and this line initializes.
            if (pendingLoads == 0)
            {
                OnLoadsDone();
            }
        }

        /// <summary>
        /// 预制体和构造函数里请求的列表项预制体（LoadItemPrefab）都到齐后才初始化：
        /// 界面从 OnInited 和第一次显示起就要用这些列表项
        /// </summary>
        private void OnLoadsDone()
        {
            // Inited is set before OnInited, so LoadRes calls made from OnInited are not counted
            // and cannot hold up initialization again.
            Inited = true;
            OnInited();
            OnFixedLanguage();
            OnDynamicLanguage();
            // Raised last, after the language hooks, so listeners see a fully prepared view.
            Singleton<EventModule>.Ins.TriggerEvent(CoreEventCode.View_Inited, null, this);
        }

        /// <summary>
        /// 加载完成后是否可以显示
        /// </summary>
        public virtual bool LoadedCheck()
        {
            return View != null;
        }

        /// <summary>
        /// 加载图片并设置到 Image；加载期间 hideOnLoading 时先隐藏 Image，加载完再显示
        /// </summary>
        public void LoadTex2d(string path, Image image, Action callback = null, bool hideOnLoading = true)
        {
            LoadSprite(path, image, false, callback, hideOnLoading);
        }

        /// <summary>
        /// 同 LoadTex2d，设置后按图片原尺寸
        /// </summary>
        public void LoadTex2dAndSetNative(string path, Image image, Action callback = null, bool hideOnLoading = true)
        {
            LoadSprite(path, image, true, callback, hideOnLoading);
        }

        private void LoadSprite(string path, Image image, bool setNative, Action callback, bool hideOnLoading)
        {
            if (image == null)
            {
                LogUtil.LogError($"{Name} 加载图片的Image为空：{path}");
                return;
            }
            // Releases and forgets the Image's previous sprite request first, so at most one
            // tracked request exists per Image.
            UnLoadCacheRes(image);
            if (hideOnLoading)
            {
                // With hideOnLoading false, the old sprite stays visible until the new one lands.
                image.enabled = false;
            }
            // 每次请求一个令牌：加载期间同一个 Image 又换了图，旧请求的结果丢弃
            int token = ++loadToken;
            // Entered before LoadAsync, so a callback that runs inside LoadAsync already finds its
            // own token.
            imageAssets[image] = new ImageAsset() { token = token, id = -1 };
            int id = Singleton<AssetModule>.Ins.LoadAsync<Sprite>(path, (serId, sprite) =>
            {
                // Example: LoadTex2d(a) gets token 5, then LoadTex2d(b) on the same Image gets
                // token 6; when a arrives the entry holds 6, so a is released and dropped, and the
                // Image ends with b.
                if (!imageAssets.TryGetValue(image, out ImageAsset cur) || cur.token != token)
                {
                    Singleton<AssetModule>.Ins.Release(serId);
                    return;
                }
                // Records the id to release now that this request has delivered.
                imageAssets[image] = new ImageAsset() { token = token, id = serId };
                if (sprite != null)
                {
                    image.sprite = sprite;
                    if (setNative)
                    {
                        image.SetNativeSize();
                    }
                }
                // Re-enabled even when the sprite is null, in which case the Image keeps its
                // earlier sprite.
                image.enabled = true;
                callback?.Invoke();
            });
            // Writes the returned id only if no newer request or UnLoadCacheRes has replaced this
            // entry since the call.
            if (imageAssets.TryGetValue(image, out ImageAsset now) && now.token == token)
            {
                imageAssets[image] = new ImageAsset() { token = token, id = id };
            }
        }

        /// <summary>
        /// 加载列表项预制体（资源根目录下的路径），回调里拿到预制体
        /// </summary>
        public void LoadItemPrefab<T>(string path, Action<T> callback) where T : Object
        {
            LoadRes(path, callback);
        }

        /// <summary>
        /// 加载资源，随界面释放
        /// </summary>
        public void LoadRes<T>(string path, Action<T> callback) where T : Object
        {
            // Captured at call time: only loads requested before initialization hold it back.
            bool beforeInit = !Inited;
            pendingLoads += beforeInit ? 1 : 0;
            int id = Singleton<AssetModule>.Ins.LoadAsync<T>(path, (serId, asset) =>
            {
                if (asset == null)
                {
                    LogUtil.LogError($"{Name} 资源加载失败：{path}");
                }
                // The callback also receives a null asset after a failed load, so callers must
                // handle null.
                callback?.Invoke(asset);
                // Decrements only for loads counted at call time; the View and state checks leave
                // initialization to OnViewLoaded if the prefab has not arrived, and skip it for a
                // destroyed view.
                if (beforeInit && --pendingLoads == 0 && !Inited && View != null && State != ViewState.Desotryed)
                {
                    OnLoadsDone();
                }
            });
            // Only positive ids are kept for release.
            if (id > 0)
            {
                assets.Add(id);
            }
        }

        /// <summary>
        /// 加载资源给 owner（比如下拉框的选项）使用，随界面释放
        /// </summary>
        public void LoadRes<T>(string path, object owner, Action<T> callback) where T : Object
        {
            // Forwards to the two-argument LoadRes, so it takes part in the same pending count and
            // release list.
            LoadRes(path, callback);
        }

        /// <summary>
        /// 释放 Image 上由本界面加载的图片；clear 时同时清掉 Image 的图
        /// </summary>
        public void UnLoadCacheRes(Image image, bool clear = false)
        {
            if (image == null) return;
            if (imageAssets.TryGetValue(image, out ImageAsset asset))
            {
                // Removing the entry also makes a sprite load still in flight for this Image drop
                // its result, because its token lookup fails.
                imageAssets.Remove(image);
                Singleton<AssetModule>.Ins.Release(asset.id);
            }
            // Without clear, the Image keeps showing the sprite whose asset was just released.
            if (clear)
            {
                image.sprite = null;
            }
        }

        /// <summary>
        /// 释放本界面加载的所有资源
        /// </summary>
        public void UnLoadAllCacheRes(bool immedClear = false)
        {
            // Sprite loads still pending find no entry afterwards and release their own results
            // when they arrive.
            foreach (var kv in imageAssets)
            {
                Singleton<AssetModule>.Ins.Release(kv.Value.id, immedClear);
            }
            imageAssets.Clear();
            foreach (int id in assets)
            {
                Singleton<AssetModule>.Ins.Release(id, immedClear);
            }
            assets.Clear();
        }

        /// <summary>
        /// 释放界面上的特效
        /// </summary>
        public virtual void ReleaseEffect()
        {
        }
        #endregion

        #region 显示
        public void Show(Action<BaseView> callback)
        {
            if (View == null)
            {
                LogUtil.LogError("界面还没有加载：" + Name);
                return;
            }
            // Showing lasts until the open path completes; a Hide in that time switches to Hiding,
            // and the open completion steps then stop at their guards.
            State = ViewState.Showing;
            openCallback = callback;
            // Activated before the hooks, so registration and OnShow run on an active hierarchy.
            View.SetActive(true);
            UIBigImager.Ins?.LoadImage(this);
            OnRegister();
            OnRegisterHD();
            OnShow();
            DoAdapt(Device.NotchTopHeight, Device.NotchBotHeight);
            OnOpenAnim(OpenEnd);
        }

        /// <summary>
        /// 打开动画结束：DoOpen 后完成打开
        /// </summary>
        private void OpenEnd()
        {
            // Skips DoOpen when the view began hiding before its open animation ended.
            if (State != ViewState.Showing) return;
            DoOpen();
            OnOpenAnimEnd();
        }

        private void OnOpenAnimEnd()
        {
            // Guards against the second call that the default OnOpenAnim makes, after the first
            // has already moved State to Showed.
            if (State != ViewState.Showing) return;
            State = ViewState.Showed;
            if (IsFullScreen && !fullScreenCounted)
            {
                fullScreenCounted = true;
                Singleton<UIController>.Ins.FullScreenCount++;
                if (this is BaseWindow window)
                {
                    Singleton<UIController>.Ins.ValidateOpenedWindowActive(window);
                }
            }
            // Cleared before invoking, so a callback that opens the view again can store a new
            // callback.
            var callback = openCallback;
            openCallback = null;
            callback?.Invoke(this);
        }

        /// <summary>
        /// 切换子界面并传入数据
        /// </summary>
        public virtual void SwitchView(int systemId, object data = null)
        {
        }

        /// <summary>
        /// 被上层全屏窗口遮住或重新露出
        /// </summary>
        public virtual void OnActiveChanged(bool active)
        {
        }
        #endregion

        #region 隐藏
        public void Hide(Action<BaseView> callback)
        {
            // Already hidden, hiding, destroyed or never loaded: nothing runs but the callback, so
            // callers can still chain on it.
            if (State == ViewState.Hidden || State == ViewState.Hiding || State == ViewState.Desotryed || View == null)
            {
                callback?.Invoke(this);
                return;
            }
            State = ViewState.Hiding;
            closeCallback = callback;
            OnUnRegister();
            OnUnRegisterHD();
            OnHide();
            OnCloseAnim(CloseEnd);
        }

        /// <summary>
        /// 关闭动画结束：DoClose 后完成关闭
        /// </summary>
        private void CloseEnd()
        {
            // Mirrors OpenEnd: skipped when the state has left Hiding, e.g. when the view was
            // shown again mid-animation.
            if (State != ViewState.Hiding) return;
            DoClose();
            OnCloseAnimEnd();
        }

        private void OnCloseAnimEnd()
        {
            // Guards against the second call that the default OnCloseAnim makes.
            if (State != ViewState.Hiding) return;
            State = ViewState.Hidden;
            // Real time ignores Time.timeScale. ReleaseComparer sorts on this, so a view closed at
            // 12.5 s comes before one closed at 30 s, and a view never closed keeps 0 and sorts
            // first.
            ClosedTime = Time.realtimeSinceStartup;
            View.SetActive(false);
            if (fullScreenCounted)
            {
                fullScreenCounted = false;
                Singleton<UIController>.Ins.FullScreenCount--;
            }
            // The controller's own bookkeeping (the window leaves the opened list) comes before the
            // close event, so a listener such as the window queue sees this window closed.
            var callback = closeCallback;
            closeCallback = null;
            callback?.Invoke(this);
            Singleton<EventModule>.Ins.TriggerEvent(CoreEventCode.View_Close, null, this);
            // CloseAC is one-shot: it is cleared before it runs and must be set again for the next
            // close.
            var closeAC = CloseAC;
            CloseAC = null;
            closeAC?.Invoke();
            // Disposal comes last, after every callback and the close event have seen the view.
            if (Disposable)
            {
                if (this is BaseWindow window)
                    Singleton<UIController>.Ins.DestroyWindow(window);
                else
                    Singleton<UIController>.Ins.DestroyView(this);
            }
        }

        /// <summary>
        /// 关闭自己（按钮等调用）
        /// </summary>
        protected virtual void Close()
        {
            // Routes through UIController instead of calling Hide, picking the window or
            // plain-view path by type.
            if (this is BaseWindow window)
                Singleton<UIController>.Ins.CloseWindow(window);
            else
                Singleton<UIController>.Ins.CloseView(this);
        }
        #endregion

        /// <summary>
        /// 销毁界面，加载中的不能销毁
        /// </summary>
        public virtual bool Destroy()
        {
            // A view still loading refuses: it returns false and stays as it is.
            if (State == ViewState.Loading)
            {
                return false;
            }
            // A hiding or hidden view already ran its unregister hooks in Hide, so only shown or
            // showing views run them here.
            if (State == ViewState.Showed || State == ViewState.Showing)
            {
                OnUnRegister();
                OnUnRegisterHD();
                OnHide();
            }
            UnLoadAllCacheRes(true);
            UIBigImager.Ins?.ReleaseImage(this);
            UIBigImager.Ins?.DestroyImage(this);
            if (View != null)
            {
                Object.Destroy(View);
            }
            // The instance is destroyed before its prefab asset is released.
            if (viewAssetId > 0)
            {
                Singleton<AssetModule>.Ins.Release(viewAssetId, true);
                viewAssetId = -1;
            }
            View = null;
            Transform = null;
            RectTransform = null;
            // Set last, so load callbacks still in flight see Desotryed and stop.
            State = ViewState.Desotryed;
            return true;
        }

        #region 子类实现
        /// <summary>
        /// 预制体加载完成
        /// </summary>
        protected virtual void OnInited() { }

        /// <summary>
        /// 设置固定文字
        /// </summary>
        protected virtual void OnFixedLanguage() { }

        /// <summary>
        /// 设置随数据变化的文字
        /// </summary>
        protected virtual void OnDynamicLanguage() { }

        protected virtual void OnRegister() { }

        protected virtual void OnUnRegister() { }

        /// <summary>
        /// 注册红点
        /// </summary>
        protected virtual void OnRegisterHD() { }

        protected virtual void OnUnRegisterHD() { }

        protected virtual void DoOpen() { }

        protected virtual void DoClose() { }

        protected virtual void OnShow() { }

        protected virtual void OnHide() { }

        /// <summary>
        /// 刘海屏适配
        /// </summary>
        protected virtual void DoAdapt(float topHeight, float botHeight) { }

        /// <summary>
        /// 打开动画，结束时必须调用 onAnimEnd（DoOpen 并完成打开）；子类播完自己的动画后也可调用 base.OnOpenAnim(DoOpen)，这里调用后续再完成打开
        /// </summary>
        protected virtual void OnOpenAnim(Action onAnimEnd)
        {
            // With the default, onAnimEnd has already completed the open, so the next call returns
            // at its state guard; if a subclass passes DoOpen here instead, that call completes
            // the open.
            onAnimEnd();
            OnOpenAnimEnd();
        }

        /// <summary>
        /// 关闭动画，结束时必须调用 onAnimEnd（DoClose 并完成关闭）；子类播完自己的动画后也可调用 base.OnCloseAnim(DoClose)，这里调用后续再完成关闭
        /// </summary>
        protected virtual void OnCloseAnim(Action onAnimEnd)
        {
            // Same pattern for closing: the second call is a no-op after CloseEnd, or completes
            // the close after a subclass's DoClose.
            onAnimEnd();
            OnCloseAnimEnd();
        }
        #endregion
    }
}
