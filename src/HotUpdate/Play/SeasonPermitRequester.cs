/*
 * Sends the season pass requests. Each method opens a send buffer for this module and a
 * sub-command, writes its arguments in order, then sends it.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class SeasonPermitRequester : BaseRequester<SeasonPermitRequester>
    {
        private readonly int ModId = (int)ModuleId.UseBp;

        /// <summary>
        /// Requests pass info as soon as the requester is initialized.
        /// </summary>
        public override void Initialize()
        {
            GetLivenessInfo();
        }

        public void GetRefreshData()
        {
            GetLivenessInfo();
        }

        //请求通行证信息
        public void GetLivenessInfo()
        {
            var writer = InitSendBuf(ModId, (int)SeasonPermitInnerModId.INFO_SC);
            DoSend();
        }

        //御守任务领奖
        public void LivenessTaskPrizeGet(int id)
        {
            var writer = InitSendBuf(ModId, (int)SeasonPermitInnerModId.TASK_PRIZE_CS);
            // The task id is written as a 32-bit integer.
            SocketByteUtil.WriteInt32(writer, id);
            DoSend();
        }

        //等级领取奖励
        public void LivenessLevelPrizeGet(int level, bool isFree)
        {
            var writer = InitSendBuf(ModId, (int)SeasonPermitInnerModId.LEVEL_PRIZE_CS);
            SocketByteUtil.WriteInt32(writer, level);
            SocketByteUtil.WriteBool(writer, isFree);
            DoSend();
        }

        //一键领取所有等级奖励
        public void LivenessLevelPrizeGetAll()
        {
            var writer = InitSendBuf(ModId, (int)SeasonPermitInnerModId.LEVEL_PRIZE_CS);
            // Reuses the single-level command with level 0; unlike LivenessLevelPrizeGet, no
            // isFree flag follows.
            SocketByteUtil.WriteInt32(writer, 0);
            DoSend();
        }
    }
}
