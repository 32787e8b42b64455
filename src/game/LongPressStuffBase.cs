/*
 * Base for objects the player holds until a set time is used up, with an optional colour pulse on
 * their renderers. Update adds time only while the status is Executing; when the time reaches
 * m_ConsumeTime the status becomes Ending and the callback from StartAction runs. StopAction
 * pauses accumulation without losing time, and Progress and CumulativeConsumeTime read the same
 * counter. Start runs InitStuff, where subclasses hook their setup, and then resets the status to
 * Invalid.
 */
namespace game
{
    using UnityEngine;

    public class LongPressStuffBase : MonoBehaviour
    {
        [Tooltip("需要消耗的时间")]
        [SerializeField]
        protected float m_ConsumeTime = 3f;

        //操作状态
        protected EventWashingActionStatus m_Status;

        //累计执行时间
        protected float m_CumulativeTime;

        //操作完结时的回调
        protected UnityEngine.Events.UnityAction<LongPressStuffBase> m_OverAction;

        //物品类型
        protected EventWashingStuffType m_Type;

        #region 呼吸变色功能

        [Tooltip("物品ID")]
        public int ID;
        [Tooltip("是否需要呼吸变色功能，默认开启。")]
        public bool m_IsBreathing = true;

        [Tooltip("吸气时间")]
        public float m_BreatheInTime = 1.0f;

        [Tooltip("呼气时间")]
        public float m_BreatheOutTime = 1.0f;

        [Tooltip("憋气时间")]
        public float m_HoldBreathTime = 2.0f;

        [Tooltip("颜色")]
        public Color m_Color = Color.red;

        [Tooltip("需要改变颜色的渲染器")]
        public Renderer[] m_Renderers;

        /// <summary>
        /// m_StartColor stays white; m_GapColor holds the difference to m_Color and is set in
        /// InitMaterials.
        /// </summary>
        Color m_StartColor = Color.white;
        Color m_GapColor = Color.white;

        /// <summary>
        /// Time within the current pulse phase.
        /// </summary>
        float m_Time;

        /// <summary>
        /// Pulse phase: 0 ramps up, 1 ramps down, 2 holds.
        /// </summary>
        int m_State;

        #endregion

        /// <summary>
        /// 操作进度
        /// </summary>
        public float Progress
        {
            get
            {
                // While running or paused this is elapsed time over required time, so 1.5 s of 3 s
                // gives 0.5; Ending reports 1 and any other status 0.
                if (m_Status == EventWashingActionStatus.Executing
                    || m_Status == EventWashingActionStatus.Stopping)
                {
                    return m_CumulativeTime / m_ConsumeTime;
                }
                else if (m_Status == EventWashingActionStatus.Ending)
                {
                    return 1.0f;
                }

                return 0.0f;
            }
        }

        /// <summary>
        /// 累计消耗时间
        /// </summary>
        public float CumulativeConsumeTime
        {
            get
            {
                // Reading clamps the stored value into 0 to m_ConsumeTime and writes it back, so 5
                // with a 3 s time becomes 3.
                if (m_CumulativeTime < 0.0f)
                {
                    m_CumulativeTime = 0.0f;
                }
                else if (m_CumulativeTime > m_ConsumeTime)
                {
                    m_CumulativeTime = m_ConsumeTime;
                }

                return m_CumulativeTime;
            }
        }

        /// <summary>
        /// 启动物品使用程序
        /// </summary>
        /// <param name="overAction">操作完结时的回调</param>
        public virtual void StartAction(UnityEngine.Events.UnityAction<LongPressStuffBase> overAction)
        {
            // The callback is stored for UpdateState to call on completion.
            m_Status = EventWashingActionStatus.Executing;
            m_OverAction = overAction;
        }

        public virtual void StopAction()
        {
            m_Status = EventWashingActionStatus.Stopping;
        }

        /// <summary>
        /// 设置已经执行的时间
        /// </summary>
        /// <param name="time"></param>
        public void SetHaveExecutedTime(float time)
        {
            // Not clamped here; CumulativeConsumeTime clamps when read.
            m_CumulativeTime = time;
        }

