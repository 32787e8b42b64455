namespace HotUpdate.Play
{
    /// <summary>
    /// Module id of the gods war messages (WarCMD).
    /// </summary>
    public static class MSGModDef
    {
        public const int GodsWar = WarCMD.MOD_ID;
    }
}
