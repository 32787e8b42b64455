using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class BoonRequester : BaseRequester<BoonRequester>
    {
        private readonly int ModId = BoonCMD.MOD_ID;

        /// <summary>
        /// Asks for the full state. The reply is handled in BoonResponser.OnWelfareInfoGetOk.
        /// </summary>
        public void GetBoonAll()
        {
            InitSendBuf(ModId, BoonCMD.C2S_BOON_INFO_GET);
            DoSend();
        }

        public void ReqDailyCheckIn(bool isAuto)
        {
            // isAuto is written as a single bool after the header, in the order the server reads
            // it.
            SocketByteUtil.WriteBool(InitSendBuf(ModId, BoonCMD.C2S_SIGNIN_PRIZE_GET), isAuto);
            DoSend();
        }

        public void ReqGetLevelReward(int id)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, BoonCMD.C2S_LEVEL_PRIZE_GET), id);
            DoSend();
        }

        public void ReqGetOnlineReward(int index)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, BoonCMD.C2S_ONLINE_PRIZE_GET), index);
            DoSend();
        }
    }
}
