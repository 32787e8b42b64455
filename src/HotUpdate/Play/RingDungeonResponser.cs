/*
 * Decodes ring dungeon replies on module 64, the same module that RingDungeonRequester sends on.
 * The state reply and the battle-end reply both write into one RingDungeonInfo that is cached when
 * OnInit runs. Error replies map each code to a tip.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class RingDungeonResponser : BaseResponser
    {
        public override int ModId => 64;
        /// <summary>
        /// This field is fetched once in OnInit, so the Ring record must already exist in
        /// DungeonData when this responser initialises.
        /// </summary>
        private RingDungeonInfo info;

        protected override void OnInit()
        {
            info = DungeonData.Ins.GetDungeonInfo<RingDungeonInfo>(DungeonId.Ring);
            handlers.Add(0, DungeonGetOk);
            handlers.Add(1, DungeonGetErr);
            handlers.Add(2, OnDungeonEnd);
        }

        protected void DungeonGetOk(ByteBuf buf)
        {
            // Arguments are read left to right: three Int32 values, a BigInt, one more Int32 and
            // then an Int64. Changing the argument order changes how the bytes are decoded.
            info.Set(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf), BigInt.Decode(buf), SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt64(buf));
            Event.EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, DungeonId.Ring), null, null);

            RingDungeonModule.Ins.OnInitialize();
        }

        protected void DungeonGetErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);

            switch (errCode)
            {
                case 104: TipsUtils.ServerErrorCodeOpenTips("达到最大挑战次数", errCode); break;
                case 105: TipsUtils.ServerErrorCodeOpenTips("请先上阵古神", errCode); break;
                case 106: TipsUtils.ServerErrorCodeOpenTips("禁止出战演员职业", errCode); break;
                case 107: TipsUtils.ServerErrorCodeOpenTips("禁止出战五行属性演员", errCode); break;
                default: TipsUtils.DungeonErrTips(errCode); break;
            }
        }

        protected void OnDungeonEnd(ByteBuf buf)
        {
            // The Int64 must be read before the BigInt, because both come from the same buffer in
            // sequence.
            var hurt = SocketByteUtil.ReadInt64(buf);
            // The decoded total is stored on the cached record, while only the Int64 damage
            // travels with the event.
            info.CurHurt = BigInt.Decode(buf);
            Event.EventModule.Ins.TriggerEvent(EventId.Dungeon_Battle_End, null, hurt);
        }
    }
}
