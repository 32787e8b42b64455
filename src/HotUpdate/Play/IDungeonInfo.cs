/*
 * Contract for dungeon state: a settable type and layer, a reset, and an update that takes a
 * success flag.
 */
namespace HotUpdate.Play
{
    public interface IDungeonInfo
    {
        int Type { get; set; }
        int Layer { get; set; }

        void Reset();

        // 战斗中的数据更新，隔了几秒可能显示才对。
        void UpdateData(bool succ);
    }
}
