namespace HotUpdate.Play
{
    /// <summary>
    /// Chest message ids (ChestCMD) under the names ChestRequester and ChestResponser use.
    /// </summary>
    public static class BoxCmdConst
    {
        public const int OpenBox = ChestCMD.C2S_CHEST_OPEN;
        public const int Add = ChestCMD.S2C_CHEST_ADD;
        public const int OpenErr = ChestCMD.S2C_CHEST_OPEN_ERR;
        public const int OpenOk = ChestCMD.S2C_CHEST_OPEN_OK;
        public const int Unlock = ChestCMD.S2C_CHEST_UNLOCK;
    }
}
