namespace HotUpdate.Play
{
    /// <summary>
    /// Connection tick ids (ConnCMD): the client's tick and the server's answer.
    /// </summary>
    public static class PlayerConnCmdConst
    {
        public const int Reconnect = ConnCMD.C2S_TICK;
        public const int Conn = ConnCMD.S2C_TICK;
    }
}
