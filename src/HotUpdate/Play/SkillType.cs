namespace HotUpdate.Play
{
    /// <summary>
    /// 技能红点的分组：主动技能精通挂在（技能, 种族, Active）下，和按技能类型挂的成长红点分开
    /// </summary>
    public static class SkillType
    {
        public const int Active = 100;
    }
}
