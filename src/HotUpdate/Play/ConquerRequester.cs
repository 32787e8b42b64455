/*
 * Sends the client's conquest requests on module 83. Each method starts a send buffer with a
 * sub-id from 0 to 7, writes its arguments in the order the server reads them, then calls DoSend.
 * Initialize issues the info request at startup, and replies are decoded by ConquerResponser under
 * the same module id.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class ConquerRequester : BaseRequester<ConquerRequester>
    {
        private readonly int ModId = 83;

        public override void Initialize()
        {
            base.Initialize();
            GetInfo();
        }

        /// <summary>
        /// Runs the base initialization again and then re-requests the full conquest info.
        /// </summary>
        public void GetTaskData()
        {
            base.Initialize();
            GetInfo();
        }

        public void GetInfo() //获得征服数据
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }

        public void GetRefreshList(int type) //刷新推荐列表
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 1), type);
            DoSend();
        }

        public void BuyEnergy(int count) //购买能量
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 2), count);
            DoSend();
        }

        public void GetTargeBoss(HeroId targetID) //关闭界面获取对方宗主
        {
            ByteBuf buf = InitSendBuf(ModId, 3);
            targetID.Encode(buf);
            DoSend();
        }

        /// <summary>
        /// Writes the target id, source, type and then the master's id; changing this order changes
        /// what the server decodes.
        /// </summary>
        public void Fight(HeroId targetID, int soure, int type, HeroId master) //挑战
        {
            ByteBuf buf = InitSendBuf(ModId, 4);
            targetID.Encode(buf);
            SocketByteUtil.WriteInt32(buf, soure);
            SocketByteUtil.WriteInt32(buf, type);
            master.Encode(buf);
            DoSend();
        }

        public void CheckRecord(bool isAttackr) //战报
        {
            SocketByteUtil.WriteBool(InitSendBuf(ModId, 5), isAttackr);
            DoSend();
        }

        public void GetPrize(HeroId targetID) //领取奖励
        {
            ByteBuf buf = InitSendBuf(ModId, 6);
            targetID.Encode(buf);
            DoSend();
        }

        public void Liberate(HeroId targetID) //赦免
        {
            ByteBuf buf = InitSendBuf(ModId, 7);
            targetID.Encode(buf);
            DoSend();
        }
    }
}
