namespace HotUpdate.Play
{
    /// <summary>
    /// 红点编号：底部栏、邮件、公会、商店、参拜和七日任务。
    /// The first key of a badge id (HDManager.GetHDID key1). The numbers lie outside the system
    /// ids and apart from the other badge groups, so they meet no badge registered by a system id.
    /// </summary>
    public static class HDType
    {
        public const int Bottom = 3031;
        public const int Mail = 3032;
        public const int DynamicMail = 3033;
        public const int Notice = 3034;
        public const int GUILD = 3035;
        public const int GUILD_SIGNIN_RED = 3036;
        public const int Currency = 3037;
        public const int Call = 3038;
        public const int SevenDay_Task = 3039;
    }
}
