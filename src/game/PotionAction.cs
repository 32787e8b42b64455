/*
 * Delayed potion actions, each holding a countdown: SetWaitTime sets it, Update reduces it, and
 * IsValid stays true while time remains. Action runs the callback stored by a subclass's SetData;
 * the base Action does nothing. The caller drives Update and decides when to call Action.
 */
using DG.Tweening;
using System;
using UnityEngine;

namespace game
{
    public class PotionAction
    {
        /// <summary>
        /// Starts at 0, so a new action is not valid until SetWaitTime gives it a positive time.
        /// </summary>
        protected float m_WaitTime = 0;

        public void SetWaitTime(float time)
        {
            this.m_WaitTime = time;
        }

        public virtual void Update(float deltaTime)
        {
            // Not clamped: with a wait of 0.5, two updates of 0.3 leave -0.1, and IsValid turns
            // false.
            m_WaitTime -= deltaTime;
        }

        public virtual bool IsValid()
        {
            // Strict comparison, so a countdown of exactly 0 counts as expired.
            return m_WaitTime > 0;
        }

        public virtual void Action()
        {
        }

    }

    public class PotionDelay1Action : PotionAction
    {
        private int m_Type;
        private PotionGridUI m_PotionGridUI;
        private Action<int, PotionGridUI> m_Callback;

        public void SetData(int type, PotionGridUI gridUI, Action<int, PotionGridUI> callback)
        {
            this.m_Type = type;
            this.m_PotionGridUI = gridUI;
            this.m_Callback = callback;
        }

        public override void Action()
        {
            base.Action();
            // With no callback set, Action does nothing.
            if (m_Callback != null)
            {
                m_Callback(m_Type, m_PotionGridUI);
            }
        }
    }

    public class PotionDelayAction : PotionAction
    {

        private int m_Type;
        private PotionGridUI m_TargetGridUI;
        private PotionGridUI m_SrcGridUI;
        private PotionGridUI m_TemporaryGridUI;
        /// <summary>
        /// Public field, so it can be replaced after SetData; the int it returns is ignored in
        /// Action.
        /// </summary>
        public Func<int, PotionGridUI, PotionGridUI, PotionGridUI, int> m_Callback;

        public void SetData(int type, PotionGridUI src, PotionGridUI target, PotionGridUI temporary, Func<int, PotionGridUI, PotionGridUI, PotionGridUI, int> callback)
        {
            this.m_Type = type;
            this.m_SrcGridUI = src;
            this.m_TargetGridUI = target;
            this.m_TemporaryGridUI = temporary;
            this.m_Callback = callback;
        }

        public override void Action()
        {
            base.Action();

            if (m_Callback != null)
            {
                m_Callback(m_Type, m_SrcGridUI, m_TargetGridUI, m_TemporaryGridUI);
            }
        }
    }
}
