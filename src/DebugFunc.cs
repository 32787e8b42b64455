using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using AIHelp;
using asap.core;
using game;
using UnityEngine.AddressableAssets;
using tysdk;
using GameCore;
using System.Reflection;
using DG.Tweening;
using Unity.Notifications.Android;
using UnityEngine.Rendering;
using zzwater;

public class DebugFunc
{
    public static void Init()
    {
        var config = GContext.container.Resolve<IConfig>();
        if (config != null)
        {
            if(config.Get<string>("DEBUG", "0") == "1" || config.Get<string>("GM", "0") == "1")
            {
                IngameDebugConsole.DebugLogConsole.AddCommand<string, string>("Go.show", "Shows a GameObject", ShowGO);
                IngameDebugConsole.DebugLogConsole.AddCommand<string, string>("Go.hide", "Shows a GameObject", HideGO);
                IngameDebugConsole.DebugLogConsole.AddCommand<int, string>("Render.quality", "change quality", SetQuality);
                IngameDebugConsole.DebugLogConsole.AddCommand<float, string>("Render.scale", "Set render scale [0.1-2]", SetRendererScale); // 0.1 - 2
                IngameDebugConsole.DebugLogConsole.AddCommand<int, string>("Render.aa", "anti aliasing", SetAntiAliasing);
                IngameDebugConsole.DebugLogConsole.AddCommand<string>("Render.ShadowToggle", "Toggle Shadow", ToggleShadow);
                IngameDebugConsole.DebugLogConsole.AddCommand<string, string>("Render.Pipline", "light num", SetRenderPipline);
                IngameDebugConsole.DebugLogConsole.AddCommand<string>("info.GPU", "GPU Info", GpuInfo);
                IngameDebugConsole.DebugLogConsole.AddCommand<string>("info.CPU", "CPU Info", CpuInfo);
                IngameDebugConsole.DebugLogConsole.AddCommand<string>("info.Support", "Device Support", SupportInfo);
                IngameDebugConsole.DebugLogConsole.AddCommand("FPS", "Toggle FPS", Fps);
                IngameDebugConsole.DebugLogConsole.AddCommand<int>("Render.antiAliasing", "change antiAliasing", SetRTAntiAliasing);
                IngameDebugConsole.DebugLogConsole.AddCommand<string>("T.hotupdate", "hot update test", HotUpdateTest);
                IngameDebugConsole.DebugLogConsole.AddCommand<string, string>("UI.hide", "Hide UI", ToggleUI);
                IngameDebugConsole.DebugLogConsole.AddCommand<int, string>("Misc.tg", "Hide misc", ToggleMisc);
                IngameDebugConsole.DebugLogConsole.AddCommand("aihelp", "open aihelp", OpenAIHelp);
                IngameDebugConsole.DebugLogConsole.AddCommand("review", "open review", OpenReview);
                IngameDebugConsole.DebugLogConsole.AddCommand("Pay.sku", "sku list", GetSKUs);
                IngameDebugConsole.DebugLogConsole.AddCommand("ad.debug", "Active Ad Debug", ActiveAdDebug);
                IngameDebugConsole.DebugLogConsole.AddCommand("ad.media", "Active Ad Media Debug", ActiveAdMedia);
                IngameDebugConsole.DebugLogConsole.AddCommand("notify.send", "Local Notify Test", NotifyTest);
                IngameDebugConsole.DebugLogConsole.AddCommand("notify.setting", " Notify set", NotifySettingTest);
                IngameDebugConsole.DebugLogConsole.AddCommand<string>("notify.status", " Notify Status", NotificationStatus);
                IngameDebugConsole.DebugLogConsole.AddCommand<string>("notify.time", "Notify at certain time", NotifyAtTime);
                IngameDebugConsole.DebugLogConsole.AddCommand("mail.status", "Print cache mail", PrintMail);
                IngameDebugConsole.DebugLogConsole.AddCommand("mail.fetch", "fetch mail to cache", FetchMail);
                IngameDebugConsole.DebugLogConsole.AddCommand("rt.test", "test realtime", RtTest);
                IngameDebugConsole.DebugLogConsole.AddCommand("account.login1D", "login time - 1day", Login1D);
                IngameDebugConsole.DebugLogConsole.AddCommand("account.info", "account info", AccoutInfo);
                IngameDebugConsole.DebugLogConsole.AddCommand("account.authortest", "author test", AuthorTest);
                IngameDebugConsole.DebugLogConsole.AddCommand("aihelp.test", "aihelp test", AIHelpTest);
                IngameDebugConsole.DebugLogConsole.AddCommand("open.washing", "Open Washing Activity", OpenWashingActivity);
                IngameDebugConsole.DebugLogConsole.AddCommand<int, int>("WashingGoTo", "Event Washing Go To Ship & Step", WashingGoTo);
                IngameDebugConsole.DebugLogConsole.AddCommand("washing.clear", "Clear Washing Data", WashingDataClear);
                IngameDebugConsole.DebugLogConsole.AddCommand("deeplink.test", "Test if deeplink connects. If so, returns pid and uid.", TestDeepLink);
                IngameDebugConsole.DebugLogConsole.AddCommand<int>("poker.addscore", "Add score for poker. Only works in poker panel.", AddPokerScore);
                IngameDebugConsole.DebugLogConsole.AddCommand<int>("PotionGoTo", "Potion Go To", PotionGoTo);
                IngameDebugConsole.DebugLogConsole.AddCommand("pinball.clear", "Clear Pinball Data", PinballDataClear);
                IngameDebugConsole.DebugLogConsole.AddCommand<float>("pinball.fire", "Launch Pinball Pellet", PinballFirePellet);
                IngameDebugConsole.DebugLogConsole.AddCommand<int>("shooting.go", "Goto", ShootingRangeDebug);
                IngameDebugConsole.DebugLogConsole.AddCommand("eventpartner.activate", "Activate a temp event", EventPartnerDebugActivate);
                IngameDebugConsole.DebugLogConsole.AddCommand("srp.fswave", "toggle fullscreen wave", ToggleFSWave);
                IngameDebugConsole.DebugLogConsole.AddCommand<int>("ib.lvl", "infinitebuilding level", SetInfiniteBuildLvl);
                IngameDebugConsole.DebugLogConsole.AddCommand("srp.fsblur", "toggle fullscreen blur", ToggleFSBlur);
            }
        }
    }

