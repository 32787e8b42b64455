/*
 * Scene entry component. Awake loads run settings from a JSON file in Resources, copies the
 * backend address and ids into AppData, then adds the bootstrap component found by type name in
 * this same assembly. It also forwards the Escape key and application quit to QuitHelper, and its
 * Ins instance runs the coroutines of TimeScaleUtil.
 */
using System;
using LitJson;
using UnityEngine;

namespace AOT
{
    /// <summary>
    /// 场景入口：读取运行参数后挂上热更启动器 HotUpdate.Bootstraps。AOT 层不直接引用热更代码，
    /// 启动器按类型名从热更程序集里找（这里热更代码与 AOT 编在同一个程序集里）。
    /// </summary>
    public class Launcher : MonoBehaviour
    {
        /// <summary>
        /// 运行参数文件（Resources 下的 TextAsset，json）
        /// </summary>
        public const string RUN_SETTING = "AppsRunSetting";

        /// <summary>
        /// 热更启动器类型名
        /// </summary>
        public const string BOOTSTRAPS = "HotUpdate.Bootstraps";

        public static Launcher Ins { get; private set; }

        /// <summary>
        /// 运行参数
        /// </summary>
        public AppsRunSetting runSetting;

        private void Awake()
        {
            Ins = this;
            DontDestroyOnLoad(gameObject);
            runSetting = LoadRunSetting();
            // AppData is filled before the bootstrap is added, because Unity runs a new
            // component's Awake inside AddComponent.
            AppData.backstage = runSetting.backstage;
            AppData.appId = runSetting.appId;
            AppData.pid = runSetting.pid;
            AppData.qid = runSetting.qid;
            Type bootstraps = typeof(Launcher).Assembly.GetType(BOOTSTRAPS);
            if (bootstraps == null)
            {
                LogUtil.LogError("热更程序集里没有启动器：" + BOOTSTRAPS);
                return;
            }
            gameObject.AddComponent(bootstraps);
        }

        private void Update()
        {
            // On Android the system back button also arrives as Escape.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                QuitHelper.OnBack();
            }
        }

        private void OnApplicationQuit()
        {
            QuitHelper.OnQuitting();
        }

        public static AppsRunSetting LoadRunSetting()
        {
            TextAsset asset = Resources.Load<TextAsset>(RUN_SETTING);
            if (asset == null)
            {
                LogUtil.LogInfo("未找到运行参数文件，使用默认参数：" + RUN_SETTING);
                // A missing file yields default settings instead of failing.
                return new AppsRunSetting();
            }
            return JsonMapper.ToObject<AppsRunSetting>(asset.text);
        }
    }
}
