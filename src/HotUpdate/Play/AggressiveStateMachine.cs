using AOT;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 战斗怪状态机
    /// </summary>
    public class AggressiveStateMachine : StateMachineBase
    {
        /// <summary>
        /// Registers the states a combat monster can enter; any state not added here is unavailable
        /// to it.
        /// </summary>
        public override void Initialize(UnitBase unit)
        {
            this.unit = unit;
            var stateFactory = Singleton<StateFacotry>.Ins;

            // possessed.Add throws on a duplicate key, so each state id may appear only once per
            // machine.
            possessed.Add(State_NonCasting_Active, stateFactory.GetState<UnCommonAttackState>());
            possessed.Add(State_CanNotCast_Active, stateFactory.GetState<UnSkillAttackState>());
            possessed.Add(State_Inconvenience_Active, stateFactory.GetState<FixedBodyState>());
            possessed.Add(State_Inconvenience_BianChen_Active, stateFactory.GetState<SpecialFixedBody>());
            possessed.Add(State_Vertigo_Active, stateFactory.GetState<VertigoState>());
            possessed.Add(State_NoSelect_Active, stateFactory.GetState<NoSelectionState>());
            possessed.Add(State_Invisible_Active, stateFactory.GetState<InvisibleState>());
            possessed.Add(State_CardFrame_Active, stateFactory.GetState<CardFrameState>());
            // Unlike heroes and the leader, monsters get no CastReady, Spirit, Collecting, Jumping
            // or NoIdleAni states.
            possessed.Add(Type_CastReadyStart, stateFactory.GetState<CastReadyStartState>());
            possessed.Add(Type_Idling, stateFactory.GetState<IdlingState>());
            possessed.Add(Type_Dead, stateFactory.GetState<DeadState>());
        
            possessed.Add(Type_Moving, stateFactory.GetState<MovingState>());
            possessed.Add(Type_Casting, stateFactory.GetState<CastingState>());
            possessed.Add(Type_CastOff, stateFactory.GetState<CastOffState>());
            possessed.Add(Type_Rushing, stateFactory.GetState<RushingState>());
            possessed.Add(Type_BeatBack, stateFactory.GetState<BeatBackState>());
            possessed.Add(Type_Repelling, stateFactory.GetState<RepellingState>());
            possessed.Add(StateBuff_StateIdleClip_Active, stateFactory.GetState<BuffIdleClipState>());
        }
    }
}
