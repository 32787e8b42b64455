/*
 * Builds and sends client requests on module 94, the id ImmortalStoneResponser also uses. Each
 * method starts a buffer with a sub-id from 0 to 4, appends its arguments in the order they are
 * written here, and sends it.
 */
using System.Collections.Generic;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class ImmortalStoneRequester : BaseRequester<ImmortalStoneRequester>
    {
        readonly int ModId = 94;
        /// <summary>
        /// The info request goes out as soon as the requester is initialized.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            InfoGet();
        }

        public void InfoGet()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }

        public void Wear(int idx)
        {
            var buf = InitSendBuf(ModId, 1);
            SocketByteUtil.WriteInt32(buf, idx);
            DoSend();
        }

        public void Off(int idx,int pos)
        {
            var buf = InitSendBuf(ModId, 2);
            SocketByteUtil.WriteInt32(buf, idx);
            SocketByteUtil.WriteInt32(buf, pos);
            DoSend();
        }

        /// <summary>
        /// Writes the two flags, then each list entry as a 32-bit integer with no count in front.
        /// The list's length is therefore known only from where the message ends, and an empty list
        /// sends just the two flags.
        /// </summary>
        public void Forge(bool isEquiped,bool useLuckyItem,List<int> ls)
        {
            var buf = InitSendBuf(ModId, 3);
            SocketByteUtil.WriteBool(buf, isEquiped);
            SocketByteUtil.WriteBool(buf, useLuckyItem);
            foreach (var i in ls)
            {
                SocketByteUtil.WriteInt32(buf,i);
            }
            DoSend();
        }

        /// <summary>
        /// Like Forge, the entries follow the sub-id with no count, so an empty list sends a bare
        /// sub-id 4.
        /// </summary>
        public void Rolve(List<int> ls)
        {
            var buf = InitSendBuf(ModId, 4);
            foreach (var i in ls)
            {
                SocketByteUtil.WriteInt32(buf, i);
            }
            DoSend();
        }
    }
}
