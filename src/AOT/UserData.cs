namespace AOT
{
    /// <summary>
    /// 登录用户信息
    /// </summary>
    public static class UserData
    {
        /// <summary>
        /// 用户编号，空表示还没有登录
        /// </summary>
        public static string userId = string.Empty;
        /// <summary>
        /// 是否 GM 账号
        /// </summary>
        public static bool isGM;
        /// <summary>
        /// 是否新用户
        /// </summary>
        public static bool isNew;
    }
}
