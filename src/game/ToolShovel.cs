/*
 * A shovel driven by its two stage methods rather than the operation hooks. Stage one loops a clip
 * with its sound node active, and stage two plays a final-blow clip with its own node. The exit
 * methods reset the animated transform's local pose and hide the node. StopExecuting and InitTool
 * call StopAllAnimation, which stops every clip and hides both nodes.
 */
using cfg;
using UnityEngine;

namespace game
{
    /// <summary>
    /// 铲子
    /// </summary>
    public class ToolShovel : OperatingToolsBase
    {
        [Tooltip("动画")] [SerializeField] private Animation m_Animation;

        [Tooltip("循环动画")] [SerializeField] private string m_LoopAnimation;

        [Tooltip("最后一击动画")] [SerializeField] private string m_FinalBlowAnimation;

        [Tooltip("循环动画声音节点")] [SerializeField] private GameObject m_LoopAnimationNode;

        [Tooltip("最后一击动画声音节点")] [SerializeField] private GameObject m_FinalBlowAnimationNode;


        public override void Enter1stStage()
        {
            base.Enter1stStage();

            if (m_Animation != null)
            {
                m_Animation.Play(m_LoopAnimation);
            }

            // SetActive is called only on a state change; a node that is already active is left as
            // it is.
            if (m_LoopAnimationNode != null && !m_LoopAnimationNode.activeSelf)
            {
                m_LoopAnimationNode.SetActive(true);
            }
        }

        public override void Exit1stStage()
        {
            base.Exit1stStage();

            if (m_Animation != null)
            {
                m_Animation.Stop(m_LoopAnimation);
                // Resetting to zero clears any offset the clip left on the animated transform
                // before the next clip plays.
                m_Animation.transform.localPosition = Vector3.zero;
                m_Animation.transform.localEulerAngles = Vector3.zero;
            }

            if (m_LoopAnimationNode != null && m_LoopAnimationNode.activeSelf)
            {
                m_LoopAnimationNode.SetActive(false);
            }
        }

        public override void Enter2ndStage()
        {
            base.Enter2ndStage();

            if (m_Animation != null)
            {
                m_Animation.Play(m_FinalBlowAnimation);
            }

            if (m_FinalBlowAnimationNode != null && !m_FinalBlowAnimationNode.activeSelf)
            {
                m_FinalBlowAnimationNode.SetActive(true);
            }
        }


        public override void Exit2ndStage()
        {
            base.Exit2ndStage();

            // Only the pose is reset and the sound node hidden here; the final-blow clip is not
            // stopped.
            if (m_Animation != null)
            {
                m_Animation.transform.localPosition = Vector3.zero;
                m_Animation.transform.localEulerAngles = Vector3.zero;
            }

            if (m_FinalBlowAnimationNode != null && m_FinalBlowAnimationNode.activeSelf)
            {
                m_FinalBlowAnimationNode.SetActive(false);
            }
        }

        private void StopAllAnimation()
        {
            if (m_Animation != null)
            {
                // Stop with no name stops every clip on the component, covering both stages.
                m_Animation.Stop();
                m_Animation.transform.localPosition = Vector3.zero;
                m_Animation.transform.localEulerAngles = Vector3.zero;
            }

            if (m_LoopAnimationNode != null && m_LoopAnimationNode.activeSelf)
            {
                m_LoopAnimationNode.SetActive(false);
            }

            if (m_FinalBlowAnimationNode != null && m_FinalBlowAnimationNode.activeSelf)
            {
                m_FinalBlowAnimationNode.SetActive(false);
            }
        }

        public override void StopExecuting()
        {
            base.StopExecuting();
            // Runs after the base so clips stop even when the tool was not executing.
            StopAllAnimation();
        }


        public override void InitTool()
        {
            base.InitTool();
            m_Type = EventWashingTool.Shovel;
            m_PrepareCumulativeTime = 0;
            StopAllAnimation();
        }
    }
}