        /// <summary>
        /// 设置累计时间为已完成，适用于恢复游戏数据
        /// </summary>
        public void SetOver()
        {
            // Only the time is filled and the status is left alone, so IsOver stays false until an
            // Executing update reaches Ending and runs the callback.
            m_CumulativeTime = m_ConsumeTime;
        }

        /// <summary>
        /// 是否已经完成
        /// </summary>
        public bool IsOver()
        {
            return m_Status == EventWashingActionStatus.Ending;
        }

        /// <summary>
        /// 开始呼吸变色
        /// </summary>
        public virtual void StartBreathing()
        {
            m_IsBreathing = true;
        }
        
        /// <summary>
        /// 终止呼吸变色
        /// </summary>
        public virtual void StopBreathing()
        {
            m_IsBreathing = false;
        }

        /// <summary>
        /// 初始化材质
        /// </summary>
        private void InitMaterials()
        {
            if (this.m_Renderers == null)
            {
                return;
            }

            // Computed only when renderers are assigned, matching the guard in UpdateMaterials.
            m_GapColor = m_Color - m_StartColor;
        }

        /// <summary>
        /// 材质呼吸动画
        /// </summary>  
        private void UpdateMaterials()
        {
            if (m_Renderers == null || m_IsBreathing == false)
            {
                return;
            }

            // Phase 0 ramps m_Time up to m_BreatheInTime, phase 1 counts down from
            // m_BreatheOutTime to 0, and phase 2 waits m_HoldBreathTime before starting over.
            if (m_State == 0)
            {
                m_Time += Time.deltaTime;
                if (m_Time >= m_BreatheInTime)
                {
                    m_Time = m_BreatheOutTime;
                    m_State = 1;
                }
            }
            else if (m_State == 1)
            {
                m_Time -= Time.deltaTime;
                if (m_Time <= 0.0f)
                {
                    m_Time = 0.0f;
                    m_State = 2;
                }
            }
            else if (m_State == 2)
            {
                m_Time += Time.deltaTime;
                if (m_Time >= m_HoldBreathTime)
                {
                    m_Time = 0.0f;
                    m_State = 0;
                }
            }


            // Both ramps divide by m_BreatheInTime, so with the defaults 1, 1 and 2 the colour
            // goes from white to m_Color in 1 s, back in 1 s, then stays white for 2 s.
            var color = Color.white;
            if (m_State == 0 || m_State == 1)
            {
                var ratio = m_Time / m_BreatheInTime;
                color = m_StartColor + ratio * m_GapColor;
            }

            foreach (var renderer in m_Renderers)
            {
                // Every material slot on every renderer gets the colour under the _BaseColor
                // property.
                for (var i = 0; i < renderer.materials.Length; i++)
                {
                    renderer.materials[i].SetColor("_BaseColor", color);//设置materials的BaseColor的次材质颜色
                }
            }
        }

        public float ConsumeTime
        {
            get
            {
                return m_ConsumeTime;
            }
        }

        /// <summary>
        /// 设置物品使用状态
        /// </summary>
        public void SetStatus(EventWashingActionStatus status)
        {
            m_Status = status;
        }

        protected virtual void UpdateState()
        {
            if (m_Status == EventWashingActionStatus.Executing)
            {
                // Once the time reaches m_ConsumeTime it is clamped and the status leaves
                // Executing, so the callback fires once per run.
                m_CumulativeTime += Time.deltaTime;
                if (m_CumulativeTime >= m_ConsumeTime)
                {
                    m_CumulativeTime = m_ConsumeTime;

                    m_Status = EventWashingActionStatus.Ending;
                    
                    if (m_OverAction != null)
                    {
                        m_OverAction(this);
                    }
                }
            }
        }

        public virtual void InitStuff()
        {
            InitMaterials();
        }

        // Start is called before the first frame update
        protected virtual void Start()
        {
            InitStuff();
            // The status is reset after InitStuff, so nothing accumulates until StartAction.
            m_Status = EventWashingActionStatus.Invalid;
        }

        // Update is called once per frame
        protected virtual void Update()
        {
            UpdateState();
            UpdateMaterials();
        }
    }
}
