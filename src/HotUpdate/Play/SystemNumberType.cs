namespace HotUpdate.Play
{
    /// <summary>
    /// 功能 id（SystemId 的另一套名字）
    /// </summary>
    public static class SystemNumberType
    {
        public const int Skill = SystemId.SKILL;
    }
}
