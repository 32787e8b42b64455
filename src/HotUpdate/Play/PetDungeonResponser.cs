/*
 * Decodes pet dungeon replies on module 77, and OnInit routes each message number to one handler.
 * A successful info reply merges the first PetMountainDB row and three server integers into the
 * shared PetDungeonInfo record, raises the Pet dungeon-get event and calls
 * PetDungeonModule.OnInitialize. Sweep success and battle end each pass one value on through the
 * event module. Error replies read one Int32 code and show a tip; codes the switch does not list
 * go to the generic dungeon error tip.
 */
using System.Linq;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class PetDungeonResponser : BaseResponser
    {
        public override int ModId => 77;

        protected override void OnInit()
        {
            // Message numbers are not registered in numeric order: 2 is the sweep error, 3 the
            // sweep success and 4 the battle end.
            handlers.Add(0, DungeonGetOk);
            handlers.Add(1, DungeonGetErr);
            handlers.Add(4, OnDungeonEnd);
            handlers.Add(3, DungeonSweepOk);
            handlers.Add(2, DungeonSweepErr);
        }

        private void DungeonSweepErr(ByteBuf buf)
        {
            // Sweep errors and info errors use separate code tables, so a code such as 101 gives a
            // different tip in each handler.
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
            // First() throws when the table has no rows, and only the first entry that GetAll
            // returns is used.
            var db = DB.GetAll<PetMountainDB>().First().Value;
            var info = DungeonData.Ins.GetDungeonInfo<PetDungeonInfo>(DungeonId.Pet);
            info.Set(db, VipAttType.AddPetTimes);
            // C# evaluates arguments left to right, so the three Int32 values are read from the
            // buffer in the order that Set receives them.
            info.Set(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
            Event.EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, DungeonId.Pet), null, null);
            // OnInitialize is called only after the record has been filled and the event raised.
            PetDungeonModule.Ins.OnInitialize();
        }

        protected void DungeonGetErr(ByteBuf buf)
        {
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
            // The damage arrives as an Int64 and is forwarded as the event argument without
            // conversion.
            var hurt = SocketByteUtil.ReadInt64(buf);
            Event.EventModule.Ins.TriggerEvent(EventId.Dungeon_Battle_End, null, hurt);
        }
    }

}
