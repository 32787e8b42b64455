/*
 * Handles the festive-task module's server replies and stores them in the shared FestiveTaskData
 * singleton. OnInit maps each reply code to a handler. The info reply is a run of records. Each
 * record is a serialized proto followed by task, prize and score tables, and these are read in
 * that fixed order before the proto's values are applied. After all records, the data and module
 * singletons are refreshed and an event announces the new data. Claim replies update the score and
 * claim flags, error replies show tips, and progress pushes overwrite per-task counts.
 */
using Proto;
using HotUpdate.Event;
using AOT;
using HotUpdate.Socket;
namespace HotUpdate.Play
{
    public class FestiveTaskResponser : BaseResponser
    {
        public override int ModId => (int)ModuleId.Festey;

        protected override void OnInit()
        {
            base.OnInit();
            handlers.Add((int)FestiveTaskServerCode.Getinfo, OnGetInfo);
            handlers.Add((int)FestiveTaskServerCode.GetTaskPrizeOk, OnGetTaskPrizeOk);
            handlers.Add((int)FestiveTaskServerCode.GetTaskPrizeErr, OnGetTaskPrizeErr);
            handlers.Add((int)FestiveTaskServerCode.GetScorePrizeOk, OnGetScorePrizeOk);
            handlers.Add((int)FestiveTaskServerCode.GetScorePrizeErr, OnGetScorePrizeErr);
            handlers.Add((int)FestiveTaskServerCode.ProgressChange, OnProgressChange);

        }

        private void OnGetInfo(ByteBuf buf)
        {
            // The loop drains the whole buffer. If one message holds several records, later ones
            // overwrite the id, open date and score, and ClearTask keeps only the last record's
            // tasks.
            while (buf.ReadableCount > 0)
            {
                var proto = MessageUtils.DeSerialize<FestivalTaskProto>(buf);
                // The buffer carries no field tags, so these three tables must be read right after
                // the proto and in exactly this order. Any other order would misparse every value
                // after it.
                GetTaskInitData(buf);
                GetPrizeInitData(buf);
                GetscoreInitData(buf);

                ManagedSingleton<FestiveTaskData>.Ins.id = proto.Id;
                ManagedSingleton<FestiveTaskData>.Ins.SetOpenDate(proto.OpenTime);
                ManagedSingleton<FestiveTaskData>.Ins.CurScore = proto.Score;
                //赋值
                for (int i = 0; i < proto.TargetProgresses.Count; i++)
                {
                    // Progress is stored under one-based keys, so TargetProgresses[0] goes to key
                    // 1.
                    ManagedSingleton<FestiveTaskData>.Ins.SetProgress(i + 1, proto.TargetProgresses[i]);
                }
                // Claim flags arrive packed in bytes. Each unpacked flag i is stored under key i +
                // 1, the same one-based numbering used for progress.
                var tpB = BitUtil.GetByteStatus(proto.TaskPrizeStatus.ToByteArray());
                for (int i = 0; i < tpB.Length; i++)
                {
                    ManagedSingleton<FestiveTaskData>.Ins.SetTaskPrizeStatus(i + 1, tpB[i]);
                }
                // This runs after the task claim flags are set here, and again in OnGetTaskPrizeOk
                // after new claims, so it always sees the current flags.
                ManagedSingleton<FestiveTaskData>.Ins.GetProrityDay();
                var scorePrizeB = BitUtil.GetByteStatus(proto.ScorePrizeStatus.ToByteArray());
                // Day flags stay zero-based, and only the first DAYCOUNT of them are applied. If
                // fewer were sent, the days past the end are not touched.
                for (int i = 0; i < ManagedSingleton<FestiveTaskData>.Ins.DAYCOUNT; i++)
                {
                    if (i < scorePrizeB.Length)
                    {
                        ManagedSingleton<FestiveTaskData>.Ins.SetDayPrizeStatus(i, scorePrizeB[i]);
                    }
                }
            }
            // These run once after the loop, even when the buffer was empty and no record was
            // read.
            ManagedSingleton<FestiveTaskData>.Ins.GetListenKillCount();
            ManagedSingleton<FestiveTaskData>.Ins.CloseThis();
            ManagedSingleton<FestiveTaskModule>.Ins.OnInitialize();
            EventModule.Ins.TriggerEvent(EventId.Festive_Get_Data);
        }

        private void GetTaskInitData(ByteBuf buf)
        {
            // Start and end times are 64-bit. The task table is cleared before this record's task
            // list is read.
            ManagedSingleton<FestiveTaskData>.Ins.StartTime = buf.ReadInt64();
            ManagedSingleton<FestiveTaskData>.Ins.EndTime = buf.ReadInt64();
            ManagedSingleton<FestiveTaskData>.Ins.ClearTask();
            int count = buf.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                var info = new FestiveTaskInfo();
                info.type = buf.ReadInt32();
                info.targetID = buf.ReadInt32();
                info.targetCount = buf.ReadInt32();
                // Each task has two counted lists: eCount ints of extra arguments, then, after
                // group, Id, openDay and prizeType, pCount strings.
                var eCount = buf.ReadInt32();
                for (int j = 0; j < eCount; j++)
                {
                    info.extraArgs.Add(buf.ReadInt32());
                }

                info.group = buf.ReadInt32();
                info.Id = buf.ReadInt32();
                info.openDay = buf.ReadInt32();
                info.prizeType = buf.ReadInt32();
                var pCount = buf.ReadInt32();
                for (int k = 0; k < pCount; k++)
                {
                    info.paramls.Add(buf.ReadString());
                }
                ManagedSingleton<FestiveTaskData>.Ins.AddTask(info);
            }
        }

