/*
 * Blocks casts of skills that are not common, so only common-skill casts and non-cast behaviors
 * pass. Taking effect or ending changes nothing.
 */
using HotUpdate;
using System;

namespace HotUpdate.Play
{
    public class UnSkillAttackState : IUnitState
    {
        public bool Accrued => true;

        public int Type => LogicConsts.STATE_UNSKILL_ATTACK;

        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            if (data.Type == LogicConsts.BEHAVE_CAST)
            {
                var castData = data as CastData;
                // A cast of a skill with Common false is rejected.
                return castData.data.skill.Common;
            }
            return true;
        }
        public void Effective(UnitBase unit) { }
        public void Ineffective(UnitBase unit) { }
    }
}
