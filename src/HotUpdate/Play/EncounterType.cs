namespace HotUpdate.Play
{
    /// <summary>
    /// 奇遇类型：服务器和奇遇表的 type 按数值转成它，0 表示当前没有奇遇
    /// </summary>
    public enum EncounterType
    {
        None = 0,
        JiuLi = 1,
        MoneyMouse = 2,
        AdvertChest = 3,
        FreeChest = 4,
    }
}
