namespace HotUpdate.Play
{
    /// <summary>
    /// 按名字取的物品编号
    /// </summary>
    public enum eItemTypeS
    {
        Money = 1,
    }
}
