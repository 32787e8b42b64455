// Stand-in for Spine (spine-unity): SkeletonMecanim, the renderer driven by an Animator; rendering is plain here, so it holds its asset.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonMecanim : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset != null ? skeletonDataAsset : skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
    }
}
