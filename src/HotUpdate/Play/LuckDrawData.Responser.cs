/*
 * Decodes LuckDraw server replies for ModId 42 and turns them into client state and UI
 * notifications. OnInit maps each integer reply code to one handler. Each handler reads its fields
 * from the ByteBuf in a fixed order, writes the result into the shared LuckDrawData singleton, and
 * only then fires an EventModule event, so listeners see updated data. Error handlers instead turn
 * an error code into a tip. OnGetInfo rebuilds the whole draw state and calls
 * LuckDrawModule.OnInitialize before announcing LuckDraw_Get_Data.
 */
using AOT;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.UI;
using Proto;
using Sirenix.OdinInspector;
using SuperScrollView;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


namespace HotUpdate.Play
{
    public class LuckDrawResponser : BaseResponser
    {
        public override int ModId => 42;

        protected override void OnInit()
        {
            base.OnInit();

            this.handlers.Add(0, this.OnGetInfo);           // 抽奖类信息
            this.handlers.Add(1, this.OnLotteryErr);        // 抽奖错误
            this.handlers.Add(2, this.OnLotteryOK);         // 抽奖成功 服务器客户端处理的时候不一样，这里返回123，一个是当前层开启数量，一个当前层已领数量，一个抽奖的时间表ID
            this.handlers.Add(3, this.GetPrizeErr);         // 领取奖励错误
            this.handlers.Add(4, this.GetPrizeOk);          // 领取奖励成功
            this.handlers.Add(6, this.ChoosePrzieOK);       // 挑选大奖成功
            this.handlers.Add(5, this.ChoosePrzieErr);      // 挑选大奖错误
            this.handlers.Add(7, this.GoNextErr);           // 进入下一层错误
            this.handlers.Add(8, this.GoNextOk);            // 进入下一层成功
        }

        /// <summary>
        /// Expects a LotteryProto, start and end times as int64, a count of big-prize (id, count)
        /// pairs, a count of group records, then prize records until the buffer ends; every field
        /// must be read in this order or all later reads are misaligned.
        /// </summary>
        private void OnGetInfo(ByteBuf buf)
        {
            // The inner loop below drains the buffer, so this body runs once for a non-empty
            // buffer and not at all for an empty one; when it is empty, state is left as is, yet
            // OnInitialize and the event still run.
            while (buf.ReadableCount > 0)
            {
                var floor = MessageUtils.DeSerialize<LotteryProto>(buf);
                var startTime = SocketByteUtil.ReadInt64(buf);
                var endTime = SocketByteUtil.ReadInt64(buf);
                var len2 = SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<LuckDrawData>.Ins.StratTime = startTime;
                ManagedSingleton<LuckDrawData>.Ins.EndTime = endTime;
                ManagedSingleton<LuckDrawData>.Ins.SetCurfloor(floor);

                // 解析大奖
                ManagedSingleton<LuckDrawData>.Ins.CleanPrizeList();
                // The clear just before this loop makes a repeated info message replace the
                // earlier big-prize entries instead of adding to them.
                for (int i = 0; i < len2; ++i)
                {
                    var id = SocketByteUtil.ReadInt32(buf);
                    var count = SocketByteUtil.ReadInt32(buf);
                    ManagedSingleton<LuckDrawData>.Ins.SetPrizeList(id, count);
                }

                var len = SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<LuckDrawData>.Ins.CleanLuckInfo();
                for (var i = 0; i < len; i++)
                {
                    var idx = SocketByteUtil.ReadInt32(buf);
                    var cost = MessageUtils.DeSerialize<CostProto>(buf);
                    var countNum = SocketByteUtil.ReadInt32(buf);
                    var luckInfo = new LuckDrawInfo();
                    // group is the record's position in this message, while groupIdx is the index
                    // the server sent; e.g. the third record gets group 2 whatever idx it carries.
                    luckInfo.group = i;
                    luckInfo.groupIdx = idx;
                    luckInfo.costProto = cost;
                    luckInfo.cellCount = countNum;
                    luckInfo.prizeList = new List<int>();
                    luckInfo.param = new List<string>();
                    {
                        // Both lists are prefixed by an int32 length; a zero length leaves the
                        // list empty but still allocated.
                        var lenPrize = SocketByteUtil.ReadInt32(buf);
                        for (var j = 0; j < lenPrize; j++)
                        {
                            var przieIdx = SocketByteUtil.ReadInt32(buf);
                            luckInfo.prizeList.Add(przieIdx);
                        }
                    }
                    {
                        var lenParam = SocketByteUtil.ReadInt32(buf);
                        for (var j = 0; j < lenParam; j++)
                        {
                            var param = SocketByteUtil.ReadString(buf);
                            luckInfo.param.Add(param);
                        }
                    }
                    ManagedSingleton<LuckDrawData>.Ins.SetLuckInfo(luckInfo);
                }

                
                ManagedSingleton<LuckDrawData>.Ins.CleanPrizeInfos();

                // Prize records carry no count prefix: each is an id, an isBig flag and a
                // PrizeProto, and reading goes on until no bytes remain, so nothing may follow
                // them in the message.
                while (buf.ReadableCount > 0)
                {
                    var id = SocketByteUtil.ReadInt32(buf);
                    var isBig = SocketByteUtil.ReadInt32(buf);
                    var prizes = CommonUtil.GetPrizeItemData(MessageUtils.DeSerialize<PrizeProto>(buf));
                    var prizeInfo = new LuckPrizeInfo();
                    prizeInfo.id = id;
                    prizeInfo.IsSuper = isBig;
                    prizeInfo.Prize = prizes;
                    ManagedSingleton<LuckDrawData>.Ins.SetPrizeInfo(prizeInfo);
                }
            }

            // 协议返回成功后
            ManagedSingleton<LuckDrawModule>.Ins.OnInitialize();

            // Fired after OnInitialize so listeners see the module already initialized.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.LuckDraw_Get_Data);
        }
        
