/*
 * Decodes five-element dungeon replies on module 56 and keeps the shared WuxingDungeonInfo record
 * current. The state reply can hold several per-type records, and the handler reads them until the
 * buffer is empty. The prize reply marks stages as claimed on the matching WuxingInfo and shows
 * the combined rewards in one window. Sweep success and battle end forward one value each. The
 * three error handlers map each Int32 code to a tip.
 */
using System.Collections.Generic;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class WuxingDungeonResponser : BaseResponser
    {
        public override int ModId => 56;
        protected override void OnInit()
        {
            // Unlike the other dungeon responsers, message 1 here is the enter error. Messages 5
            // and 6 carry the stage prize replies.
            handlers.Add(0, WuxingDungeonGetOk);
            handlers.Add(1, DungeonEnterErr);
            handlers.Add(2, DungeonSweepErr);
            handlers.Add(3, DungeonSweepSucc);
            handlers.Add(4, OnDungeonEnd);
            handlers.Add(5, OnDungeonPrizeGetErr);
            handlers.Add(6, OnDungeonPrizeGetOK);
        }

        protected void WuxingDungeonGetOk(ByteBuf buf)
        {
            var info = DungeonData.Ins.GetDungeonInfo<WuxingDungeonInfo>(DungeonId.Wuxing);
            // Each loop pass reads four Int32 values, then a BigInt and then a byte block, and
            // stores them as one type's entry. For example, a buffer with two records calls Set
            // twice. An empty buffer calls Set not at all, but the event and OnInitialize still
            // run.
            while (buf.ReadableCount > 0)
            {
                var wuxing = SocketByteUtil.ReadInt32(buf);
                var times = SocketByteUtil.ReadInt32(buf);
                var curLevel = SocketByteUtil.ReadInt32(buf);
                var maxLevel = SocketByteUtil.ReadInt32(buf);
                var maxHurt = BigInt.Decode(buf);
                // The byte block is expanded by BitUtil.GetByteStatus into per-stage claim flags
                // before it is stored.
                var prizeAry = BitUtil.GetByteStatus(SocketByteUtil.ReadBytes(buf));
                info.Set(wuxing, times, curLevel, maxLevel, maxHurt, prizeAry);
            }
            // Listeners are notified only after every record in the buffer has been read.
            Event.EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, DungeonId.Wuxing), null, null);
            WuxingDungeonModule.Ins.OnInitialize();
        }

        private void DungeonEnterErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 101: TipsUtils.ServerErrorCodeOpenTips("类型非法", errCode); break;
                case 102: TipsUtils.ServerErrorCodeOpenTips("今日挑战次数已用完", errCode); break;
                case 103: TipsUtils.ServerErrorCodeOpenTips("条件不足", errCode); break;
                case 104: TipsUtils.ServerErrorCodeOpenTips("达到最大挑战次数", errCode); break;
                case 105: TipsUtils.ServerErrorCodeOpenTips("请先上阵古神", errCode); break;
                default: TipsUtils.DungeonErrTips(errCode); break;
            }
        }

        private void DungeonSweepErr(ByteBuf buf)
        {
            // Sweep errors share codes 101 to 104 with the enter errors but use 105 and 106
            // differently.
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 101: TipsUtils.ServerErrorCodeOpenTips("类型非法", errCode); break;
                case 102: TipsUtils.ServerErrorCodeOpenTips("今日挑战次数已用完", errCode); break;
                case 103: TipsUtils.ServerErrorCodeOpenTips("条件不足", errCode); break;
                case 104: TipsUtils.ServerErrorCodeOpenTips("达到最大挑战次数", errCode); break;
                case 105: TipsUtils.ServerErrorCodeOpenTips("背包已满", errCode); break;
                case 106: TipsUtils.ServerErrorCodeOpenTips("无权限", errCode); break;
                default: TipsUtils.DungeonErrTips(errCode); break;
            }
        }

        private void DungeonSweepSucc(ByteBuf buf)
        {
            var lv = SocketByteUtil.ReadInt32(buf);
            Event.EventModule.Ins.TriggerEvent(EventId.Dungeon_Sweep_Ok, null, lv);
        }

        protected void OnDungeonEnd(ByteBuf buf)
        {
            var hurt = SocketByteUtil.ReadInt64(buf);
            Event.EventModule.Ins.TriggerEvent(EventId.Dungeon_Battle_End, null, hurt);
        }


        private void OnDungeonPrizeGetErr(ByteBuf buf)
        {
            // Prize errors use small codes from 1 to 5 rather than the 101-based codes, and
            // unknown codes get their own fallback text.
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1: TipsUtils.ServerErrorCodeOpenTips("类型非法", errCode); break;
                case 2: TipsUtils.ServerErrorCodeOpenTips("阶段非法", errCode); break;
                case 3: TipsUtils.ServerErrorCodeOpenTips("奖励已领取", errCode); break;
                case 4: TipsUtils.ServerErrorCodeOpenTips("条件不足", errCode); break;
                case 5: TipsUtils.ServerErrorCodeOpenTips("背包已满", errCode); break;
                default: TipsUtils.ServerErrorCodeOpenTips("五行副本领取阶段奖励失败未知类型的错误", errCode); break;
            }
            // This general failure tip is shown after the specific one for every error code,
            // including the default case.
            TipsUtils.OpenTips(Lang.Ins.Get("五行副本阶段奖励领取失败"));
        }

        private void OnDungeonPrizeGetOK(ByteBuf buf)
        {
            // The type comes first in the reply and selects which WuxingInfo receives the claimed
            // stages.
            int wuxing = SocketByteUtil.ReadInt32(buf);
            WuxingInfo baseInfo = DungeonData.Ins.GetDungeonInfo<WuxingDungeonInfo>(DungeonId.Wuxing).GetWuxingInfo(wuxing);
            List<CommonItemData> prizes = new List<CommonItemData>();
            // Every remaining Int32 in the reply is a claimed stage. For example, a reply of type
            // 2 with stages 1 and 3 sets PrizeStatus[1] and PrizeStatus[3] and merges both prize
            // lists.
            while (buf.ReadableCount > 0)
            {
                int stage = SocketByteUtil.ReadInt32(buf);
                // The stage value is used directly as the index into PrizeStatus.
                baseInfo.PrizeStatus[stage] = true;
                List<CommonItemData> onPrizes = baseInfo.GetPrizes(stage);
                prizes.AddRange(onPrizes);
            }

            // The window opens after the loop even when no stages followed, in which case it shows
            // an empty list.
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, prizes);
            Event.EventModule.Ins.TriggerEvent(EventId.Wuxing_Dungeon_Prize_Get_Ok, null, wuxing);
        }
    }
}
