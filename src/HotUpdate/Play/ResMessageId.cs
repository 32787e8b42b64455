/*
 * Names the VIP reply ids for handlers: info has only a success reply, level and task rewards each
 * have an error and a success reply, and UpgressTask reports task progress.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// VIP 模块的回复号，取自 VipCMD
    /// </summary>
    public enum ResMessageId
    {
        GetVipInfoOk = VipCMD.S2C_VIP_INFO_GET_OK,
        GetVipRewardErr = VipCMD.S2C_VIP_LEVEL_PRIZE_GET_ERR,
        GetVipRewardOK = VipCMD.S2C_VIP_LEVEL_PRIZE_GET_OK,
        GetTaskRewardErr = VipCMD.S2C_VIP_TASK_PRIZE_GET_ERR,
        GetTaskRewardOK = VipCMD.S2C_VIP_TASK_PRIZE_GET_OK,
        UpgressTask = VipCMD.S2C_VIP_TASK_PROGRESS_UPGRADE,
    }
}