    private static void TestDeepLink()
    {
        bool ok = AFHelper.Instance.GetDLReferer(out var pid, out var uid);
        Debug.Log($"DidReceiveDeepLink: {AFHelper.Instance.DidReceivedDeepLink}");
        Debug.Log($"IsFirstLaunch: {AFHelper.Instance.IsFirstLaunch}");
        if (AFHelper.Instance.DeepLinkParamsDictionary != null)
        {
            Debug.Log("DeepLinkParamsDic:");
            foreach (var item in AFHelper.Instance.DeepLinkParamsDictionary)
            {
                Debug.Log($"{item.Key}: {item.Value}");
            }
        }
        else
        {
            Debug.Log("DeepLinkParamsDic: Empty.");
        }
        Debug.Log(ok ? $"Deeplink success with pid: {pid}, uid: {uid}" : "Deeplink fail.");
    }

    private static void NotifyAtTime(string time)
    {
        var now = ZZTimeHelper.UtcNow();
        var target = DateTime.SpecifyKind(DateTime.Parse(time), DateTimeKind.Utc);
        target = target.AddDays(now <= target ? 0 : 1);
        GContext.container.Resolve<ILocalNotificationService>().ScheduleOneTimeNotification(434200, target.ToLocalTime(), "Test Note at Time", $"Test Notification @ {target}.");
    }
    private static void NotifyTest()
    {
        GContext.container.Resolve<ILocalNotificationService>().ScheduleOneTimeNotification(434200, DateTime.Now + TimeSpan.FromSeconds(3), "Notification", "Test Notification ");
    }
    private static void NotifySettingTest()
    {
        GContext.container.Resolve<ILocalNotificationService>().OpenSettings();
    }
    private static string NotificationStatus()
    {
        return AndroidNotificationCenter.UserPermissionToPost.ToString();
    }

