/*
 * Decodes silver dungeon replies on module 27, pairing with SilverDungeonRequester despite the
 * different class name. A successful info reply fills SilverDungeonInfo from the first
 * SilverMountainDB row, the silver VIP bonus type and three server integers. It then raises the
 * Silver dungeon-get event and initialises SilverDungeonModule. The sweep and battle-end replies
 * forward one value each through the event module. Error codes without a case fall to
 * DungeonErrTips.
 */
using System.Linq;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class SilverMountainResponser : BaseResponser
    {
        public override int ModId => 27;

        protected override void OnInit()
        {
            // The registration order differs from the message numbers: 2 is the sweep error, 3 the
            // sweep success and 4 the battle end.
            handlers.Add(0, DungeonGetOk);
            handlers.Add(1, DungeonGetErr);
            handlers.Add(4, OnDungeonEnd);
            handlers.Add(3, DungeonSweepOk);
            handlers.Add(2, DungeonSweepErr);
        }

        private void DungeonSweepErr(ByteBuf buf)
        {
            // Codes 101 to 106 here describe sweep failures. The same numbers mean different
            // things in DungeonGetErr.
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 101: TipsUtils.ServerErrorCodeOpenTips("等级非法", errCode); break;
                case 102: TipsUtils.ServerErrorCodeOpenTips("没有挑战次数", errCode); break;
                case 103: TipsUtils.ServerErrorCodeOpenTips("消耗不足", errCode); break;
                case 104: TipsUtils.ServerErrorCodeOpenTips("达到最大挑战次数", errCode); break;
                case 105: TipsUtils.ServerErrorCodeOpenTips("背包已满", errCode); break;
                case 106: TipsUtils.ServerErrorCodeOpenTips("无权限", errCode); break;
                default: TipsUtils.DungeonErrTips(errCode); break;
            }
        }

        private void DungeonSweepOk(ByteBuf buf)
        {
            var lv = SocketByteUtil.ReadInt32(buf);
            Event.EventModule.Ins.TriggerEvent(EventId.Dungeon_Sweep_Ok, null, lv);
        }

        protected void DungeonGetOk(ByteBuf buf)
        {
            // First() throws on an empty table, and with several rows only the first entry
            // returned by GetAll is used.
            var db = DB.GetAll<SilverMountainDB>().First().Value;
            var info = DungeonData.Ins.GetDungeonInfo<SilverDungeonInfo>(DungeonId.Silver);
            info.Set(db, VipAttType.AddSilverTimes);
            // Because arguments are evaluated left to right, the three Int32 reads follow the
            // order of Set's parameters.
            info.Set(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
            Event.EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, DungeonId.Silver), null, null);
            // OnInitialize runs only after the record has been updated and the event raised.
            SilverDungeonModule.Ins.OnInitialize();
        }

        protected void DungeonGetErr(ByteBuf buf)
        {
            // Only 101 to 103 have specific tips here; every other code goes to the shared dungeon
            // error tip.
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 101: TipsUtils.ServerErrorCodeOpenTips("副本可升级", errCode); break;
                case 102: TipsUtils.ServerErrorCodeOpenTips("今日挑战次数已用完", errCode); break;
                case 103: TipsUtils.ServerErrorCodeOpenTips("条件不足", errCode); break;
                default: TipsUtils.DungeonErrTips(errCode); break;
            }
        }

        protected void OnDungeonEnd(ByteBuf buf)
        {
            // The Int64 damage is forwarded unchanged as the event argument.
            var hurt = SocketByteUtil.ReadInt64(buf);
            Event.EventModule.Ins.TriggerEvent(EventId.Dungeon_Battle_End, null, hurt);
        }
    }
}
