/*
 * Builds the state table for a hero unit. Initialize stores the unit and registers twenty-three
 * state objects from the StateFacotry singleton in the inherited possessed table, keyed by
 * LogicConsts constants. Compared with LeaderStateMachine, it lacks the no-item, taunt, vision,
 * confusion and carry entries. It adds nothing on top of the base Effective and Ineffective, so a
 * hero's state changes trigger no self-state events from this class.
 */
using AOT;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 英雄状态机
    /// </summary>
    public class HeroStateMachine : StateMachineBase
    {
        /// <summary>
        /// Possessed is filled only here, so this has to run before the machine handles any state
        /// key for the unit. For the state classes whose Type is visible, the key matches that
        /// Type: for example, FixedBodyState is keyed by State_Inconvenience_Active and
        /// NoIdleShowState by State_NoIdleAni_Active.
        /// </summary>
        public override void Initialize(UnitBase unit)
        {
            this.unit = unit;
            var stateFactory = Singleton<StateFacotry>.Ins;

            possessed.Add(State_NonCasting_Active, stateFactory.GetState<UnCommonAttackState>());
            possessed.Add(State_CanNotCast_Active, stateFactory.GetState<UnSkillAttackState>());
            possessed.Add(State_Inconvenience_Active, stateFactory.GetState<FixedBodyState>());
            possessed.Add(State_Inconvenience_BianChen_Active, stateFactory.GetState<SpecialFixedBody>());
            possessed.Add(State_Vertigo_Active, stateFactory.GetState<VertigoState>());
            possessed.Add(State_NoSelect_Active, stateFactory.GetState<NoSelectionState>());
            possessed.Add(State_Invisible_Active, stateFactory.GetState<InvisibleState>());
            possessed.Add(State_CardFrame_Active, stateFactory.GetState<CardFrameState>());
            possessed.Add(State_NoIdleAni_Active, stateFactory.GetState<NoIdleShowState>());
            possessed.Add(Type_Idling, stateFactory.GetState<IdlingState>());
             possessed.Add(Type_Dead, stateFactory.GetState<DeadState>());
            possessed.Add(Type_Spirit, stateFactory.GetState<SpiritingState>());
        
            possessed.Add(Type_Moving, stateFactory.GetState<MovingState>());
            possessed.Add(Type_CastReadyStart, stateFactory.GetState<CastReadyStartState>());
            possessed.Add(Type_CastReady, stateFactory.GetState<CastReadyingState>());
            possessed.Add(Type_Casting, stateFactory.GetState<CastingState>());
            possessed.Add(Type_CastOff, stateFactory.GetState<CastOffState>());
            possessed.Add(Type_Rushing, stateFactory.GetState<RushingState>());
            possessed.Add(Type_BeatBack, stateFactory.GetState<BeatBackState>());
            possessed.Add(Type_Repelling, stateFactory.GetState<RepellingState>());
             possessed.Add(Type_Collectting, stateFactory.GetState<CollecttingState>());
             possessed.Add(Type_Jumping, stateFactory.GetState<JumpingState>());
             possessed.Add(StateBuff_StateIdleClip_Active, stateFactory.GetState<BuffIdleClipState>());
        }
    }
}
