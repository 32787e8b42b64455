/*
 * Holds the file suffixes, manifest and shader bundle names, and asset folder paths used when
 * naming assets to load. Folder paths are fragments ending in a slash, and several are built by
 * concatenation, so ASSET_MUSIC is "Audio/Music/" and ASSET_TMP_FONT is "Font/FontMesh/".
 */
namespace HotUpdate.Asset
{
    public static class AssetDefine
    {
        #region 后缀名

        public const string PREFAB_SUFFIX = ".prefab";
        public const string CONTROLLER_SUFFIX = ".controller";
        public const string SPRITE_ATLAS_SUFFIX = ".spriteatlas";

        #endregion

        #region 包名

        public const string MANIFEST_NAME = "AssetBundles";
        /// <summary>
        /// Resolves to "AssetBundles.ab".
        /// </summary>
        public const string MANIFEST_BUNDLE_NAME = MANIFEST_NAME + ".ab";
        public const string MANIFEST_ASSET_NAME = "AssetBundleManifest";
        public const string SHADER_BUNDLE_NAME = "shader.ab";

        #endregion

        #region 公共资源

        /// <summary>
        /// The only folder entry with the full Assets/ prefix; the folder constants below it omit
        /// that prefix.
        /// </summary>
        public const string ASSET_ROOT = "Assets/Game/AssetDatabase/";
        public const string ASSET_COMMON = "Common/";
        public const string ASSET_COMMON_POST_PROCESS = ASSET_COMMON + "PostProcess/";
        public const string ASSET_UI = "UI/";
        public const string ASSET_SPRITE_ATLAS = "Atlas/Sheets/";
        public const string ASSET_FONT = "Font/";
        public const string ASSET_TMP_FONT = ASSET_FONT + "FontMesh/";
        public const string ASSET_SCENE_UNITY = "Scene/LoadUnity/";
        public const string ASSET_SCENE_HEIGHT_MAP = "Scene/HeightMap/";
        public const string ASSET_SCENE_LAND_MIP_MAP = "Scene/LandMipColor/";
        public const string ASSET_SCENE_DATA = "Scene/Data/";
        public const string ASSET_SCENE_ITEM_PATH_SETTING = "Scene/ItemPathSetting/";
        public const string ASSET_LANG = "Lang/";
        public const string ASSET_AUDIO = "Audio/";
        public const string ASSET_MUSIC = ASSET_AUDIO + "Music/";
        public const string ASSET_SOUND = ASSET_AUDIO + "Sound/";
        public const string ASSET_VOICE = ASSET_AUDIO + "Voice/";
        public const string ASSET_VIDEO = "Video/";
        public const string ASSET_SKILL_VIDEO = ASSET_VIDEO + "Skill/";
        public const string ASSET_DB = "Db/";
        public const string ASSET_DB_TXT = ASSET_DB + "Txt/";
        public const string ASSET_SHADER_BF_SRP = "Shader/BF_SRP/";
        public const string ASSET_MAT = "Material/";
        public const string ASSET_TIMELINE = "TimeLine/";
        /// <summary>
        /// Declared static readonly rather than const, so unlike its neighbours it cannot be used
        /// in const expressions or switch case labels.
        /// </summary>
        public static readonly string ASSET_UI_BIG_BG = "AtLoad/UIBigBg/";
        public const string ASSET_UI_ROLE = "Model/Role/chuangjue/Prefab/";
        public const string ASSET_WEAPON = "Model/Weapon/Prefab/";
        public const string ASSET_MOUNT = "Model/Mount/Prefab/";
        public const string ASSET_MODEL_PREFAB = "Model/Prefab/";
        public const string ASSET_MODEL_CONTROLLER = "Model/Controller/";
        public const string ASSET_MODEL_EFFECT = "Effect/Prefab/Model/";
        public const string ASSET_EFFECT = "Effect/Prefab/";
        public const string ASSET_SPINE = "Spine/";

        #endregion
    }
}
