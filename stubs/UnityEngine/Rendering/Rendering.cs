// Stand-in for Unity: UnityEngine.Rendering enums and settings (graphics device, shadow casting, camera and light events, render queue).
namespace UnityEngine.Rendering
{
    public enum AmbientMode
    {
        Skybox = 0,
        Trilight = 1,
        Flat = 3,
        Custom = 4
    }

    public enum GraphicsDeviceType
    {
        OpenGLES2 = 8,
        OpenGLES3 = 11,
        Metal = 16,
        Vulkan = 21
    }

    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1,
        TwoSided = 2,
        ShadowsOnly = 3
    }

    public enum CameraEvent
    {
        BeforeDepthTexture = 0,
        AfterDepthTexture = 1,
        BeforeForwardOpaque = 4,
        AfterGBuffer = 12
    }

    public enum LightEvent
    {
        BeforeShadowMap = 0,
        AfterShadowMap = 1,
        BeforeScreenspaceMask = 2,
        AfterScreenspaceMask = 3,
        BeforeShadowMapPass = 4,
        AfterShadowMapPass = 5
    }

    public enum ShadowMapPass
    {
        PointlightPositiveX = 1,
        Directional = 1024,
        All = 4095
    }

    public enum BuiltinRenderTextureType
    {
        CurrentActive = 1,
        CameraTarget = 2
    }

    public enum RenderQueue
    {
        Background = 1000,
        Geometry = 2000,
        AlphaTest = 2450,
        Transparent = 3000,
        Overlay = 4000
    }

    public abstract class RenderPipelineAsset : ScriptableObject
    {
    }

    public static class GraphicsSettings
    {
        /// <summary>The built-in defines set for a tier: none on this device.</summary>
        public static bool HasShaderDefine(GraphicsTier tier, BuiltinShaderDefine defineHash) => false;

        public static RenderPipelineAsset currentRenderPipeline => QualitySettings.renderPipeline ?? defaultRenderPipeline;
        /// <summary>The project's pipeline: a URP asset (blank).</summary>
        public static RenderPipelineAsset defaultRenderPipeline { get; set; } = CreateDefault();

        /// <summary>
        /// Unity has no default pipeline asset unless one is set in the project, but this stub
        /// always starts with a fresh URP asset, so currentRenderPipeline is null only when this
        /// property is set to null.
        /// </summary>
        private static RenderPipelineAsset CreateDefault()
        {
            var asset = ScriptableObject.CreateInstance<Universal.UniversalRenderPipelineAsset>();
            asset.name = "UniversalRenderPipelineAsset";
            return asset;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsTier
    {
        Tier1 = 0,
        Tier2 = 1,
        Tier3 = 2
    }

    public enum BuiltinShaderDefine
    {
        UNITY_NO_DXT5nm = 0,
        UNITY_METAL_SHADOWS_USE_POINT_FILTERING = 21
    }
}
