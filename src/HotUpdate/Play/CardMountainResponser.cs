/*
 * Turns server replies of the card mountain module into client state, tips and events. OnInit
 * binds each reply code to a handler, and every handler reads its payload from the ByteBuf in the
 * order the server wrote it. The data reply fills the CardDungeonInfo held by DungeonData, first
 * from config and then from three ints. It then raises the dungeon get-event and only after that
 * initializes CardDungeonModule; the bless-choice reply writes into that same info object. Error
 * replies read one int code and show a matching tip, while sweep and bless-refresh successes only
 * forward their data through EventModule.
 */
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using System.Collections.Generic;
namespace HotUpdate.Play
{
    
    
    /// <summary>
    /// 卡牌山
    /// </summary>
    public class CardMountainResponser : BaseResponser
    {
        /// <summary>
        /// Module id this responder is registered under; the keys added in OnInit are reply codes
        /// inside this module.
        /// </summary>
        public override int ModId => (int)PALCARD_SOCKET.CARD_DUNGEON_MOD;
        protected override void OnInit()
        {
            // Only these eight reply codes get a handler in this class, with success and error
            // codes bound to separate methods.
            handlers.Add((int)PALCARD_SOCKET.CARD_DUNGEON_GET_OK, OnDungeonGetOk);
            handlers.Add((int)PALCARD_SOCKET.CARD_DUNGEON_ENTER_ERR, OnDungeonEnterErr);
            handlers.Add((int)PALCARD_SOCKET.CARD_DUNGEON_SWEEP_OK, OnDungeonSweepOk);
            handlers.Add((int)PALCARD_SOCKET.CARD_DUNGEON_SWEEP_ERR, OnDungeonSweepErr);
            handlers.Add((int)PALCARD_SOCKET.CARD_DUNGEON_REFRESH_BLESS_ERR, DungeonRefreshBlessErr);
            handlers.Add((int)PALCARD_SOCKET.CARD_DUNGEON_REFRESH_BLESS_OK, DungeonRefreshBlessOk);
            handlers.Add((int)PALCARD_SOCKET.CARD_DUNGEON_CHOOSE_BLESS_ERR, DungeonChooseBlessErr);
            handlers.Add((int)PALCARD_SOCKET.CARD_DUNGEON_CHOOSE_BLESS_OK, DungeonChooseBlessOk);
        }

        protected void OnDungeonGetOk(ByteBuf buf)
        {
            // First() takes the first CardMountainDB row as the chapter-limit record and throws on
            // an empty table, so the table must have at least one row when this reply arrives.
            CardMountainDB mapMax = DB.GetAll<CardMountainDB>().First().Value;
            CardDungeonInfo cardMountainInfo = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<CardDungeonInfo>(DungeonMode.CardMountain);
            //最大章节mapId
            cardMountainInfo.Set(mapMax, VipAttType.AddPokerTimes);
            // C# evaluates arguments left to right, so the three ReadInt32 calls consume the
            // payload in wire order and Set receives the ints in the order the server wrote them.
            cardMountainInfo.Set(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
            // Raised after both Set calls so listeners of the card mountain get-event read the
            // updated info; the mode is cast to int to build the key.
            Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, (int)DungeonMode.CardMountain));
            // Module initialization runs last, after the info and the event are in place.
            ManagedSingleton<CardDungeonModule>.Ins.OnInitialize();
        }        
        //进入卡牌山响应
        protected void OnDungeonEnterErr(ByteBuf buf)
        {
            int errType = SocketByteUtil.ReadInt32(buf);
            // Only the level and times codes have their own text here, and the raw code is passed
            // along with it.
            switch (errType)
            {
                 case (int)PALCARD_SOCKET.CARD_DUNGEON_ERRTYPE_LVL:
                    TipsUtils.ServerErrorCodeOpenTips("等级非法", errType);
                    break;
                 case (int)PALCARD_SOCKET.CARD_DUNGEON_ERRTYPE_TIMES:
                    TipsUtils.ServerErrorCodeOpenTips("达到最大挑战次数", errType);
                    break;
                default:
                    // Any code not listed above goes to the generic dungeon error tip.
                    TipsUtils.DungeonErrTips(errType);
                    break;
            }
        }
        
