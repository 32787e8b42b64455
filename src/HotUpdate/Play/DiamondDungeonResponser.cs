/*
 * Handles diamond dungeon replies. The data reply fills the DiamondDungeonInfo held by
 * DungeonData, first from the first DiamondMountainDB row and then from three ints, raises the
 * diamond get-event and then initializes DiamondDungeonModule. Error replies read one int code,
 * show a matching tip and leave unlisted codes to the shared dungeon error tip. Sweep success and
 * battle end only forward their payload through EventModule, using the same event ids as other
 * dungeon responders.
 */
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.Socket;
namespace HotUpdate.Play
{
    /// <summary>
    /// 钻石副本
    /// </summary>
    public class DiamondDungeonResponser : BaseResponser
    {
        public override int ModId => (int)PALCARD_SOCKET.DIAMOND_DUNGEON_MOD;
        protected override void OnInit()
        {
            handlers.Add((int)PALCARD_SOCKET.DIAMOND_DUNGOEN_GET_OK, DungeonGetOk);
            handlers.Add((int)PALCARD_SOCKET.DIAMOND_DUNGOEN_GET_ERR, DungeonGetErr);
            handlers.Add((int)PALCARD_SOCKET.DIAMOND_DUNGOEN_END, OnDungeonEnd);
            handlers.Add((int)PALCARD_SOCKET.DIAMOND_DUNGOEN_SWEEP_OK, DungeonSweepOk);
            handlers.Add((int)PALCARD_SOCKET.DIAMOND_DUNGOEN_SWEEP_ERR, DungeonSweepErr);
        }
        //钻石副本扫荡出错
        private void DungeonSweepErr(ByteBuf buf)
        {
            // Sweep errors list six codes; DungeonGetErr reuses the same constants with partly
            // different text.
            int errType = SocketByteUtil.ReadInt32(buf);
            switch (errType)
            {
                case (int)PALCARD_SOCKET.DIAMOND_DUNGEON_ERRTYPE_LVL:
                    TipsUtils.ServerErrorCodeOpenTips("等级非法", errType);
                    break;
                case (int)PALCARD_SOCKET.DIAMOND_DUNGEON_ERRTYPE_TIMES:
                    TipsUtils.ServerErrorCodeOpenTips("没有挑战次数", errType);
                    break;
                case (int)PALCARD_SOCKET.DIAMOND_DUNGEON_ERRTYPE_MONEY:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", errType);
                    break;
                case (int)PALCARD_SOCKET.DIAMOND_DUNGEON_ERRTYPE_ERR:
                    TipsUtils.ServerErrorCodeOpenTips("达到最大挑战次数", errType);
                    break;
                case (int)PALCARD_SOCKET.DIAMOND_DUNGEON_ERRTYPE_BAG_FULL:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", errType);
                    break;
                case (int)PALCARD_SOCKET.DIAMOND_DUNGEON_ERRTYPE_AUTH:
                    TipsUtils.ServerErrorCodeOpenTips("无权限", errType);
                    break;
                default:
                    TipsUtils.DungeonErrTips(errType);
                    break;
            }
        }

        //// 成功扫荡
        private void DungeonSweepOk(ByteBuf buf)
        {
            // Only forwarded; the card mountain sweep raises this same event id too.
            int sweepNumber = SocketByteUtil.ReadInt32(buf);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungeon_Sweep_Ok, null, sweepNumber);
        }
        
        /// <summary>
        ///进入副本
        /// </summary>
        /// <param name="buf"></param>
        protected void DungeonGetOk(ByteBuf buf)
        {
            // First() throws on an empty DiamondMountainDB table, so the table must have a row
            // before this reply arrives.
            DiamondMountainDB mapMax = DB.GetAll<DiamondMountainDB>().First().Value;
            DiamondDungeonInfo diamondDungeonInfo = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<DiamondDungeonInfo>(DungeonMode.Diamond);

            //最大章节mapId
            diamondDungeonInfo.Set(mapMax, VipAttType.AddDiamondTimes);
            // Arguments are read left to right, so Set gets the three ints in wire order, after
            // the config-based Set above.
            diamondDungeonInfo.Set(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
            Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, DungeonMode.Diamond));
            // Module initialization runs after the info and the event are updated.
            ManagedSingleton<DiamondDungeonModule>.Ins.OnInitialize();

        }

        /// <summary>
        /// 进入副本错误码
        /// </summary>
        /// <param name="buf"></param>
        protected void DungeonGetErr(ByteBuf buf)
        {
            int errType = SocketByteUtil.ReadInt32(buf);
            // Same constants as the sweep error handler, but the level and money codes show
            // different text here and the bag-full code has no case of its own, so it reaches the
            // default tip.
            switch (errType)
            {
                case (int)PALCARD_SOCKET.DIAMOND_DUNGEON_ERRTYPE_LVL:
                    TipsUtils.ServerErrorCodeOpenTips("副本可升级", errType);
                    break;
                case (int)PALCARD_SOCKET.DIAMOND_DUNGEON_ERRTYPE_TIMES:
                    TipsUtils.ServerErrorCodeOpenTips("今日挑战次数已用完", errType);
                    break;
                case (int)PALCARD_SOCKET.DIAMOND_DUNGEON_ERRTYPE_MONEY:
                    TipsUtils.ServerErrorCodeOpenTips("条件不足", errType);
                    break;
                case (int)PALCARD_SOCKET.DIAMOND_DUNGEON_ERRTYPE_ERR:
                    TipsUtils.ServerErrorCodeOpenTips("达到最大挑战次数", errType);
                    break;
                case (int)PALCARD_SOCKET.DIAMOND_DUNGEON_ERRTYPE_AUTH:
                    TipsUtils.ServerErrorCodeOpenTips("无权限", errType);
                    break;
                default:
                    TipsUtils.DungeonErrTips(errType);
                    break;
            }
        }

        //// 副本结束
        protected void OnDungeonEnd(ByteBuf buf)
        {
             // The experience arrives as a 64-bit value; the main dungeon's end handler raises
             // this event id with no argument, so a listener may get a long or nothing.
             long exp = SocketByteUtil.ReadInt64(buf); // 经验
             Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungeon_Battle_End, null,exp);
        }

    }

}
