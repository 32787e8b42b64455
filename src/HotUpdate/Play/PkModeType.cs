namespace HotUpdate.Play
{
    /// <summary>
    /// PK modes under the names the PK mode classes use; the numbers are PKMode's.
    /// </summary>
    public static class PkModeType
    {
        public const int All = PKMode.WHOLE;
        public const int Peace = PKMode.PEACE;
        public const int Team = PKMode.TEAM;
        public const int Faction = PKMode.FACTION;
        public const int Clan = PKMode.CLAN;
        public const int Server = PKMode.SERVER;
        public const int Friendly = PKMode.FRIENDLY;
    }
}
