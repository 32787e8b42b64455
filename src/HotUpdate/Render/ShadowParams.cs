/*
 * Shared static tuning values read by DistanceShadow and CascadedShadow: bias amounts, cascade
 * distance, and the per-pixel-bias and soft-shadow switches.
 */
namespace HotUpdate.Render
{
    public static class ShadowParams
    {
        public static float distanceDepthBias = 1;
        public static float distanceNormalBias = 0.1f;
        public static float cascadedShadowDistance = 100;
        public static float cascadedDepthBias = 3;
        public static float cascadedNormalBias = 0.1f;
        public static bool cascadedPixelBias = false;
        public static bool cascadedSoftShadow = true;
    }
}
