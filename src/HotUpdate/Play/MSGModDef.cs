namespace HotUpdate.Play
{
    /// <summary>
    /// Module id of the gods war messages (ChickenWarCMD).
    /// </summary>
    public static class MSGModDef
    {
        public const int GodsWar = ChickenWarCMD.MOD_ID;
    }
}
