/*
 * Keeps a set of material references in a ScriptableObject asset and looks them up statically by
 * HideShaderType. ShaderLoader loads the asset from the shader bundle and calls Init. After that,
 * GetMaterial and GetShader read from that registered instance.
 */
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 全局的的shader管理
    /// 用于Shader之间解藕
    /// </summary>
    [CreateAssetMenu(menuName = "Game/Create GlobalShaderAsset")]
    public class GlobalShaderAsset : ScriptableObject
    {
        public Material ModelDiffuse;

        public Material ReplaceShadow;

        public Material OnlyShadow;

        public Material GlobalFog;

        public Material FxAA;

        public Material Bloom;

        public Material SeparableBlur;

        public Material Dof;

        public Material KinoBloom;

        public Material PostEffectFinal;

        /// <summary>
        /// ShaderLoader passes this same path to LoadAsset when it loads the asset from the shader
        /// bundle.
        /// </summary>
        public const string DEFAULT_ASSET_PATH = "Assets/Game/AssetDatabase/Material/ShaderAssets.asset";

        public void Init()
        {
            // The last instance to call Init wins, and every static lookup reads from it.
            current = this;
        }

        /// <summary>
        /// Starts null and is set only by Init, so Init must run before any lookup.
        /// </summary>
        private static GlobalShaderAsset current;

        /// <summary>
        /// Maps each enum value to the matching field of the registered instance. Values without a
        /// case give null.
        /// </summary>
        public static Material GetMaterial(HideShaderType type)
        {
            switch (type)
            {
                case HideShaderType.Bloom:
                    return current.Bloom;
                case HideShaderType.KinoBloom:
                    return current.KinoBloom;
                case HideShaderType.Dof:
                    return current.Dof;
                case HideShaderType.GlobalFog:
                    return current.GlobalFog;
                case HideShaderType.OnlyShadow:
                    return current.OnlyShadow;
                case HideShaderType.ReplaceShadow:
                    return current.ReplaceShadow;
                case HideShaderType.SeparableBlur:
                    return current.SeparableBlur;
                case HideShaderType.FxAA:
                    return current.FxAA;
                case HideShaderType.PostEffectFinal:
                    return current.PostEffectFinal;
                case HideShaderType.ModelDiffuse:
                    return current.ModelDiffuse;
                default:
                    return null;
            }
        }

        public static Shader GetShader(HideShaderType type)
        {
            // Reads the shader from the looked-up material, so a material must exist for the type.
            return GetMaterial(type).shader;
        }

        private static Material modelDiffuse;
    }
}
