/*
 * Holds misc module ids as const fields, replies first and requests after, so responser and
 * requester switches can use them as case labels. A reply usually pairs with a request through the
 * shared part of its MiscCMD name, not through the name given here.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// Message ids of the misc module (MiscCMD, module 2) under the names MiscRequester and
    /// MiscResponser use; CS_ReqPick is the pick request of PickCMD (module 11).
    /// </summary>
    public static class Msg
    {
        public const int SC_SessionKickOff = MiscCMD.S2C_BE_KICKED;
        public const int SC_ValueChange = MiscCMD.S2C_VALUE_CHANGED;
        public const int SC_ExpChange = MiscCMD.S2C_EXP_CHANGED;
        public const int SC_SaveClientSettingErr = MiscCMD.S2C_SAVE_CLIENT_DATA_ERR;
        public const int SC_SaveClientSettingOk = MiscCMD.S2C_SAVE_CLIENT_DATA_OK;
        public const int SC_GetSelfPowerOk = MiscCMD.S2C_POWER_GET_OK;
        public const int SC_ResetHeroDaily = MiscCMD.S2C_RESET_DAILY_HERO;
        public const int SC_ResetWeeklyHero = MiscCMD.S2C_RESET_WEEKLY_HERO;
        public const int SC_ResetDaily = MiscCMD.S2C_RESET_DAILY;
        public const int SC_ResetWeekly = MiscCMD.S2C_RESET_WEEKLY;
        public const int SC_DataGeted = MiscCMD.S2C_MISC_DATA_GET_OK;
        public const int SC_UnitStausChangeOk = MiscCMD.S2C_MISC_STATUS_CHANGED;
        /// <summary>
        /// The SC_GetSundryData replies take the hero info ids, which pair by name with
        /// CS_GetOtherHeroInfo rather than with CS_GetSundryData.
        /// </summary>
        public const int SC_GetSundryDataErr = MiscCMD.S2C_GET_HERO_INFO_ERR;
        public const int SC_GetSundryDataOk = MiscCMD.S2C_GET_HERO_INFO_OK;
        public const int SC_GetHeroBriefInfoErr = MiscCMD.S2C_GET_HERO_BRIEF_INFO_ERR;
        public const int SC_GetHeroBriefInfoOk = MiscCMD.S2C_GET_HERO_BRIEF_INFO_OK;
        /// <summary>
        /// SC_RmbGoldReturn takes the gold changed id, which is separate from SC_ValueChange and
        /// SC_ExpChange.
        /// </summary>
        public const int SC_RmbGoldReturn = MiscCMD.S2C_GOLD_CHANGED;
        public const int SC_Announcements = MiscCMD.S2C_GM_BROADCAST;
        public const int UM_VersionUpdate = MiscCMD.S2C_RELOAD_VERSION_UPDATE;
        /// <summary>
        /// SC_PayRecordUpdate takes S2C_CHARGED.
        /// </summary>
        public const int SC_PayRecordUpdate = MiscCMD.S2C_CHARGED;
        public const int SC_RenameErr = MiscCMD.S2C_RENAME_ERR;
        public const int SC_RenameSuc = MiscCMD.S2C_RENAME_OK;
        public const int SC_GetTeamAttrsGetOk = MiscCMD.S2C_TEAM_ATTRS_OK;
        /// <summary>
        /// SC_GetOffLineRewardInfo answers CS_GetOffLine (OFFLINE_PRIZE_INFO_GET), and
        /// SC_GetOffLineRewardOk answers CS_GetOffLineReward.
        /// </summary>
        public const int SC_GetOffLineRewardInfo = MiscCMD.S2C_OFFLINE_PRIZE_INFO_GET_OK;
        public const int SC_GetOffLineErr = MiscCMD.S2C_OFFLINE_PRIZE_GET_ERR;
        public const int SC_GetOffLineRewardOk = MiscCMD.S2C_OFFLINE_PRIZE_GET_OK;
        public const int SC_VipExpChange = MiscCMD.S2C_VIP_EXP_CHANGED;
        public const int SC_VoucherBuyErr = MiscCMD.S2C_VOUCHER_BUY_ERR;
        public const int SC_VoucherBuyOk = MiscCMD.S2C_VOUCHER_BUY_OK;

        public const int CS_SaveClientSetting = MiscCMD.C2S_SAVE_CLIENT_DATA;
        /// <summary>
        /// CS_GetSundryData sends C2S_MISC_DATA_GET, which pairs by name with SC_DataGeted.
        /// </summary>
        public const int CS_GetSundryData = MiscCMD.C2S_MISC_DATA_GET;
        public const int CS_UnitStatusChange = MiscCMD.C2S_MISC_STATUS_CHANGE;
        public const int CS_GetOtherHeroInfo = MiscCMD.C2S_GET_HERO_INFO;
        public const int CS_GetHeroBriefInfo = MiscCMD.C2S_GET_HERO_BRIEF_INFO;
        public const int CS_Rename = MiscCMD.C2S_RENAME;
        public const int CS_GetTeamAttrsGet = MiscCMD.C2S_TEAM_ATTRS_GET;
        public const int CS_GetOffLine = MiscCMD.C2S_OFFLINE_PRIZE_INFO_GET;
        public const int CS_GetOffLineReward = MiscCMD.C2S_OFFLINE_PRIZE_GET;
        public const int CS_VoucherBuy = MiscCMD.C2S_VOUCHER_BUY;

        public const int CS_ReqPick = PickCMD.C2S_PICK;
    }
}
