/*
 * Fixed-body state: it blocks move behaviors and casts whose spell has a nonzero rush, and allows
 * everything else. When it takes effect on a unit that is moving, it sends that unit back to idle.
 */
using HotUpdate;
using System;

namespace HotUpdate.Play
{
    public class SpecialFixedBody : IUnitState
    {
        public bool Accrued { get { return true; } }

        public int Type => LogicConsts.STATE_FIXEDBODY;

        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            if (data.Type == LogicConsts.BEHAVE_CAST)
            {
                var castData = data as CastData;
                // A cast passes only when its spell has rush 0, so a rush of 1 is blocked like a
                // move.
                return castData.data.spell.rush == 0;
            }
            return data.Type != LogicConsts.BEHAVE_MOVE;
        }
        public void Effective(UnitBase unit)
        {
            // Only a unit with a move currently in effect is switched. The leader goes through
            // LeaderUtils, and every other unit executes a fresh IdleData.
            if (unit.State.HasEffective(LogicConsts.BEHAVE_MOVE))
            {
                if (unit.IsSelf)
                    LeaderUtils.Idle();
                else
                    unit.Behavior.Execute(AOT.Singleton<BehaviorFactory>.Ins.TakeData<IdleData>());
            }
        }
        public void Ineffective(UnitBase unit) { }
    }
}
