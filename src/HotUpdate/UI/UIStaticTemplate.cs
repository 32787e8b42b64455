/*
 * Builds the shared empty sprite and loads the gray and mask materials. Initialize must run before
 * any of the properties are read, because until then they are null.
 */
using AOT;
using HotUpdate.Asset;
using UnityEngine;

namespace HotUpdate.UI
{
    /// <summary>
    /// 界面公用的模板资源：空图、置灰材质、精灵遮罩材质
    /// </summary>
    public static class UIStaticTemplate
    {
        /// <summary>
        /// 透明空图，释放图片后占位
        /// </summary>
        public static Sprite EmptySprite { get; private set; }

        /// <summary>
        /// 置灰材质
        /// </summary>
        public static Material GrayMat { get; private set; }

        /// <summary>
        /// 置灰材质（变暗）
        /// </summary>
        public static Material GrayMat2 { get; private set; }

        /// <summary>
        /// 精灵默认遮罩材质
        /// </summary>
        public static Material SpriteDefaultMaskMat { get; private set; }

        public static void Initialize()
        {
            // A 1x1 texture with one transparent pixel and a centred pivot becomes the placeholder
            // sprite.
            Texture2D tex = new Texture2D(1, 1);
            tex.SetPixel(0, 0, Color.clear);
            tex.Apply();
            EmptySprite = Sprite.Create(tex, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
            EmptySprite.name = "EmptySprite";

            // All three materials load synchronously, so Initialize returns only after they are
            // loaded.
            GrayMat = Singleton<AssetModule>.Ins.Load<Material>(AssetDefine.ASSET_MAT + "UIGray.mat");
            GrayMat2 = Singleton<AssetModule>.Ins.Load<Material>(AssetDefine.ASSET_MAT + "UIGray2.mat");
            SpriteDefaultMaskMat = Singleton<AssetModule>.Ins.Load<Material>(AssetDefine.ASSET_MAT + "SpriteDefaultMask.mat");
        }
    }
}
