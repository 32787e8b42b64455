/*
 * Nests the talent reply ids privately inside TalentResponser, so only that class can switch on
 * them; upgrade and reset each have an error and a success reply, and PointChange is a broadcast
 * with no request.
 */
namespace HotUpdate.Play
{
    public partial class TalentResponser
    {
        /// <summary>
        /// 天赋模块的回复号，取自 TalentCMD
        /// </summary>
        private enum Response
        {
            GetAllOk = TalentCMD.S2C_TALENT_GET_ALL_OK,
            UpgradeErr = TalentCMD.S2C_TALENT_UPGRADE_ERR,
            LevelUpgradeOk = TalentCMD.S2C_TALENT_UPGRADE_OK,
            ResetErr = TalentCMD.S2C_TALENT_RESET_ERR,
            ResetOk = TalentCMD.S2C_TALENT_RESET_OK,
            PointChange = TalentCMD.S2C_TALENT_POINT_CHANGE_BROADCAST,
        }
    }
}
