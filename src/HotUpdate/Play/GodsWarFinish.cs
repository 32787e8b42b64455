/*
 * Gives the chicken war finished message an enum name for gods war handlers.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 神战结束的消息编号（ChickenWarCMD）
    /// </summary>
    public enum GodsWarFinish
    {
        Finish = ChickenWarCMD.S2C_CHICKEN_WAR_FINISHED,
    }
}
