namespace HotUpdate.Play
{
    /// <summary>
    /// 装备提示的样式：Normal 深色底（背包和身上），FromWhite 浅色底，JiQing 另一种浅色底
    /// </summary>
    public enum EquipTipShowType
    {
        Normal = 0,
        FromWhite = 1,
        JiQing = 2,
    }
}
