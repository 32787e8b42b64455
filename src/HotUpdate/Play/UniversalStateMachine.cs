/*
 * Gives any unit a state machine holding idle, dead and moving states. Each comes from the shared
 * StateFacotry cache, keyed by its behavior type code.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// [都可用]
    /// </summary>
    public class UniversalStateMachine : StateMachineBase
    {
        public override void Initialize(UnitBase unit)
        {
            // The owning unit is set before the states are registered.
            this.unit = unit;
            var factory = AOT.Singleton<StateFacotry>.Ins;
            possessed.Add(LogicConsts.BEHAVE_IDLE, factory.GetState<IdlingState>());
            possessed.Add(LogicConsts.BEHAVE_DIE, factory.GetState<DeadState>());
            possessed.Add(LogicConsts.BEHAVE_MOVE, factory.GetState<MovingState>());
        }
    }
}
