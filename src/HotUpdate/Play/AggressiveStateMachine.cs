/*
 * Builds the state table for a combat monster. Initialize stores the unit and registers eighteen
 * state objects, each taken from the StateFacotry singleton, in the possessed table inherited from
 * StateMachineBase. Compared with HeroStateMachine, this table has no spirit, cast-readying,
 * collecting, jumping or no-idle-show entries, so those keys have nothing registered for these
 * units.
 */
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
        /// Possessed is filled only here in this class, so Initialize has to run before the machine
        /// is used for this unit. Its keys come from StateType, while the hero and leader machines
        /// use LogicConsts names directly.
        /// </summary>
        public override void Initialize(UnitBase unit)
        {
            this.unit = unit;
            var stateFactory = Singleton<StateFacotry>.Ins;

            possessed.Add(StateType.UN_COMMON_ATTACK, stateFactory.GetState<UnCommonAttackState>());
            possessed.Add(StateType.UN_SKILL_ATTACK, stateFactory.GetState<UnSkillAttackState>());
            possessed.Add(StateType.FIXED_BODY, stateFactory.GetState<FixedBodyState>());
            possessed.Add(StateType.SPECIAL_FIXED_BODY, stateFactory.GetState<SpecialFixedBody>());
            possessed.Add(StateType.VERTIGO, stateFactory.GetState<VertigoState>());
            possessed.Add(StateType.NO_SELECTION, stateFactory.GetState<NoSelectionState>());
            possessed.Add(StateType.INVISIBLE, stateFactory.GetState<InvisibleState>());
            possessed.Add(StateType.CARD_FRAME, stateFactory.GetState<CardFrameState>());
            possessed.Add(StateType.CAST_READY_START, stateFactory.GetState<CastReadyStartState>());
            possessed.Add(StateType.IDLING, stateFactory.GetState<IdlingState>());
            possessed.Add(StateType.DEAD, stateFactory.GetState<DeadState>());
        
            possessed.Add(StateType.MOVING, stateFactory.GetState<MovingState>());
            possessed.Add(StateType.CASTING, stateFactory.GetState<CastingState>());
            possessed.Add(StateType.CAST_OFF, stateFactory.GetState<CastOffState>());
            possessed.Add(StateType.RUSHING, stateFactory.GetState<RushingState>());
            possessed.Add(StateType.BEAT_BACK, stateFactory.GetState<BeatBackState>());
            possessed.Add(StateType.REPELLING, stateFactory.GetState<RepellingState>());
            possessed.Add(StateType.BUFF_IDLE_CLIP, stateFactory.GetState<BuffIdleClipState>());
        }
    }
}
