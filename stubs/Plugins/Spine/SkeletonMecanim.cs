// Stand-in for Spine (spine-unity): SkeletonMecanim, the renderer driven by an Animator; rendering is plain here, so it holds its asset.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonMecanim : MonoBehaviour
    {
        [SerializeField] private SkeletonDataAsset skeletonDataAsset;

        /// <summary>Materials to draw with in place of the original ones (held; nothing is drawn).</summary>
        public Dictionary<Material, Material> CustomMaterialOverride { get; } = new Dictionary<Material, Material>();

        public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset != null ? skeletonDataAsset : skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
    }
}
