/*
 * Relays limited-prize activity messages to LimitPrizeManager. Start and shutdown carry repeated
 * pairs of schedule id and limit id, read until the buffer is empty. Hot-point load carries a
 * single limit id.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.UI;
using Proto;

namespace HotUpdate.Play
{
    public class LimitPrizeResponster : BaseResponser
    {
        public override int ModId => (int)ModuleConst.LimitPrize;

        protected override void OnInit()
        {
            // Base setup runs before the three command handlers are added.
            base.OnInit();
            handlers.Add((int)LimitPrizeCmdConst.StartUp, OnLimitPrizeStart);
            handlers.Add((int)LimitPrizeCmdConst.HotPointLoad, OnHotLoaded);
            handlers.Add((int)LimitPrizeCmdConst.Shutdown, OnLimitPrizeEnd);
        }

        /// <summary>
        /// 服务器发来开启限时奖活动协议
        /// </summary>
        private void OnLimitPrizeStart(ByteBuf buf)
        {
            while (buf.ReadableCount > 0)
            {
                // Pairs arrive with the schedule id first, but the manager takes the limit id
                // first, so the two arguments must not be swapped.
                var scheduleId = buf.ReadInt32();
                var limitId = buf.ReadInt32();
                Singleton<LimitPrizeManager>.Ins.TriggerLimitPrizeStart(limitId, scheduleId);
            }
        }

        private void OnHotLoaded(ByteBuf buf)
        {
            var limitId = buf.ReadInt32();
            Singleton<LimitPrizeManager>.Ins.TriggerLimitPrizeUpdate(limitId);
        }

        /// <summary>
        /// 服务器发来关闭限时奖活动协议
        /// </summary>
        private void OnLimitPrizeEnd(ByteBuf buf)
        {
            while (buf.ReadableCount > 0)
            {
                // Uses the same pair layout and argument order as the start message.
                var scheduleId = buf.ReadInt32();
                var limitId = buf.ReadInt32();
                Singleton<LimitPrizeManager>.Ins.TriggerLimitPrizeEnd(limitId, scheduleId);
            }
        }
    }
}
