/*
 * Names the three chicken war change notices for score, hero and survival prize, so handlers can
 * switch on enum values.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 神战积分和存活奖励变化的消息编号（ChickenWarCMD）
    /// </summary>
    public enum GodsWarScoreChange
    {
        ScoreChange = ChickenWarCMD.S2C_CHICKEN_WAR_SCORE_CHANGED,
        HeroChange = ChickenWarCMD.S2C_CHICKEN_WAR_HERO_CHANGED,
        SurvivalAwardChange = ChickenWarCMD.S2C_CHICKEN_WAR_SURVIVAL_PRIZE_CHANGED,
    }
}
