using LitJson;
using UnityEngine;

namespace AOT
{
    /// <summary>
    /// 场景入口：读取运行参数后挂上热更启动器 HotUpdate.Bootstraps
    /// </summary>
    public class Launcher : MonoBehaviour
    {
        /// <summary>
        /// 运行参数文件（Resources 下的 TextAsset，json）
        /// </summary>
        public const string RUN_SETTING = "AppsRunSetting";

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
            gameObject.AddComponent<HotUpdate.Bootstraps>();
        }

        private static AppsRunSetting LoadRunSetting()
        {
            TextAsset asset = Resources.Load<TextAsset>(RUN_SETTING);
            if (asset == null)
            {
                LogUtil.LogInfo("未找到运行参数文件，使用默认参数：" + RUN_SETTING);
                return new AppsRunSetting();
            }
            return JsonMapper.ToObject<AppsRunSetting>(asset.text);
        }
    }
}
