/*
 * Interrupt reasons grouped by tens: 1 for death, 10 to 12 for the unit's own manual, move or cast
 * actions, and 20 to 24 for hits, pulls, stuns and falls.
 */
namespace HotUpdate.Play
{
    public static class InterruptType
    {
        public const int DEAD		= 1;		// 死亡
        public const int MANUAL		= 10;		// 手动打断
        public const int MOVE		    = 11;		// 因为移动而打断
        public const int CAST		    = 12;		// 因为施法而打断
        public const int KNOCKED		= 20;		// 受击而被打断（保留）
        public const int PULLED		    = 21;		// 被拉而被打断（保留）
        public const int STUN		    = 22;		// 被眩晕或者沉默等类型而被动打断
        public const int BLOW_UP		= 23;		// 浮空被打断
        public const int BLOW_DOWN	    = 24;		// 跌落被打断
    }
}
