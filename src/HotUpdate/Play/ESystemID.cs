namespace HotUpdate.Play
{
    /// <summary>
    /// 系统编号（同 SystemId）
    /// </summary>
    public static class ESystemID
    {
        public const int Social = SystemId.FRIEND;
    }
}
