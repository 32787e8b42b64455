/*
 * Builds equipment requests to the server under module id 48, with one sub-code per action from 0
 * to 6. Each request starts a send buffer, writes its arguments as 32-bit integers in order, and
 * sends it.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class EquipRequester : BaseRequester<EquipRequester>
    {
        readonly int ModId = 48;
        public override void Initialize()
        {
            // Called from EquipData once its tables are built, so the fetch-all request follows
            // local setup.
            GetAll();
        }
        public void GetAll()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }
        public void UpGradeAll()
        {
            InitSendBuf(ModId, 6);
            DoSend();
        }
        public void EquipUpgrade(int id)
        {
            ByteBuf buf = InitSendBuf(ModId, 1);
            SocketByteUtil.WriteInt32(buf, id);
            DoSend();
        }
        public void EquipStrength(int id)
        {
            ByteBuf buf = InitSendBuf(ModId, 2);
            SocketByteUtil.WriteInt32(buf, id);
            DoSend();
        }
        public void EquipCompose(int id)
        {
            ByteBuf buf = InitSendBuf(ModId, 3);
            SocketByteUtil.WriteInt32(buf, id);
            DoSend();
        }
        public void EquipPutOn(EquipInfo equip, int teamId)
        {
            // Nothing is sent when ActorModule refuses the switch for this team and entry.
            bool isCan = ActorModule.Ins.CanSwitchEquip(teamId, equip);
            if (!isCan)
            {
                return;
            }
            ByteBuf buf = InitSendBuf(ModId, 4);
            SocketByteUtil.WriteInt32(buf, equip.db.id);
            SocketByteUtil.WriteInt32(buf, teamId);
            DoSend();
        }
        public void EquipTakeOff(int id, int teamId, int cell)
        {
            // Writes the equipment id, team id and cell in that order.
            ByteBuf buf = InitSendBuf(ModId, 5);
            SocketByteUtil.WriteInt32(buf, id);
            SocketByteUtil.WriteInt32(buf, teamId);
            SocketByteUtil.WriteInt32(buf, cell);
            DoSend();
        }
    }
}
