/*
 * Holds an occlusion material and the asset handle it came from, and strips that material back off
 * a model's renderers.
 */
using HotUpdate.Asset;
using UnityEngine;
using AOT;
namespace HotUpdate.Play
{
    /// <summary>
    /// 遮挡效果
    /// </summary>
    public class OcclusionEffect
    {
        /// <summary>
        /// Asset handle. Values above 0 mark a loaded asset to release, and RemoveOcclusionMat
        /// resets it to -1.
        /// </summary>
        protected int assetSer = -1;
        protected Material occlusionFresnel;
        public void AddOcclusionMat(Transform parent)
        {
        }
        public void RemoveOcclusionMat(Transform parent)
        {
            if (assetSer > 0)
            {
                if (occlusionFresnel)
                {
                    // Passing true includes inactive children, so hidden renderers are cleaned as
                    // well.
                    var renders = parent.GetComponentsInChildren<Renderer>(true);//去除父节点上的遮挡材质球
                    foreach (var item in renders)
                    {
                        var mat = item.sharedMaterial;
                        if (mat?.shader.name != null)
                        {
                            // Only renderers whose primary shader name contains this role shader
                            // path have their material slots checked.
                            if (mat?.shader.name.IndexOf("BF_SRP/Role/", System.StringComparison.Ordinal) > -1)
                            {
                                var mats = item.sharedMaterials;
                                for (int i = 0, j = mats.Length; i < j; i++)
                                {
                                    if (mats[i] == occlusionFresnel)
                                    {
                                        // The slot is set to null rather than removed, so the
                                        // array length and other slot indices stay the same. The
                                        // array is written back because sharedMaterials returns a
                                        // copy.
                                        mats[i] = null;
                                    }
                                }
                                item.sharedMaterials = mats;
                            }
                        }
                    }
                    occlusionFresnel = null;
                }

                Singleton<AssetModule>.Ins.Release(assetSer);
                assetSer = -1;
            }
        }
    }
}
