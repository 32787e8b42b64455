/*
 * Handles server replies on module 94 by mapping each reply sub-id to a handler that reads its
 * payload from the ByteBuf in a fixed order. Success handlers hand the decoded data to the BagData
 * singleton and then, in most cases, raise an EventModule event so listeners can refresh. Error
 * handlers read one integer code and show a tip for the codes they know. Some replies end with a
 * run of records read until the buffer has no readable bytes left, so their length comes from the
 * message size rather than from a count.
 */
using AOT;
using Proto;
using HotUpdate.Socket;
using HotUpdate.Event;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class ImmortalStoneResponser : BaseResponser
    {
        public override int ModId => 94;
        /// <summary>
        /// Error and success replies sit on adjacent sub-ids. A sub-id with no entry here reaches
        /// no handler in this class.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            handlers.Add(0, OnInfoGetOk);
            handlers.Add(1, OnWearErr);
            handlers.Add(2, OnWearOk);
            handlers.Add(3, OnOffErr);
            handlers.Add(4, OnOffOK);
            handlers.Add(5, OnUpErr);
            handlers.Add(6, OnUpOK);

            handlers.Add(8, OnFJErr);
            handlers.Add(9, OnFJOK);
        }
        protected override void OnInitPriority()
        {
            base.OnInitPriority();
            RegisterProtoPriority(2, 2);
        }
        /// <summary>
        /// BagData receives the deserialized ImmortalStonesProto before Immortal_InfoGet is raised,
        /// so listeners of that event read the new data.
        /// </summary>
        void OnInfoGetOk(ByteBuf buf)
        {
            var stones = MessageUtils.DeSerialize<ImmortalStonesProto>(buf);
            ManagedSingleton<BagData>.Ins.SetStoneData(stones);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Immortal_InfoGet);
        }

        /// <summary>
        /// Codes 1 to 3 each have their own message. Every other code, including 0 or a negative
        /// value, falls to the default message.
        /// </summary>
        void OnWearErr(ByteBuf buf)
        {
            int ret = SocketByteUtil.ReadInt32(buf);
            switch (ret)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("位置非法", ret);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("不是仙石", ret);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("职业不匹配", ret);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("等级不足：", ret);
                    break;
            }
        }

        void OnWearOk(ByteBuf buf)
        {
            int idx = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<BagData>.Ins.StonePutOn(idx);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.View_ImmortalWear);
        }
        /// <summary>
        /// Only code 1 shows a tip; any other code is read and nothing is shown.
        /// </summary>
        void OnOffErr(ByteBuf buf)
        {
            int ret = SocketByteUtil.ReadInt32(buf);
            if (ret == 1)
            {
                TipsUtils.ServerErrorCodeOpenTips("条件不足", ret);
            }
        }
        /// <summary>
        /// Reads the stone index and then the position, the same order Off writes them, and passes
        /// both to BagData. No event is raised here.
        /// </summary>
        void OnOffOK(ByteBuf buf)
        {
            int idx = SocketByteUtil.ReadInt32(buf);
            int pos = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<BagData>.Ins.StoneTakeOff(idx, pos);
        }
        /// <summary>
        /// Codes 1 to 7 each show their own message; a code outside that range shows nothing.
        /// </summary>
        void OnUpErr(ByteBuf buf)
        {
            int ret = SocketByteUtil.ReadInt32(buf);
            switch (ret)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("位置非法", ret);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("位置上的物品为空", ret);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("位置不是仙石", ret);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("已经是最大强化等级", ret);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("扣除花费失败", ret);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("不能消耗幸运符", ret);
                    break;
                case 7:
                    TipsUtils.ServerErrorCodeOpenTips("重复索引", ret);
                    break;
            }
        }

        /// <summary>
        /// After two flags, the payload is a sequence of (index, level, flag) records read until
        /// the buffer is empty. Each record updates one stone through StoneIntensify, using the
        /// equipped flag shared by the whole reply. For example, records [7, 3, false] and [9, 4,
        /// true] set stone 7 to level 3 and stone 9 to level 4, and then the single event and
        /// success tip follow.
        /// </summary>
        void OnUpOK(ByteBuf buf)
        {
            bool isEquiped = SocketByteUtil.ReadBool(buf);
            bool FuQiong = SocketByteUtil.ReadBool(buf);
            while (buf.ReadableCount > 0)
            {
                var idx = SocketByteUtil.ReadInt32(buf);
                var level = SocketByteUtil.ReadInt32(buf);
                var critical = SocketByteUtil.ReadBool(buf);
                ManagedSingleton<BagData>.Ins.StoneIntensify(isEquiped,idx, level);
            }

            Singleton<EventModule>.Ins.TriggerEvent(EventId.View_ImmortalForgeOk);
            TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("升星成功"));
        }

        /// <summary>
        /// Only codes 1 and 2 produce a tip; other codes show nothing.
        /// </summary>
        void OnFJErr(ByteBuf buf)
        {
            var ret = SocketByteUtil.ReadInt32(buf);
            switch (ret)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("位置非法", ret);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("背包空间不够", ret);
                    break;
            }
        }

        /// <summary>
        /// After the index and count, every remaining 32-bit value is one item id passed to
        /// BagData, so three trailing ids report three items. The event fires once, after all of
        /// them are handled.
        /// </summary>
        void OnFJOK(ByteBuf buf)
        {
            var idx = SocketByteUtil.ReadInt32(buf);
            var num = SocketByteUtil.ReadInt32(buf);
            while (buf.ReadableCount > 0)
            {
                var itemid = SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<BagData>.Ins.ImmortalStoneDropItem(itemid);
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.View_RolveStoneOk);
        }
    }
}
