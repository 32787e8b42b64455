/*
 * Hop state with empty hooks. Its CanExecute lets through only dead behaviour or data whose State
 * equals Nu, and refuses everything else.
 */
using System;
using UnityEngine;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 跳跃中
    /// </summary>
    public class HoppingState : IUnitState
    {
        public bool Accrued => false;
        public int Type => Type_Hopping;

        /// <summary>
        /// 能否切换这种状态
        /// </summary>
        /// <param name="data">占据状态(可能没有执行)</param>
        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            // JumpingState accepts hop data, but this check does not accept jump data.
            if (data.State == Nu || data.Type == Type_Dead)
            {
                return true;
            }

            return false;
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
