namespace HotUpdate.Play
{
    /// <summary>
    /// 技能区域形状（SpellBaseDB.areaType）：1 圆形，2 矩形（预警特效按此画圆或画矩形）
    /// </summary>
    public static class SkillAreaType
    {
        public const int Circle = 1;
        public const int Rectangle = 2;
    }
}