    private static string HotUpdateTest()
    {
        return "hot update test Ver 0.6 - 2024-03-26:1434";
    }

    private static string ToggleUI(string path)
    {
        var root = UIManager.Instance.gameObject.transform.Find("HomePanel")?.gameObject;
        if(root == null)
        {
            return $"UI not found.";
        }
        var target = root.transform.Find(path)?.gameObject;
        if(target == null)
        {
            return $"path not found";
        }
        target.SetActive(!target.activeSelf);
        return $"UI {target} toggled to {target.activeSelf}.";
    }
    private static string ToggleMisc(int idx)
    {
        var go = GetGOFromPath("Env_101(Clone)/Misc");
        var count = go.transform.childCount;
        if (idx >= count)
        {
            return $"index {idx} exceeds children count{count}";
        }
        var target = go.transform.GetChild(idx).gameObject;
        if (target == null)
        {
            return $"child {idx} not found";
        }
        target.SetActive(!target.activeSelf);
        return $"{target} toggled to {target.activeSelf}.";
    }

    private static void OpenAIHelp()
    {
        AIHelp.AIHelpSupport.Show("E001");
    }

    private static void OpenReview()
    {
        var cfg = GContext.container.Resolve<IConfig>();
        AppRequestReview.RequestReview(cfg.Get<string>("APP_Store_URL", string.Empty));
    }
    private static string ShowGO(string path)
    {
        var go = GetGOFromPath(path);
        if (go != null)
        {
            go.SetActive(true);
            return $"{go.name} has been shown";
        }
        return "GameObject not found";
    }
    private static string HideGO(string path)
    {
        var go = GetGOFromPath(path);
        if (go != null)
        {
            go.SetActive(false);
            return $"{go.name} has been hidden";
        }
        return "GameObject not found";
    }
    private static string SetQuality(int level)
    {
        QualityManager.ChangeQuality(level);
        URPHelper.RendererFeatureSetActive(false, "FSBlur");
        URPHelper.RendererFeatureSetActive(false, "FSWave");
        return $"quality set to {QualitySettings.names[QualitySettings.GetQualityLevel()]}";
    }
    private static void SetRTAntiAliasing(int level)
    {
        var obj = new RenderTexture(125, 125, 24, RenderTextureFormat.ARGB32);
        obj.antiAliasing = level;
    }
    private static string SetRendererScale(float ratio)
    {
        if(ratio == 0)
        {
            return $"Render scale {CurrentRenderPipeline.renderScale}";
        }
        ratio = Mathf.Clamp(ratio, 0.1f, 2f);
        var pipeline = CurrentRenderPipeline;
        if(pipeline == null)
        {
            return "No UniversalRenderPipelineAsset";
        }
        var prev = pipeline.renderScale;
        pipeline.renderScale = ratio;
        return $"Render scale {prev} set to {ratio}";
    }
    private static string SetAntiAliasing(int count)
    {
        var pipeline = CurrentRenderPipeline;
        if (pipeline == null)
        {
            return "No UniversalRenderPipelineAsset";
        }
        var prev = pipeline.msaaSampleCount;
        pipeline.msaaSampleCount = count;
        return $"Render scale {prev} set to {count}";
    }
    private static string SetRenderPipline(string name)
    {
        var boot = GraphicsSettings.currentRenderPipeline.name;
        if (name == "?")
        {
            return "Pipline set to " + boot;
        }
        else if (name == "-")
        {
            QualitySettings.renderPipeline = null;
        }
        else
        {
            var handle = Addressables.LoadAssetAsync<RenderPipelineAsset>(name);
            QualitySettings.renderPipeline = handle.WaitForCompletion();
        }
        var current = GraphicsSettings.currentRenderPipeline.name;
        return boot + " set to " + current;
    }
    private static string ToggleShadow()
    {
        var main = Camera.main;
        if (main != null)
        {
            var data = main.GetComponent<UniversalAdditionalCameraData>();
            var state = data.renderShadows;
            data.renderShadows = !state;
            return $"Shadow {state} set to {data.renderShadows}";
        }
        return "Camera not found";
    }
    private static string CpuInfo()
    {
        var e = typeof(SystemInfo).GetProperties().Where(x => x.Name.StartsWith("processor"));
        StringBuilder str = new StringBuilder();
        str.AppendLine();
        foreach (var prop in e)
        {
            str.AppendLine($"{prop.Name}: {prop.GetValue(null)}");
        }
        return str.ToString();
    }
    private static string GpuInfo()
    {
        var e = typeof(SystemInfo).GetProperties().Where(x => x.Name.StartsWith("graphics"));
        StringBuilder str = new StringBuilder();
        str.AppendLine();
        foreach (var prop in e)
        {
            str.AppendLine($"{prop.Name}: {prop.GetValue(null)}");
        }
        return str.ToString();
    }
    private static string SupportInfo()
    {
        var e = typeof(SystemInfo).GetProperties().Where(x => x.Name.StartsWith("support"));
        StringBuilder str = new StringBuilder();
        str.AppendLine();
        foreach (var prop in e)
        {
            str.AppendLine($"{prop.Name}: {prop.GetValue(null)}");
        }
        return str.ToString();
    }

