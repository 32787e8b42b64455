/*
 * Decodes the server's Target-module replies, writes them into the TaskDailyData singleton, and
 * announces changes through EventModule so the UI can refresh. OnInit maps each response type to a
 * handler that takes the raw ByteBuf. Ok handlers read fields in a fixed order, mark the matching
 * score, daily or loop entry as claimed, and collect CommonItemData rewards for the common prize
 * window. Err handlers read one int code and open a tip. The two broadcast handlers apply pushed
 * progress changes, reading records until the buffer is empty.
 */
using UnityEngine;
using AOT;
using System.Collections.Generic;
using Proto;
using HotUpdate.Socket;
using HotUpdate.Event;
using System.Linq;


namespace HotUpdate.Play
{
    /// <summary>
    /// 每日目标的服务器协议响应
    /// </summary>
    public class TargetDailyResponser : BaseResponser
    {
        /// <summary>
        /// This is the same Target module id that TargetDailyRequester writes into its requests.
        /// </summary>
        public override int ModId => (int)CfgModuleId.Target;


        /// <summary>
        /// The handlers map is keyed by response type. For the full-state query, only the Ok reply
        /// is registered.
        /// </summary>
        protected override void OnInit()
        {
            handlers.Add((int)TargetResponseType.TargetDailyGetOk, OnTargetDailyGetOk);

            handlers.Add((int)TargetResponseType.TargetScorePrizeGetErr, OnTargetScorePrizeGetErr);
            handlers.Add((int)TargetResponseType.TargetScorePrizeGetOk, OnTargetScorePrizeGetOk);

            handlers.Add((int)TargetResponseType.TargetDailyTaskPrizeGetErr, OnTargetDailyTaskPrizeGetErr);
            handlers.Add((int)TargetResponseType.TargetDailyTaskPrizeGetOk, OnTargetDailyTaskPrizeGetOk);
            handlers.Add((int)TargetResponseType.TargetDailyTaskPrizeAllGetErr, OnTargetDailyTaskPrizeAllGetErr);
            handlers.Add((int)TargetResponseType.TargetDailyTaskPrizeAllGetOk, OnTargetDailyTaskPrizeAllGetOk);

            handlers.Add((int)TargetResponseType.TargetLoopTaskPrizeGetErr, OnTargetLoopTaskPrizeGetErr);
            handlers.Add((int)TargetResponseType.TargetLoopTaskPrizeGetOk, OnTargetLoopTaskPrizeGetOk);
            handlers.Add((int)TargetResponseType.TargetLoopTaskPrizeAllGetErr, OnTargetLoopTaskPrizeAllGetErr);
            handlers.Add((int)TargetResponseType.TargetLoopTaskPrizeAllGetOk, OnTargetLoopTaskPrizeAllGetOk);

            //广播类消息
            handlers.Add((int)TargetResponseType.TargetDailyProgressChangeBroadcast, OnTargetDailyProgressChangeBroadcast);
            handlers.Add((int)TargetResponseType.TargetLoopProgressChangeBroadcast, OnTargetLoopProgressChangeBroadcast);
        }

        /// <summary>
        /// 获取每日目标信息成功
        /// </summary>
        /// <param name="buf"></param>
        private void OnTargetDailyGetOk(ByteBuf buf)
        {
            // The full-state reply is a protobuf message rather than raw ints. The score is set
            // first, then each daily and each loop entry is passed to the data model one at a
            // time.
            var proto = MessageUtils.DeSerialize<TargetDailiesProto>(buf);
            ManagedSingleton<TaskDailyData>.Ins.SetScore(proto.Score);

            for (int i = 0, iMax = proto.TargetDailies.Count; i < iMax; i++)
            {
                ManagedSingleton<TaskDailyData>.Ins.SetTargetDailyInfo(proto.TargetDailies[i]);
            }
            for (int i = 0, iMax = proto.TargetLoops.Count; i < iMax; i++)
            {
                ManagedSingleton<TaskDailyData>.Ins.SetTargetLoopInfo(proto.TargetLoops[i]);
            }

            // Score-prize claim states arrive as a protobuf bytes field and are passed on as a
            // plain byte array.
            ManagedSingleton<TaskDailyData>.Ins.SetTargetScoreInfo(proto.ScorePrizeStatus.ToByteArray());
            //返回每日目标前置，以完成回调事件方式触发UI刷新
            ManagedSingleton<TaskDailyModule>.Ins.OnInitialize();
            // TaskDailyModule.OnInitialize runs before the event, so listeners of
            // Target_TaskGetAllOk act on a module already set up from the new data.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Target_TaskGetAllOk);

        }

