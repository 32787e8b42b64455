/*
 * State machine that registers only the idling state, so no other state key has an entry in its
 * table.
 */
using AOT;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 状态机, 所有状态的执行者(生物)
    /// </summary>
    public class PoserStateMachine : StateMachineBase
    {
        public override void Initialize(UnitBase unit)
        {
            this.unit = unit;
            var stateFactory = Singleton<StateFacotry>.Ins;
            possessed.Add(Type_Idling, stateFactory.GetState<IdlingState>());
        }
    }
}
