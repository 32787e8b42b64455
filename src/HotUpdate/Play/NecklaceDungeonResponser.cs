/*
 * Handles necklace dungeon replies, with OnInit mapping each reply type to a handler. The info
 * reply fills the shared necklace info object from the first config row and three server ints,
 * then raises the dungeon-loaded event and initializes the module. Sweep success and the start
 * broadcast both store a decoded prize on that same info object. Error replies show one tip per
 * known code.
 */
using AOT;
using Proto;
using System.Linq;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class NecklaceDungeonResponser : BaseResponser
    {
        public override int ModId { get { return (int)ProtoIDDungeon.Proto_NecklaceId; } }
        protected override void OnInit()
        {
            handlers.Add((int)ProtoTypeNecklace.Proto_NecklaceGetOk, NecklaceDungeonGetOk);
            handlers.Add((int)ProtoTypeNecklace.Proto_NecklaceEnterErr, DungeonEnterErr);
            handlers.Add((int)ProtoTypeNecklace.Proto_NecklaceSweepErr, DungeonSweepErr);
            handlers.Add((int)ProtoTypeNecklace.Proto_NecklaceSweepOk, DungeonSweepOk);
            handlers.Add((int)ProtoTypeNecklace.Proto_NecklaceStartBroadcast, DungeonEnd);
        }

        private void NecklaceDungeonGetOk(ByteBuf buf)
        {
            // Uses the first entry of the config table. First throws if the table is empty.
            var data = DB.GetAll<NecklaceMountainDB>().First().Value;
            NecklaceDungeonInfo info = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<NecklaceDungeonInfo>((int)DungeonType.Necklace);
            // This Set overload takes the config row and a VIP attribute type. The next overload
            // takes the three server counters.
            info.Set(data, VipAttType.AddNecklaceTimes);
            // The three ints are read left to right, matching their wire order.
            info.Set((int)SocketByteUtil.ReadInt32(buf), (int)SocketByteUtil.ReadInt32(buf), (int)SocketByteUtil.ReadInt32(buf));
            // Raised after both Set calls, so listeners see config and server values together.
            Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, (int)DungeonType.Necklace));
            ManagedSingleton<NecklaceDungeonModule>.Ins.OnInitialize();
        }

        private void DungeonEnterErr(ByteBuf buf)
        {
            var errorCode = (int)SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case 101:
                    TipsUtils.ServerErrorCodeOpenTips("副本可升级", errorCode);
                    break;
                case 102:
                    TipsUtils.ServerErrorCodeOpenTips("今日挑战次数已用完", errorCode);
                    break;
                case 103:
                    TipsUtils.ServerErrorCodeOpenTips("条件不足", errorCode);
                    break;
                default:
                    TipsUtils.DungeonErrTips(errorCode);
                    break;
            }
        }

        private void DungeonSweepErr(ByteBuf buf)
        {
            var errorCode = (int)SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                // Here 101 means an invalid level, unlike the enter-error table, where 101 has
                // another meaning.
                case 101:
                    TipsUtils.ServerErrorCodeOpenTips("等级非法", errorCode);
                    break;
                case 102:
                    TipsUtils.ServerErrorCodeOpenTips("没有挑战次数", errorCode);
                    break;
                case 103:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", errorCode);
                    break;
                case 104:
                    TipsUtils.ServerErrorCodeOpenTips("达到最大挑战次数", errorCode);
                    break;
                case 105:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", errorCode);
                    break;
                case 106:
                    TipsUtils.ServerErrorCodeOpenTips("无权限", errorCode);
                    break;
                default:
                    TipsUtils.DungeonErrTips(errorCode);
                    break;
            }
        }

        private void DungeonSweepOk(ByteBuf buf)
        {
            // Reply layout is the swept level as a 32-bit int followed by a serialized prize. The
            // level is passed on as the event argument.
            var lv = (int)SocketByteUtil.ReadInt32(buf);
            var prize = MessageUtils.DeSerialize<PrizeProto>(buf);
            // Stored before the event fires, so handlers can read the prize from the info object.
            ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<NecklaceDungeonInfo>((int)DungeonType.Necklace).PrizeProto = prize;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungeon_Sweep_Ok, null, lv);
        }


        public void DungeonEnd(ByteBuf buf)
        {
            // The prize follows a leading 64-bit value, which has to be consumed first to reach
            // it.
            long time = SocketByteUtil.ReadInt64(buf);
            PrizeProto prize = MessageUtils.DeSerialize<PrizeProto>(buf);
            // Unlike sweep success, no event is raised; the prize simply overwrites the stored
            // one.
            ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<NecklaceDungeonInfo>((int)DungeonType.Necklace).PrizeProto = prize;
        }
    }
}