        private void GetscoreInitData(ByteBuf buf)
        {
            int count = buf.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                var info = new FestiveScoreInfo();
                // Each score entry is a day, a required score and a serialized prize, read in that
                // order.
                info.day = buf.ReadInt32();
                info.needScore = buf.ReadInt32();
                info.Prize = MessageUtils.DeSerialize<PrizeProto>(buf);
                ManagedSingleton<FestiveTaskData>.Ins.AddScoreInfo(info);
            }
        }

        private void GetPrizeInitData(ByteBuf buf)
        {
            int count = buf.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                var info = new FestivePrizeInfo();
                // Each prize entry is a type, a score and a serialized prize, read in that order.
                info.type = buf.ReadInt32();
                info.score = buf.ReadInt32();
                info.Prize = MessageUtils.DeSerialize<PrizeProto>(buf);
                ManagedSingleton<FestiveTaskData>.Ins.AddPrizeInfo(info);
            }
        }

        private void OnGetTaskPrizeOk(ByteBuf buf)
        {
            // The reply is a time id, then the new total score, then claimed task ids that fill
            // the rest of the buffer. Each id is marked claimed.
            int timeid = buf.ReadInt32();
            int score = buf.ReadInt32();
            ManagedSingleton<FestiveTaskData>.Ins.CurScore = score;
            while (buf.ReadableCount > 0)
            {
                int id = buf.ReadInt32();
                ManagedSingleton<FestiveTaskData>.Ins.SetTaskPrizeStatus(id, true);
            }
            ManagedSingleton<FestiveTaskData>.Ins.GetProrityDay();
            ManagedSingleton<FestiveTaskData>.Ins.CloseThis();
        }



        private void OnGetTaskPrizeErr(ByteBuf buf)
        {
            int err = buf.ReadInt32();
            // Only the six listed codes show a tip. Any other code shows nothing here.
            switch (err)
            {
                case (int)FestiveTaskRequestErr.TaskPrizeIdErr:
                    TipsUtils.ServerErrorCodeOpenTips("无效id，不存在该配置", err);
                    break;
                case (int)FestiveTaskRequestErr.TaskPrizeTieErr:
                    TipsUtils.ServerErrorCodeOpenTips("不在开放时间内", err);
                    break;
                case (int)FestiveTaskRequestErr.TaskPrizeExit:
                    TipsUtils.ServerErrorCodeOpenTips("奖励已领取", err);
                    break;
                case (int)FestiveTaskRequestErr.TaskPrizeFull:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", err);
                    break;
                case (int)FestiveTaskRequestErr.TaskPrizeNotFinish:
                    TipsUtils.ServerErrorCodeOpenTips("目标未完成", err);
                    break;
                case (int)FestiveTaskRequestErr.TaskPrizeNotRepeated:
                    TipsUtils.ServerErrorCodeOpenTips("id重复", err);
                    break;
            }
        }

        private void OnGetScorePrizeOk(ByteBuf buf)
        {
            int timeid = buf.ReadInt32();
            int day = buf.ReadInt32();

            // The server returns the day one-based, matching the day + 1 the requester sends. So
            // day 1 becomes index 0 for both the claim flag and the score entry whose prize is
            // shown.
            ManagedSingleton<FestiveTaskData>.Ins.SetDayPrizeStatus(day - 1, true);
            var info = ManagedSingleton<FestiveTaskData>.Ins.GetScoreInfo(day - 1);
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, info.Prize);

            ManagedSingleton<FestiveTaskData>.Ins.CloseThis();
        }

        private void OnGetScorePrizeErr(ByteBuf buf)
        {
            int err = buf.ReadInt32();
            // Codes not listed fall to a generic tip, so every error here shows a message.
            switch (err)
            {
                case (int)FestiveTaskRequestErr.ScorePrizeTieErr:
                    TipsUtils.ServerErrorCodeOpenTips("不在开放时间内", err);
                    break;
                case (int)FestiveTaskRequestErr.ScorePrizeExit:
                    TipsUtils.ServerErrorCodeOpenTips("奖励已领取", err);
                    break;
                case (int)FestiveTaskRequestErr.ScorePrizeFull:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", err);
                    break;
                case (int)FestiveTaskRequestErr.ScorePrizeNotScore:
                    TipsUtils.ServerErrorCodeOpenTips("积分不足", err);
                    break;
                case (int)FestiveTaskRequestErr.ScorePrizeDayErr:
                    TipsUtils.ServerErrorCodeOpenTips("非法天数", err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("暂时未定义", err);
                    break;
            }
        }

        private void OnProgressChange(ByteBuf buf)
        {
            // After a leading id, the message is a run of (task id, count) pairs up to the end of
            // the buffer. Each pair overwrites that task's stored progress.
            int id = buf.ReadInt32();
            while (buf.ReadableCount > 0)
            {
                int taskid = buf.ReadInt32();
                int count = buf.ReadInt32();
                ManagedSingleton<FestiveTaskData>.Ins.SetProgress(taskid, count);
            }
        }
    }
}
