/*
 * Vertigo state that blocks move and cast behaviors and allows all others. When it takes effect on
 * a moving unit, it stops that unit by switching it to idle.
 */
using HotUpdate;
using System;

namespace HotUpdate.Play
{
    /// <summary>
    /// 眩晕状态(不可被打断的移动阻塞)
    /// </summary>
    public class VertigoState : IUnitState
    {
        public bool Accrued => true;

        public int Type => LogicConsts.STATE_VERTIGO;

        public bool CanExecute(UnitBase unit, IBehaviorData data)
        {
            return data.Type != LogicConsts.BEHAVE_MOVE && data.Type != LogicConsts.BEHAVE_CAST;
        }
        public void Effective(UnitBase unit)
        {
            // The leader idles through LeaderUtils, and any other moving unit executes a new
            // IdleData from BehaviorFactory.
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
