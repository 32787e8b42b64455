/*
 * Loads post-process profiles asynchronously through AssetModule. For each type it records the
 * load's serial id when the request is made, and the profile only when the load succeeds.
 * Initialize finds the shared volume and starts a preload of SKILL_SHOW. StartPostProcessVolume
 * shows a cached profile at once or loads and then shows it. StopPostProcessVolume turns the
 * volume off and can drop and release the type, and Clean releases every recorded load.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Asset;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace HotUpdate.Render
{
    /// <summary>
    /// One shared PostProcessVolume, found by name, shows a single cached profile at a time, keyed
    /// by the PostProcessDefine constants.
    /// </summary>
    public class PostProcessManager : Singleton<PostProcessManager>
    {

        private PostProcessVolume commonVolume;
        private readonly Dictionary<int, PostProcessProfile> cacheAssets = new Dictionary<int, PostProcessProfile>(2);
        /// <summary>
        /// Holds an entry from the moment a load is requested, so a type can have a serial id while
        /// its profile is still missing.
        /// </summary>
        private readonly Dictionary<int, int> cacheSerIds = new Dictionary<int, int>(2);

        public override void Initialize()
        {
            base.Initialize();
            GetCommonVolume();
            LoadPostProcess(PostProcessDefine.SKILL_SHOW);
        }

        public override void Clean()
        {
            base.Clean();

            cacheAssets.Clear();
            foreach (var serId in cacheSerIds.Values)
            {
                //释放后处理资源
                Singleton<AssetModule>.Ins.Release(serId, true);
            }
            cacheSerIds.Clear();
        }
        #region 通用后处理
        public void StartPostProcessVolume(int type)
        {
            if (cacheAssets.ContainsKey(type))
            {
                AssignCommonVolume(cacheAssets[type]);
            }
            else
            {
                // If a load for this type is still pending, LoadPostProcess returns early and this
                // callback is never stored. A start during the preload therefore shows nothing.
                LoadPostProcess(type, AssignCommonVolume);
            }
        }

        public void StopPostProcessVolume(int type, bool dispose = false, bool immed = false)
        {
            // The volume is turned off whatever type is passed, even one that is not cached.
            commonVolume.enabled = false;
            if (cacheAssets.TryGetValue(type, out var value))
            {
                // The profile is only detached when it is the one on display, so stopping a type
                // that is not showing leaves the current profile alone.
                if (commonVolume.profile == value)
                {
                    commonVolume.profile = null;
                }

                if (dispose)
                {
                    cacheAssets.Remove(type);
                    if (cacheSerIds.TryGetValue(type, out var serId))
                    {
                        cacheSerIds.Remove(type);
                        //释放后处理资源
                        Singleton<AssetModule>.Ins.Release(serId, immed);
                    }
                }
            }
        }

        private void GetCommonVolume()
        {
            var go = GameObject.Find("PostProcess");
            if (go != null)
            {
                // commonVolume stays null when no GameObject named "PostProcess" exists.
                commonVolume = go.GetComponent<PostProcessVolume>();
            }
        }

        private void AssignCommonVolume(PostProcessProfile profile)
        {
            commonVolume.profile = profile;
            commonVolume.enabled = true;
        }

        private void LoadPostProcess(int type, System.Action<PostProcessProfile> callback = null)
        {
            // Stops a second load of the same type; Dictionary.Add would throw on the duplicate
            // key.
            if (cacheAssets.ContainsKey(type) || cacheSerIds.ContainsKey(type)) { return; }
            var dataPath = "Common/PostProcess/";
            // Only SKILL_SHOW maps to an asset path. Any other type logs an error and returns
            // without recording anything.
            if (type == PostProcessDefine.SKILL_SHOW)
            {
                dataPath += "SkillShow.asset";
            }
            else
            {
                LogUtil.LogError("没有该类型的通用后处理，请添加至PostProcessDefine.cs脚本中！！！");
                return;
            }
            cacheSerIds.Add(type, Singleton<AssetModule>.Ins.LoadAsync<PostProcessProfile>(dataPath, (serId, asset) =>
            {
                if (asset != null)
                {
                    cacheAssets.Add(type, asset);
                    // The callback runs only on a successful load; a null asset leaves the serial
                    // id recorded but no profile cached.
                    callback?.Invoke(asset);
                }
                else
                {
                    LogUtil.LogError("加载战斗表现后处理成功，但是没有资源");
                }
            }));
        }

        public void SetVignetteMaskedOpacity(float opacity)
        {
            // Changes the Vignette on the profile instance held by the shared volume. When the
            // profile has no Vignette, nothing changes.
            if (commonVolume.profile.TryGetSettings(out Vignette vignette))
            {
                vignette.opacity.value = opacity;
            }
        }

        public void SetVignetteMaskedColor(Color color)
        {
            if (commonVolume.profile.TryGetSettings(out Vignette vignette))
            {
                vignette.color.value = color;
            }
        }

        #endregion
    }
}
