/*
 * Adds a Destroy value to SkillAniType from outside that enum.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 技能动画节点的触发类型里的特殊值：-1 表示中断（特效销毁），不再监听后面的触发
    /// </summary>
    public static class TriggeredType
    {
        /// <summary>
        /// C# lets any value of the underlying type be cast to an enum, so -1 needs no member in
        /// SkillAniType.
        /// </summary>
        public const SkillAniType Destroy = (SkillAniType)(-1);
    }
}
