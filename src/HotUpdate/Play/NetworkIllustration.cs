/*
 * Handles the illustration protocol, module 49, on both sides of the socket. The requester sends
 * sub-message 0 to fetch all records and sub-message 1 with a type and group to upgrade one. The
 * responder decodes the matching replies into IllustrationData and announces them through
 * EventModule. The upgrade-success event carries the type, and IllustrationMainWindow listens for
 * it.
 */
using UnityEngine;
using Google.Protobuf.Collections;
using HotUpdate.Socket;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using DG.Tweening;
using AOT;
namespace HotUpdate.Play
{
	#region 请求
    public class IllustrationRequester : BaseRequester<IllustrationRequester>
	{
		private readonly int ModId = 49;
		/// <summary>
		/// Called from IllustrationModule after the tables load, so the full fetch goes out as soon
		/// as the system is ready.
		/// </summary>
		public override void Initialize(){GetAll();}

		public void GetAll()
		{
			ByteBuf sendBuf = InitSendBuf(ModId, 0);
			DoSend();
		}

		public void Upgrade(int type, int group)
		{
			ByteBuf sendBuf = InitSendBuf(ModId, 1);
			SocketByteUtil.WriteInt32(sendBuf, type);
			SocketByteUtil.WriteInt32(sendBuf, group);
			DoSend();
		}
	}
	#endregion

	#region 回执
    /// <summary>
    /// 图鉴回执
    /// </summary>
    public class IllustrationResponser : BaseResponser
    {
        public override int ModId { get { return 49; } }

        protected override void OnInit()
        {
            // Reply ids are 0 for the full list, 1 for an upgrade error and 2 for upgrade success.
            handlers.Add(0, OnGetAllOk);
            handlers.Add(1, OnUpgradeErr);
            handlers.Add(2, OnLevelUpgradeOk);
        }

        protected override void OnInitPriority()
        {
            //图鉴协议优先度2
            RegisterProtoPriority(2, 2);
        }

        /// <summary>
        /// 回执获取图鉴所有信息
        /// </summary>
        /// <param name="buf"></param>
        private void OnGetAllOk(ByteBuf buf)
        {
            // The body is a run of four-Int32 records (group, type, typeId, level) read until the
            // buffer is empty; an empty body stores nothing but still raises the event.
            while (buf.ReadableCount > 0)
            {
                int group = SocketByteUtil.ReadInt32(buf);
                int type = SocketByteUtil.ReadInt32(buf);
                int typeId = SocketByteUtil.ReadInt32(buf);
                int level = SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<IllustrationData>.Ins.SetIllustrationData(type, typeId, level);
            }

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Illustration_GetAll_Ok);

            ManagedSingleton<IllustrationModule>.Ins.OnInitialize();
        }

        /// <summary>
        /// 图鉴升级失败
        /// </summary>
        /// <param name="buf"></param>
        private void OnUpgradeErr(ByteBuf buf)
        {
            int errCode = SocketByteUtil.ReadInt32(buf);
            // Codes other than 1, 2 and 3 show no tip.
            if (errCode == 1)
            {
                TipsUtils.ServerErrorCodeOpenTips("id非法", errCode);
            }
            else if (errCode == 2)
            {
                TipsUtils.ServerErrorCodeOpenTips("条件不足，无法升级", errCode);
            }
            else if (errCode == 3)
            {
                TipsUtils.ServerErrorCodeOpenTips("已经到达满级了", errCode);
            }
        }

        private void OnLevelUpgradeOk(ByteBuf buf)
        {
            // A success reply carries three Int32 values in the order group, type, typeId.
            int curGroup = SocketByteUtil.ReadInt32(buf);
            int type = SocketByteUtil.ReadInt32(buf);
            int typeId = SocketByteUtil.ReadInt32(buf);

            ManagedSingleton<IllustrationData>.Ins.SetIllustrationData(curGroup, type, typeId);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Illustration_Upgrade_OK, null, type);
        }
    }
	#endregion
}
