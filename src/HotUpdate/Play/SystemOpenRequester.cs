/*
 * Sends module 80 requests: sub-id 0 asks for open info with an empty body, sub-id 1 claims one
 * system's prize.
 */
using UnityEngine;
using HotUpdate.Socket;
using LitJson;
using UnityEngine.Profiling;
namespace HotUpdate.Play
{
    public class SystemOpenRequester : BaseRequester<SystemOpenRequester>
    {
        private readonly int ModId = 80;

        public void SystemOpenInfoGet()
        {
            InitSendBuf(ModId, 0);
            DoSend(false);
        }

        public void SystemPrizeGet(int id)
        {
            var buf = InitSendBuf(ModId, 1);
            // The prize id is the whole body, written as one 32-bit integer.
            SocketByteUtil.WriteInt32(buf, id);
            DoSend(false);
        }
    }
}
