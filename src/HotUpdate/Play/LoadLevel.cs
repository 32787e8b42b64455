namespace HotUpdate.Play
{
    /// <summary>
    /// How many decoded rows a table keeps (the size argument of LoadDB).
    /// </summary>
    public enum LoadLevel
    {
        /// <summary>
        /// 主要的表，和默认一样
        /// </summary>
        Main = 10,
    }
}
