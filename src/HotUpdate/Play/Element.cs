namespace HotUpdate.Play
{
    /// <summary>
    /// 五行（1 起，和五行图标的序号一致）之后的八卦
    /// </summary>
    public enum Element
    {
        Bagua = 6,
    }
}
