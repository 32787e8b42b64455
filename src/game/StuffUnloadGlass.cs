/*
 * Glass-unload variant with the same two-stage timing as the barnacle but no particles. While
 * executing, time up to m_LoopTime is stage 1 and time after it is stage 2. At m_LoopTime +
 * m_FinalBlowTime it ends and calls the over callback. Each stage change only publishes enter and
 * exit events, and the running flags keep each event to once per entry.
 */
using UnityEngine;
namespace game
{
    //玻璃卸货
    public class StuffUnloadGlass : StuffUnload
    {
        [Tooltip("循环特效时间")]
        [SerializeField] private float m_LoopTime = 1; //循环特效时间
        [Tooltip("最后一击特效时间")]
        [SerializeField] private float m_FinalBlowTime = 0.3f; //最后一击特效时间
        private bool m_IsRunning2rd;
        private bool m_IsRunning1st;
        /// <summary>
        /// Publishes exit events for any stage still running, after the base stop.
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
            // Publishes once per entry; later frames in stage 2 return here.
            if (m_IsRunning2rd) return;
            m_IsRunning2rd = true;

            //发一个动作开始的事件让
            FishingYachtAct.Publish(new EventWashingToolEnter2ndStageData());
        }
        private void Exit2ndStage()
        {
            if (!m_IsRunning2rd) return;
            // Flag is cleared before publishing, the reverse of Enter's order, with the same
            // once-only effect.
            m_IsRunning2rd = false;

            FishingYachtAct.Publish(new EventWashingToolExit2ndStageData());
        }
        #endregion



        #region 第一阶段的表现
        private void Enter1stStage()
        {
            if (m_IsRunning1st) return;
            m_IsRunning1st = true;

            //发一个动作开始的事件让
            FishingYachtAct.Publish(new EventWashingToolEnter1stStageData());
        }
        private void Exit1stStage()
        {
            if (!m_IsRunning1st) return;
            m_IsRunning1st = false;

            FishingYachtAct.Publish(new EventWashingToolExit1stStageData());
        }
        #endregion

        protected override void UpdateState()
        {
            if (m_Status == EventWashingActionStatus.Executing)
            {
                m_CumulativeTime += Time.deltaTime;
                // With defaults 1 and 0.3, at 0.4s stage 1 is entered, at 1.05s stage 1 exits and
                // stage 2 enters, and at 1.3s time is clamped and the item ends.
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
                    // Exit1stStage is called before Enter2ndStage so listeners see stage 1 end
                    // before stage 2 begins.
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
            m_Type = EventWashingStuffType.UnloadGlass;
            // Duration is derived here, overriding whatever the base set, before StopAction resets
            // any running stage.
            m_ConsumeTime = m_LoopTime + m_FinalBlowTime;
            StopAction();
        }
    }
}
