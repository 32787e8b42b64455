namespace HotUpdate.Play
{
    /// <summary>
    /// Login reply ids (LoginCMD) under the names LoginResponser uses.
    /// </summary>
    public static class LoginRspCmd
    {
        public const int LoginErr = LoginCMD.S2C_LOGIN_ERR;
        public const int LoginOk = LoginCMD.S2C_LOGIN_OK;
        public const int LoginOnlineOk = LoginCMD.S2C_LOGIN_ONLINE_OK;
        public const int UserBanOk = LoginCMD.S2C_USER_BAN_OK;
        public const int BanOk = LoginCMD.S2C_BAN_OK;
    }
}
