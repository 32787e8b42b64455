using System;
using HotUpdate.Event;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 混乱
    /// </summary>
    public class ConfusionState : IUnitState
    {
        public bool Accrued => true;
        /// <summary>
        /// Type is StateType.UN_USE_ITEM, not a confusion id.
        /// </summary>
        public int Type => StateType.UN_USE_ITEM;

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
            //立即停止移动和攻击
            if (unit.IsSelf)
            {
                // Only the player's own leader is forced to idle; other units are left running.
                LeaderUtils.Idle();
            }
        }

        /// <summary>
        /// 消除状态执行
        /// </summary>
        public void Ineffective(UnitBase unit)
        {

        }

    }
}
