/*
 * Carry state that swaps locomotion clips. Entry plays stand or walk and exit plays idle or run,
 * each chosen by whether the idling state is effective at that moment.
 */
using System;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 搬运
    /// 可覆盖行为: 无
    /// </summary>
    public class CarryState : IUnitState
    {
        public bool Accrued => true;
        public int Type => StateType.CARRY;

        /// <summary>
        /// 能否切换这种状态
        /// </summary>
        /// <param name="data">占据状态(可能没有执行)</param>
        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            // Accepts dead, spirit, repel, move and idle behaviour, the literal type 2, and any
            // data whose State is INVALID. Every other type is refused.
            return data.Type == BehaviorType.DEAD || data.Type == BehaviorType.SPIRIT || data.Type == 2 ||
                   data.Type == BehaviorType.REPEL || data.Type == BehaviorType.MOVE || data.Type == BehaviorType.IDLE || data.State == StateType.INVALID;
        }

        /// <summary>
        /// 状态生效执行
        /// </summary>
        public void Effective(UnitBase unit)
        {
            unit.Animator.Play(unit.State.HasEffective(StateType.IDLING) ? "stand" : "walk", false);
        }

        /// <summary>
        /// 消除状态执行
        /// </summary>
        public void Ineffective(UnitBase unit)
        {
            unit.Animator.Play(unit.State.HasEffective(StateType.IDLING) ? "idle" : "run", false);
        }

    }
}
