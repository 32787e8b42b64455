/*
 * Long-press item with two timed effect stages. While executing, the first m_LoopTime seconds show
 * the loop particles and later time shows the final-blow particles. At m_LoopTime +
 * m_FinalBlowTime it marks itself Ending and calls the over callback. Each stage publishes an
 * enter event and an exit event, and the running flags make Enter and Exit safe to call every
 * frame. InitStuff must run first because it computes m_ConsumeTime.
 */
using UnityEngine;
namespace game
{
    //订旧船
    public class StuffBarnacle : LongPressStuffBase
    {
        [Tooltip("循环特效")]
        [SerializeField] private ParticleSystem[] m_LoopEffects;
        [Tooltip("最后一击特效")]
        [SerializeField] private ParticleSystem[] m_FinalBlowEffects;
        [Tooltip("循环特效时间")]
        [SerializeField] private float m_LoopTime = 1; //循环特效时间
        [Tooltip("最后一击特效时间")]
        [SerializeField] private float m_FinalBlowTime = 0.3f; //最后一击特效时间
        /// <summary>
        /// Guard flags so each stage's effects and events fire once per entry rather than every
        /// frame.
        /// </summary>
        private bool m_IsRunning2rd;
        private bool m_IsRunning1st;
        /// <summary>
        /// Ends both stages after the base stop, hiding any active particles and publishing the
        /// matching exit events.
        /// </summary>
        public override void StopAction()
        {
            base.StopAction();
            Exit1stStage();
            Exit2ndStage();
        }

        #region 第二阶段的表现
        private void Enter2ndStage()
        {
            // Cleared before the guard, so it is re-cleared every frame of stage 2; it also undoes
            // the true that Exit1stStage sets just before this call in the same frame.
            m_IsBreathing = false;
            if (m_IsRunning2rd) return;
            m_IsRunning2rd = true;
            int length = 0;
            // Only the array is null-checked; a null element would still throw here.
            if (m_FinalBlowEffects != null)
            {
                length = m_FinalBlowEffects.Length;
                for (int i = 0; i < length; i++)
                {
                    m_FinalBlowEffects[i].gameObject.SetActive(true);
                    m_FinalBlowEffects[i].Play();
                }
            }
            //发一个动作开始的事件让
            FishingYachtAct.Publish(new EventWashingToolEnter2ndStageData());
        }
        private void Exit2ndStage()
        {
            // Returns early when stage 2 never started, so StopAction and the end of UpdateState
            // can call it unconditionally.
            if (!m_IsRunning2rd) return;
            int length = 0;
            if (m_FinalBlowEffects != null)
            {
                length = m_FinalBlowEffects.Length;
                for (int i = 0; i < length; i++)
                {
                    m_FinalBlowEffects[i].Stop();
                    m_FinalBlowEffects[i].gameObject.SetActive(false);
                }
            }
            FishingYachtAct.Publish(new EventWashingToolExit2ndStageData());

            // Cleared only after publishing, so the exit event is sent exactly once per entry.
            m_IsRunning2rd = false;
            m_IsBreathing = true;
        }
        #endregion



        #region 第一阶段的表现
        private void Enter1stStage()
        {
            m_IsBreathing = false;
            if (m_IsRunning1st) return;
            m_IsRunning1st = true;
            int length = 0;
            if (m_LoopEffects != null)
            {
                length = m_LoopEffects.Length;
                for (int i = 0; i < length; i++)
                {
                    m_LoopEffects[i].gameObject.SetActive(true);
                    m_LoopEffects[i].Play();
                }
            }
            //发一个动作开始的事件让
            FishingYachtAct.Publish(new EventWashingToolEnter1stStageData());
        }
        private void Exit1stStage()
        {
            if (!m_IsRunning1st) return;
            int length = 0;
            if (m_LoopEffects != null)
            {
                length = m_LoopEffects.Length;
                for (int i = 0; i < length; i++)
                {
                    m_LoopEffects[i].Stop();
                    m_LoopEffects[i].gameObject.SetActive(false);
                }
            }
            FishingYachtAct.Publish(new EventWashingToolExit1stStageData());
            m_IsRunning1st = false;
            m_IsBreathing = true;
        }
        #endregion

        protected override void UpdateState()
        {
            // Time only advances while executing; other states leave the stage effects untouched.
            if (m_Status == EventWashingActionStatus.Executing)
            {
                m_CumulativeTime += Time.deltaTime;
                // With the defaults, at 0.5s stage 1 runs, at 1.1s stage 1 exits and stage 2
                // enters, and at 1.3s the time is clamped to 1.3 and the item ends.
                if (m_CumulativeTime >= m_ConsumeTime)
                {
                    Exit2ndStage();
                    m_CumulativeTime = m_ConsumeTime;
                    m_Status = EventWashingActionStatus.Ending;
                    if (m_OverAction != null)
                        m_OverAction(this);
                }
                else
                {
                    // Strictly greater, so a frame landing exactly on m_LoopTime still counts as
                    // stage 1.
                    if (m_CumulativeTime > m_LoopTime)
                    {
                        Exit1stStage();
                        Enter2ndStage();
                    }
                    else if(m_CumulativeTime >= 0)
                    {
                        Enter1stStage();
                    }
                }
            }
        }
        public override void InitStuff()
        {
            base.InitStuff();
            m_Type = EventWashingStuffType.Barnacle;
            // Total duration must be set here before UpdateState can end the action.
            m_ConsumeTime = m_LoopTime + m_FinalBlowTime;
            StopAction();
        }


    }
}
