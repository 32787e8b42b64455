/*
 * Names the necklace dungeon ids. As const fields they work as case labels.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// Necklace dungeon message ids (NecklaceDungeonCMD); requests and replies are numbered
    /// separately.
    /// </summary>
    public static class ProtoTypeNecklace
    {
        public const int Proto_NecklaceGet = NecklaceDungeonCMD.C2S_NECKLACE_DUNGEON_GET;
        public const int Proto_NecklaceEnter = NecklaceDungeonCMD.C2S_NECKLACE_DUNGEON_ENTER;
        /// <summary>
        /// The get, enter and sweep requests pair by name with the GetOk, EnterErr, SweepErr and
        /// SweepOk replies.
        /// </summary>
        public const int Proto_NecklaceSweep = NecklaceDungeonCMD.C2S_NECKLACE_DUNGEON_SWEEP;

        public const int Proto_NecklaceGetOk = NecklaceDungeonCMD.S2C_NECKLACE_DUNGEON_GET_OK;
        public const int Proto_NecklaceEnterErr = NecklaceDungeonCMD.S2C_NECKLACE_DUNGEON_ENTER_ERR;
        public const int Proto_NecklaceSweepErr = NecklaceDungeonCMD.S2C_NECKLACE_DUNGEON_SWEEP_ERR;
        public const int Proto_NecklaceSweepOk = NecklaceDungeonCMD.S2C_NECKLACE_DUNGEON_SWEEP_OK;
        /// <summary>
        /// Proto_NecklaceStartBroadcast takes the S2C_NECKLACE_DUNGEON_END id.
        /// </summary>
        public const int Proto_NecklaceStartBroadcast = NecklaceDungeonCMD.S2C_NECKLACE_DUNGEON_END;
    }
}