        /// <summary>
        /// 领取目标积分奖励出错
        /// </summary>
        /// <param name="buf"></param>
        private void OnTargetScorePrizeGetErr(ByteBuf buf)
        {
            // Codes 1 to 4 each open a tip that includes the code; any other code shows nothing.
            var errId = SocketByteUtil.ReadInt32(buf);
            if (errId == 1)
                TipsUtils.ServerErrorCodeOpenTips("无效id，不存在该配置", errId);
            else if (errId == 2)
                TipsUtils.ServerErrorCodeOpenTips("奖励已领取", errId);
            else if (errId == 3)
                TipsUtils.ServerErrorCodeOpenTips("背包已满", errId);
            else if (errId == 4)
                TipsUtils.ServerErrorCodeOpenTips("目标未完成", errId);
        }

        /// <summary>
        /// 领取目标积分奖励完毕
        /// </summary>
        /// <param name="buf"></param>
        private void OnTargetScorePrizeGetOk(ByteBuf buf)
        {
            // The reply carries only the claimed score-prize id. That id must already be in
            // TaskDailyData from the full-state load, because the lookup result is used directly.
            var id = SocketByteUtil.ReadInt32(buf);
            var info = ManagedSingleton<TaskDailyData>.Ins.GetScoreInfoById(id);
            // The entry is marked claimed before the prize window and the refresh event, so
            // listeners read the claimed state.
            info.Get();

            string title = TipsUtils.TipRewardTitleString;
            List<CommonItemData> dataList = new List<CommonItemData>();
            dataList.Add(info.itemData);
            TipsUtils.OpenCommonPrizeWindow(title, dataList);

            //刷新UI
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Target_ScorePrizeGet, null, id);
        }
        /// <summary>
        /// 领取每日目标奖励出错
        /// </summary>
        /// <param name="buf"></param>
        private void OnTargetDailyTaskPrizeGetErr(ByteBuf buf)
        {
            // Uses the same four-code mapping as the score-prize error; other codes show nothing.
            var errId = SocketByteUtil.ReadInt32(buf);
            if (errId == 1)
                TipsUtils.ServerErrorCodeOpenTips("无效id，不存在该配置", errId);
            else if (errId == 2)
                TipsUtils.ServerErrorCodeOpenTips("奖励已领取", errId);
            else if (errId == 3)
                TipsUtils.ServerErrorCodeOpenTips("背包已满", errId);
            else if (errId == 4)
                TipsUtils.ServerErrorCodeOpenTips("目标未完成", errId);
        }

