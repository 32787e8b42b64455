/*
 * Rush state with empty hooks. Its CanExecute refuses only moving behaviour and accepts every
 * other type, so casts, deaths and repels all pass; FixedBodyState uses the same rule.
 */
using System;
using static HotUpdate.Play.LogicConsts;



namespace HotUpdate.Play
{
    /// <summary>
    /// 冲锋击退
    /// </summary>
    public class RushingState : IUnitState
    {
        public bool Accrued => false;
        public int Type => Type_Rushing;

        /// <summary>
        /// 能否切换这种状态
        /// </summary>
        /// <param name="data">占据状态(可能没有执行)</param>
        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            if (data.Type == Type_Moving)
            {
                return false;
            }
            return true;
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
