namespace HotUpdate.Play
{
    /// <summary>
    /// 神战积分和存活奖励变化的消息编号（接在 GodsWarToC 之后）
    /// </summary>
    public enum GodsWarScoreChange
    {
        ScoreChange = 4,
        HeroChange = 5,
        SurvivalAwardChange = 6,
    }
}
