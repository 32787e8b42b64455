/*
 * Routes module 73 replies by sub id. The info reply sets Stage first and then updates each bead,
 * because UpdateInfo builds config ids from Stage. It then registers the red dots, recomputes the
 * stage flags, initializes AwakenModule and raises Awaken_InfoGet. A successful upgrade updates
 * one bead, recomputes the flags and raises Awaken_Upgrade with the type. Error replies read an
 * int32 code and show a tip with it.
 */
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;
using AOT;

namespace HotUpdate.Play
{
    public class AwakenResponser : BaseResponser
    {
        public override int ModId => 73;

        protected override void OnInit()
        {
            base.OnInit();
            handlers.Add(0, OnInfoGetOk);
            handlers.Add(1, OnLevelUpgradeErr);
            handlers.Add(2, OnLevelUpgradeOk);
            handlers.Add(3, OnDungeonEnterErr);
            handlers.Add(4, OnDungeonEnd);
        }

        protected override void OnInitPriority()
        {
            base.OnInitPriority();
            RegisterProtoPriority(2, 2);
        }


        private void OnInfoGetOk(ByteBuf buf)
        {
            AwakenProto args = MessageUtils.DeSerialize<AwakenProto>(buf);

            ManagedSingleton<AwakenData>.Ins.Stage = args.Stage;
            for (int i = 0; i < args.Level.Count; i++)
            {
                // List index 0 is bead type 1. For example, levels [3,5] set type 1 to level 3 and
                // type 2 to level 5.
                ManagedSingleton<AwakenData>.Ins.UpdateInfo(i + 1, args.Level[i]);
            }

            // Registration happens only on the first info reply. Later replies update the same
            // bead objects that the nodes already read.
            ManagedSingleton<AwakenData>.Ins.InitedAllInfo();
            ManagedSingleton<AwakenData>.Ins.JudgeUpStage();
            ManagedSingleton<AwakenModule>.Ins.OnInitialize();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Awaken_InfoGet);
        }

        /// <summary>
        /// Unlisted codes fall to the default tip, which still shows the raw code.
        /// </summary>
        private void OnLevelUpgradeErr(ByteBuf buf)
        {
            int err = SocketByteUtil.ReadInt32(buf);
            switch (err)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("type非法", err);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("已经到达满级了", err);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("未定义的错误类型：", err);
                    break;
            }
        }

        private void OnLevelUpgradeOk(ByteBuf buf)
        {
            int type = SocketByteUtil.ReadInt32(buf);
            int level = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<AwakenData>.Ins.UpdateInfo(type, level);
            ManagedSingleton<AwakenData>.Ins.JudgeUpStage();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Awaken_Upgrade, null, type);
        }

        /// <summary>
        /// Codes outside the two listed ones go to the shared dungeon error tips.
        /// </summary>
        private void OnDungeonEnterErr(ByteBuf buf)
        {
            int err = SocketByteUtil.ReadInt32(buf);
            switch (err)
            {
                case 101:
                    TipsUtils.ServerErrorCodeOpenTips("达到挑战条件", err);
                    break;
                case 102:
                    TipsUtils.ServerErrorCodeOpenTips("已经达到满级了", err);
                    break;
                default:
                    TipsUtils.DungeonErrTips(err);
                    break;
            }
        }

        private void OnDungeonEnd(ByteBuf buf)
        {
        }
    }
}
