/*
 * Sends pet requests to the server's pet module. Each method opens a send buffer with a
 * sub-command number through InitSendBuf, appends its 32-bit int arguments in the order shown, and
 * then calls DoSend. Initialize asks for the full pet list at once.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class PetRequester : BaseRequester<PetRequester>
    {
        public override void Initialize()
        {
            GetAll();
        }
        
        private readonly int ModId = (int)ServerModId.Pet;

        /// <summary>
        /// pageSize is the only value written after sub-command 0.
        /// </summary>
        public void GetAll(int pageSize = 18)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 0), pageSize);
            DoSend();
        }

        public void TeamAddMember(int petId, int teamId, int teamCell)
        {
            ByteBuf buf = InitSendBuf(ModId, 4);
            SocketByteUtil.WriteInt32(buf, petId);
            SocketByteUtil.WriteInt32(buf, teamId);
            SocketByteUtil.WriteInt32(buf, teamCell);
            DoSend();
        }

        public void TeamRemoveMember(int teamId, int teamCell)
        {
            ByteBuf buf = InitSendBuf(ModId, 5);
            SocketByteUtil.WriteInt32(buf, teamId);
            SocketByteUtil.WriteInt32(buf, teamCell);
            DoSend();
        }

        public void Upgrade(int id)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 1), id);
            DoSend();
        }

        public void Compose(int id)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 2), id);
            DoSend();
        }

        /// <summary>
        /// Sub-command 3 carries no payload; the result comes back through the quick-upgrade
        /// handlers.
        /// </summary>
        public void UpgradeQuick()
        {
            ByteBuf buf = InitSendBuf(ModId, 3);
            DoSend();
        }
    }
}
