/*
 * Frame state that freezes a unit's animation by disabling its Animator on entry and re-enabling
 * it on exit. CanExecute accepts every behaviour, and Accrued is true.
 */
using System;
using AOT;
using UnityEngine;
using Random = UnityEngine.Random;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 相框
    /// </summary>
    public class CardFrameState : IUnitState
    {
        public bool Accrued => true;
        public int Type => StateType.CARD_FRAME;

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
            // Units without an Animator are skipped on both entry and exit, so the state can still
            // be applied to them.
            if (unit.Animator != null)
            {
                unit.Animator.Enabled = false;
            }
        }

        /// <summary>
        /// 消除状态执行
        /// </summary>
        public void Ineffective(UnitBase unit)
        {
            if (unit.Animator!=null)
            {
                unit.Animator.Enabled = true;
            }
        }

    }
}