    private static void Fps()
    {
        game.RootCtx.showFPS = !game.RootCtx.showFPS;
    }

    private static UniversalRenderPipelineAsset CurrentRenderPipeline => GraphicsSettings.currentRenderPipeline as UniversalRenderPipelineAsset;

#pragma warning disable
    private static async void GetSKUs()
    {
        var iap = GContext.container.Resolve<IIAPService>();
        if (iap == null)
        {
            Debug.Log("iapService is null");
            return;
        }
        var skus = await iap.GetSKUs();
        StringBuilder sb = new StringBuilder();
        sb.AppendLine();
        foreach (var sku in skus)
        {
            sb.AppendLine();
            sb.Append($" {sku.price} code {sku.price_currency_code} ");
            sb.AppendLine();
        }
        Debug.Log(sb.ToString());
    }
#pragma warning restore

    private static void ActiveAdDebug()
    {
#if !UNITY_EDITOR
        MaxSdkAndroid.SetVerboseLogging(true);
        MaxSdkAndroid.ShowCreativeDebugger();
#endif
    }

    private static void ActiveAdMedia()
    {
#if !UNITY_EDITOR
        MaxSdkAndroid.ShowMediationDebugger();
#endif
    }

    static GameObject GetGOFromPath(string path)
    {
        var roots = UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects();
        var pathArray = path.Split('/');
        var rootName = pathArray[0];
        var root = roots.FirstOrDefault(x => x.name == rootName);
        if (root == null)
        {
            return null;
        }
        if (pathArray.Length == 1)
        {
            return root;
        }
        var t = string.Join("/", pathArray.Skip(1));
        return root.transform.Find(t)?.gameObject;
    }
    private static void PrintMail()
    {
        ((GContext.container.Resolve<IInGameMailService>() as InGameMailService)).PrintCacheMail();
    }
    private static void FetchMail()
    {
        GContext.container.Resolve<IInGameMailService>().FetchMail();
    }

    private static void RtTest()
    {
        (GContext.container.Resolve<IRTService>() as SignalRService).Test();
    }

