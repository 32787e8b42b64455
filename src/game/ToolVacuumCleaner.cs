/*
 * A vacuum tool that replaces execution with looping particle effects. StartExecuting activates
 * and plays each effect, and StopExecuting stops and hides them.
 */
using cfg;
using UnityEngine;

namespace game
{
    /// <summary>
    /// 吸尘器
    /// </summary>
    public class ToolVacuumCleaner : ToolForFollowerAndNormalPosition
    {
        [Tooltip("循环特效")] [SerializeField] private ParticleSystem[] m_LoopEffects;

        /// <summary>
        /// 是否正在播放特效
        /// </summary>
        private bool m_IsPlayingEffect;

        /// <summary>
        /// Does not call the base, so the status, preparation time and operation hook stay
        /// untouched.
        /// </summary>
        public override void StartExecuting()
        {
            // The flag turns repeated starts into no-ops until StopExecuting clears it.
            if (m_LoopEffects == null || m_IsPlayingEffect) return;

            m_IsPlayingEffect = true;
            for (int i = 0, length = m_LoopEffects.Length; i < length; i++)
            {
                m_LoopEffects[i].gameObject.SetActive(true);
                m_LoopEffects[i].Play();
            }
        }


        public override void StopExecuting()
        {
            if (m_LoopEffects == null) return;

            m_IsPlayingEffect = false;
            for (int i = 0, length = m_LoopEffects.Length; i < length; i++)
            {
                m_LoopEffects[i].Stop();
                m_LoopEffects[i].gameObject.SetActive(false);
            }
        }


        public override void InitTool()
        {
            base.InitTool();
            m_Type = EventWashingTool.Cleaner;
            m_IsPlayingEffect = false;
        }
    }
}
