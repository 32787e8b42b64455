namespace HotUpdate.Play
{
    /// <summary>
    /// Module ids under the names their requesters and responsers use, taken from the CMD tables.
    /// </summary>
    public static class Mod
    {
        public const int Misc = MiscCMD.MOD_ID;
        public const int Server = ServerCMD.MOD_ID;
        public const int Shop = ShopCMD.MOD_ID;
        public const int Skill = SpellCMD.MOD_ID;
    }
}
