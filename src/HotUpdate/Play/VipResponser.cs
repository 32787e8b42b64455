/*
 * Dispatches server replies for module 69, the same id VipRequester sends on, to the handlers
 * registered in OnInit. The snapshot handler unpacks byte bit-fields into 0/1 lists and passes
 * them, with the proto task lists, to VipData.SetVipTaskInfo. Reward replies update VipData and
 * raise events, error replies show a tip chosen by error code, and progress pushes go to
 * VipData.OnUpdataTaskInfo.
 */
using System.Collections.Generic;
using AOT;
using Google.Protobuf.Collections;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    internal class VipResponser : BaseResponser
    {
        public override int ModId
        {
            get { return 69; }
        }

        /// <summary>
        /// Keys are ResMessageId values, and each handler reads its payload from the buffer in the
        /// order the server wrote it.
        /// </summary>
        protected override void OnInit()
        {
            handlers.Add((int)ResMessageId.GetVipInfoOk, OnGetVipInfoOk);
            handlers.Add((int)ResMessageId.GetVipRewardErr, OnGetVipRewardErr);
            handlers.Add((int)ResMessageId.GetVipRewardOK, OnGetVipRewardOK);
            handlers.Add((int)ResMessageId.GetTaskRewardErr, OnGetTaskRewardErr);
            handlers.Add((int)ResMessageId.GetTaskRewardOK, OnGetTaskRewardOK);
            handlers.Add((int)ResMessageId.UpgressTask, OnUpgressTask);
        }

        void OnGetVipInfoOk(ByteBuf buf)
        {
            var vipData = MessageUtils.DeSerialize<Proto.VipDataProto>(buf);
            int vip = vipData.LevelData.Level;
            int exp = vipData.LevelData.Exp;
            List<int> vipStatus = new List<int>();
            int index = 0;
            // Each byte carries eight flags, lowest bit first, so flag n is bit n % 8 of byte n /
            // 8. For example, byte 0x06 yields [0,1,1,0,0,0,0,0], which marks levels 1 and 2 as
            // claimed. The list length is therefore always a multiple of eight.
            foreach (var prizeStatu in vipData.LevelData.PrizeStatus)
            {
                for (int i = 0; i < 8; i++)
                {
                    var status = ((prizeStatu & (1 << i)) != 0);
                    vipStatus.Add(status?1:0);
                    index++;
                }
            }

            List<int> dailyStatus = new List<int>();
            // Daily flags use the same bit layout. SetVipTaskInfo reads the n-th daily task's flag
            // at position n + 1.
            foreach (var prizeStatu in vipData.DailyTaskData.PrizeStatus)
            {
                for (int i = 0; i < 8; i++)
                {
                    var status = ((prizeStatu & (1 << i)) != 0);
                    dailyStatus.Add(status?1:0);
                    index++;
                }
            }

            ManagedSingleton<VipData>.Ins.SetVipTaskInfo(vip, exp, vipStatus,
                dailyStatus, vipData.DailyTaskData.Progresses, vipData.MainTaskData);
            ManagedSingleton<RoleBaseModule>.Ins.OnInitialize();
        }

        private void OnGetVipRewardErr(ByteBuf buf)
        {
            var errorCode = SocketByteUtil.ReadInt32(buf);
            // Each known code gets its own tip; any other code falls through to the generic tip at
            // the end.
            if (errorCode == ProErrorCode.VipCondition)
            {
                TipsUtils.ServerErrorCodeOpenTips("等级未达成", errorCode);
                return;
            }

            if (errorCode == ProErrorCode.VipPrizeRepeated)
            {
                TipsUtils.ServerErrorCodeOpenTips("已领取", errorCode);
                return;
            }

            if (errorCode == ProErrorCode.VipBagFull)
            {
                TipsUtils.ServerErrorCodeOpenTips("背包满", errorCode);
                return;
            }

            TipsUtils.ServerErrorCodeOpenTips("领取Vip奖励异常：", errorCode);
        }

        private void OnGetVipRewardOK(ByteBuf buf)
        {
            // Reads the prize proto first and then the level as an int, matching the order the
            // server writes them. Neither side can change this order alone.
            var vipPrize = MessageUtils.DeSerialize<Proto.PrizeProto>(buf);
            var vipLv = SocketByteUtil.ReadInt32(buf);
            // The flag is set before VIP_GetVipStatu is raised, so the level red-dot checks see
            // the claim.
            ManagedSingleton<VipData>.Ins.SetVipStatu(vipLv);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.VIP_GetVipStatu);
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, vipPrize);

        }

        private void OnGetTaskRewardErr(ByteBuf buf)
        {
            var errorCode = SocketByteUtil.ReadInt32(buf);
            if (errorCode == ProErrorCode.VipTaskIdWrong)
            {
                TipsUtils.ServerErrorCodeOpenTips("任务id错误", errorCode);
                return;
            }

            if (errorCode == ProErrorCode.VipTaskNotComplete)
            {
                TipsUtils.ServerErrorCodeOpenTips("任务未完成", errorCode);
                return;
            }

            if (errorCode == ProErrorCode.VipTaskGetted)
            {
                TipsUtils.ServerErrorCodeOpenTips("已领取", errorCode);
                return;
            }

            if (errorCode == ProErrorCode.VipTaskBagFull)
            {
                TipsUtils.ServerErrorCodeOpenTips("背包满", errorCode);
                return;
            }

            TipsUtils.ServerErrorCodeOpenTips("领取任务奖励异常：", errorCode);
        }

        private void OnGetTaskRewardOK(ByteBuf buf)
        {
            TipsUtils.OpenTips(Lang.Ins.Get("成功领取VIP任务奖励"));
            var prize = MessageUtils.DeSerialize<Proto.PrizeProto>(buf);
            // Fields arrive as type, group, taskId, the same order VipRequester writes them, while
            // OnSetVipTaskStatu takes taskId before group.
            var type = SocketByteUtil.ReadInt32(buf);
            var group = SocketByteUtil.ReadInt32(buf);
            var taskId = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<VipData>.Ins.OnSetVipTaskStatu(type, taskId, group);
            // Carries the type (0 daily, 1 main-line) as the event argument.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.VIP_GetVipTaskStatu, null, type);
        }

        private void OnUpgressTask(ByteBuf buf)
        {
            // Push order is type, group, taskId, progress. OnUpdataTaskInfo creates the task entry
            // when the key is new and the type is main-line.
            var type = SocketByteUtil.ReadInt32(buf);
            var group = SocketByteUtil.ReadInt32(buf);
            var taskId = SocketByteUtil.ReadInt32(buf);
            var progress = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<VipData>.Ins.OnUpdataTaskInfo(type, taskId, group, progress);
        }
    }
}
