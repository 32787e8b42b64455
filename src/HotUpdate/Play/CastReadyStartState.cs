/*
 * Start-of-cast-preparation state whose hooks do nothing. Its CanExecute accepts only dead, repel
 * and idle behaviour or data whose State is INVALID, which is the same rule CastReadyingState
 * uses.
 */
using System;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 开始准备释放技能
    /// 可覆盖行为: 无
    /// </summary>
    public class CastReadyStartState : IUnitState
    {
        public bool Accrued => false;
        public int Type => StateType.CAST_READY_START;

        /// <summary>
        /// 能否切换这种状态
        /// </summary>
        /// <param name="data">占据状态(可能没有执行)</param>
        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            //打断前摇
            return data.Type == BehaviorType.DEAD || data.Type == BehaviorType.REPEL  ||
                   data.Type == BehaviorType.IDLE || data.State == StateType.INVALID;
        }

        /// <summary>
        /// 状态生效执行
        /// </summary>
        public void Effective(UnitBase unit)
        {

        }

        /// <summary>
        /// 消除状态执行
        /// </summary>
        public void Ineffective(UnitBase unit)
        {
        }

    }
}
