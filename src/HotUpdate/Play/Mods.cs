namespace HotUpdate.Play
{
    /// <summary>
    /// Module ids under the names their requesters and responsers use, taken from the CMD tables.
    /// </summary>
    public static class Mods
    {
        public const int GodsWar = ChickenWarCMD.MOD_ID;

        public static class ModId
        {
            public const int Team = TeamCMD.MOD_ID;
        }
    }
}
