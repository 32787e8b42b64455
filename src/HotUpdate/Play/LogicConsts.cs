namespace HotUpdate.Play
{
    /// <summary>
    /// Ids the unit logic compares with: the unit states (StateType), the behaviour requests
    /// (BehaviorType) and the kinds of static map units (UnitType). The state files and the state
    /// machines name the states in two forms: LogicConsts.STATE_* and, through a static using,
    /// Type_* / State_*_Active; both name the same StateType values.
    /// </summary>
    public static class LogicConsts
    {
        #region 行为请求
        public const int BEHAVE_DIE = BehaviorType.DEAD;
        public const int BEHAVE_BORN = BehaviorType.RELIVE;
        public const int BEHAVE_IDLE = BehaviorType.IDLE;
        public const int BEHAVE_MOVE = BehaviorType.MOVE;
        public const int BEHAVE_CAST = BehaviorType.CAST;
        public const int BEHAVE_HIT = BehaviorType.HIT;
        /// <summary>
        /// A request that enters no state (its State is StateType.INVALID); every state lets it
        /// through.
        /// </summary>
        public const int BEHAVE_ACTIVE = StateType.INVALID;
        #endregion

        #region 状态
        public const int STATE_SPIRITING = StateType.SPIRITING;
        /// <summary>
        /// 打坐
        /// </summary>
        public const int STATE_EXERCISE = StateType.SITING;
        public const int STATE_FIXEDBODY = StateType.FIXED_BODY;
        public const int STATE_VERTIGO = StateType.VERTIGO;
        public const int STATE_TAUNT = StateType.TAUNT;
        public const int STATE_UNCOMMON_ATTACK = StateType.UN_COMMON_ATTACK;
        public const int STATE_UNSKILL_ATTACK = StateType.UN_SKILL_ATTACK;
        public const int STATE_UNUSEITEM = StateType.UN_USE_ITEM;
        /// <summary>
        /// 不可控（混乱）
        /// </summary>
        public const int STATE_UNCONTROLLED = StateType.CONFUSION;
        #endregion

        #region 状态（状态机里的名字）
        /// <summary>
        /// No state: a request whose State is this enters none.
        /// </summary>
        public const int Nu = StateType.INVALID;
        public const int Type_Dead = StateType.DEAD;
        public const int Type_Spirit = StateType.SPIRITING;
        public const int Type_Idling = StateType.IDLING;
        public const int Type_Moving = StateType.MOVING;
        public const int Type_CastReadyStart = StateType.CAST_READY_START;
        public const int Type_CastReady = StateType.CAST_READYING;
        public const int Type_Casting = StateType.CASTING;
        public const int Type_CastOff = StateType.CAST_OFF;
        public const int Type_Rushing = StateType.RUSHING;
        public const int Type_Repelling = StateType.REPELLING;
        public const int Type_BeatBack = StateType.BEAT_BACK;
        public const int Type_Jumping = StateType.JUMPING;
        public const int Type_Hopping = StateType.HOPPING;
        public const int Type_Collectting = StateType.COLLECTTING;
        public const int State_Inconvenience_Active = StateType.FIXED_BODY;
        public const int State_Inconvenience_BianChen_Active = StateType.SPECIAL_FIXED_BODY;
        public const int State_Vertigo_Active = StateType.VERTIGO;
        public const int State_Taunt_Active = StateType.TAUNT;
        public const int State_NoSelect_Active = StateType.NO_SELECTION;
        public const int State_Invisible_Active = StateType.INVISIBLE;
        public const int State_Vision_Active = StateType.EYESIGHT;
        public const int State_NonCasting_Active = StateType.UN_COMMON_ATTACK;
        public const int State_CanNotCast_Active = StateType.UN_SKILL_ATTACK;
        public const int State_NoItem_Active = StateType.UN_USE_ITEM;
        public const int State_Confusion_Active = StateType.CONFUSION;
        public const int State_CardFrame_Active = StateType.CARD_FRAME;
        public const int State_NoIdleAni_Active = StateType.NO_IDLE_SHOW;
        public const int StateBuff_Carry_Active = StateType.CARRY;
        public const int StateBuff_StateIdleClip_Active = StateType.BUFF_IDLE_CLIP;
        #endregion

        #region 静态单位
        public const int STATIC_NPC = UnitType.NPC;
        public const int STATIC_COLLECTION = UnitType.COLLECTION;
        public const int STATIC_PORTAL = UnitType.PORTAL;
        public const int STATIC_JUMP = UnitType.JUMP_POINT;
        /// <summary>
        /// 触发物件
        /// </summary>
        public const int STATIC_TOUCH = UnitType.TRIGGER;
        public const int STATIC_CAMPFIRE = UnitType.CAMPFIRE;
        public const int STATIC_POST = UnitType.POST;
        public const int STATIC_CHEST = UnitType.CHEST;
        #endregion
    }
}
