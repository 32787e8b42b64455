/*
 * Death state with empty hooks. Its CanExecute lets only spirit, the literal type 2 and beat-back
 * behaviour through.
 */
using System;
using static HotUpdate.Play.LogicConsts;



namespace HotUpdate.Play
{
    /// <summary>
    /// 死亡
    /// </summary>
    public class DeadState : IUnitState
    {
        public bool Accrued => false;
        public int Type => Type_Dead;

        /// <summary>
        /// 能否切换这种状态
        /// </summary>
        /// <param name="data">占据状态(可能没有执行)</param>
        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            // Moving, casting and idle data all return false here.
            return data.Type == Type_Spirit || data.Type == 2 || data.Type == Type_BeatBack;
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
