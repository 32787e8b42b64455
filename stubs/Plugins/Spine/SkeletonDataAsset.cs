// Stand-in for Spine (spine-unity): SkeletonDataAsset and AtlasAssetBase. Every skeleton asset here is a placeholder: its data
// holds no animations (see AnimationState), and it has one atlas whose primary material is blank.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        public AtlasAssetBase[] atlasAssets = new AtlasAssetBase[0];

        private SkeletonData skeletonData;

        private void Awake()
        {
            if (atlasAssets == null || atlasAssets.Length == 0)
                atlasAssets = new[] { CreateInstance<AtlasAssetBase>() };
        }

        /// <summary>The skeleton data, read once.</summary>
        internal SkeletonData GetSkeletonData() => skeletonData ??= new SkeletonData();
    }

    public class AtlasAssetBase : ScriptableObject
    {
        private Material primaryMaterial;

        public Material PrimaryMaterial => primaryMaterial ??= new Material(Shader.Find("Spine/Skeleton")) { name = name };
    }
}
