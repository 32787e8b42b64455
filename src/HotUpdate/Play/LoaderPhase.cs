namespace HotUpdate.Play
{
    /// <summary>
    /// Progress scale passed to LoaderModule.LoaderEnd when a loading phase ends; 0 jumps the
    /// progress to full at once.
    /// </summary>
    public static class LoaderPhase
    {
        /// <summary>
        /// 界面加载完成
        /// </summary>
        public const int UILoader = 5;
    }
}
