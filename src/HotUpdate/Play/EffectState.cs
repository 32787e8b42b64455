namespace HotUpdate.Play
{
    /// <summary>
    /// 单位状态编号（StateMachine 的状态类型）的另一套名字：施法、引导、受击对应 StateType 里的状态；
    /// 运兵、转向、霸体是另外的编号（200 起，不和 StateType 重合）
    /// </summary>
    public static class EffectState
    {
        public const int Cast = StateType.CASTING;
        /// <summary>
        /// 引导（读条）
        /// </summary>
        public const int Channel = StateType.CAST_READYING;
        /// <summary>
        /// 受击
        /// </summary>
        public const int Underatk = StateType.BEAT_BACK;
        /// <summary>
        /// 运兵中：移动播 walk 而不是 run
        /// </summary>
        public const int TransferSoldier = 200;
        /// <summary>
        /// 寻路移动中转向
        /// </summary>
        public const int ChangeForward = 201;
        /// <summary>
        /// 霸体：待机时播 buff 的待机动作
        /// </summary>
        public const int STRIKING = 202;
    }
}
