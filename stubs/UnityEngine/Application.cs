// Stand-in for Unity: Application (a device build: isEditor is false; the data paths lie under a temp folder of this process).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        private static string root;

        /// <summary>The temp folder this process keeps its device data under (fresh for each run, like a fresh install).</summary>
        internal static string Root
        {
            get
            {
                if (root == null)
                {
                    root = Path.Combine(Path.GetTempPath(), "unity-standin", Environment.ProcessId.ToString());
                    Directory.CreateDirectory(root);
                }
                return root;
            }
        }

        private static string Folder(string name)
        {
            var path = Path.Combine(Root, name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static string persistentDataPath => Folder("persistent");
        public static string temporaryCachePath => Folder("cache");
        public static string dataPath => Folder("data");
        public static string streamingAssetsPath => StandIn.EngineLoop.AssetsRoot;

        /// <summary>False: the programs run as on a device.</summary>
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string version => "1.0.0";
        public static string identifier => "com.example.game";
        public static string buildGUID => "00000000000000000000000000000000";

        public static int targetFrameRate { get; set; } = -1;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event Action<bool> focusChanged;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            try
            {
                logMessageReceived?.Invoke(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.WriteLine("[Error] log handler failed: " + e.Message);
            }
        }

        internal static void RaiseFocusChanged(bool focused) => focusChanged?.Invoke(focused);

        /// <summary>No browser here: the address is logged.</summary>
        public static void OpenURL(string url) => Debug.Log("[Application] OpenURL " + url);

        /// <summary>Ends the host's frame loop after the current frame; OnApplicationQuit is sent then.</summary>
        public static void Quit() => StandIn.EngineLoop.RequestQuit();
    }
}
