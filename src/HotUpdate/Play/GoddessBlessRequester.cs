/*
 * Sends goddess-bless requests: fetch every type's state, or unlock one type identified by its
 * int32 id.
 */
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GoddessBlessRequester : BaseRequester<GoddessBlessRequester>
    {
        private readonly int ModId = (int)GoddessBlessModType.Goddess;

        public override void Initialize()
        {
            // Initializing the requester immediately asks the server for all records.
            GetAll();
        }

        /// <summary>
        /// 获取信息
        /// </summary>
        public void GetAll()
        {
            InitSendBuf(ModId, (int)GoddessBlessRequestAid.GetAll);
            DoSend();
        }

        /// <summary>
        /// 解锁
        /// </summary>
        public void Open(int type)
        {
            var buf = InitSendBuf(ModId, (int)GoddessBlessRequestAid.Open);
            buf.WriteInt32(type);
            DoSend();
        }
    }
}
