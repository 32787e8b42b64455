/*
 * Project-relative asset paths, starting with Assets/, for shader variant collection files.
 * VARIANT_COLLECT_PATH has a {0} slot, so it needs string.Format or an equivalent with one
 * argument before use. The other paths are complete as written.
 */
namespace HotUpdate
{
    public static class ShaderVariantSetting
    {
        //变体清单文件路径
        public const string VARIANT_LIST_PATH = "Assets/Game/AssetDatabase/Shader/ShaderVariantCollection/VariantCollectPathList.asset";
        //变体文件
        public const string VARIANT_COLLECT_PATH = "Assets/Game/AssetDatabase/Shader/ShaderVariantCollection/List/{0}.shadervariants";
        /// <summary>
        /// These five fixed collection files sit in the ShaderVariantCollection folder itself, not
        /// in the List subfolder that the formatted path points into.
        /// </summary>
        public const string ROLE_SVC_PATH = "Assets/Game/AssetDatabase/Shader/ShaderVariantCollection/RoleCollect.shadervariants";
        public const string EFFECT_SVC_PATH = "Assets/Game/AssetDatabase/Shader/ShaderVariantCollection/EffectCollect.shadervariants";
        public const string SCENE_SVC_PATH = "Assets/Game/AssetDatabase/Shader/ShaderVariantCollection/SceneCollect.shadervariants";
        public const string DISTANCE_SCENE_SVC_PATH = "Assets/Game/AssetDatabase/Shader/ShaderVariantCollection/DistanceSceneCollect.shadervariants";
        public const string CUSTOM_SVC_PATH = "Assets/Game/AssetDatabase/Shader/ShaderVariantCollection/CustomCollect.shadervariants";
    }
}
