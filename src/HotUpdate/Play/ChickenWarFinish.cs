/*
 * Names two server-to-client chicken war messages so that handlers can switch on them as enum
 * values.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 吃鸡生存结束和新玩家进场的消息编号（ChickenWarCMD）
    /// </summary>
    public enum ChickenWarFinish
    {
        SurvivalFinished = ChickenWarCMD.S2C_CHICKEN_WAR_SURVIVAL_FINISHED,
        NewPlayerEntra = ChickenWarCMD.S2C_CHICKEN_WAR_ENTER_SCENE,
    }
}
