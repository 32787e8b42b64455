/*
 * Hands out sprites by atlas name and sprite name, keeping every loaded SpriteAtlas in one
 * dictionary for the life of the singleton. Preload starts asynchronous loads for the three
 * resident atlases and reports progress through its two callbacks. GetSprite loads any other atlas
 * synchronously the first time it is asked for, so both paths write the same cache.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Asset;
using UnityEngine;
using UnityEngine.U2D;

namespace HotUpdate.UI
{
    /// <summary>
    /// UI 图集：按图集名和图名取 Sprite。常驻图集（主界面图标、通用、表情）在首次加载时预载，
    /// 其他图集第一次取图时同步加载；图集一直缓存。
    /// </summary>
    public class UIAtlas : Singleton<UIAtlas>
    {
        /// <summary>
        /// 主界面功能图标
        /// </summary>
        public const string MAIN_ICON = "MainIcon";
        /// <summary>
        /// 通用图
        /// </summary>
        public const string COMMON = "Common";
        /// <summary>
        /// 表情
        /// </summary>
        public const string EMOJI = "Emoji";

        /// <summary>
        /// Atlases that Preload loads; GetMainIconSprite and GetCommonSprite read two of them.
        /// </summary>
        private static readonly string[] preloads = { MAIN_ICON, COMMON, EMOJI };

        private readonly Dictionary<string, SpriteAtlas> atlases = new Dictionary<string, SpriteAtlas>();

        private static string GetPath(string atlasName)
        {
            // For example "Common" becomes ASSET_SPRITE_ATLAS + "Common.spriteatlas".
            return AssetDefine.ASSET_SPRITE_ATLAS + atlasName + ".spriteatlas";
        }

        /// <summary>
        /// 预载常驻图集：先用 addCount 报告要加载的个数，每个图集加载完调用一次 onLoaded
        /// </summary>
        public void Preload(Action<int> addCount, Action onLoaded)
        {
            // The total is reported before any load starts, so a caller counting onLoaded calls
            // knows how many to expect.
            addCount?.Invoke(preloads.Length);
            foreach (string name in preloads)
            {
                string atlasName = name;
                Singleton<AssetModule>.Ins.LoadAsync<SpriteAtlas>(GetPath(atlasName), (id, atlas) =>
                {
                    if (atlas != null)
                    {
                        // The indexer is used rather than Add because GetSprite may already have
                        // loaded this atlas synchronously before the callback arrives, and Add
                        // would throw on the duplicate key.
                        atlases[atlasName] = atlas;
                    }
                    else
                    {
                        LogUtil.LogError("图集加载失败：" + atlasName);
                    }
                    // This also runs when a load fails, so the caller's count still reaches the
                    // total.
                    onLoaded?.Invoke();
                });
            }
        }

        /// <summary>
        /// 取图集里的图；图集没有加载过时同步加载
        /// </summary>
        public Sprite GetSprite(string atlasName, string spriteName)
        {
            // An empty sprite name returns null before any atlas is loaded.
            if (string.IsNullOrEmpty(spriteName))
            {
                return null;
            }
            if (!atlases.TryGetValue(atlasName, out SpriteAtlas atlas))
            {
                atlas = Singleton<AssetModule>.Ins.Load<SpriteAtlas>(GetPath(atlasName));
                // A failed load is not cached, so every later call loads and logs again.
                if (atlas == null)
                {
                    LogUtil.LogError("图集加载失败：" + atlasName);
                    return null;
                }
                atlases.Add(atlasName, atlas);
            }
            return atlas.GetSprite(spriteName);
        }

        /// <summary>
        /// 主界面功能图标
        /// </summary>
        public Sprite GetMainIconSprite(string spriteName)
        {
            return GetSprite(MAIN_ICON, spriteName);
        }

        /// <summary>
        /// 通用图
        /// </summary>
        public Sprite GetCommonSprite(string spriteName)
        {
            return GetSprite(COMMON, spriteName);
        }
    }
}
