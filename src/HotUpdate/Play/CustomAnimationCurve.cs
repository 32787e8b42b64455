/*
 * Holds curves edited in a ScriptableObject asset, so the camera, skill, window popping and reward
 * fly animations read tuned curves rather than values set in code.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 自定义动画曲线资源（Common/animationCurve.asset），由 AnimationCurveUtil 加载。
    /// </summary>
    public class CustomAnimationCurve : ScriptableObject
    {
        public AnimationCurve mainCameraSkillCurve;
        public AnimationCurve mainCameraActivateCurve;
        public AnimationCurve crossSkillCurve;
        public AnimationCurve windowPoppingCurve;
        public AnimationCurve rewardFlyCurve;
    }
}
