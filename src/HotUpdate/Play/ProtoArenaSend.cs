namespace HotUpdate.Play
{
    /// <summary>
    /// Arena request ids (ArenaCMD) under the names ArenaRequester uses.
    /// </summary>
    public static class ProtoArenaSend
    {
        public const int ProtoArenaGet = ArenaCMD.C2S_ARENA_GET;
        public const int ProtoArenaRefresh = ArenaCMD.C2S_ARENA_MATCH_REFRESH;
        public const int ProtoArenaBuyChallengeCount = ArenaCMD.C2S_ARENA_BUY_CHALLENGE_COUNT;
        public const int ProtoArenaDungeonEnter = ArenaCMD.C2S_ARENA_DUNGEON_ENTER;
        public const int ProtoArenaBattleRecord = ArenaCMD.C2S_ARENA_BATTLE_RECORD;
    }
}
