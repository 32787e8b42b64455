/*
 * Handles module 80 replies by sub-id: open info loads prize status into FunctionPreviewData and
 * initializes FunctionPreviewModule, a failed claim shows an error tip, and a successful claim
 * marks the prize taken and shows the reward window.
 */
using UnityEngine;
using HotUpdate.Socket;
using HotUpdate.Event;
using LitJson;
using UnityEngine.Profiling;
using AOT;
using Google.Protobuf;
using HotUpdate.Play;
using Proto;

namespace HotUpdate.Play
{
    public class SystemOpenResponser : BaseResponser
    {
        public override int ModId => 80;

        protected override void OnInit()
        {
            // Sub-id 1 is the claim failure and 2 the claim success, both answering the
            // requester's sub-id 1.
            handlers.Add(0, OnSystemOpenInfoGetOk);
            handlers.Add(1, OnSystemPrizeGetErr);
            handlers.Add(2, OnSystemPrizeGetOk);
        }

        /// <summary>
        /// 请求当前系统开启状态
        /// </summary>
        private void OnSystemOpenInfoGetOk(ByteBuf buf)
        {
            byte[] bytes = SocketByteUtil.ReadBytes(buf);
            // Each bit of the received bytes becomes one status flag; the data is stored before
            // the event so listeners read the new state.
            bool[] lockTime = BitUtil.GetByteStatus(bytes);
            ManagedSingleton<FunctionPreviewData>.Ins.InitPrizeStatus(lockTime);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.System_PrizeStatusGet);
            ManagedSingleton<FunctionPreviewModule>.Ins.OnInitialize();
        }

        /// <summary>
        /// 功能开启领取失败
        /// </summary>
        private void OnSystemPrizeGetErr(ByteBuf buf)
        {
            int errCode = SocketByteUtil.ReadInt32(buf);
            // Only code 1 has its own message; every other code gets the generic message with the
            // code attached.
            if (errCode == 1)
            {
                TipsUtils.ServerErrorCodeOpenTips("无效id", errCode);
            }
            else
            {
                TipsUtils.ServerErrorCodeOpenTips("功能开启领取失败，未定义的错误码", errCode);
            }
        }

        private void OnSystemPrizeGetOk(ByteBuf buf)
        {
            PrizeProto prize = MessageUtils.DeSerialize<PrizeProto>(buf);
            // The claim is recorded before the event fires and before the reward window opens.
            ManagedSingleton<FunctionPreviewData>.Ins.SetPrizeGet();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.System_PrizeGet);
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, prize);
        }
    }
}
