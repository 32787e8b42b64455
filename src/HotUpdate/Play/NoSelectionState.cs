/*
 * Unselectable state whose entry and exit hooks change nothing and whose CanExecute accepts every
 * behaviour. Any effect of being unselectable has to come from code that checks for
 * State_NoSelect_Active.
 */
using System;
using UnityEngine;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 不可选中状态
    /// </summary>
    public class NoSelectionState : IUnitState
    {
        public bool Accrued => true;
        public int Type => State_NoSelect_Active;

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
        }

        /// <summary>
        /// 消除状态执行
        /// </summary>
        public void Ineffective(UnitBase unit)
        {
        }

    }
}
