/*
 * Decodes the server's replies for the Boon module. OnInit maps each reply sub-command to one
 * handler. The full-info reply stores the daily check-in state in DailyCheckInData and decides
 * whether to pop up the check-in window. The isFirst field makes the first such reply wait for
 * game entry, while later replies go through the window queue. A check-in success records the
 * prize and closes the window. Each error reply reads an int code and shows a matching tip.
 */
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.Socket;
using HotUpdate.UI;
using Proto;
using AOT;

namespace HotUpdate.Play
{
    public class BoonResponser : BaseResponser
    {
        public override int ModId
        {
            get
            {
                return (int)Cmd.Boon;
            }
        }

        protected override void OnInit()
        {
            // Check-in, level reward and online reward each have an Ok and an Error reply, and
            // full info has only an Ok reply.
            this.handlers.Add((int)Cmd.BoonSub.GetBoonAllOk, OnWelfareInfoGetOk);
            this.handlers.Add((int)Cmd.BoonSub.DailyCheckInOk, OnDailySignPrizeGetOK);
            this.handlers.Add((int)Cmd.BoonSub.DailyCheckInError, OnDailySignPrizeGetError);
            this.handlers.Add((int)Cmd.BoonSub.GetLevelRewardOk, OnLevelRewardGetOK);
            this.handlers.Add((int)Cmd.BoonSub.GetLevelRewardError, OnLevelRewardGetError);
            this.handlers.Add((int)Cmd.BoonSub.GetOnlineRewardOk, OnOnlineRewardGetOK);
            this.handlers.Add((int)Cmd.BoonSub.GetOnlineRewardError, OnOnlineRewardGetError);
        }

        /// <summary>
        /// Stays true until a full-info reply arrives while the check-in system is open. Replies
        /// that arrive while the system is closed leave it unchanged.
        /// </summary>
        private bool isFirst = true;
        private void OnWelfareInfoGetOk(ByteBuf buf)
        {
            // The player id comes before the proto in the payload, so it is read first to move the
            // buffer to the start of the proto.
            long playerId = SocketByteUtil.ReadInt64(buf);
            BoonProto proto = MessageUtils.DeSerialize<BoonProto>(buf);
            if(null != proto)
            {
                // While the system is closed, the server data is dropped and neither the refresh
                // event nor the window is triggered.
                if (Singleton<SystemOpener>.Ins.IsOpened((int)SystemConst.Big.DailyCheckIn))
                {
                    ManagedSingleton<DailyCheckInData>.Ins.SetBaseData(proto.Loop, proto.Group, proto.SigninDay);
                    ManagedSingleton<DailyCheckInData>.Ins.SetTodaySignStatus(proto.TodaySignStatus);
                    if (!proto.TodaySignStatus)
                    {
                        // The first unsigned reply registers the window as a trigger that runs on
                        // entering the game. Later unsigned replies, such as the one
                        // DailyCheckInModule requests after a daily reset, queue the window behind
                        // other pop-ups.
                        if(isFirst)
                        {
                            isFirst = false;
                            Singleton<GameStateModule>.Ins.AddEnterGameTriggerLogic(EnterGameTriggerLogicType.DailyCheckIn, () =>
                            {
                                Singleton<WindowManager>.Ins.Open<DailyCheckInWindow>(UIRootType.PopUI);
                            });
                        }
                        else
                        {
                            Singleton<QueueWindowModule>.Ins.OpenWindowByQueue<DailyCheckInWindow>(() =>
                            {
                                Singleton<WindowManager>.Ins.Open<DailyCheckInWindow>(UIRootType.PopUI);
                            });
                        }
                        
                    }
                    else
                    {
                        // If today is already signed on the first reply, clearing isFirst here
                        // sends any later unsigned reply through the queue.
                        isFirst = false;
                    }
                    // Raised only after the loop, group, day and signed flag are stored, so
                    // listeners read the new values.
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.DailyCheckIn_Refresh);
                }
            }

            // Runs on every full-info reply, including when the proto is null or the system is
            // closed.
            ManagedSingleton<DailyCheckInModule>.Ins.OnInitialize();
        }

        private void OnDailySignPrizeGetOK(ByteBuf buf)
        {
            // SetDailySignPrizeGetOK marks today signed and opens the prize window before the
            // check-in window closes and the success tip shows.
            ManagedSingleton<DailyCheckInData>.Ins.SetDailySignPrizeGetOK(MessageUtils.DeSerialize<PrizeProto>(buf));
            Singleton<WindowManager>.Ins.Close<DailyCheckInWindow>(true);
            TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("签到成功"));
        }

        private void OnDailySignPrizeGetError(ByteBuf buf)
        {
            // Only codes 1 and 2 have a tip here, and this switch has no default branch.
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("您已领奖，无法重复领取", errorCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("您的背包空间不足，无法领奖", errorCode);
                    break;
            }
        }

        private void OnLevelRewardGetOK(ByteBuf buf)
        {
            int id = SocketByteUtil.ReadInt32(buf);
        }

        private void OnLevelRewardGetError(ByteBuf buf)
        {
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("无效id", errorCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("您的等级不足，无法领奖", errorCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("您已领奖，无法重复领取", errorCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("您的背包空间不足，无法领奖", errorCode);
                    break;
                default:
                    // An unknown code falls to this generic tip, which is passed the code.
                    TipsUtils.ServerErrorCodeOpenTips("等级奖励领取失败，未定义的错误码：", errorCode);
                    break;
            }
        }

        private void OnOnlineRewardGetOK(ByteBuf buf)
        {
            int index = SocketByteUtil.ReadInt32(buf);
        }

        private void OnOnlineRewardGetError(ByteBuf buf)
        {
            // Codes 1 to 4 get tips here, and this switch has no default branch.
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("无效id", errorCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("您的在线时长不足，无法领奖", errorCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("您已领奖，无法重复领取", errorCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("您的背包空间不足，无法领奖", errorCode);
                    break;
            }
        }
    }
}