    private static void Login1D()
    {
        var account = GContext.container.Resolve<IUserService>() as PlayFabUserService;
        if (account == null)
        {
            return;
        }
        var lastLogin = account.LoginTime;
        var newLastLogin = lastLogin.AddDays(-1.1);
        account.GetType().GetProperty("LoginTime").SetValue(account, newLastLogin);
        Debug.Log($"loginTime: {lastLogin} newLoginTime: {newLastLogin}  prop: {account.LoginTime}");
    }
    private static void AccoutInfo()
    {
        var account = GContext.container.Resolve<IUserService>() as PlayFabUserService;
        if (account == null)
        {
            return;
        }
        Debug.Log($"pfid: {account.UserId} tyid: {account.CustomId} lastLogin: {account.LoginTime}");
        if (PlayerPrefs.HasKey("KEY_ACCOUNT_INFO"))
        {
            Debug.Log($"Saved account info: {PlayerPrefs.GetString("KEY_ACCOUNT_INFO")}");
        }
        else
        {
            Debug.Log($"No saved account info");
        }
    }
    private static async void AuthorTest()
    {
        var customServer = GContext.container.Resolve<ICustomServerMgr>();
        var result = await customServer.GetStringAsync("account/authortest");
        Debug.Log("AuthorTest " + result);
    }
    private static void AIHelpTest()
    {
        RedPointManager.Instance.SetRedPointState("menu.setting.aihelp_msg", true, 1);
    }

    private static void OpenWashingActivity()
    {
        ToggleUI("safearea/RightPanel/layout/btn_washing");
    }

    private static void WashingGoTo(int stageID, int stepID)
    {
        GContext.container.Resolve<EventWashingDataManager>().GoToStep(stageID, stepID);
        Debug.Log("--- WashingGoTo stageID:" + stageID + ", stepID:" + stepID + ", ok");
    }

    private static void WashingDataClear()
    {
        GContext.container.Resolve<EventWashingDataManager>().ResetRefreshData();
        Debug.Log("--- WashingDataClear ok");
    }

    private static void PotionGoTo(int levelID)
    {
        GContext.container.Resolve<EventPotionDataManager>().GoToPotionLevel(levelID);
        Debug.Log("--- PotionGoTo levelID:" + levelID + ", ok");
    }

    private static void PinballDataClear()
    {
        GContext.container.Resolve<EventPinballDataManager>().ClearData();
        Debug.Log("--- PinballDataClear ok");
    }

    private static void PinballFirePellet(float force)
    {
        FishingPinballAct.Publish(new EventPinballLaunchPelletData
        {
            Force = force
        });
        Debug.Log("--- PinballFirePellet ok, force:" + force);
    }

    private static void AddPokerScore(int score)
    {
        GContext.Publish(new EventPokerDebug() { Score = score });
        Debug.Log($"Add score {score}.");
    }

    private static void ShootingRangeDebug(int n)
    {
        GContext.Publish(new EventShootingRangeDebug() { StageIdx = n });
        Debug.Log($"Switch to {n}.");
    }
    private static void EventPartnerDebugActivate()
    {
        Debug.Log($"<color=#2d7cee>[EventPartner] This function is obsoleted for now.</color>");
    }

    private static void ToggleFSWave()
    {
        var pass = URPHelper.FindAndCacheRendererFeature("FSWave");
        if(pass == null)
        {
            Debug.LogError("Feature FSWave not found");
            return;
        }
        pass.SetActive(!pass.isActive);
    }

    private static void SetInfiniteBuildLvl(int level)
    {
        var datastr = GContext.container.Resolve<PlayerData>().InfiniteBuildingData;
        if (datastr == null)
        {
            Debug.LogError("No ib data found.");
            return;
        }
        var data = new InfiniteBuildingData();
        data.Deserialize(datastr);
        var dif = level - data.Lvl;
        data.Lvl = level;
        for (int i = 0; i < data.Record.Count; i++)
        {
            var record = data.Record[i];
            record.Pos += Vector2.up * dif;
            data.Record[i] = record;
        }
        data.UploadData();
        Debug.Log("Done.");
    }

    private static void ToggleFSBlur()
    {
        var pass = URPHelper.FindAndCacheRendererFeature("FSBlur");
        if (pass == null)
        {
            Debug.LogError("Feature FSBlur not found");
            return;
        }
        pass.SetActive(!pass.isActive);
    }
}
