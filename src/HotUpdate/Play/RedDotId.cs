namespace HotUpdate.Play
{
    /// <summary>
    /// 技能红点树的节点 id：主界面菜单下是技能（功能 17），技能下按种族分页签（17, 种族）
    /// </summary>
    public static class RedDotId
    {
        public const int Skill_Menu = SystemId.MENU;
        public const int Skill_Race = SystemId.SKILL;
        public const int Skill_Tab_Skill = SystemId.SKILL;
    }
}
