/*
 * Sends permit (battle-pass) requests to the server over the socket layer. Most calls use module
 * 61: operation 0 asks for the permit info, and operation 1 claims prizes. A claim writes the
 * permit type, then for each prize the tier index and 2 for the paid prize or 1 for the free one.
 * Buying a permit uses module 1, operation 37.
 */
using HotUpdate.Socket;
using AOT;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    /// <summary>
    /// 通行证
    /// </summary>
    public class PermitRequester : BaseRequester<PermitRequester>
    {
        /// <summary>
        /// 模块Id 通行证61
        /// </summary>
        readonly int ModId = 61;

        /// <summary>
        /// Permit info is requested as soon as the requester is initialized.
        /// </summary>
        public override void Initialize()
        {
            GetPassInfo();
        }

        /// <summary>
        /// 通行证信息获取
        /// </summary>
        public void GetPassInfo()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }

        /// <summary>
        /// 通行证奖励领取
        /// </summary>
        public void GetPassLevelPrize(PermitType type, int index, bool isPay)
        {
            ByteBuf buf = InitSendBuf(ModId, 1);
            SocketByteUtil.WriteInt32(buf, (int)type);
            SocketByteUtil.WriteInt32(buf, index);
            SocketByteUtil.WriteInt32(buf, isPay ? 2 : 1);
            DoSend();
        }

        /// <summary>
        /// 通行证奖励领取
        /// </summary>
        public void GetPassLevelPrize(PermitType type, List<PermitGetRewardParam> param)
        {
            if (param == null)
                return;
            ByteBuf buf = InitSendBuf(ModId, 1);
            SocketByteUtil.WriteInt32(buf, (int)type);
            for (int i = 0; i < param.Count; i++)
            {
                SocketByteUtil.WriteInt32(buf, param[i].Id);
                SocketByteUtil.WriteInt32(buf, param[i].IsPay ? 2 : 1);
            }
            DoSend();
        }

        /// <summary>
        /// 买通行证
        /// </summary>
        public void BuyPermit(PermitType type)
        {
            ByteBuf byteBuf = InitSendBuf(1, 37);
            SocketByteUtil.WriteInt32(byteBuf, (int)type);
            DoSend();
        }
    }
}
