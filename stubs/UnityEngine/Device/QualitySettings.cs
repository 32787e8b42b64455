// Stand-in for Unity: QualitySettings, holding the values the programs set.
namespace UnityEngine
{
    public enum ShadowQuality
    {
        Disable = 0,
        HardOnly = 1,
        All = 2
    }

    public enum ShadowResolution
    {
        Low = 0,
        Medium = 1,
        High = 2,
        VeryHigh = 3
    }

    public enum ShadowProjection
    {
        CloseFit = 0,
        StableFit = 1
    }

    public enum ShadowmaskMode
    {
        Shadowmask = 0,
        DistanceShadowmask = 1
    }

    public static class QualitySettings
    {
        private static int level = 2;

        public static string[] names { get; } = { "Low", "Medium", "High" };
        public static int GetQualityLevel() => level;
        /// <summary>
        /// Only stores the index; unlike Unity, no shadow or other setting changes with the level,
        /// and applyExpensiveChanges is ignored.
        /// </summary>
        public static void SetQualityLevel(int index) => level = index;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;

        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
        public static ShadowResolution shadowResolution { get; set; } = ShadowResolution.Medium;
        public static ShadowProjection shadowProjection { get; set; } = ShadowProjection.StableFit;
        public static ShadowmaskMode shadowmaskMode { get; set; } = ShadowmaskMode.Shadowmask;
        public static float shadowDistance { get; set; } = 40f;
        public static int shadowCascades { get; set; } = 1;
        public static float shadowCascade2Split { get; set; } = 1f / 3f;
        public static Vector3 shadowCascade4Split { get; set; } = new Vector3(0.067f, 0.2f, 0.467f);
        public static float shadowNearPlaneOffset { get; set; } = 3f;
        public static float resolutionScalingFixedDPIFactor { get; set; } = 1f;
        public static int pixelLightCount { get; set; } = 1;
        public static int particleRaycastBudget { get; set; } = 256;
        public static float lodBias { get; set; } = 1f;
        public static bool billboardsFaceCameraPosition { get; set; }
        public static Rendering.RenderPipelineAsset renderPipeline { get; set; }
    }
}