        // 抽奖错误
        private void OnLotteryErr(ByteBuf buf)
        {
            var errid = SocketByteUtil.ReadInt32(buf);
            // Codes 1 to 5 each show a server-error tip carrying the code; any other code shows
            // nothing.
            switch (errid)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("时间表id非法", errid);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("全部抽完了", errid);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", errid);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("没有设置大奖", errid);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", errid);
                    break;
            }
        }

        // 抽中奖品的逻辑
        private void OnLotteryOK(ByteBuf buf)
        {
            var curLvNum = SocketByteUtil.ReadInt32(buf);
            var countNum = SocketByteUtil.ReadInt32(buf);
            // Fields are read in wire order and passed unchanged to LotteryVic; countNum is also
            // handed to the event so listeners get it without reading LuckDrawData.
            var idx = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<LuckDrawData>.Ins.LotteryVic(curLvNum, countNum, idx);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.LuckDraw_Lottery_Ok, null, countNum);
        }

        // 领取奖励成功
        private void GetPrizeOk(ByteBuf buf)
        {
            var id = SocketByteUtil.ReadInt32(buf);
            // The prize shown comes from local state through GetCurFreePrize, not from the
            // message, so LuckDrawData must already hold the current free prize.
            var data = ManagedSingleton<LuckDrawData>.Ins.GetCurFreePrize();
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, data.Prize);
            // Advances the claimed-prize counter; a negative value restarts at 1, e.g. -1 becomes
            // 1, 0 becomes 1, 3 becomes 4.
            ManagedSingleton<LuckDrawData>.Ins.countPrizeIdx = ManagedSingleton<LuckDrawData>.Ins.countPrizeIdx >= 0 ? ManagedSingleton<LuckDrawData>.Ins.countPrizeIdx + 1 : 1;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.LuckDraw_Get_Free);
        }

        // 领取奖励失败
        private void GetPrizeErr(ByteBuf buf)
        {
            var errId = SocketByteUtil.ReadInt32(buf);
            // Codes 1 to 4 map to tips; other codes are ignored.
            switch (errId)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("非法id", errId);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("没有奖励可领取", errId);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("奖励已领取", errId);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", errId);
                    break;
            }
        }

        // 选择大奖错误
        private void ChoosePrzieErr(ByteBuf buf)
        {
            var errId = SocketByteUtil.ReadInt32(buf);
            switch (errId)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("非法id", errId);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("非法奖励id", errId);
                    break;
                // Code 3 shows two tips: the server-error one and a localized message from Lang.
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("已抽奖了", errId);
                    TipsUtils.OpenTips(Lang.Ins.Get("已经抽取本层大奖"));
                    break;
            }
        }

        // 选择大奖成功
        private void ChoosePrzieOK(ByteBuf buf)
        {
            var idx = SocketByteUtil.ReadInt32(buf);
            var prizeIdx = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<LuckDrawData>.Ins.BigPrize = prizeIdx;
            // Edits a list copy made by ToList, so selectPrizeIdx must not be null; the new array
            // then replaces the old one, so code still holding the old array does not see the
            // change.
            var tmpSelect = ManagedSingleton<LuckDrawData>.Ins.selectPrizeIdx.ToList();
            var curInfo = ManagedSingleton<LuckDrawData>.Ins.GetLuckDrawInfo();
            // Overwrites the slot at the current group's groupIdx when it exists, otherwise
            // appends; e.g. with [5, 7] and groupIdx 1 the result is [5, prizeIdx], while with
            // groupIdx 3 prizeIdx lands at position 2.
            if (tmpSelect.Count > curInfo.groupIdx)
            {
                tmpSelect[curInfo.groupIdx] = prizeIdx;
            }
            else
            {
                tmpSelect.Add(prizeIdx);
            }
            ManagedSingleton<LuckDrawData>.Ins.selectPrizeIdx = tmpSelect.ToArray();

            Singleton<EventModule>.Ins.TriggerEvent(EventId.LuckDraw_Choose_Prize);
        }

        // 进入下一层错误
        private void GoNextErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            // Codes 1 to 3 show tips; any other code is silent.
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("非法id", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("没有最高了", code);
                        break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("没有抽中大奖", code);
                        break;
            }
        }

        // 进入下一层成功
        private void GoNextOk(ByteBuf buf)
        {
            var id = SocketByteUtil.ReadInt32(buf);
            var level = SocketByteUtil.ReadInt32(buf);
            // Level state is updated before LuckDraw_Go_Next fires, so listeners read the new
            // level.
            ManagedSingleton<LuckDrawData>.Ins.GoNextOK(id, level);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.LuckDraw_Go_Next);
        }
    }
}
