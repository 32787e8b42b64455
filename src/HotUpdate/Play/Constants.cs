namespace HotUpdate.Play
{
    /// <summary>
    /// Shared constant values.
    /// </summary>
    public static class Constants
    {
        /// <summary> 9999: a tab or system id that stands for "none" </summary>
        public const int VALUE_9999 = 9999;
    }
}
