/*
 * Builds and sends the client's requests to the daily-target module. Each public method opens a
 * send buffer tagged with the Target module id and one request type. Methods that claim a single
 * prize then append an int id. Each method finishes by calling DoSend. Initialize asks for the
 * full daily-target state, and the reply fills the data model through the matching responder
 * handler.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class TargetDailyRequester : BaseRequester<TargetDailyRequester>
    {
        /// <summary>
        /// Put in the header of every request sent from here; the responder registers its handlers
        /// under the same Target module id.
        /// </summary>
        private readonly int ModId = (int)CfgModuleId.Target;

        public override void Initialize()
        {
            OnTargetDailyGet();
        }

        /// <summary>
        /// 获取所有每日目标的进度信息，相应消息为TargetDailyGetOk、TargetDailyGetErr
        /// </summary>
        public void OnTargetDailyGet()
        {
            // The full-state request has no payload, only the module and request type.
            InitSendBuf(ModId, (int)TargetRequestType.TargetDailyGet);
            DoSend();
        }

        /// <summary>
        /// 领取每日目标（积分）奖励，相应消息为TargetScorePrizeGetOk、TargetScorePrizeGetErr
        /// </summary>
        /// <param name="id"></param>
        public void OnTargetScorePrizeGet(int id)
        {
            var buf = InitSendBuf(ModId, (int)TargetRequestType.TargetScorePrizeGet);
            // The prize id is the only payload; the Ok reply starts with an int id that the
            // responder looks up in TaskDailyData.
            buf.WriteInt32(id);
            DoSend();
        }

        /// <summary>
        /// 领取每日任务奖励，相应消息为TargetDailyTaskPrizeGetOk、TargetDailyTaskPrizeGetErr
        /// </summary>
        /// <param name="id"></param>
        public void OnTargetDailyTaskPrizeGet(int id)
        {
            var buf = InitSendBuf(ModId, (int)TargetRequestType.TargetDailyTaskPrizeGet);
            buf.WriteInt32(id);
            DoSend();
        }
        /// <summary>
        /// 领取循环目标奖励，相应消息为TargetLoopTaskPrizeGetOk、TargetLoopTaskPrizeGetErr
        /// </summary>
        /// <param name="id"></param>
        public void OnTargetLoopTaskPrizeGet(int id)
        {
            var buf = InitSendBuf(ModId, (int)TargetRequestType.TargetLoopTaskPrizeGet);
            buf.WriteInt32(id);
            DoSend();
        }

        /// <summary>
        /// 领取全部可领取的循环目标奖励、相应消息为TargetLoopTaskPrizeAllGetOk、TargetLoopTaskPrizeAllGetErr
        /// </summary>
        public void OnTargetLoopTaskPrizeAllGet()
        {
            // The claim-all requests carry no id; the server picks every claimable prize, and the
            // reply lists the ids it granted.
            var buf = InitSendBuf(ModId, (int)TargetRequestType.TargetLoopTaskPrizeAllGet);
            DoSend();
        }

        /// <summary>
        /// 领取全部可领取的每日任务奖励、相应消息为TargetDailyTaskPrizeAllGetOk、TargetDailyTaskPrizeAllGetErr
        /// </summary>
        public void OnTargerDailyTaskPrizeAllGet()
        {
            var buf = InitSendBuf(ModId, (int)TargetRequestType.TargetDailyTaskPrizeAllGet);
            DoSend();
        }

    }
}
