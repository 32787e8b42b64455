/*
 * Decodes card-module server replies and applies them to CardData or to BagData entries, or shows
 * a tip for known error codes. OnInit registers each command id with its handler. The info reply
 * sizes the team tables through SetTeamSize before filling any cell. Put-on and take-off replies
 * go through SetCellIndex, so suit counters and the state event stay in step with each change.
 */
using AOT;
using Proto;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class CardResponser : BaseResponser
    {
        protected override void OnInit()
        {
            base.OnInit();
            handlers.Add(PokerCMD.S2C_POKER_INFO_GET_OK, OnGetInfoOk);
            handlers.Add(PokerCMD.S2C_POKER_STRENGTHEN_OK, OnStrengthenOk);
            handlers.Add(PokerCMD.S2C_POKER_STRENGTHEN_ERR, OnStrengthenErr);
            handlers.Add(PokerCMD.S2C_POKER_PUT_ON_OK, OnPutOnOk);
            handlers.Add(PokerCMD.S2C_POKER_PUT_ON_ERR, OnPutOnErr);
            handlers.Add(PokerCMD.S2C_POKER_TAKE_OFF_OK, OnTakeOffOk);
            handlers.Add(PokerCMD.S2C_POKER_TAKE_OFF_ERR, OnTakeOffErr);
            handlers.Add(PokerCMD.S2C_POKER_LOCK_OK, OnLockOk);
            handlers.Add(PokerCMD.S2C_POKER_LOCK_ERR, OnLockErr);
        }
        
        public override int ModId => (int)ModuleId.Card;

        private void OnGetInfoOk(ByteBuf buf)
        {
            // Layout is a team count, then for each team its id followed by CELL_COUNT bag
            // indexes, with -1 for an empty cell. For example, two teams take 1 + 2 × 7 = 15 ints.
            int size = buf.ReadInt32();
            CardData.Ins.SetTeamSize(size);
            for (int i = 0; i < size; i++)
            {
                var teamId = buf.ReadInt32();
                for (int j = 0; j < CardData.Ins.CELL_COUNT; j++)
                {
                    var index = buf.ReadInt32();
                    CardData.Ins.SetCellIndex(teamId, index,j);
                }
            }
            // CardModule is initialized only after every team's cells have been filled.
            ManagedSingleton<CardModule>.Ins.OnInitialize();
        }

        private void OnStrengthenOk(ByteBuf buf)
        {
            var index = buf.ReadInt32();
            var level = buf.ReadInt32();
            var exp = buf.ReadInt32();
            AttrsProto attrsProto = MessageUtils.DeSerialize<AttrsProto>(buf);
            while (buf.ReadableCount > 0)
            {
                //忽略消耗道具信息
                var assistIndex = buf.ReadInt32();
            }
            //重置等级
            var entity = ManagedSingleton<BagData>.Ins.GetCardByIndex(index);
            // The server's level, exp and attributes replace the local values, and
            // Card_Data_Update then carries the bag index.
            entity.itemProto.Poker.Strengthen = level;
            entity.itemProto.Poker.Exp = exp;
            entity.itemProto.Poker.QualityAttr = attrsProto;
            EventModule.Ins.TriggerEvent(EventId.Card_Data_Update, null, index, false);
        }
        
        private void OnStrengthenErr(ByteBuf buf)
        {
            int err = buf.ReadInt32();
            // Error codes outside 1 to 4 show no tip.
            switch (err)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("格子位置非法", err);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("强化等级已达上限", err);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("没有选中卡牌", err);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("选中卡牌位置非法", err);
                    break;
            }
        }

        private void OnPutOnOk(ByteBuf buf)
        {
            int teamId = buf.ReadInt32();
            int cell = buf.ReadInt32();
            int index = buf.ReadInt32();
            // The wire order is team, cell, index, but SetCellIndex takes the index before the
            // cell.
            CardData.Ins.SetCellIndex(teamId, index, cell);
        }
        
        private void OnPutOnErr(ByteBuf buf)
        {
            int code = buf.ReadInt32();
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("格子位置非法", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("槽位非法", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("已穿戴", code);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("卡牌组相同", code);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("队伍id非法", code);
                    break;
            }
        }
        
        private void OnTakeOffOk(ByteBuf buf)
        {
            int teamId = buf.ReadInt32();
            int cell = buf.ReadInt32();
            // Passing -1 empties the cell, so SetCellIndex lowers the suit count of the card that
            // was there.
            CardData.Ins.SetCellIndex(teamId, -1, cell);
        }
        
        private void OnTakeOffErr(ByteBuf buf)
        {
            int code = buf.ReadInt32();
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("槽位非法", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未穿戴", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", code);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("队伍id非法", code);
                    break;
            }
        }

        private void OnLockOk(ByteBuf buf)
        {
            int index = buf.ReadInt32();
            bool isLock = buf.ReadBool();
            // SetLockState raises OnLockStateChange only when the received state differs from the
            // stored one.
            CardData.Ins.SetLockState(index, isLock);
        }

        private void OnLockErr(ByteBuf buf)
        {
            int code = buf.ReadInt32();
            if (code == 1)
            {
                TipsUtils.ServerErrorCodeOpenTips("背包格子位置非法", code);
            }
        }
    }
}
