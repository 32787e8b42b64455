/// 动画定义
/// </summary>
namespace HotUpdate
{
    /// <summary>
    /// Shared lowercase animation state names kept as constants.
    /// </summary>
    public static class AnimationDefine
    {
        public const string IDLE = "idle";
        public const string STAND = "stand";
    }
}
