/*
 * Jump state with empty hooks. Its CanExecute accepts only data whose State is Nu or whose Type is
 * hopping or dead.
 */
using System;
using UnityEngine;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 跳跃中
    /// </summary>
    public class JumpingState : IUnitState
    {
        public bool Accrued => false;
        public int Type => Type_Jumping;

        /// <summary>
        /// 能否切换这种状态
        /// </summary>
        /// <param name="data">占据状态(可能没有执行)</param>
        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            // Hop data passes here, while HoppingState does not accept jump data.
            return data.State == Nu || data.Type == Type_Hopping || data.Type == Type_Dead ;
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
