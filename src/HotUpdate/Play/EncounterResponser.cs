/*
 * Handles module 84 replies and forwards them to EncounterData and EncounterModule. Sub ids map as
 * follows: 0 is the current encounter info, 1 a start error, 2 a start success and 3 the dungeon
 * clear prize. Each handler reads fields in the fixed order the server writes them, so the read
 * sequence must not change.
 */
using AOT;
using Google.Protobuf.Collections;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class EncounterResponser : BaseResponser
    {
        public override int ModId => 84;

        protected override void OnInit()
        {
            handlers.Add(0, OnAdventureInfoGetOk);
            handlers.Add(1, OnAdventureStartErr);
            handlers.Add(2, OnAdventureStartOk);
            handlers.Add(3, OnAdventureDungeonEnd);
        }

        protected override void OnInitPriority()
        {
            base.OnInitPriority();
            //需要场景和NPC信息，如果比他们慢，会进行重新初始化，会覆盖数据
            RegisterProtoPriority(3, 2);
        }
        /// <summary>
        /// 返回探险信息
        /// </summary>
        /// <param name="buf"></param>
        private void OnAdventureInfoGetOk(ByteBuf buf)
        {
            // The order is int type, int adventure id, long end time. After they are stored,
            // OnInitialize refreshes the module's icon.
            int type = SocketByteUtil.ReadInt32(buf);
            int adventureId = SocketByteUtil.ReadInt32(buf);
            long endTime = SocketByteUtil.ReadInt64(buf);
            ManagedSingleton<EncounterData>.Ins.SetCurEncounterInfo((EncounterType)type, adventureId, endTime);
            ManagedSingleton<EncounterModule>.Ins.OnInitialize();
        }

        /// <summary>
        /// 探险请求错误
        /// </summary>
        /// <param name="buf"></param>
        private void OnAdventureStartErr(ByteBuf buf)
        {
            int errorCode = SocketByteUtil.ReadInt32(buf);
            // Codes 18 and 101 get their own tips, and 18 also shows a localized popup; every
            // other code goes to the shared dungeon error tips.
            switch (errorCode)
            {
                case 18:
                    {
                        TipsUtils.ServerErrorCodeOpenTips("切换场景中", errorCode);
                        TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("切换场景中"));
                        break;
                    }
                case 101:
                    {
                        TipsUtils.ServerErrorCodeOpenTips("没有奇遇", errorCode);
                        break;
                    }
                default:
                    {
                        TipsUtils.DungeonErrTips(errorCode);
                        break;
                    }
            }
        }

        /// <summary>
        /// 开始探险
        /// </summary>
        /// <param name="buf"></param>
        private void OnAdventureStartOk(ByteBuf buf)
        {
            int type = SocketByteUtil.ReadInt32(buf);
            int id = SocketByteUtil.ReadInt32(buf);
            // StartEncounter marks the encounter started and raises AdventureEnd, which closes the
            // icon.
            ManagedSingleton<EncounterData>.Ins.StartEncounter((EncounterType)type, id);
        }

        /// <summary>
        /// 探险副本通关完毕
        /// </summary>
        /// <param name="buf"></param>
        private void OnAdventureDungeonEnd(ByteBuf buf)
        {
            Proto.PrizeProto prize = MessageUtils.DeSerialize<Proto.PrizeProto>(buf);
            // The prize waits on the current encounter's dungeon info until GetPrize takes it, and
            // Encounter_DungeonEnd then tells listeners it is ready.
            ManagedSingleton<EncounterData>.Ins.GetCurInfo().DungeonInfo.PrizeProto = prize;
            Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(EventId.Encounter_DungeonEnd);
        }
    }

}
