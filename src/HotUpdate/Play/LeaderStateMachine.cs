/*
 * Builds the state table for the leader unit and reports its state changes through self-state
 * events. Initialize registers twenty-eight states, including the no-item, taunt, vision,
 * confusion and carry entries that the hero table lacks. Effective and Ineffective defer to
 * StateMachineBase. Only when the base call returns true do they trigger Self_StateChanged,
 * followed by a per-direction event that carries the state key, so listeners hear only about
 * accepted changes.
 */
using AOT;
using HotUpdate.Event;
using static HotUpdate.Play.LogicConsts;

namespace HotUpdate.Play
{
    /// <summary>
    /// 队长状态机
    /// </summary>
    public class LeaderStateMachine : StateMachineBase
    {
        public override void Initialize(UnitBase unit)
        {
            // The unit is stored before the table is filled. Possessed is filled only here, so
            // Initialize has to run before the machine handles any key.
            this.unit = unit;

            var stateFactory = Singleton<StateFacotry>.Ins;

            possessed.Add(State_NonCasting_Active, stateFactory.GetState<UnCommonAttackState>());
            possessed.Add(State_CanNotCast_Active, stateFactory.GetState<UnSkillAttackState>());
            possessed.Add(State_NoItem_Active, stateFactory.GetState<UnUseItemState>());
            possessed.Add(State_Inconvenience_Active, stateFactory.GetState<FixedBodyState>());
            possessed.Add(State_Inconvenience_BianChen_Active, stateFactory.GetState<SpecialFixedBody>());
            possessed.Add(State_Vertigo_Active, stateFactory.GetState<VertigoState>());
            possessed.Add(State_Taunt_Active, stateFactory.GetState<TauntState>());
            possessed.Add(State_NoSelect_Active, stateFactory.GetState<NoSelectionState>());
            possessed.Add(State_Invisible_Active, stateFactory.GetState<InvisibleState>());
            possessed.Add(State_Vision_Active, stateFactory.GetState<EyesightState>());
            possessed.Add(State_Confusion_Active, stateFactory.GetState<ConfusionState>());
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
            possessed.Add(StateBuff_Carry_Active, stateFactory.GetState<CarryState>());
            possessed.Add(StateBuff_StateIdleClip_Active, stateFactory.GetState<BuffIdleClipState>());
        }

        /// <summary>
        /// When base.Effective returns false, no event is triggered and false is passed back to the
        /// caller.
        /// </summary>
        public override bool Effective(int stateType)
        {

            if (base.Effective(stateType))
            {
                // Self_StateChanged is triggered first, then Self_StateEffective with a null
                // second argument and the state key as the third.
                Singleton<EventModule>.Ins.TriggerEvent(Events.Self_StateChanged);
                Singleton<EventModule>.Ins.TriggerEvent(Events.Self_StateEffective, null ,stateType);
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Mirrors Effective: only a true result from base.Ineffective triggers Self_StateChanged
        /// and then Self_StateInEffective with the state key.
        /// </summary>
        public override bool Ineffective(int stateType)
        {
            if (base.Ineffective(stateType))
            {
                Singleton<EventModule>.Ins.TriggerEvent(Events.Self_StateChanged);
                Singleton<EventModule>.Ins.TriggerEvent(Events.Self_StateInEffective, null ,stateType);
                return true;
            }

            return false;
        }
    }
}
