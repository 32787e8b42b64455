namespace HotUpdate.Play
{
    /// <summary>
    /// Module ids under the names their requesters and responsers use, taken from the CMD tables.
    /// </summary>
    public static class ModuleID
    {
        public const int Scene = SceneCMD.MOD_ID;
        public const int Pick = PickCMD.MOD_ID;
        public const int Revive = ReviveCMD.MOD_ID;
        public const int Sale = SaleCMD.MOD_ID;
        public const int Tip = RemindCMD.MOD_ID;
    }
}
