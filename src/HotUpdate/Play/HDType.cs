namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：底部栏、邮件、公会、商店、参拜和七日任务。
    /// The first key of a badge id (HDManager.GetHDID key1). A system's badge is keyed by its
    /// system id (SystemId), so the other ids lie above the system ids and apart from the other
    /// badge groups.
    /// </summary>
    public static class HDType
    {
        public const int Bottom = 3031;
        public const int Mail = SystemId.MAIL;
        public const int DynamicMail = SystemId.MAIL_MAILBOX;
        public const int Notice = SystemId.MAIL_NOTICE;
        public const int GUILD = SystemId.GUILD;
        public const int GUILD_SIGNIN_RED = SystemId.GUILD_SIGNIN;
        public const int Currency = 3037;
        public const int Call = SystemId.CALL;
        public const int SevenDay_Task = SystemId.DAILY_SEVEN;
    }
}
