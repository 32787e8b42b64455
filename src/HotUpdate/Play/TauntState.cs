/*
 * Taunt state that allows every behavior and does nothing when it takes effect or ends. Its
 * Accrued is true.
 */
using HotUpdate;
using System;

namespace HotUpdate.Play
{
    public class TauntState : IUnitState
    {
        public bool Accrued => true;

        public int Type => LogicConsts.STATE_TAUNT;

        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            return true;
        }
        public void Effective(UnitBase unit) { }
        public void Ineffective(UnitBase unit) { }
    }
}
