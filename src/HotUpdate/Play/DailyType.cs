/*
 * Two modes use their own numbers, and the other two reuse system ids.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 失败结算窗口按系统编号区分的玩法
    /// </summary>
    public enum DailyType
    {
        MoneyMouse = 1009,
        PvpArena_Mouse = 1010,
        Quest = SystemId.TASK,
        Arean = SystemId.ARENA,
    }
}
