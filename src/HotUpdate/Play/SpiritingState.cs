/*
 * Spiriting state: it allows hit, move, born and idle behaviors, plus any behavior whose State
 * equals BEHAVE_ACTIVE, and rejects all others. Accrued is false, and taking effect or ending
 * changes nothing.
 */
using HotUpdate;
using System;

namespace HotUpdate.Play
{
    /// <summary>
    /// 精神状态(可催动各种行为)
    /// </summary>
    public class SpiritingState : IUnitState
    {
        public bool Accrued { get { return false; } }

        public int Type => LogicConsts.STATE_SPIRITING;

        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            return data.Type == LogicConsts.BEHAVE_HIT || data.Type == LogicConsts.BEHAVE_MOVE ||
                data.Type == LogicConsts.BEHAVE_BORN || data.Type == LogicConsts.BEHAVE_IDLE ||
                data.State == LogicConsts.BEHAVE_ACTIVE;
        }
        public void Effective(UnitBase unit) { }
        public void Ineffective(UnitBase unit) { }
    }
}
