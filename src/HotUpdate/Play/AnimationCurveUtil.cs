/*
 * Loads one shared CustomAnimationCurve asset asynchronously through AssetModule and keeps it in a
 * static property. Until the load callback runs, the property keeps its previous value, null at
 * first.
 */
using AOT;
using HotUpdate.Asset;

namespace HotUpdate.Play
{
    /// <summary>
    /// 自定义动画曲线，需要初始化（加载）调用。
    /// </summary>
    public static class AnimationCurveUtil
    {
        public static CustomAnimationCurve CustomAnimationCurve { get; set; }

        public static void Initialize()
        {
            LoadCustionAnimationCurve();
        }
        private static void LoadCustionAnimationCurve()
        {
            string path = "Common/animationCurve.asset";
            Singleton<AssetModule>.Ins.LoadAsync<CustomAnimationCurve>(path, (serId, asset) => {

                // Assigned before the null check, so a null result overwrites any curve loaded
                // earlier.
                CustomAnimationCurve = asset;

                if (asset == null) {
                    LogUtil.LogError($"加载{path}成功，但是没有资源");
                }
            });
        }
    }
}
