/*
 * Builds and sends the client's requests for module id 2. Each method opens a message with
 * InitSendBuf, writes any payload fields in a fixed order, and then calls DoSend. Initialize sends
 * two of these requests at startup. The server's replies are read by the matching SC_ handlers
 * registered in MiscResponser.
 */
using Proto;
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class MiscRequester : BaseRequester<MiscRequester>
    {
        /// <summary>
        /// Every InitSendBuf call in this class passes this value as the module id, so all of these
        /// requests share it.
        /// </summary>
        private readonly int ModId = 2;

        /// <summary>
        /// These run as two separate sends: team attributes first, then sundry data.
        /// </summary>
        public override void Initialize()
        {
            GetTeamAttrsGet();
            GetSundryData();
        }

        /// <summary> 保存客户端设置 </summary>
        public void SaveClientSetting(ClientsimpleProto proto)
        {
            // InitSendBuf starts a message and returns its buffer. Whatever is written to that
            // buffer before DoSend becomes the payload, so the serialize step has to come between
            // the two calls.
            var buf = InitSendBuf(ModId, (int)Msg.CS_SaveClientSetting);
            MessageUtils.Serialize(proto, buf);
            DoSend();
        }

        /// <summary>
        /// 登录游戏时，首先请求其他功能任务数据，后续陆续添加
        /// </summary>
        public void GetSundryData()
        {
            InitSendBuf(ModId, (int)Msg.CS_GetSundryData);
            DoSend();
        }

        /// <summary> 获取玩家布阵数据 </summary>
        public void GetOtherRoleData(HeroId heroId)
        {
            var buf = InitSendBuf(ModId, (int)Msg.CS_GetOtherHeroInfo);
            heroId.Encode(buf);
            DoSend();
        }

        /// <summary> 自身挂机状态发生变化时发送 </summary>
        public void ChangeUnitStatus(int status)
        {
            var buf = InitSendBuf(ModId, (int)Msg.CS_UnitStatusChange);
            SocketByteUtil.WriteInt32(buf, status);
            DoSend();
        }
        /// <summary> 获取玩家简略信息 </summary>
        public void GetOtherBriefInfo(HeroId id)
        {
            var buf = InitSendBuf(ModId, (int)Msg.CS_GetHeroBriefInfo);
            id.Encode(buf);
            DoSend();
        }

        
        public void SendChangeRoleName(string roleName)
        {
            var writer = InitSendBuf(ModId, (int)Msg.CS_Rename);
            // The success reply is read by OnRenameSuc, which takes the name back from the server
            // instead of reusing this argument.
            SocketByteUtil.WriteString(writer,roleName);
            DoSend();            
        }
        /// <summary>
        /// 布阵狗粮数据请求
        /// </summary>
        public void GetTeamAttrsGet()
        {
            var writer = InitSendBuf(ModId, (int)Msg.CS_GetTeamAttrsGet);
            DoSend();
        }
        
        /// <summary>
        /// 请求离线收益数据
        /// </summary>
        public void GetOffLine() 
        {
            var buf = InitSendBuf(ModId, (int)Msg.CS_GetOffLine);
            DoSend();
        }
        
        /// <summary>
        /// 请求领取离线收益
        /// </summary>
        public void GetOffLineReward(bool isAd = false)
        {
            var buf = InitSendBuf(ModId, (int)Msg.CS_GetOffLineReward);
            DoSend();
        }

        /// <summary>
        /// 使用代金券购买
        /// </summary>
        public void OnVoucherBuy(int buyType, int buyId, int rmb, string subQd, int itemId)
        {
            // The payload order is buyType, buyId, rmb, subQd, itemId. OnVoucherBuyOk reads
            // buyType, buyId, subQd and itemId back in that same relative order, after a leading
            // int.
            var buf = InitSendBuf(ModId, (int)Msg.CS_VoucherBuy);
            SocketByteUtil.WriteInt32(buf, buyType);
            SocketByteUtil.WriteInt32(buf, buyId);
            SocketByteUtil.WriteInt32(buf, rmb);
            SocketByteUtil.WriteString(buf, subQd);
            SocketByteUtil.WriteInt32(buf, itemId);
            DoSend();
        }
    }
}
