/*
 * Turns server messages for module 29 into updates on the SevenDayData singleton: OnInit maps each
 * message id to a handler, and each handler parses its ByteBuf and writes score, task progress or
 * claim flags. The full info reply is a protobuf message, while claim replies, error codes and
 * progress pushes are plain 32-bit ints, read until the buffer is empty. Claim messages come in
 * pairs, an even id for success and the odd id just below it for the error code. The info handler
 * and both claim-success handlers end with CloseThis; the progress handler does not.
 */
using Google.Protobuf;
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SevenDayResponser : BaseResponser
    {
        public override int ModId => 29;

        protected override void OnInit()
        {
            base.OnInit();
            // 请求周目标信息返回
            handlers.Add(0, OnGetInfo);

            // 领取成长任务奖励
            handlers.Add(2, OnGetTaskPrizeOk);
            handlers.Add(1, OnGetTaskPrizeErr);

            // 领取进击积分奖励
            handlers.Add(4, OnGetScorePrizeOk);
            handlers.Add(3, OnGetScorePrizeErr);

            // 任务进度变化
            handlers.Add(5, OnProgressChange);
        }

        private void OnGetInfo(ByteBuf buf)
        {
            // Open date, score, progress and task claim flags are all written before GetProrityDay
            // runs, and score-prize flags and kill counts after it.
            GrowthTargetProto info = MessageUtils.DeSerialize<GrowthTargetProto>(buf);

            // 开放时间
            ManagedSingleton<SevenDayData>.Ins.SetOpenDate(info.OpenTime);

            // 当前分数
            ManagedSingleton<SevenDayData>.Ins.CurScore = info.Score;

            // 任务目标任务进度
            for (int i = 0; i < info.TargetProgresses.Count; i++)
            {
                // Progress is stored by list position: entry 0 of TargetProgresses fills slot 0,
                // entry 1 fills slot 1, and so on.
                ManagedSingleton<SevenDayData>.Ins.SetProgress(i, info.TargetProgresses[i]);
            }

            // 奖励领取状态
            bool[] vs = BitUtil.GetByteStatus(info.TaskPrizeStatus.ToByteArray());
            
            for (int i = 0; i < vs.Length; i++)
            {
                ManagedSingleton<SevenDayData>.Ins.SetTaskPrizeStatus(i, vs[i]);
            }
            
            //初始默认显示第一条未领取或者未达成的进度
            ManagedSingleton<SevenDayData>.Ins.GetProrityDay();

            //积分奖励领取状态

            bool[] vs2 = BitUtil.GetByteStatus(info.ScorePrizeStatus.ToByteArray());

            // This loop runs to DAYCOUNT and skips indices past vs2, so only min(DAYCOUNT,
            // vs2.Length) days are set. With DAYCOUNT 7 and 16 flags, days 0 to 6 are set and
            // flags 7 to 15 are ignored; with 4 flags, days 4 to 6 keep their previous state.
            for (int i = 0; i < ManagedSingleton<SevenDayData>.Ins.DAYCOUNT; i++)
            {
                if (i < vs2.Length)
                    ManagedSingleton<SevenDayData>.Ins.SetDayPrizeStatus(i, vs2[i]);                
            }

            //获取累计击杀O次任务数据
            ManagedSingleton<SevenDayData>.Ins.GetListenKillCount();

            ManagedSingleton<SevenDayModule>.Ins.OnInitialize();
            ManagedSingleton<SevenDayData>.Ins.CloseThis();
        }

        private void OnGetTaskPrizeOk(ByteBuf buf)
        {
            // The payload is the new total score followed by the ids of the prizes just claimed,
            // each a 32-bit int. The loop consumes ints until none are left, so a reply holding
            // only the score marks nothing as claimed.
            int score = SocketByteUtil.ReadInt32(buf);

            // 当前分数
            ManagedSingleton<SevenDayData>.Ins.CurScore = score;

            while (buf.ReadableCount > 0)
            {
                int id = SocketByteUtil.ReadInt32(buf);

                // 已领取
                ManagedSingleton<SevenDayData>.Ins.SetTaskPrizeStatus(id, true);
            }

            ManagedSingleton<SevenDayData>.Ins.GetProrityDay();
            ManagedSingleton<SevenDayData>.Ins.CloseThis();
        }

        private void OnGetTaskPrizeErr(ByteBuf buf)
        {
            // Both error replies carry one int code. Codes 1 to 5 map to tip texts (outside open
            // time, already claimed, bag full, task unfinished, invalid day), and any other code
            // shows the not-yet-defined text.
            int code = SocketByteUtil.ReadInt32(buf);

            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("不在开放时间内", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("当前任务节点奖励已领取，无法重复领取", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", code);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("当前任务未完成，无法领取奖励", code);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("非法天数", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("暂时未定义", code);
                    break;
            }
        }

        private void OnGetScorePrizeOk(ByteBuf buf)
        {        
            int score = SocketByteUtil.ReadInt32(buf);
            // The reply value is one-based while day prize slots are zero-based, so a reply of 3
            // marks slot 2. Score is not updated on this path.
            ManagedSingleton<SevenDayData>.Ins.SetDayPrizeStatus(score - 1, true);
            ManagedSingleton<SevenDayData>.Ins.CloseThis();
        }

        /// <summary>
        /// Uses the same code-to-text table as OnGetTaskPrizeErr.
        /// </summary>
        private void OnGetScorePrizeErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);

            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("不在开放时间内", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("当前任务节点奖励已领取，无法重复领取", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", code);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("当前任务未完成，无法领取奖励", code);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("非法天数", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("暂时未定义", code);
                    break;
            }
        }

        private void OnProgressChange(ByteBuf buf)
        {
            // Each update is an index and progress pair of ints, read until the buffer is empty.
            // Unlike the success handlers above, it calls neither CloseThis nor GetProrityDay.
            while (buf.ReadableCount > 0)
            {
                int idx = SocketByteUtil.ReadInt32(buf);
                int pro = SocketByteUtil.ReadInt32(buf);

                // 进度变化
                ManagedSingleton<SevenDayData>.Ins.SetProgress(idx, pro);
            }
        }
    }
}
