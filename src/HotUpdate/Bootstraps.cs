/*
 * Starts the hot-update side of the game. On Awake the component publishes itself as Ins, takes
 * its run settings from Launcher, records the main camera and runs the start sequence. Engine
 * setup, the data table loader and the SDK start synchronously. Lights, the UI controller and the
 * game-entry module wait until AssetModule reports it is ready. AudioModule adds its sources to
 * this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;
using AOT;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.Asset;
using HotUpdate.UI;

namespace HotUpdate
{
    public class Bootstraps : MonoBehaviour
    {
        /// <summary> 单例 </summary>
        public static Bootstraps Ins { get; protected set; }
        /// <summary>
        /// 在隐藏面板的时候替换为SceneCamera,在显示的时候换出来
        /// </summary>
        public Camera SceneCamera { get; protected set; }

        /// <summary>
        /// 运行参数
        /// </summary>
        [HideInInspector]
        public AppsRunSetting runSetting;

        #region Boot
        private void Awake()
        {
            // Ins is assigned before Bootstrap so that modules started during it can reach this
            // object.
            Ins = this;
            runSetting = Launcher.Ins.runSetting;
            SceneCamera = Camera.main;
            Bootstrap();
        }

        private void OnApplicationPause(bool pause)
        {
            // Reapplies the stored time scale on both pause and resume.
            TimeScaleUtil.SetTimeScale(TimeScaleUtil.TimeScale);
        }

        private void OnApplicationFocus(bool focus)
        {
            // Focus changes are broadcast as Input_AppFocus, with the focus flag as the payload.
            Singleton<EventModule>.Ins.TriggerEvent(CoreEventCode.Input_AppFocus, null, focus);
        }
        #endregion

        #region Bootstrap
        private void Bootstrap()
        {
            LogUtil.LogInfo("热更程序的启动器启动");
            RuntimeInitializeOnLoadMethod();
            LogUtil.LogInfo("画质、阴影、着色器变量初始化完成");
            DBLoadCenter.Initialize(30);//数据表模块
            LogUtil.LogInfo("数据表模块初始化完成");
            SDKHandler.Initialize();//SDK模块
            LogUtil.LogInfo("SDK模块初始化完成");
            
            LogUtil.LogInfo("资源模块初始化开始");
            // These modules depend on loaded assets, so they start only in the completion
            // callback, in the order lights, UI controller, game entry.
            Singleton<AssetModule>.Ins.Initialize(runSetting.isLoadFromAssetBundle, 20, () =>
            {
                LogUtil.LogInfo("资源模块初始化完成");
                Singleton<LightManager>.Ins.Initialize();
                LogUtil.LogInfo("灯光初始化完成");
                Singleton<UIController>.Ins.Initialize();
                LogUtil.LogInfo("界面控制器初始化完成");
                Singleton<EnterGameModule>.Ins.Initialize();
                LogUtil.LogInfo("进入游戏模块初始化完成");

            });
        }

        private void RuntimeInitializeOnLoadMethod()
        {
            SYShadowQuality.OnEngineInit();

            QualityLevel.OnEngineInit();

            ShaderVariableManager.OnEngineInit();
        }
        
#endregion
    }
}
