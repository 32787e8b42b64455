/*
 * Turns state queries into checks of which state or behavior type codes are currently effective.
 * Callers can then ask questions like unmovable or dead without knowing the codes. IsUnmovable
 * holds when any of vertigo, fixed body or exercise is in effect.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 状态机
    /// </summary>
    public abstract class StateMachineBase : StateMachine
    {
        public override bool IsUncontrolled { get { return HasEffective(LogicConsts.STATE_UNCONTROLLED); } }
        public override bool IsUnmovable { get { return HasEffective(LogicConsts.STATE_VERTIGO) || HasEffective(LogicConsts.STATE_FIXEDBODY) || HasEffective(LogicConsts.STATE_EXERCISE); } }
        public override bool IsMoving { get { return HasEffective(LogicConsts.BEHAVE_MOVE); } }
        public override bool IsIdling { get { return HasEffective(LogicConsts.BEHAVE_IDLE); } }
        public override bool IsCasting { get { return HasEffective(9); } }
        /// <summary>
        /// 已死亡
        /// </summary>
        public override bool IsDead { get { return HasEffective(LogicConsts.BEHAVE_DIE); } }

        /// <summary>
        /// Only subclasses such as UniversalStateMachine can create one.
        /// </summary>
        protected StateMachineBase() { }
    }
}
