namespace HotUpdate.Play
{
    /// <summary>
    /// Module ids under the names their requesters and responsers use, taken from the CMD tables.
    /// </summary>
    public static class ModuleConst
    {
        public const int Buff = BuffCMD.MOD_ID;
        public const int Drap = DropCMD.MOD_ID;
        public const int Cosmetic = CosmeticCMD.MOD_ID;
        public const int Box = ChestCMD.MOD_ID;
        public const int LimitPrize = LimitPrizeCMD.MOD_ID;
        public const int Conn = ConnCMD.MOD_ID;
    }
}
