/*
 * Buff state that refreshes the idle animation. Both entering and leaving replay
 * unit.Behavior.IdleClip, but only while the idling state is effective, so a unit in any other
 * state keeps its current clip.
 */
using System;
using UnityEngine;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 改变待机动作buff状态
    /// 可覆盖行为: 无
    /// </summary>
    public class BuffIdleClipState : IUnitState
    {
        public bool Accrued => false;
        public int Type => StateType.BUFF_IDLE_CLIP;

        /// <summary>
        /// 能否切换这种状态
        /// </summary>
        /// <param name="data">占据状态(可能没有执行)</param>
        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            return true;
        }

        /// <summary>
        /// 状态生效执行
        /// </summary>
        public void Effective(UnitBase unit)
        {
            if (unit.State.HasEffective(StateType.IDLING))
            {
                // IdleClip is read at call time, so entry and exit each pick up whatever clip the
                // behaviour reports at that moment.
                unit.Animator.Play(unit.Behavior.IdleClip, false);
            }
        }

        /// <summary>
        /// 消除状态执行
        /// </summary>
        public void Ineffective(UnitBase unit)
        {
            if (unit.State.HasEffective(StateType.IDLING))
            {
                unit.Animator.Play(unit.Behavior.IdleClip, false);
            }
        }

    }
}
