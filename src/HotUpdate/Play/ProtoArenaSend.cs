/*
 * Holds arena ids in two classes, requests in ProtoArenaSend and replies in ProtoArenaAck. As
 * const fields, both work as case labels.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// Arena request ids (ArenaCMD) under the names ArenaRequester uses.
    /// </summary>
    public static class ProtoArenaSend
    {
        public const int ProtoArenaGet = ArenaCMD.C2S_ARENA_GET;
        /// <summary>
        /// ProtoArenaRefresh sends the match refresh request; ProtoArenaMatchRefreshErr or
        /// ProtoArenaMatchRefreshSuc answers it.
        /// </summary>
        public const int ProtoArenaRefresh = ArenaCMD.C2S_ARENA_MATCH_REFRESH;
        public const int ProtoArenaBuyChallengeCount = ArenaCMD.C2S_ARENA_BUY_CHALLENGE_COUNT;
        public const int ProtoArenaDungeonEnter = ArenaCMD.C2S_ARENA_DUNGEON_ENTER;
        public const int ProtoArenaBattleRecord = ArenaCMD.C2S_ARENA_BATTLE_RECORD;
    }

    /// <summary>
    /// Arena reply ids (ArenaCMD) under the names ArenaResponser uses.
    /// </summary>
    public static class ProtoArenaAck
    {
        /// <summary>
        /// ProtoArenaErr has no request in its name, unlike the per request error replies below.
        /// </summary>
        public const int ProtoArenaErr = ArenaCMD.S2C_ARENA_ERR;
        public const int ProtoArenaGetOk = ArenaCMD.S2C_ARENA_GET_OK;
        public const int ProtoArenaMatchRefreshErr = ArenaCMD.S2C_ARENA_MATCH_REFRESH_ERR;
        public const int ProtoArenaMatchRefreshSuc = ArenaCMD.S2C_ARENA_MATCH_REFRESH_SUC;
        public const int ProtoArenaBuyChallengeCountErr = ArenaCMD.S2C_ARENA_BUY_CHALLENGE_COUNT_ERR;
        public const int ProtoArenaBuyChallengeCountOk = ArenaCMD.S2C_ARENA_BUY_CHALLENGE_COUNT_OK;
        public const int ProtoArenaDungeonEnterErr = ArenaCMD.S2C_ARENA_DUNGEON_ENTER_ERR;
        public const int ProtoArenaFinished = ArenaCMD.S2C_ARENA_FINISHED;
        public const int ProtoArenaBattleRecordOk = ArenaCMD.S2C_ARENA_BATTLE_RECORD_OK;
        /// <summary>
        /// ProtoArenaFightTime has no matching request in ProtoArenaSend.
        /// </summary>
        public const int ProtoArenaFightTime = ArenaCMD.S2C_ARENA_FIGHT_TIME;
    }
}
