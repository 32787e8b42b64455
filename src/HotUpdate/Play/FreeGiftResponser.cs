/*
 * Decodes module 71 replies and routes each by sub-id to a handler that updates FreeGiftData and
 * raises events.
 */
using Proto;
using HotUpdate.Event;
using HotUpdate.Socket;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// 免费礼包返回
    /// </summary>
    public class FreeGiftResponser : BaseResponser
    {
        public override int ModId => 71;

        protected override void OnInit()
        {
            handlers.Add(0, OnFreeGiftInfoGetOK);
            handlers.Add(1, OnFreeGiftPrizeGetError);
            handlers.Add(2, OnFreeGiftPrizeGetOK);
        }

        /// <summary>
        /// 信息获取
        /// </summary>
        /// <param name="buf"></param>
        private void OnFreeGiftInfoGetOK(ByteBuf buf)
        {
            FreeGiftDatasProto data = MessageUtils.DeSerialize<FreeGiftDatasProto>(buf);
            for (int index = 0; index < data.Prize.Count; index++)
            {
                // Prize entries are positional: index 0 is gift 1, index 1 is gift 2, so table ids
                // must run 1..N without gaps, or GetInfo returns null and this throws.
                FreeGiftData.Ins.SetFreeGiftDatasInfo(index + 1, data.Prize[index].PrizeCount);
            }

            // Only the first info reply after a Clean raises the list refresh event; later ones
            // just update counts.
            if(FreeGiftData.Ins.isRefreshList)
            {
                //刷新list
                FreeGiftData.Ins.isRefreshList = false;
                EventModule.Ins.TriggerEvent(EventId.OnFreeGiftInfoGetOK);
            }
            FreeGiftModule.Ins.OnInitialize();
            // Key 1 matches this system's id, which is the event the FreeGiftData node is
            // registered for.
            EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, 1));
        }

        /// <summary>
        /// 领取错误
        /// </summary>
        /// <param name="buf"></param>
        private void OnFreeGiftPrizeGetError(ByteBuf buf)
        {
            int type = SocketByteUtil.ReadInt32(buf);
            switch (type)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("参数错误", type);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("没有奖励可领取", type);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("没有直接领奖励次数", type);
                    break;
                // Unknown codes fall back to the code 1 message.
                default:
                    TipsUtils.ServerErrorCodeOpenTips("参数错误", type);
                    break;
            }
            EventModule.Ins.TriggerEvent(EventId.OnFreeGiftPrizeGetError);
        }

        /// <summary>
        /// 领取成功
        /// </summary>
        /// <param name="buf"></param>
        private void OnFreeGiftPrizeGetOK(ByteBuf buf)
        {
            // Reads follow the payload order: prize message, then gift id, then new claim count.
            MessageUtils.DeSerialize<PrizeProto>(buf);
            int id = SocketByteUtil.ReadInt32(buf);
            int prizeCount = SocketByteUtil.ReadInt32(buf);
            FreeGiftData.Ins.SetFreeGiftDatasInfo(id, prizeCount, true);

            FreeGiftItemInfo itemInfo = FreeGiftData.Ins.GetInfo(id);

            // The event only fires for claims within the direct quota: directCount 2 with a new
            // PrizeCount of 2 fires, 3 does not, and directCount 0 never fires here.
            if (itemInfo.Db.directCount > 0 && itemInfo.PrizeCount <= itemInfo.Db.directCount)
            {
                EventModule.Ins.TriggerEvent(EventId.OnFreeGiftPrizeGetOK, null, id);
            }
        }
    }
}
