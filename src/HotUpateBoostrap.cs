/*
 * Runs the game's startup stages as static async methods. RegisterServices fills
 * GContext.container with global services and sets up the AIHelp support SDK. AfterAssetUpdate
 * loads the config tables and registers the in-game services that depend on them.
 * ShowLoadingScreen brings up a persistent UI layer and the loading screen with version text.
 * Several steps await a frame before continuing, and InitVibration tunes vibration presets from an
 * Addressables JSON asset.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using AIHelp;
using asap.core;
using asap.core.common;
using cfg;
using game;
using GameCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;
using zzwater;

public class HotUpateBoostrap
{
    public static async Task RegisterServices(GameObject rootCtxGo)
    {
        // Init and register global services
        var container = GContext.container;
        var vibration = new VibrationController();
        // The vibration controller is initialised before it is registered, so resolvers get a
        // ready instance.
        vibration.Init();
        container.RegisterInstance(vibration);
        container.Register<IObjectPoolService, ObjectPoolService>().AsSingleton();
        
        //register aihelp
        const string domain = "helpdesk.example";
        const string appId = "YOUR_AIHELP_APP_ID";
        // The initialization listener is registered before Initialize is called, so the SDK's
        // initialization event is caught; the handler only logs the parsed JSON and never calls
        // ack.
        AIHelpSupport.enableLogging(false);
        AIHelpSupport.AdditionalSupportFor(PublishCountryOrRegion.CHINA_MAINLAND);
        AIHelpSupport.RegisterAsyncEventListener(AIHelp.EventType.Initialization, (string jsonEventData, Action<string> ack) =>
        {
            Debug.Log("[HotUpateBoostrap] AIHelpInitialized  " + (JObject.Parse(jsonEventData)));
        });
        AIHelpSupport.Initialize(domain, appId);

        //registers that need unscoped (otherwise injection won't work if scoped)
        var heart = new HeartBeat();
        // Every registration inside this using block is made under the container's injection
        // scope; the heartbeat instance is registered first and initialised only after the scope
        // closes.
        using (container.InjectionScope())
        {
            container.RegisterInstance(heart);
            container.Register<ISoundService, SoundService>().AsSingleton();
            container.Register<ILoadResourceService, LoadResourceService>().AsSingleton();
            container.Register<Game.SoundMgr>().AsSingleton();
            container.Register<TileNewsManager>().AsSingleton();
        }

        heart.Init();
        var rtsManager = new GameObject("RTSManager");
        // Unity's DontDestroyOnLoad on a component keeps its whole RTSManager GameObject alive
        // across scene loads.
        GameObject.DontDestroyOnLoad(rtsManager.AddComponent<RTServiceBgFgManager>());

        // gameEvent service
        GameEventMgr.Init(false);
        
        // PlayFabMgr lives on the root context object, so its lifetime follows that object.
        rootCtxGo.AddComponent<PlayFabMgr>();

        // One frame passes before the timer is created, and another passes before the method
        // returns.
        await Awaiters.NextFrame;
        Timer.Create();
        
        Debug.Log("[HotUpateBoostrap] RegisterServices Done");
        
        await Awaiters.NextFrame;
    }

    public static async Task AfterAssetUpdate(IConfig config, Action<float> progressAction)
    {
        // Table loading maps into the 0.16–0.18 band of the overall progress, so table progress
        // 0.5 reports 0.17.
        var tables = await Tables.Init((float progress) => progressAction(0.16f+progress*0.02f));

        // Block.Awake resolves Tables from this container, so blocks depend on this registration
        // having run.
        GContext.container.RegisterInstance(tables);
        GContext.container.Register<IFaceUIService, FaceUIService>().AsSingleton();
        
        //in-game services
        GContext.container.Register<IUIService, UIService>().AsSingleton();
        GContext.container.Register<IChatService, ChatService>().AsSingleton();
        GContext.container.Register<IReportService,ReportService>().AsSingleton();
        GContext.container.Register<ILocalNotificationService,LocalNotificationService>().AsSingleton();
        GContext.container.Register<ICustomServerMgr,CustomServerMgr>().AsSingleton();
        GContext.container.Register<IInGameMailService,InGameMailService>().AsSingleton();
        GContext.container.Register<RedeemCodeService>().AsSingleton();
        GContext.container.Register<IRTService,SignalRService>().AsSingleton();
        GContext.container.RegisterInstance(new AvatarService());
        
        
        var container = GContext.container;
        var settingService = new DefaultSettingService();
        // The settings service reads the tables before it is registered, and the same instance is
        // later passed to AggAdsService.
        settingService.Init(tables);
        container.RegisterInstance<ISettingService>(settingService);
        
        GameCore.LocalizationMgr.Init();

        QualityManager.AutoSetQualityLevel();
    
        //Debug function display on screen
        RootCtx.showFPS = !string.IsNullOrEmpty(config.Get<string>("FPS", string.Empty));
        //强制关闭过场转场镜头和模糊
        DebugFunc.Init();
        // Turns off the renderer features named FSBlur and FSWave.
        URPHelper.RendererFeatureSetActive(false, "FSBlur");
        URPHelper.RendererFeatureSetActive(false, "FSWave");

        // Vibration presets load first, then one frame passes before local notifications
        // initialise.
        await InitVibration();
        await Awaiters.NextFrame;
        await container.Resolve<ILocalNotificationService>().Init();

        // The editor gets DevAdsService and builds get AggAdsService; in both cases the service is
        // initialised before it is registered.
        var adSrv = Application.isEditor 
            ? (IAdsService)new DevAdsService() 
            : new AggAdsService(settingService);
        adSrv.Init();
        container.RegisterInstance(adSrv);
        
        //post init game logic
        Debug.Log("[HotUpateBoostrap] AfterAssetUpdate Done");
    }

    
    private static async Task InitVibration()
    {
        // Loads the vibrationdata text asset; a null result skips all tuning, and each of the five
        // optional sections sets that preset's duration as a long and its amplitude as an int,
        // with absent sections left unchanged.
        var handler = Addressables.LoadAssetAsync<TextAsset>("vibrationdata");
        var data = await handler.Task;
        if (null != data)
        {
            var jsonData = JObject.Parse(data.text);
            if(jsonData.ContainsKey("Soft"))
            {
                var soft = jsonData["Soft"];
                MoreMountains.NiceVibrations.MMVibrationManager.SoftDuration = soft["duration"].Value<long>();
                MoreMountains.NiceVibrations.MMVibrationManager.SoftAmplitude = soft["amplitude"].Value<int>();
            }
            if (jsonData.ContainsKey("Rigid"))
            {
                var rigid = jsonData["Rigid"];
                MoreMountains.NiceVibrations.MMVibrationManager.RigidDuration = rigid["duration"].Value<long>();
                MoreMountains.NiceVibrations.MMVibrationManager.RigidAmplitude = rigid["amplitude"].Value<int>();
            }
            
            
            if (jsonData.ContainsKey("Light"))
            {
                var light = jsonData["Light"];
                MoreMountains.NiceVibrations.MMVibrationManager.LightDuration =
                    light["duration"].Value<long>();
                MoreMountains.NiceVibrations.MMVibrationManager.LightAmplitude =
                    light["amplitude"].Value<int>();
            }

            if (jsonData.ContainsKey("Heavy"))
            {
                var heavy = jsonData["Heavy"];
                MoreMountains.NiceVibrations.MMVibrationManager.HeavyDuration =
                    heavy["duration"].Value<long>();
                MoreMountains.NiceVibrations.MMVibrationManager.HeavyAmplitude =
                    heavy["amplitude"].Value<int>();
            }

            if (jsonData.ContainsKey("Medium"))
            {
                var medium = jsonData["Medium"];
                MoreMountains.NiceVibrations.MMVibrationManager.MediumDuration =
                    medium["duration"].Value<long>();
                MoreMountains.NiceVibrations.MMVibrationManager.MediumAmplitude =
                    medium["amplitude"].Value<int>();
            }
        }
    }
    
    

    
    public static async Task ShowLoadingScreen(IConfig config)
    {
        // Instantiates TopUIFX and keeps it across scene loads; a null result logs an error but
        // does not stop the loading screen.
        var ld = await Addressables.InstantiateAsync("TopUIFX").Task;
        if (ld!=null)
        {
            UnityEngine.Object.DontDestroyOnLoad(ld);
        }else
        {
            Debug.LogError($"TopUIFX is null");
        }
        
        // load addressable asset: LoadingScreen
        await GameCore.UIManager.Init(UITypes.UIRoot,ScreenType.PORTRAIT, () =>
        {
            MessageDialog.ShowErrorDialog((int)ErrorCode.INIT_UIROOT_FAIL, "Default Waiting Timeout");
        });
        await LoadingScreen.Show(0.19f);
        
        // Parses the version from the config's Ver value, defaulting to an empty string, then
        // saves it before it is shown on the loading screen.
        var versionTool = VersionTool.FromString(config.Get<string>("Ver", string.Empty));
        versionTool.Save();
        // 显示版本号
        LoadingScreen.SetVersionInfo(versionTool.ToVerString());

        // Shows the localised logging-in message from the msg_loggingin key.
        LoadingScreen.SetLoadingInfo(Boostrapi18n.Instance.GetText("msg_loggingin"));
        
        Debug.Log("[HotUpateBoostrap] ShowLoadingScreen Done");
    }
}
