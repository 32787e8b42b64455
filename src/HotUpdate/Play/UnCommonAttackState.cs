/*
 * Blocks casts of common skills while allowing every other behavior, including uncommon skill
 * casts. Taking effect or ending changes nothing on the unit.
 */
using HotUpdate;
using System;

namespace HotUpdate.Play
{
    public class UnCommonAttackState : IUnitState
    {
        public bool Accrued => true;

        public int Type => LogicConsts.STATE_UNCOMMON_ATTACK;

        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            if (data.Type == LogicConsts.BEHAVE_CAST)
            {
                var castData = data as CastData;
                // A cast whose skill has Common true is rejected here.
                return !castData.data.skill.Common;
            }
            return true;
        }
        public void Effective(UnitBase unit) { }
        public void Ineffective(UnitBase unit) { }
    }
}
