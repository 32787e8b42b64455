using System;
using System.Threading.Tasks;
using asap.core;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace game
{
    /// <summary>
    /// The game's root context, on the start object of the first scene: it reads the settings,
    /// registers the game-wide services, loads the tables, shows the loading screen and then
    /// switches to the login stage. It keeps the measured frame rate for the debug display and the
    /// heartbeat.
    /// </summary>
    public class RootCtx : GContext
    {
        /// <summary>Address of the settings (a JSON object, one property a key).</summary>
        public const string ConfigAddress = "Fishing/config";

        public static bool showFPS;
        public static float fps;

        private float fpsTime;
        private int fpsFrames;

        protected override async Task SetupAsync()
        {
            DontDestroyOnLoad(gameObject);
            var config = await LoadConfig();
            container.RegisterInstance<IConfig>(config);
            container.RegisterInstance<IStageService>(new StageService());

            await HotUpateBoostrap.RegisterServices(gameObject);
            await HotUpateBoostrap.AfterAssetUpdate(config, progress => LoadingScreen.SetProgress(progress));
            await HotUpateBoostrap.ShowLoadingScreen(config);

            await container.Resolve<IStageService>().SwitchStageAsync("LoginStage");
        }

        private static async Task<IConfig> LoadConfig()
        {
            var handle = Addressables.LoadAssetAsync<TextAsset>(ConfigAddress);
            var asset = await handle.Task;
            return new JsonConfig(asset != null ? asset.text : null);
        }

        private void Update()
        {
            fpsFrames++;
            fpsTime += Time.unscaledDeltaTime;
            if (fpsTime >= 1f)
            {
                fps = fpsFrames / fpsTime;
                fpsFrames = 0;
                fpsTime = 0f;
            }
        }

        public static void ExitGame()
        {
            Application.Quit();
        }
    }
}
