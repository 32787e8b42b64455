/*
 * Decodes the slot-lottery module's server messages and turns them into SlotMachineData updates
 * and UI events. OnInit maps each message sub-id to a handler, and each handler reads its fields
 * from the ByteBuf in the exact order the server writes them. A draw result stores its PrizeProto
 * in curPrize, and the later claim reply reads that same prize to show the reward and reset luck,
 * so the draw reply must arrive first. Error replies only show a localized tip, and only for the
 * codes they list.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Google.Protobuf.Collections;
using Proto;
using UnityEngine;
using DG.Tweening;
using Spine;
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class SlotMachineResponser : BaseResponser
    {
        private bool inited;
        private PrizeProto curPrize;
        private Action<ByteBuf> action;
        public override int ModId => (int)ModuleId.SlotLottery;
        private int messageId;
        protected override void OnInit()
        {
            // Keys are message sub-ids within ModuleId.SlotLottery: 0 is the snapshot, 1 and 2 the
            // draw error and result, 3 and 4 the prize claim, 5 the broadcast, and 6 and 7 the
            // count-prize claim.
            handlers.Add(0, OnLotteryInfoGetOK);
            handlers.Add(1, OnLotteryErr);
            handlers.Add(2, OnLotteryOK);
            handlers.Add(3, OnLotteryPrizeGetErr);
            handlers.Add(4, OnLotteryPrizeGetOK);
            handlers.Add(5, OnLotteryBro);
            handlers.Add(6, OnLotteryCountPrizeGetErr);
            handlers.Add(7, OnLotteryCountPrizeGetOK);
        }
        /// <summary>
        /// 轮盘被动抽或主动抽奖数据返回
        /// </summary>
        /// <param name="buf"></param>
        private void OnLotteryInfoGetOK(ByteBuf buf)
        {
            ManagedSingleton<SlotMachineData>.Ins.Clear();
            while (buf.ReadableCount > 0)
            {
                // The buffer may hold several snapshot entries; clearing again at the top of each
                // loop pass means only the last entry's tables are kept.
                ManagedSingleton<SlotMachineData>.Ins.Clear();
                var curProto = MessageUtils.DeSerialize<WheelProto>(buf);
                // After the WheelProto, the layout is two 64-bit times, then four 32-bit ints:
                // luck per draw, luck cap, cost item id and cost amount.
                ManagedSingleton<SlotMachineData>.Ins.StratTime = SocketByteUtil.ReadInt64(buf);
                ManagedSingleton<SlotMachineData>.Ins.EndTime = SocketByteUtil.ReadInt64(buf);
                ManagedSingleton<SlotMachineData>.Ins.addLucky = SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<SlotMachineData>.Ins.maxLucky = SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<SlotMachineData>.Ins.costId = SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<SlotMachineData>.Ins.costCount = SocketByteUtil.ReadInt32(buf);
                // Called only after costId is stored, because SetCurfloor builds the red-dot node
                // that listens for that item's bag changes.
                ManagedSingleton<SlotMachineData>.Ins.SetCurfloor(curProto);

                var cnt = SocketByteUtil.ReadInt32(buf);

                for (int i = 0; i < cnt; i++)
                {
                    var itemId = SocketByteUtil.ReadInt32(buf);
                    var count = SocketByteUtil.ReadInt32(buf);
                    // The free flag is read to keep the buffer position in step with the next
                    // cell.
                    var isFree = SocketByteUtil.ReadBool(buf);
                    ManagedSingleton<SlotMachineData>.Ins.GroupAdd(new SlotMachineInfo(itemId, count));
                }

                cnt = SocketByteUtil.ReadInt32(buf);

                for (int i = 0; i < cnt; i++)
                {
                    var itemId = SocketByteUtil.ReadInt32(buf);
                    var count = SocketByteUtil.ReadInt32(buf);
                    var isFree = SocketByteUtil.ReadBool(buf);
                    ManagedSingleton<SlotMachineData>.Ins.LuckAdd(new SlotMachineInfo(itemId, count));
                }

                cnt = SocketByteUtil.ReadInt32(buf);

                for (int i = 0; i < cnt; i++)
                {
                    var str = SocketByteUtil.ReadString(buf);
                    ManagedSingleton<SlotMachineData>.Ins.ParamsAdd(str);
                }

                cnt = SocketByteUtil.ReadInt32(buf);

                for (int i = 0; i < cnt; i++)
                {
                    var id = SocketByteUtil.ReadInt32(buf);
                    // Each count prize is an int followed by a PrizeProto; the int is the draw
                    // threshold, and the loop index becomes the prize id used for the claim flags.
                    var info = MessageUtils.DeSerialize<PrizeProto>(buf);
                    var idx = i;
                    ManagedSingleton<SlotMachineData>.Ins.CountsPrizeAdd(new CountPrizeInfo(idx, id, info));
                }

            }

            // Module initialization runs only after the data is filled.
            ManagedSingleton<SlotMachineModule>.Ins.OnInitialize();


            // Raised last so the red-dot node and any open view read the finished snapshot.
            Singleton<Event.EventModule>.Ins.TriggerEvent(EventId.SlotMachine_GetData, null);
        }
        private void OnLotteryErr(ByteBuf buf)
        {
            // Codes not listed are ignored without a tip.
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case (int)ErrorCode.E_ERROR_SLOTMACHINE_ID:
                    {
                        TipsUtils.ServerErrorCodeOpenTips(Singleton<Lang>.Ins.Get("无效id"), errorCode);
                        break;
                    }
                case (int)ErrorCode.E_ERROR_SLOTMACHINE_COUNT:
                    {
                        TipsUtils.ServerErrorCodeOpenTips(Singleton<Lang>.Ins.Get("非法次数"), errorCode);
                        break;
                    }
                case (int)ErrorCode.E_ERROR_SLOTMACHINE_NOTINTIME:
                    {
                        TipsUtils.ServerErrorCodeOpenTips(Singleton<Lang>.Ins.Get("不在活动时间内"), errorCode);
                        break;
                    }
                case (int)ErrorCode.E_ERROR_SLOTMACHINE_NOTENOUGH:
                    {
                        TipsUtils.ServerErrorCodeOpenTips(Singleton<Lang>.Ins.Get("消耗不足"), errorCode);
                        break;
                    }
            }

        }

        /// <summary>
        /// 无错误返回抽奖结果
        /// </summary>
        /// <param name="buf"></param>
        private void OnLotteryOK(ByteBuf buf)
        {
            var id = SocketByteUtil.ReadInt32(buf);
            var count = SocketByteUtil.ReadInt32(buf);
            curPrize = null;
            // Kept in curPrize until the claim reply, which shows and evaluates this prize.
            curPrize = MessageUtils.DeSerialize<PrizeProto>(buf);

            int goIdx = -1;

            // goIdx is the wheel cell the result should stop on, or -1 if the first item matches
            // no cell.
            goIdx = ManagedSingleton<SlotMachineData>.Ins.GetPosByPrize(curPrize);
            // count is the number of draws in this request; luck, the total draw count and the
            // history all grow from it.
            ManagedSingleton<SlotMachineData>.Ins.SetLuckProgress(count);
            ManagedSingleton<SlotMachineData>.Ins.count += count;
            ManagedSingleton<SlotMachineData>.Ins.AddRecord(curPrize);

            Singleton<Event.EventModule>.Ins.TriggerEvent(EventId.SlotMachine_LottoryOk, null, goIdx);
        }

        private void OnLotteryPrizeGetErr(ByteBuf buf)
        {
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case (int)ErrorCode.E_ERROR_SLOTMACHINE_ID:
                    {
                        TipsUtils.ServerErrorCodeOpenTips(Singleton<Lang>.Ins.Get("无效id"), errorCode);
                        break;
                    }
                case (int)ErrorCode.E_ERROR_SLOTMACHINE_NOTHAVE:
                    {
                        TipsUtils.ServerErrorCodeOpenTips(Singleton<Lang>.Ins.Get("没有奖励可领取"), errorCode);
                        break;
                    }
            }
        }
        private void OnLotteryPrizeGetOK(ByteBuf buf)
        {
            var id = SocketByteUtil.ReadInt32(buf);
            if (curPrize != null)
            {
                // The reward window opens only when a draw result has been stored.
                TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, curPrize);
            }
            List<CommonItemData> data = CommonUtil.GetPrizeItemData(curPrize);

            for (int i = 0; i < data.Count; i++)
            {
                if (ManagedSingleton<SlotMachineData>.Ins.IsBigPrize(data[i].Id))
                {
                    // Luck restarts from the draws after the big prize. With 10 items and a big
                    // prize at index 6, three draws remain, so curLuck becomes 3 × addLucky,
                    // capped at maxLucky; when several big prizes appear, the latest one decides.
                    ManagedSingleton<SlotMachineData>.Ins.curLuck = (data.Count - i - 1) * ManagedSingleton<SlotMachineData>.Ins.addLucky;
                    if (ManagedSingleton<SlotMachineData>.Ins.curLuck >= ManagedSingleton<SlotMachineData>.Ins.maxLucky)
                    {
                        ManagedSingleton<SlotMachineData>.Ins.curLuck = ManagedSingleton<SlotMachineData>.Ins.maxLucky;
                    }
                }
            }

            Singleton<Event.EventModule>.Ins.TriggerEvent(EventId.SlotMachine_LottoryPrize, null);
        }

        /// <summary>
        /// 获取广播通知
        /// </summary>
        /// <param name="buf"></param>
        private void OnLotteryBro(ByteBuf buf)
        {
            var id = new HeroId();
            // The hero id is decoded first, then the item id, name, quality and rare type,
            // matching the broadcast layout.
            id.Decode(buf);
            var itemId = SocketByteUtil.ReadInt32(buf);
            var itemName = SocketByteUtil.ReadString(buf);
            var quality = SocketByteUtil.ReadInt32(buf);
            var rareType = SocketByteUtil.ReadInt32(buf);

            if (id.Id == GlobalModule.SelfData.HeroId.Id)
            {
                var resver = id.ServerId;
                var nicekName = GlobalModule.SelfData.HeroId.ServerId;
            }
        }
        private void OnLotteryCountPrizeGetErr(ByteBuf buf)
        {
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case (int)ErrorCode.E_ERROR_SLOTMACHINE_LOTTERYID:
                    {
                        TipsUtils.ServerErrorCodeOpenTips(Singleton<Lang>.Ins.Get("非法表id"), errorCode);
                        break;
                    }
                case (int)ErrorCode.E_ERROR_SLOTMACHINE_COUNTPRIZENATCH:
                    {
                        TipsUtils.ServerErrorCodeOpenTips(Singleton<Lang>.Ins.Get("非法次数"), errorCode);
                        break;
                    }
                case (int)ErrorCode.E_ERROR_SLOTMACHINE_COUNTPRIZEALREADY:
                    {
                        TipsUtils.ServerErrorCodeOpenTips(Singleton<Lang>.Ins.Get("已经领取过"), errorCode);
                        break;
                    }
                case (int)ErrorCode.E_ERROR_SLOTMACHINE_COUNTPRIZENOTENOUGH:
                    {
                        TipsUtils.ServerErrorCodeOpenTips(Singleton<Lang>.Ins.Get("次数不足"), errorCode);
                        break;
                    }
                case (int)ErrorCode.E_ERROR_SLOTMACHINE_COUNTPRIZEBAGFULL:
                    {
                        TipsUtils.ServerErrorCodeOpenTips(Singleton<Lang>.Ins.Get("背包空间不足"), errorCode);
                        break;
                    }
            }

        }
        private void OnLotteryCountPrizeGetOK(ByteBuf buf)
        {
            // The reply's index is read only to reach the count; the matching count prize is found
            // by its draw threshold.
            var idx = SocketByteUtil.ReadInt32(buf);
            var count = SocketByteUtil.ReadInt32(buf);

            ManagedSingleton<SlotMachineData>.Ins.GetCountPrizeOk(count);
            Singleton<Event.EventModule>.Ins.TriggerEvent(EventId.SlotMachine_LottoryCountPrize, null);
        }
    }
}
