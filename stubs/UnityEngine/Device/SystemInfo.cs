// Stand-in for Unity: SystemInfo, a description of the device the programs run on.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "standin-device-0001";
        public static string deviceModel => "StandIn Phone";
        public static string processorType => "StandIn CPU";
        public static string graphicsDeviceName => "StandIn GPU";
        public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.OpenGLES3;
        public static bool supportsInstancing => true;
        public static bool usesReversedZBuffer => false;
        /// <summary>No battery: -1, as Unity reports when the level is unknown.</summary>
        public static float batteryLevel => -1f;

        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) => true;
    }
}
