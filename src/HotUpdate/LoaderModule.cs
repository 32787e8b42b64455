/*
 * Drives one ILoader at a time: SetLoader stores it, and LoaderStart runs it, subscribes OnUpdate
 * to the Unity Update event and can show the loading view. OnUpdate passes the loader's progress
 * to HomePage each frame until the loader's Update returns true. Completion needs two things, the
 * loader finishing and the external flag set through SetExtraLoaded; whichever comes last calls
 * ModuleFinished. ModuleFinished clears the loader and runs the callback from SetLoadedCallback.
 * ClearLoader aborts a running load without running that callback.
 */
using System;
using AOT;
using HotUpdate.Event;

namespace HotUpdate
{
    /// <summary>
    /// 加载器模块
    /// </summary>
    public class LoaderModule : Singleton<LoaderModule>
    {
        private ILoader loader;
        /// <summary>
        /// Starts true so that, unless LoaderStart or SetExtraLoaded sets it otherwise, the loader
        /// finishing is enough to complete the load.
        /// </summary>
        private bool extraLoaded = true;
        private Action loadedCallback;

        /// <summary>
        /// 是否正在加载中
        /// </summary>
        public bool Loading { get; private set; }

        /// <summary>
        /// 加载器是否已结束来
        /// </summary>
        public bool LoaderLoaded => loader != null && loader.Loaded;

        /// <summary>
        /// 设置加载器
        /// </summary>
        /// <param name="loader">加载器</param>
        public void SetLoader(ILoader loader)
        {
            if (Loading)
            {
                LogUtil.LogError($"加载器模块设置加载器错误，正在加载中：现在的类型={this.loader.Type}，设置的类型={loader.Type}");
                return;
            }
            LogUtil.LogInfo($"加载器模块设置加载器：{loader.Type}");
            this.loader = loader;
        }
        /// <summary>
        /// Acts only while loading. The pending callback is discarded without being run, and
        /// neither ModuleFinished nor the loader's ModuleFinished is called.
        /// </summary>
        public void ClearLoader()
        {
            if (Loading)
            {
                if (!loader.Loaded)
                {
                    Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, OnUpdate);
                }
                loader = null;
                loadedCallback = null;
                Loading = false;
                HomePage.Ins.HideLoading();
            }
        }
        /// <summary>
        /// 设置外部加载器是否加载完成
        /// </summary>
        /// <param name="loaded"></param>
        public void SetExtraLoaded(bool loaded)
        {
            LogUtil.LogInfo($"加载器模块设置外部加载结果：当前结果={extraLoaded}，设置结果={loaded}，是否正在加载中={Loading}");
            // Setting false takes effect only while loading. Setting true after the loader has
            // finished completes the load at once. Example: LoaderStart(extraLoaded: false), the
            // loader finishes, then SetExtraLoaded(true) calls ModuleFinished.
            if (extraLoaded != loaded)
            {
                //外部加载完成
                if (loaded)
                {
                    extraLoaded = true;
                    //所有加载都完成了，进入完成逻辑
                    if (LoaderLoaded)
                    {
                        ModuleFinished();
                    }
                }
                //还在加载中
                else if (Loading)
                {
                    extraLoaded = false;
                }
            }
        }
        /// <summary>
        /// 设置加载完成回调
        /// </summary>
        public void SetLoadedCallback(Action callback)
        {
            LogUtil.LogInfo($"设置加载器模块加载完成回调：是否正在加载={Loading}，加载器类型={loader?.Type}");
            if (Loading)
            {
                loadedCallback = callback;
            }
            else
            {
                // With no load running, the callback runs immediately; while loading, a new call
                // replaces any earlier callback.
                callback?.Invoke();
            }
        }
        /// <summary>
        /// 开始加载
        /// </summary>
        /// <param name="openLoadingView">是否显示加载界面</param>
        /// <param name="extraLoaded">额外的外部加载状态，关卡进入之前需要先更新热更新，热更新完成后显示加载界面，所以需要热更新完成后，再设置额外的完成状态</param>
        public void LoaderStart(bool openLoadingView = true, bool extraLoaded = true)
        {
            if (Loading)
            {
                LogUtil.LogError($"加载器模块加载器加载开始：正在加载中 ");
                return;
            }
            if (loader == null)
            {
                LogUtil.LogError($"加载器模块加载器加载开始：加载器为空");
                return;
            }
            LogUtil.LogInfo($"加载器模块加载器加载开始，是否打开加载界面={openLoadingView}，外部加载是否完成={extraLoaded}");
            Loading = true;
            // Set before loader.Start and the Update subscription so that the completion checks
            // see this run's flag.
            this.extraLoaded = extraLoaded;
            loader.Start();
            Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, OnUpdate);
            //显示加载界面
            if (openLoadingView)
            {
                HomePage.Ins.Show();
                HomePage.Ins.ShowLoading();
            }

            Singleton<EventModule>.Ins.TriggerEvent(LoadEvent.Load_Start, null, openLoadingView);
        }
        /// <summary>
        /// 加载结束
        /// </summary>
        /// <param name="scale">结束的加载的结果，在主流程中是需要快速恢复加载进度为满进度的</param>
        public void LoaderEnd(int scale)
        {
            if (!Loading)
            {
                return;
            }
            if (LoaderLoaded)
            {
                return;
            }
            LogUtil.LogInfo($"加载器模块加载器加载结束，进度缩放={scale}，加载器类型={loader?.Type}");
            //瞬间恢复到满进度
            if (scale == 0)
            {
                // A scale of 0 jumps the bar to full before the loader is told to end; other
                // scales leave the bar to the progress that OnUpdate keeps reporting.
                HomePage.Ins.LoadingProgress(1);
            }
            loader?.End(scale);
        }

        public void SetLoadTips(string tips)
        {
            HomePage.Ins.LoadingTips(tips);
        }

        private void LoaderFinish()
        {
            LogUtil.LogInfo($"加载器加载完成，外部加载是否完成={extraLoaded}");
            //结束后的回调
            loader.LoadedCallback?.Invoke();
            // Removed after the loader's callback, so OnUpdate stops even when completion still
            // waits on the external flag.
            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, OnUpdate);
            if (extraLoaded)
            {
                ModuleFinished();
            }
        }
        /// <summary>
        /// 模块加载完成
        /// </summary>
        private void ModuleFinished()
        {
            Loading = false;
            if (loader == null)
            {
                return;
            }
            LogUtil.LogInfo($"加载器模块加载已完成：{loader.Type}");
            // loader and Loading are cleared before ld.ModuleFinished and the callback run, so
            // code inside them can set and start a new loader. The callback is taken out of its
            // field first, so a callback set during it is neither lost nor run twice.
            var ld = loader;
            loader = null;
            ld.ModuleFinished();
            var callback = loadedCallback;
            loadedCallback = null;
            callback?.Invoke();
        }
        private void OnUpdate()
        {
            if (loader.Update())
            {
                LoaderFinish();
            }
            else
            {
                HomePage.Ins.LoadingProgress(loader.Progress);
            }
        }
    }
}
