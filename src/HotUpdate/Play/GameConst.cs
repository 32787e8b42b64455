/*
 * Holds a five-frame tick interval and the number of milliseconds in one second.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 通用常量
    /// </summary>
    public static class GameConst
    {
        public const int TICK_FRAME_5 = 5;
        public const int ONE_SEC_MS = 1000;
    }
}
