/*
 * Decodes rune dungeon replies on module 60. OnInit maps five message numbers to their handlers. A
 * state reply combines the first RuneMountainDB row and the VIP bonus type with three server
 * integers in RuneDungeonInfo. It then raises the Rune dungeon-get event and calls
 * RuneDungeonModule.OnInitialize. Sweep success forwards the swept level and battle end forwards
 * the damage. Both error handlers read one Int32 code, and any code without a case falls back to
 * DungeonErrTips.
 */
using System.Linq;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class RuneDungeonResponser : BaseResponser
    {
        public override int ModId => 60;

        protected override void OnInit()
        {
            // Numbers 2 and 3 are the sweep error and sweep success replies, and 4 is the battle
            // end.
            handlers.Add(0, DungeonGetOk);
            handlers.Add(1, DungeonGetErr);
            handlers.Add(4, OnDungeonEnd);
            handlers.Add(3, DungeonSweepOk);
            handlers.Add(2, DungeonSweepErr);
        }

        private void DungeonSweepErr(ByteBuf buf)
        {
            // Sweep errors have their own code table, 101 to 106, separate from the info error
            // codes below.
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
            // The swept level is the only payload, and it is passed as the event argument.
            var lv = SocketByteUtil.ReadInt32(buf);
            Event.EventModule.Ins.TriggerEvent(EventId.Dungeon_Sweep_Ok, null, lv);
        }

        protected void DungeonGetOk(ByteBuf buf)
        {
            // An empty RuneMountainDB table makes First() throw, so the table must be loaded
            // before this reply is handled.
            var db = DB.GetAll<RuneMountainDB>().First().Value;
            var info = DungeonData.Ins.GetDungeonInfo<RuneDungeonInfo>(DungeonId.Rune);
            info.Set(db, VipAttType.AddRuneTimes);
            // The three Int32 reads happen left to right, matching the order of Set's parameters.
            info.Set(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
            Event.EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, DungeonId.Rune), null, null);
            // The module is initialised only after the record is filled and listeners have been
            // notified.
            RuneDungeonModule.Ins.OnInitialize();
        }

        protected void DungeonGetErr(ByteBuf buf)
        {
            // This table covers 104 and 105 in addition to the 101 to 103 codes that the pet,
            // silver and spell info handlers share.
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 101: TipsUtils.ServerErrorCodeOpenTips("副本可升级", errCode); break;
                case 102: TipsUtils.ServerErrorCodeOpenTips("今日挑战次数已用完", errCode); break;
                case 103: TipsUtils.ServerErrorCodeOpenTips("条件不足", errCode); break;
                case 104: TipsUtils.ServerErrorCodeOpenTips("达到最大挑战次数", errCode); break;
                case 105: TipsUtils.ServerErrorCodeOpenTips("无权限", errCode); break;
                default: TipsUtils.DungeonErrTips(errCode); break;
            }
        }

        protected void OnDungeonEnd(ByteBuf buf)
        {
            // The damage is read as an Int64 and passed to listeners unchanged.
            var hurt = SocketByteUtil.ReadInt64(buf);
            Event.EventModule.Ins.TriggerEvent(EventId.Dungeon_Battle_End, null, hurt);
        }
    }
}
