/*
 * Builds and sends mail requests on module 14. Each method starts a buffer with a sub-id and
 * appends 32-bit ids, then sends it.
 */
using System.Collections.Generic;
using Google.Protobuf;
using HotUpdate.Play;
using HotUpdate.Socket;
using Proto;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MailRequester : BaseRequester<MailRequester>
    {
        /// <summary>
        /// Matches MailResponser.ModId.
        /// </summary>
        private readonly int ModId = 14;

        public override void Initialize()
        {
            MailGetAll();
        }

        // 请求所有邮件(Phase = 0)
        public void MailGetAll()
        {
            // Sub-id 0 carries no payload.
            InitSendBuf(ModId, 0);
            DoSend(false);
        }

        //读邮件
        public void MailRead(int id)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 1), id);
            DoSend(false);
        }

        // 删邮件
        public void MailDelete(List<int> id)
        {
            // The ids are written back to back with no count prefix, so the receiver reads until
            // the buffer ends.
            ByteBuf buf = InitSendBuf(ModId, 2);
            for (int i = 0; i < id.Count; i++)
            {
                SocketByteUtil.WriteInt32(buf, id[i]);
            }

            DoSend(false);
        }

        //收单个邮件道具
        public void MailGetPrize(int id)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 3), id);
            DoSend(false);
        }

        //收全部邮件道具
        public void MailGetALLPrize(List<int> list)
        {
            // Uses sub-id 3, the same as MailGetPrize, so a single claim and a batch claim differ
            // only in how many ids follow.
            ByteBuf buf = InitSendBuf(ModId, 3);
            foreach (int value in list)
            {
                SocketByteUtil.WriteInt32(buf, value);
            }

            DoSend(false);
        }
    }
}
