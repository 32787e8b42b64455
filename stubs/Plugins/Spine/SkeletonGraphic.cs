// Stand-in for Spine (spine-unity): SkeletonGraphic, the skeleton drawn as a UI graphic. Nothing is drawn; its AnimationState
// advances on the engine's frame loop (in Update, by Time.deltaTime times timeScale) and raises its events.
// Without an asset set it uses a placeholder SkeletonDataAsset (no animations: see AnimationState).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        [SerializeField] private SkeletonDataAsset skeletonDataAsset;

        /// <summary>How fast the animations play (1 is normal speed).</summary>
        public float timeScale = 1f;

        private Skeleton skeleton;
        private AnimationState state;

        public SkeletonDataAsset SkeletonDataAsset =>
            skeletonDataAsset != null ? skeletonDataAsset : skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();

        public SkeletonData SkeletonData => SkeletonDataAsset.GetSkeletonData();

        public Skeleton Skeleton => skeleton ??= new Skeleton(SkeletonData);

        public AnimationState AnimationState => state ??= new AnimationState(SkeletonData);

        /// <summary>Materials to draw with in place of the atlas page's for a texture (held; nothing is drawn).</summary>
        public Dictionary<Texture, Material> CustomMaterialOverride { get; } = new Dictionary<Texture, Material>();

        private void Update()
        {
            state?.Update(Time.deltaTime * timeScale);
        }
    }
}
