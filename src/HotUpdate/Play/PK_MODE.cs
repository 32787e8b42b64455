namespace HotUpdate.Play
{
    /// <summary>
    /// PK modes under the names the map object table uses; the numbers are PKMode's.
    /// </summary>
    public static class PK_MODE
    {
        public const int WHOLE_MODE = PKMode.WHOLE;       //无差别
        public const int PEACE_MODE = PKMode.PEACE;       //和平
        public const int TEAM_MODE = PKMode.TEAM;         //组队
        public const int FACTION_MODE = PKMode.FACTION;   //阵营
        public const int CLAN_MODE = PKMode.CLAN;         //家族
        public const int SERVE_MODE = PKMode.SERVER;      //全服
        public const int FRIENDLY_MODE = PKMode.FRIENDLY; //友善
    }
}