        //卡牌山扫荡系统的错误返回
        private void OnDungeonSweepErr(ByteBuf buf)
        {
            int errType = SocketByteUtil.ReadInt32(buf);
            // Sweep errors add bag-full and permission codes to the level code; a times code is
            // not listed here and reaches the default.
            switch (errType)
            {
                case (int)PALCARD_SOCKET.CARD_DUNGEON_ERRTYPE_LVL:
                    TipsUtils.ServerErrorCodeOpenTips("等级非法", errType);
                    break;
                case (int)PALCARD_SOCKET.CARD_DUNGEON_ERRTYPE_BAG_FULL:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", errType);
                    break;
                case (int)PALCARD_SOCKET.CARD_DUNGEON_ERRTYPE_AUTH:
                    TipsUtils.ServerErrorCodeOpenTips("无权限", errType);
                    break;
                default:
                    TipsUtils.DungeonErrTips(errType);
                    break;
            }
        }
        //扫荡成功
        private void OnDungeonSweepOk(ByteBuf buf)
        {
            // Nothing is stored; the sweep count is only the event argument, under the same event
            // id the diamond dungeon sweep raises.
            int sweepNumber = SocketByteUtil.ReadInt32(buf);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungeon_Sweep_Ok, null, sweepNumber);
        }
        
        //请求刷新祝福出错
        private void DungeonRefreshBlessErr(ByteBuf buf)
        {
            int errType = SocketByteUtil.ReadInt32(buf);
            switch (errType)
            {
                case (int)PALCARD_SOCKET.CARD_DUNGEON_REFRESH_ERR_CODE_NO_TIMES:
                    TipsUtils.ServerErrorCodeOpenTips("没有刷新庇佑次数", errType);
                    break;
                case (int)PALCARD_SOCKET.CARD_DUNGEON_REFRESH_ERR_CODE_NOT_WIN:
                    TipsUtils.ServerErrorCodeOpenTips("当前小关卡没有胜利", errType);
                    break;
                case (int)PALCARD_SOCKET.CARD_DUNGEON_REFRESH_ERR_CODE_NOT_IN_DUNGEON:
                    TipsUtils.ServerErrorCodeOpenTips("不在场景中", errType);
                    break;
                case (int)PALCARD_SOCKET.CARD_DUNGEON_REFRESH_ERR_CODE_MONEY_NOT_ENOUGH:
                    TipsUtils.ServerErrorCodeOpenTips("道具不足", errType);
                    break;
                default:
                    // Unlike enter and sweep errors, unknown refresh codes do not go to the
                    // generic dungeon tip; they get this fixed text plus the raw code.
                    TipsUtils.ServerErrorCodeOpenTips("刷新庇佑失败未定义的错误类型: ", errType);
                    break;
            }
        }
        //成功请求刷新祝福
        private void DungeonRefreshBlessOk(ByteBuf buf)
        {
            List<int> blessIdList = new List<int>();
            // The payload has no count prefix: ints are read until the buffer is drained, so 12
            // readable bytes give three bless ids, and an empty payload still sends an empty list
            // with the event.
            while (buf.ReadableCount > 0)
            {
                blessIdList.Add(SocketByteUtil.ReadInt32(buf));
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungeon_Refresh_Bless_Ok, null, blessIdList);
        }
        
        // 选择祝福失败
        private void DungeonChooseBlessErr(ByteBuf buf)
        {
            int errType = SocketByteUtil.ReadInt32(buf);
            switch (errType)
            {
                case (int)PALCARD_SOCKET.CARD_DUNGEON_CHOOSE_BLESS_ERR_CODE_NOT_WIN:
                    TipsUtils.ServerErrorCodeOpenTips("当前小关卡没有胜利", errType);
                    break;
                case (int)PALCARD_SOCKET.CARD_DUNGEON_CHOOSE_BLESS_ERR_CODE_GOT_BLESS:
                    TipsUtils.ServerErrorCodeOpenTips("已经获得庇佑", errType);
                    break;
                case (int)PALCARD_SOCKET.CARD_DUNGEON_CHOOSE_BLESS_ERR_CODE_NOT_IN_DUNGEON:
                    TipsUtils.ServerErrorCodeOpenTips("不在场景中", errType);
                    break;
                case (int)PALCARD_SOCKET.CARD_DUNGEON_CHOOSE_BLESS_ERR_CODE_PARAM_ERR:
                    TipsUtils.ServerErrorCodeOpenTips("参数错误", errType);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("选择庇佑失败未定义的错误类型: ", errType);
                    break;
            }
        }
        //成功选择祝福
        private void DungeonChooseBlessOk(ByteBuf buf)
        {
            // The chosen id is stored on the shared card mountain info before the event, which
            // carries no argument, so listeners read the id back from that info.
            int blessId = SocketByteUtil.ReadInt32(buf);
            CardDungeonInfo cardMountainInfo = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<CardDungeonInfo>(DungeonMode.CardMountain);
            cardMountainInfo.SetBless(blessId);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungeon_Choose_Bless_Ok);
        }

    }
}
