/*
 * Holds integer ids for game state events, with end as zero and start as one.
 */
namespace GameCore
{
    /// <summary>
    /// 封装的游戏事件id
    /// </summary>
    public static class GameCoreEvents
    {
        public static readonly int GameStateEnd = 0;
        public static readonly int GameStateStart = 1;
    }
}
