/*
 * Groups the welfare module id with its sub-message ids, so callers use Cmd.Boon and Cmd.BoonSub
 * names instead of raw constants.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// The welfare (boon) module's ids (BoonCMD) under the names BoonRequester and BoonResponser use.
    /// </summary>
    public static class Cmd
    {
        /// <summary>
        /// This is the module id that all BoonSub ids sit under.
        /// </summary>
        public const int Boon = BoonCMD.MOD_ID;

        /// <summary>
        /// Each action has a client request id and a server Ok id; every action except the info
        /// fetch also has a server Error id.
        /// </summary>
        public static class BoonSub
        {
            public const int GetBoonAll = BoonCMD.C2S_BOON_INFO_GET;
            public const int GetBoonAllOk = BoonCMD.S2C_BOON_INFO_GET_OK;
            public const int DailyCheckIn = BoonCMD.C2S_SIGNIN_PRIZE_GET;
            public const int DailyCheckInOk = BoonCMD.S2C_SIGNIN_PRIZE_GET_OK;
            public const int DailyCheckInError = BoonCMD.S2C_SIGNIN_PRIZE_GET_ERR;
            public const int GetLevelReward = BoonCMD.C2S_LEVEL_PRIZE_GET;
            public const int GetLevelRewardOk = BoonCMD.S2C_LEVEL_PRIZE_GET_OK;
            public const int GetLevelRewardError = BoonCMD.S2C_LEVEL_PRIZE_GET_ERR;
            public const int GetOnlineReward = BoonCMD.C2S_ONLINE_PRIZE_GET;
            public const int GetOnlineRewardOk = BoonCMD.S2C_ONLINE_PRIZE_GET_OK;
            public const int GetOnlineRewardError = BoonCMD.S2C_ONLINE_PRIZE_GET_ERR;
        }
    }
}
