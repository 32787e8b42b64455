/*
 * Root state that blocks movement. CanExecute refuses moving behaviour, and entry stops a unit
 * that is already moving.
 */
using System;
using AOT;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 禁锢
    /// 可覆盖行为: 无
    /// </summary>
    public class FixedBodyState : IUnitState
    {
        public bool Accrued => true;
        public int Type => State_Inconvenience_Active;

        /// <summary>
        /// 能否切换这种状态
        /// </summary>
        /// <param name="data">占据状态(可能没有执行)</param>
        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            // Every other behaviour type passes, including casts.
            return data.Type != Type_Moving;
        }

        /// <summary>
        /// 状态生效执行
        /// </summary>
        public void Effective(UnitBase unit)
        {
            //立即停止移动
            if (unit.State.HasEffective(Type_Moving))
            {
                // The local player's unit is stopped through LeaderUtils.Idle, while any other
                // unit executes a fresh IdleData taken from BehaviorFactory. A unit that is not
                // moving is left untouched.
                if (unit.IsSelf)
                {
                    LeaderUtils.Idle();
                }
                else
                {
                    unit.Behavior.Execute(Singleton<BehaviorFactory>.Ins.TakeData<IdleData>());
                }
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
