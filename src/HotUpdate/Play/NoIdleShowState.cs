/*
 * No-idle-show state whose hooks do nothing and whose CanExecute accepts every behaviour. It
 * reports Accrued as false, while NoSelectionState and CardFrameState report true.
 */
using System;
using AOT;
using UnityEngine;
using Random = UnityEngine.Random;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 没有待机动作展示
    /// </summary>
    public class NoIdleShowState : IUnitState
    {
        public bool Accrued => false;
        public int Type => State_NoIdleAni_Active;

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
