/*
 * A spanner whose operation hooks loop one clip with its sound node. Stopping the operation
 * animation, StopExecuting and InitTool all go through StopAllAnimation.
 */
using cfg;
using UnityEngine;

namespace game
{
    /// <summary>
    /// 扳手
    /// </summary>
    public class ToolSpanner : OperatingToolsBase
    {
        [Tooltip("动画")] [SerializeField] private Animation m_Animation;

        [Tooltip("循环动画")] [SerializeField] private string m_LoopAnimation;


        [Tooltip("循环动画声音节点")] [SerializeField] private GameObject m_LoopAnimationNode;

        protected override void PlayOperationAnimation()
        {
            base.PlayOperationAnimation();

            if (m_Animation != null)
            {
                m_Animation.Play(m_LoopAnimation);
                m_IsAuthorizedAnimation = true;
            }

            if (m_LoopAnimationNode != null && !m_LoopAnimationNode.activeSelf)
            {
                m_LoopAnimationNode.SetActive(true);
            }
        }


        protected override void StopPlayOperationAnimation()
        {
            base.StopPlayOperationAnimation();
            StopAllAnimation();
        }

        private void StopAllAnimation()
        {
            if (m_Animation != null)
            {
                m_Animation.Stop();
                // After stopping, the animated transform's local pose returns to zero so the next
                // loop starts from the rest pose.
                m_Animation.transform.localPosition = Vector3.zero;
                m_Animation.transform.localEulerAngles = Vector3.zero;
            }

            if (m_LoopAnimationNode != null && m_LoopAnimationNode.activeSelf)
            {
                m_LoopAnimationNode.SetActive(false);
            }
        }

        public override void StopExecuting()
        {
            base.StopExecuting();
            // The base stops the animation only when the tool was executing; this call also covers
            // the other statuses.
            StopAllAnimation();
        }

        public override void InitTool()
        {
            base.InitTool();
            m_Type = EventWashingTool.Spanner;
            m_PrepareCumulativeTime = 0;
            StopAllAnimation();
        }
    }
}
