/// 全局定义
/// </summary>
namespace HotUpdate
{
    public static class GlobalDefine
    {
        /// <summary>
        /// Height, in world units, added to a followed target's focus point.
        /// </summary>
        public const float UNIT_FOCUSE_OFFSET_HEIGHT = 1.0f; //跟随目标的默认偏移高度
    }
}
