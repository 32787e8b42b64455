using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

namespace Host
{
    /// <summary>
    /// Does Unity's part for one program: creates its start object, as the scene would, and runs
    /// the engine stand-in's frame loop for a bounded number of frames.
    /// </summary>
    public static class Program
    {
        public const int DefaultFrames = 300;

        public static int Main(string[] args)
        {
            string which = args.Length > 0 ? args[0] : "";
            int frames = args.Length > 1 && int.TryParse(args[1], out int n) ? n : DefaultFrames;
            if (which != "rpg" && which != "fishing")
            {
                Console.Error.WriteLine("usage: host rpg|fishing [frames] [rpg account]");
                return 2;
            }
            if (which == "rpg")
                StartRpgServer();
            var start = Start(which);
            if (start == null)
                return 1;
            bool login = which == "rpg" && args.Length > 2;
            if (login)
                LoginRpg(args[2]);
            // After a login each frame takes a little real time, as a device's does, so the server's answers arrive.
            for (int i = 0; i < frames; i++)
            {
                EngineLoop.RunFrames(1);
                if (login)
                    System.Threading.Thread.Sleep(5);
            }
            Console.WriteLine($"[host] {which}: created {start.GetType().FullName} and ran {frames} frames");
            if (login)
                Console.WriteLine($"[host] rpg: the module start queue {(AOT.Singleton<HotUpdate.Play.ModuleInitManager>.Ins.IsLoadFinished ? "ran to its end" : "has not ended")}");
            return 0;
        }

        /// <summary>
        /// Starts the stand-in of the RPG's backend and game server (stubs/RpgServer) where the
        /// program's run settings point (the backstage address).
        /// </summary>
        private static void StartRpgServer()
        {
            string url = AOT.Launcher.LoadRunSetting().backstage;
            try
            {
                new StandIns.RpgServer(url);
                Console.WriteLine($"[host] rpg: the backend and game server stand-in listens at {url}");
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"[host] rpg: the server stand-in cannot listen at {url}: {e.Message}");
            }
        }

        /// <summary>
        /// Waits for the RPG's login page, then types the account there and presses its login
        /// button, as a player does.
        /// </summary>
        public static void LoginRpg(string account)
        {
            GameObject page = null;
            for (int i = 0; i < 600 && page == null; i++)
            {
                EngineLoop.RunFrames(1);
                page = GameObject.Find(AOT.HomePage.PREFAB);
            }
            Transform login = page.transform.Find("Login");
            login.Find("Account").GetComponent<UnityEngine.UI.InputField>().text = account;
            login.Find("LoginButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Console.WriteLine($"[host] rpg: {account} typed on the login page, login pressed");
        }

        /// <summary>
        /// Creates the program's start object: the RPG's scene holds an AOT.Launcher; the fishing
        /// game's holds a game.RootCtx. Returns null, after saying so, while the class is not built.
        /// </summary>
        public static Component Start(string which)
        {
            string assembly = which == "rpg" ? "Rpg" : "Fishing";
            string typeName = which == "rpg" ? "AOT.Launcher" : "game.RootCtx";
            var type = Assembly.Load(assembly).GetType(typeName);
            if (type == null)
            {
                Console.Error.WriteLine($"[host] {which}: the start class {typeName} is not in the {assembly} build yet");
                return null;
            }
            if (which == "rpg")
                CreateRpgScene();
            else
                CreateFishingScene();
            var go = new GameObject(type.Name);
            return go.AddComponent(type);
        }

        /// <summary>
        /// The objects of the RPG's scene that its code finds by name or tag (Unity's scene holds them):
        /// the canvases under "UI" and its NameBar/Hide/Hurt layers (Container.Initialize), "Scene",
        /// the cameras under "Cameras" (UIController.Initialize), the main camera (Camera.main in
        /// Bootstraps) and the assist camera beside it (CameraManager.Initialize), the lights
        /// (LightManager.Initialize), the post-process volume (PostProcessManager) and the UI's EventSystem. Plain GameObjects with only the components the code reads from them.
        /// </summary>
        private static void CreateRpgScene()
        {
            var ui = new GameObject("UI");
            // The canvases in the order of UIRootType, back to front; the code reads each one's
            // Canvas (sortingOrder) and CanvasScaler, and the GraphicRaycaster of those it switches.
            string[] canvases = { "SceneUI", "MainUI", "MainTopUI", "UI", "Special", "Special2", "PopUI", "NoticeUI", "AfficheUI", "Tip", "Top", "SpecialTop" };
            string[] withoutRaycaster = { "SceneUI", "Tip", "Top" };
            for (int i = 0; i < canvases.Length; i++)
            {
                var layer = Child(ui, canvases[i]);
                layer.AddComponent<Canvas>().sortingOrder = i * 100;
                layer.AddComponent<UnityEngine.UI.CanvasScaler>();
                if (Array.IndexOf(withoutRaycaster, canvases[i]) < 0)
                    layer.AddComponent<UnityEngine.UI.GraphicRaycaster>();
            }
            Child(ui, "NameBar");
            Child(ui, "Hide");
            Child(ui, "Hurt");

            new GameObject("Scene");
            // The scene's UI event system (EventSystem.current: selection, pointer checks).
            new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();

            var cameras = new GameObject("Cameras");
            Child(cameras, "UICamera").AddComponent<Camera>();
            var sceneCameraRoot = Child(cameras, "SceneCameraRoot");
            Child(sceneCameraRoot, "NameBarCamera").AddComponent<Camera>();
            var sceneCamera = Child(sceneCameraRoot, "SceneCamera");
            sceneCamera.tag = "MainCamera";
            sceneCamera.AddComponent<Camera>();
            // The camera that takes over the view for camera shows, beside the main camera
            // (CameraManager.Initialize via AssistCamera).
            var assistCamera = Child(sceneCameraRoot, "AssistCamera");
            assistCamera.AddComponent<Camera>();
            assistCamera.AddComponent<UnityEngine.Rendering.PostProcessing.PostProcessLayer>();

            new GameObject("DirectionalLight").AddComponent<Light>();
            new GameObject("SceneLight").AddComponent<Light>();
            new GameObject("UIModelLight").AddComponent<Light>();
            new GameObject("PostProcess").AddComponent<UnityEngine.Rendering.PostProcessing.PostProcessVolume>();
        }

        /// <summary>
        /// The fishing game's own server (its stand-in) at the address of Assets/Fishing/config.json,
        /// started before the game; the tests start one at an address of their own.
        /// </summary>
        public static FishingServer.Server FishingServer { get; set; }

        /// <summary>
        /// The objects of the fishing game's scene that its code finds: the main camera (Camera.main,
        /// read every frame by the fishing scene) and the UI's EventSystem (the touch's raycast).
        /// </summary>
        private static void CreateFishingScene()
        {
            if (FishingServer == null)
            {
                var config = Newtonsoft.Json.Linq.JObject.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(EngineLoop.AssetsRoot, "Fishing", "config.json")));
                FishingServer = global::FishingServer.Server.Start((string)config["EventApiURL"]);
            }
            var camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }
}