        /// <summary>
        /// 领取每日目标奖励完毕
        /// </summary>
        /// <param name="buf"></param>
        private void OnTargetDailyTaskPrizeGetOk(ByteBuf buf)
        {
            // Reply layout is prize id, new total score, then a bool passed to Get. The reads must
            // stay in this order because the buffer is consumed sequentially.
            var id = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<TaskDailyData>.Ins.SetScore(SocketByteUtil.ReadInt32(buf));
            var isDayTask = SocketByteUtil.ReadBool(buf);
            var info = ManagedSingleton<TaskDailyData>.Ins.GetDailyInfoById(id);
            info.Get(isDayTask);

            // When the flag is true, the entry is updated but no prize window or event is raised.
            if (!isDayTask)
            {
                List<CommonItemData> dataList = new List<CommonItemData>();
                CommonItemData item = new CommonItemData();
                // A config row pays either an item or a currency. Only the first entry of
                // whichever dictionary is non-null is shown, with its amount adjusted by
                // GameMarkupUtils.GetMarkDailyTask. Item amounts go to IntNum and currency amounts
                // to BigNum.
                if (info.db.PRIZE_ItemStruct != null)
                {
                    item.Id = info.db.PRIZE_ItemStruct.First().Key;
                    item.IntNum = GameMarkupUtils.GetMarkDailyTask(info.db.PRIZE_ItemStruct.First().Value);
                }
                else
                {
                    item.Id = info.db.PRIZE_CurrencyStruct.First().Key;
                    item.BigNum = GameMarkupUtils.GetMarkDailyTask(info.db.PRIZE_CurrencyStruct.First().Value);
                }
                dataList.Add(item);

                TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, dataList);
                //刷新UI
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Target_DailyPrizeGet, null, id);
                // Besides the general event that carries the id as an argument, a per-id dynamic
                // event lets a listener bound to one task react without filtering.
                Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.Target_DailyPrizeGetKey, id));
            }
        }

        /// <summary>
        /// 领取全部可领取的每日目标奖励出错
        /// </summary>
        /// <param name="buf"></param>
        private void OnTargetDailyTaskPrizeAllGetErr(ByteBuf buf)
        {
            // The claim-all reply only distinguishes codes 1 and 2; every other code falls to a
            // generic tip.
            var errId = SocketByteUtil.ReadInt32(buf);
            switch (errId)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有奖励可领取", errId);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", errId);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("参数错误", errId);
                    break;
            }
        }

        /// <summary>
        /// 领取全部可领取的每日目标奖励完毕
        /// </summary>
        /// <param name="buf"></param>
        private void OnTargetDailyTaskPrizeAllGetOk(ByteBuf buf)
        {

            // Reply layout is new score, then a count followed by that many score-prize ids, then
            // daily-task ids until the buffer runs out. The trailing list has no count, so it must
            // come last.
            ManagedSingleton<TaskDailyData>.Ins.SetScore(SocketByteUtil.ReadInt32(buf));
            List<CommonItemData> dataList = new List<CommonItemData>();
            int scoreCount = SocketByteUtil.ReadInt32(buf);
            // For example, a scoreCount of 2 reads two ids, marks both score prizes claimed and
            // adds their items before the daily-task section begins.
            for (int i = 0; i < scoreCount; i++)
            {
                var id = SocketByteUtil.ReadInt32(buf);
                var info = ManagedSingleton<TaskDailyData>.Ins.GetScoreInfoById(id);
                info.Get();
                dataList.Add(info.itemData);

                //refresh
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Target_ScorePrizeGet, null, id);
            }

            // Each remaining int is one daily-task id; the loop runs while any bytes are readable.
            while (buf.ReadableCount > 0)
            {
                var id = SocketByteUtil.ReadInt32(buf);
                var info = ManagedSingleton<TaskDailyData>.Ins.GetDailyInfoById(id);
                // Get(false) records the normal claim; the reward built below follows the same
                // item-or-currency rule as the single claim.
                info.Get(false);

                CommonItemData item = new CommonItemData();
                if (info.db.PRIZE_ItemStruct != null)
                {
                    item.Id = info.db.PRIZE_ItemStruct.First().Key;
                    item.IntNum = GameMarkupUtils.GetMarkDailyTask(info.db.PRIZE_ItemStruct.First().Value);
                }
                else
                {
                    item.Id = info.db.PRIZE_CurrencyStruct.First().Key;
                    item.BigNum = GameMarkupUtils.GetMarkDailyTask(info.db.PRIZE_CurrencyStruct.First().Value);
                }
                dataList.Add(item);
                // A player with either ad privilege also gets the extra claim. Get(true) is
                // applied, and adItemData, when set, is added as a second reward line for that
                // task.
                if (GlobalModule.SelfData.AdvPrivilege || GlobalModule.SelfData.MonthCardAdvPrivilege)
                {
                    info.Get(true);
                    if (info.adItemData != null)
                        dataList.Add(info.adItemData);
                }

                //刷新UI
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Target_DailyPrizeGet, null, id);
                Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.Target_DailyPrizeGetKey, id));

            }
            // Rewards from both sections go into one list, so a single prize window opens after
            // all ids are processed.
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, dataList);

        }


        /// <summary>
        /// 领取循环目标奖励失败
        /// </summary>
        /// <param name="buf"></param>
        private void OnTargetLoopTaskPrizeGetErr(ByteBuf buf)
        {
            // Uses the same four-code mapping as the other single-claim errors.
            var errId = SocketByteUtil.ReadInt32(buf);
            if (errId == 1)
                TipsUtils.ServerErrorCodeOpenTips("无效id，不存在该配置", errId);
            else if (errId == 2)
                TipsUtils.ServerErrorCodeOpenTips("奖励已领取", errId);
            else if (errId == 3)
                TipsUtils.ServerErrorCodeOpenTips("背包已满", errId);
            else if (errId == 4)
                TipsUtils.ServerErrorCodeOpenTips("目标未完成", errId);
        }


        /// <summary>
        /// 领取循环目标奖励成功
        /// </summary>
        /// <param name="buf"></param>
        private void OnTargetLoopTaskPrizeGetOk(ByteBuf buf)
        {
            // Reply layout is the loop id followed by the new score.
            var id = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<TaskDailyData>.Ins.SetScore(SocketByteUtil.ReadInt32(buf));
            var info = ManagedSingleton<TaskDailyData>.Ins.GetLoopInfoById(id);
            // PrizeCount is read before Get runs. The reward shown is itemData * count, using the
            // count captured before the claim.
            var count = info.proto.PrizeCount;
            info.Get();

            //刷新UI
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Target_LoopPrizeGet, null, id);
            Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.Target_LoopPrizeGetKey, id));
            string title = TipsUtils.TipRewardTitleString;
            List<CommonItemData> dataList = new List<CommonItemData>();
            dataList.Add(info.itemData * count);
            TipsUtils.OpenCommonPrizeWindow(title, dataList);

        }

        /// <summary>
        /// 领取全部循环目标奖励失败
        /// </summary>
        /// <param name="buf"></param>
        private void OnTargetLoopTaskPrizeAllGetErr(ByteBuf buf)
        {
            // Only codes 1 and 2 have their own tip; every other code falls to the default tip.
            var errId = SocketByteUtil.ReadInt32(buf);
            switch (errId)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有奖励可领取", errId);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", errId);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("一键领取每日任务奖励领取失败未知错误id", errId);
                    break;
            }
        }

        /// <summary>
        /// 领取全部循环目标奖励成功
        /// </summary>
        /// <param name="buf"></param>
        private void OnTargetLoopTaskPrizeAllGetOk(ByteBuf buf)
        {
            // Reply layout is the new score, then loop ids until the buffer is empty; no count
            // comes before the ids.
            ManagedSingleton<TaskDailyData>.Ins.SetScore(SocketByteUtil.ReadInt32(buf));
            List<CommonItemData> dataList = new List<CommonItemData>();
            while (buf.ReadableCount > 0)
            {
                var id = SocketByteUtil.ReadInt32(buf);
                var info = ManagedSingleton<TaskDailyData>.Ins.GetLoopInfoById(id);
                var count = info.proto.PrizeCount;
                info.Get();

                //刷新UI
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Target_LoopPrizeGet, null, id);
                Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.Target_LoopPrizeGetKey, id));
                // Each loop reward is multiplied by the PrizeCount captured before its Get, as in
                // the single claim.
                dataList.Add(info.itemData * count);
            }
            // One prize window covers every loop id in the reply.
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, dataList);

        }

        /// <summary>
        /// 每日目标进度变化广播
        /// </summary>
        /// <param name="buf"></param>
        private void OnTargetDailyProgressChangeBroadcast(ByteBuf buf)
        {
            // Each record is two ints, id then progress, repeated until nothing is readable. A
            // general event and a per-id dynamic event fire for every record.
            while (buf.ReadableCount > 0)
            {
                var id = SocketByteUtil.ReadInt32(buf);
                var progress = SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<TaskDailyData>.Ins.GetDailyInfoById(id).Set(progress);

                //刷新UI
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Target_DailyTaskChange, null, id);
                Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.Target_DailyTaskChangeKey, id));

            }

        }
        /// <summary>
        /// 循环目标进度变化广播
        /// </summary>
        /// <param name="buf"></param>
        private void OnTargetLoopProgressChangeBroadcast(ByteBuf buf)
        {

            // Loop records are three ints: id, old stage, progress. Set receives the old stage
            // together with the progress.
            while (buf.ReadableCount > 0)
            {
                var id = SocketByteUtil.ReadInt32(buf);
                var oldStage = SocketByteUtil.ReadInt32(buf);
                var progress = SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<TaskDailyData>.Ins.GetLoopInfoById(id).Set(oldStage, progress);

                //刷新UI
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Target_LoopTaskChange, null, id);
                Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.Target_LoopTaskChangeKey, id));

            }

        }
    }
}
