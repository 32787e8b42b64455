/*
 * Adds a spray effect to surface-following tools. The operation animation hooks start and stop the
 * effect, and InitTool stops and disables it.
 */
using cfg;
using UnityEngine;

namespace game
{
    /// <summary>
    /// 响应式清洁工具（喷涂清洁类工具）
    /// </summary>
    public class ToolForResponsiveCleaner : ToolForFollowerAndNormalPosition
    {
        [Tooltip("喷涂动画")]
        [SerializeField] private SprayAnimation m_SprayAnimation;


        protected override void PlayOperationAnimation()
        {
            base.PlayOperationAnimation();
            if (m_SprayAnimation != null)
            {
                m_SprayAnimation.PlayEffect();
            }
        }

        protected override void StopPlayOperationAnimation()
        {
            base.StopPlayOperationAnimation();
            if (m_SprayAnimation != null)
            {
                m_SprayAnimation.StopEffect();
            }
        }

        public override void InitTool()
        {
            base.InitTool();
            // Unlike the hooks, this has no null check, so the spray animation must be assigned.
            m_SprayAnimation.StopEffect();
            m_SprayAnimation.DisableEffect();
        }
    }
}
