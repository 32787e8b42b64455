namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号的第二个键：奖励的领取条件组（见 HighArenaData.InitHD）
    /// </summary>
    public enum AuxFunConditinGrp
    {
        /// <summary>
        /// 挑战次数奖励
        /// </summary>
        Num = 1,
        /// <summary>
        /// 段位奖励
        /// </summary>
        Score = 2,
    }
}
