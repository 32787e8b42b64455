namespace HotUpdate.Play
{
    /// <summary>
    /// 月卡类型
    /// </summary>
    public enum MonthCardType
    {
        Silver = 1, // 白银月卡
        Gold = 2,   // 黄金月卡
    }
}
