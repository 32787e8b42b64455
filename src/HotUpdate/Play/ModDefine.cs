namespace HotUpdate.Play
{
    /// <summary>
    /// Module id of the login messages (LoginCMD).
    /// </summary>
    public static class ModDefine
    {
        public const int Login = LoginCMD.MOD_ID;
    }
}
