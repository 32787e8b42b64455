/*
 * Runs the festive check-in system over socket module 89. FestiveSignModule sets up the data
 * singleton and the responser, sends the first full request, and re-requests after each daily
 * reset while the event lasts. FestiveSignRequester sends sub-message 0 for all data and 1 for a
 * check-in. FestiveSignResponser routes replies by sub-id: 0 rebuilds the day list and flags, 2
 * confirms a check-in and 1 reports an error code. An info reply showing today unsigned queues the
 * check-in window.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Sirenix.OdinInspector;

using Proto;

using AOT;
using System.Linq;
using HotUpdate.Play;
using HotUpdate.UIExtern;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play {
    public class FestiveSignModule : SystemSingleton<FestiveSignModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 130;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            RemoveEventOnDailyResetSystem();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            FinishDBLoaded();
        }

        protected override void FinishDBLoaded()
        {

            // The responser and the data singleton are set up before GetBoonAll sends, so the
            // reply has a handler and an initialized object to fill.
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, OnDailyResetSystem);
            Singleton<SocketModule>.Ins.AddResponser<FestiveSignResponser>();
            ManagedSingleton<FestiveSignData>.Ins.Initialize();
            BaseRequester<FestiveSignRequester>.Ins.GetBoonAll();
        }

        protected override void OnDailyResetSystem()
        {
            // Past EndTime a reset no longer asks the server; before it, each reset reloads status
            // for the new day.
            if(AOT.Singleton<ServerTime>.Ins.Time < ManagedSingleton<FestiveSignData>.Ins.EndTime)
            BaseRequester<FestiveSignRequester>.Ins.GetBoonAll();
        }
    }

    public class FestiveSignRequester : BaseRequester<FestiveSignRequester>
    {
        /// <summary>
        /// Matches FestiveSignResponser.ModId, which receives the replies.
        /// </summary>
        readonly int ModId = 89;
        public void GetBoonAll()
        {
            InitSendBuf(ModId, 0);
            DoSend(false);
        }

        public void ReqDailyCheckIn(int id,int day,bool isAuto = false)
        {
            // Only id goes on the wire; success returns as sub-id 2 and failure as sub-id 1.
            InitSendBuf(ModId, 1).WriteInt32(id);
            DoSend(false);
        }
    }

    public class FestiveSignResponser : BaseResponser
    {
        public override int ModId { get { return 89; } }
        /// <summary>
        /// Cleared by the first reply that reaches the status check, so only that reply uses the
        /// enter-game trigger; later ones open the window through the queue.
        /// </summary>
        private bool isFirst = true;
        protected override void OnInit()
        {
            handlers.Add(0, OnWelfareInfoGetOk);
            handlers.Add(2, OnDailySignPrizeGetOK);
            handlers.Add(1, OnDailySignPrizeGetError);
        }

        private void OnWelfareInfoGetOk(ByteBuf buf)
        {
            // Each pass reads one record: a FestivalSigninProto, start and end times as Int64, a
            // config count, and for each config its id, day, prize1 and a counted list of strings.
            // Clear runs per record, so with several records only the last one's days remain.
            while (buf.ReadableCount > 0)
            {
                FestivalSigninProto proto = MessageUtils.DeSerialize<FestivalSigninProto>(buf);
                long starttime = buf.ReadInt64();
                long endtime = buf.ReadInt64();

                ManagedSingleton<FestiveSignData>.Ins.StratTime = starttime;
                ManagedSingleton<FestiveSignData>.Ins.EndTime = endtime;
                ManagedSingleton<FestiveSignData>.Ins.Clear();

                int cfgDataCount = buf.ReadInt32();
                for (int i = 0; i < cfgDataCount; i++)
                {
                    FestiveSignBaseInfo info = new FestiveSignBaseInfo();

                    info.Id = buf.ReadInt32();
                    info.day = buf.ReadInt32();
                    info.prize1 = MessageUtils.DeSerialize<PrizeProto>(buf);
                    int paramData = buf.ReadInt32();
                    for (int j = 0; j < paramData; j++)
                    {
                        info.param.Add(buf.ReadString());  
                    }
                    ManagedSingleton<FestiveSignData>.Ins.SignAdd(info);
                }


                // Without a proto, or with system 130 closed, the day list is still replaced but
                // signedDay, Status and the today flag keep their old values and no window opens.
                if (proto != null && Singleton<SystemOpener>.Ins.IsOpened(130))
                {
                    // PrizeStatus bytes become one bool per day, which SetTodaySignStatus reads at
                    // index signedDay - 1.
                    bool[] suc = BitUtil.GetByteStatus(proto.PrizeStatus.ToArray());
                    ManagedSingleton<FestiveSignData>.Ins.SetBaseData(proto.Id, proto.SignedDay,suc);
                    ManagedSingleton<FestiveSignData>.Ins.SetTodaySignStatus();
                    if (!ManagedSingleton<FestiveSignData>.Ins.TodaySignStatu)
                    {
                        if (isFirst)
                        {
                            isFirst = false;
                            Singleton<GameStateModule>.Ins.AddEnterGameTriggerLogic(EnterGameTriggerLogicType.FestiveSignCheckIn, () =>
                            {
                                WindowManager.Ins.Open<FestiveSignMainWindow>();
                            });
                        }
                        else
                        {
                            // Later replies, such as one after a daily reset, go through
                            // QueueWindowModule instead of the enter-game trigger.
                            Singleton<QueueWindowModule>.Ins.OpenWindowByQueue<FestiveSignMainWindow>(() =>
                            {
                                WindowManager.Ins.Open<FestiveSignMainWindow>();
                            });
                        }
                    }
                    else
                    {
                        isFirst = false;
                    }

                    Singleton<EventModule>.Ins.TriggerEvent(EventId.FESTIVESIGN_Refresh);
                }
            }

            // Runs after the whole buffer is read, whether or not any status was applied.
            ManagedSingleton<FestiveSignModule>.Ins.OnInitialize();
        }

        private void OnDailySignPrizeGetOK(ByteBuf buf)
        {
            int id = buf.ReadInt32();
            // Data updates before FESTIVESIGN_OK fires, so listeners and the HD node see the
            // claimed flags and signed state; the window then closes and a success tip shows.
            ManagedSingleton<FestiveSignData>.Ins.SignedOKFefreshData();

            Singleton<EventModule>.Ins.TriggerEvent(EventId.FESTIVESIGN_OK);
            WindowManager.Ins.Close<FestiveSignMainWindow>();
            TipsUtils.OpenTips(Lang.Ins.Get("签到成功"));
        }

        private void OnDailySignPrizeGetError(ByteBuf buf)
        {
            int errcode = buf.ReadInt32();
            // Codes 1 to 5 each show a server-error tip with their own message; any other code
            // shows nothing.
            switch (errcode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", errcode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("节日签到配置id非法", errcode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不在活动时间内", errcode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("奖励已领取", errcode);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", errcode);
                    break;
                default:
                    break;
            }
        }

        //领取等级奖励成功
        private void OnLevelRewardGetOK(ByteBuf buf)
        {
            int prizeid = buf.ReadInt32();            
        }

        private void OnLevelRewardGetError(ByteBuf buf)
        {
            int errcode = buf.ReadInt32();
            switch (errcode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("无效id", errcode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("您的等级不足，无法领奖", errcode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("您已领奖，无法重复领取", errcode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("您的背包空间不足，无法领奖", errcode);
                    break;
                default:
                    // Unlike the check-in error handler, an unknown code here still shows a tip
                    // carrying the code.
                    TipsUtils.ServerErrorCodeOpenTips("等级奖励领取失败，未定义的错误码：", errcode);
                    break;
            }
        }
        //领取在线奖励成功
        private void OnOnlineRewardGetOK(ByteBuf buf)
        {
            int prizeid = buf.ReadInt32();            
        }

        private void OnOnlineRewardGetError(ByteBuf buf)
        {
            int errcode = buf.ReadInt32();
            // Codes 1 to 4 show their own tip; any other code shows nothing.
            switch (errcode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("无效id", errcode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("您的在线时长不足，无法领奖", errcode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("您已领奖，无法重复领取", errcode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("您的背包空间不足，无法领奖", errcode);
                    break;
              
                default:
                    break;
            }
        }
    }

}
