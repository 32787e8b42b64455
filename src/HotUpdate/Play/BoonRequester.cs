/*
 * Builds and sends the client's requests for the Boon module. Each method starts a send buffer
 * tagged with the module id and a sub-command, optionally writes one value into it, and then sends
 * it.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class BoonRequester : BaseRequester<BoonRequester>
    {
        /// <summary>
        /// BoonResponser reports the same Cmd.Boon value as its ModId, so replies to these requests
        /// reach that class.
        /// </summary>
        private readonly int ModId = (int)Cmd.Boon;

        public void GetBoonAll()
        {
            InitSendBuf(ModId, (int)Cmd.BoonSub.GetBoonAll);
            DoSend();
        }

        public void ReqDailyCheckIn(bool isAuto)
        {
            // The payload must be written between InitSendBuf and DoSend, because InitSendBuf
            // returns the buffer that DoSend sends.
            SocketByteUtil.WriteBool(InitSendBuf(ModId, (int)Cmd.BoonSub.DailyCheckIn), isAuto);
            DoSend();
        }

        public void ReqGetLevelReward(int id)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, (int)Cmd.BoonSub.GetLevelReward), id);
            DoSend();
        }

        public void ReqGetOnlineReward(int index)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, (int)Cmd.BoonSub.GetOnlineReward), index);
            DoSend();
        }
    }
}
