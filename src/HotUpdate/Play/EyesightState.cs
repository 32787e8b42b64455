/*
 * Vision state that lets the local player's unit see invisible units. On entry it runs
 * InvisibleState's exit hook for each hero and monster the UnitManager lists, and on exit it runs
 * that state's entry hook for them again. InvisibleState's entry hook itself checks this state on
 * the local unit and hides nothing while it is effective.
 */
using System;
using AOT;
using HotUpdate.Event;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 视野
    /// </summary>
    public class EyesightState : IUnitState
    {
        public bool Accrued => true;
        public int Type => State_Vision_Active;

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
            // On any unit other than the local one, both hooks change nothing.
            if (unit.IsSelf)
            {
                //周边视野内的已经消除了隐身状态
                var memoners = Singleton<UnitManager>.Ins.GetUnits(UnitType.HERO);
                foreach (var memoner in memoners)
                {
                    var state = memoner.Value.Unit.State.GetState(State_Invisible_Active);
                    // The hook is called on the state object directly, not through the unit's
                    // state machine, so only the visuals change. The null-conditional skips units
                    // for which GetState returns null.
                    state?.Ineffective(memoner.Value.Unit);
                }
                var monsters = Singleton<UnitManager>.Ins.GetUnits(UnitType.MONSTER);
                foreach (var monster in monsters)
                {
                    var state = monster.Value.Unit.State.GetState(State_Invisible_Active);
                    state?.Ineffective(monster.Value.Unit);
                }
            }
        }

        /// <summary>
        /// 消除状态执行
        /// </summary>
        public void Ineffective(UnitBase unit)
        {
            if (unit.IsSelf)
            {
                var memoners = Singleton<UnitManager>.Ins.GetUnits(UnitType.HERO);
                foreach (var memoner in memoners)
                {
                    var state = memoner.Value.Unit.State.GetState(State_Invisible_Active);
                    state?.Effective(memoner.Value.Unit);
                }
                var monsters = Singleton<UnitManager>.Ins.GetUnits(UnitType.MONSTER);
                foreach (var monster in monsters)
                {
                    var state = monster.Value.Unit.State.GetState(State_Invisible_Active);
                    state?.Effective(monster.Value.Unit);
                }
            }
        }
        

    }
}
