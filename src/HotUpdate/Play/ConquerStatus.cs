namespace HotUpdate.Play
{
    /// <summary>
    /// 征服界面状态（ConquerData.NowStatus）：挑战哪一方
    /// </summary>
    public enum ConquerStatus
    {
        /// <summary> 挑战自己的宗主（胜利即释放） </summary>
        Bossed = 1,
        /// <summary> 挑战其他玩家（或其宗主） </summary>
        ChallengeBoss = 2,
    }
}
