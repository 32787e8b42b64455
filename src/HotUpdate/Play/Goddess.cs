namespace HotUpdate.Play
{
    /// <summary>
    /// 女神祝福的位置：Center 是中间常驻的一个
    /// </summary>
    public enum Goddess
    {
        Center = 0,
    }
}
