/*
 * Handles Server-module protocol 0 at normal priority, the same protocol ServerRequester.SyncTime
 * sends: it reads one 64-bit time value and hands it to ServerTime.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class ServerResponser : BaseResponser
    {
        public override int ModId => (int)Mod.Server;

        protected override void OnInit()
        {
            handlers.Add(0, OnSyncTimeOK);
        }

        protected override void OnInitPriority()
        {
            base.OnInitPriority();
            RegisterProtoPriority(0, (int)ProtoPriority.Normal);
        }

        private void OnSyncTimeOK(ByteBuf buf)
        {
            Singleton<ServerTime>.Ins.UpdateTimeFromServer(SocketByteUtil.ReadInt64(buf));
        }
    }
}
