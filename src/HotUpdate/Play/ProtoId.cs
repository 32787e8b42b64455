namespace HotUpdate.Play
{
    /// <summary>
    /// Module id of the arena messages (ArenaCMD).
    /// </summary>
    public static class ProtoId
    {
        public const int Arena = ArenaCMD.MOD_ID;
    }
}
