/*
 * Decodes arena replies from the server, stores them in ArenaData and raises events that the
 * windows and the hint node listen to. OnInit maps each ack id to its handler. Each handler must
 * read fields in exactly the order the server writes them, or every later read is shifted. Error
 * handlers read an Int32 code and show a localized tip for the codes they know, or a general tip
 * for the rest.
 */
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.Socket;
using Proto;
using SuperScrollView;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 竞技场响应类
    /// </summary>
    public class ArenaResponser : BaseResponser
    {
        public sealed override int ModId
        {
            // Ties these handlers to the same module id that ArenaRequester writes.
            get => (int)ProtoId.Arena;
        }

        protected sealed override void OnInit()
        {
            handlers.Add(ProtoArenaAck.ProtoArenaErr, OnArenaErr);
            handlers.Add(ProtoArenaAck.ProtoArenaGetOk, OnArenaGetOk);
            handlers.Add(ProtoArenaAck.ProtoArenaMatchRefreshErr, OnArenaMatchRefreshErr);
            handlers.Add(ProtoArenaAck.ProtoArenaMatchRefreshSuc, OnArenaMatchRefreshSuc);
            handlers.Add(ProtoArenaAck.ProtoArenaBuyChallengeCountErr, OnArenaBuyChallengeCountErr);
            handlers.Add(ProtoArenaAck.ProtoArenaBuyChallengeCountOk, OnArenaBuyChallengeCountOk);
            handlers.Add(ProtoArenaAck.ProtoArenaDungeonEnterErr, OnArenaDungeonEnterErr);
            handlers.Add(ProtoArenaAck.ProtoArenaFinished, OnArenaFinished);
            handlers.Add(ProtoArenaAck.ProtoArenaBattleRecordOk, OnArenaBattleRecordOk);
            handlers.Add(ProtoArenaAck.ProtoArenaFightTime, OnArenaFightTime);
        }

        /// <summary>
        /// 错误码
        /// </summary>
        /// <param name="buf"></param>
        void OnArenaErr(ByteBuf buf)
        {
            //错误码ID
            int errCode = SocketByteUtil.ReadInt32(buf);

            // Code 1 means the service is unavailable. Any other code gets the general message.
            if (errCode == 1)
                TipsUtils.ServerErrorCodeOpenTips("竞技场服务暂不可用", errCode);
            else
                TipsUtils.ServerErrorCodeOpenTips("竞技场通用错误码未知错误ID", errCode);
        }
        /// <summary>
        /// 竞技场数据回包
        /// </summary>
        /// <param name="buf"></param>
        void OnArenaGetOk(ByteBuf buf)
        {
            // Field order: season start as Int64, then six Int32 values (challenge times, free
            // times, buy count, score, fight count, win count).
            ArenaData.Ins.SeasonStartTime = SocketByteUtil.ReadInt64(buf);
            ArenaData.Ins.ChallengeTimes = SocketByteUtil.ReadInt32(buf);
            ArenaData.Ins.FreeTimes = SocketByteUtil.ReadInt32(buf);
            ArenaData.Ins.BuyCount = SocketByteUtil.ReadInt32(buf);
            ArenaData.Ins.Score = SocketByteUtil.ReadInt32(buf);
            ArenaData.Ins.FightCount = SocketByteUtil.ReadInt32(buf);
            ArenaData.Ins.FightWinCount = SocketByteUtil.ReadInt32(buf);
            
            // This event makes the hint node check again. The module is told to initialize only
            // after the data has been stored.
            EventModule.Ins.TriggerEvent(EventId.ArenaGetOk);
            ArenaModule.Ins.OnInitialize();
        }

        /// <summary>
        /// 刷新匹配列表回包错误
        /// </summary>
        /// <param name="buf"></param>
        void OnArenaMatchRefreshErr(ByteBuf buf)
        {
            //错误码ID
            int errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("道具不足", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("在挑战中", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("没有出战角色", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("刷新匹配列表失败未知错误ID", errCode);
                    break;
            }
        }

        /// <summary>
        /// 刷新匹配列表回包成功
        /// </summary>
        /// <param name="buf"></param>
        void OnArenaMatchRefreshSuc(ByteBuf buf)
        {
            // A refresh returns one opponent, stored as choosePlayer. ArenaProtoList is not
            // changed.
            ArenaData.Ins.choosePlayer = MessageUtils.DeSerialize<ArenaProto>(buf);
            EventModule.Ins.TriggerEvent(EventId.ArenaMatchRefreshSuc);
        }

        /// <summary>
        /// 增加挑战次数错误
        /// </summary>
        /// <param name="buf"></param>
        void OnArenaBuyChallengeCountErr(ByteBuf buf)
        {
            int errCode = SocketByteUtil.ReadInt32(buf);
            // Codes 1 to 3 have their own messages (not enough items, count used up, free
            // challenges still left). Any other code gets the general message.
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("道具不足", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("次数已用完", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("还有免费次数没用完", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("购买挑战次数未知错误ID", errCode);
                    break;
                    
            }
        }

        /// <summary>
        /// 增加挑战次数成功
        /// </summary>
        /// <param name="buf"></param>
        void OnArenaBuyChallengeCountOk(ByteBuf buf)
        {
            //已购买次数
            int buyCount = SocketByteUtil.ReadInt32(buf);
            // The server sends the total bought today, so the gain is worked out before BuyCount
            // is overwritten. For example, stored 2 and received 5 gives 3 tickets, shown in the
            // prize window.
            int count = buyCount - ArenaData.Ins.BuyCount;
            ArenaData.Ins.BuyCount = buyCount;
            CommonItemData itemData = new CommonItemData(ArenaData.Ins.CostId,count);
            string title = Lang.Ins.Get("恭喜获得");
            List<CommonItemData> itemList = new List<CommonItemData>();
            itemList.Add(itemData);
            TipsUtils.OpenCommonPrizeWindow(title,itemList);
            
            // The buy popup listens for this event, resets its quantity to 1 and refreshes using
            // the new BuyCount.
            EventModule.Ins.TriggerEvent(EventId.ArenaBuyChallengeCountOk);
        }

        /// <summary>
        /// 请求对手玩家基础信息错误
        /// </summary>
        /// <param name="buf"></param>
        void OnArenaDungeonEnterErr(ByteBuf buf)
        {
            int errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 101:
                    TipsUtils.ServerErrorCodeOpenTips("在挑战中", errCode);
                    break;
                case 102:
                    TipsUtils.ServerErrorCodeOpenTips("对手不在匹配列表中", errCode);
                    break;
                case 103:
                    TipsUtils.ServerErrorCodeOpenTips("没有出战角色", errCode);
                    break;
                case 104:
                    TipsUtils.ServerErrorCodeOpenTips("数据错误", errCode);
                    break;
                default:
                    // Codes outside 101 to 104 go to the shared dungeon error tip.
                    TipsUtils.DungeonErrTips(errCode);
                    break;
            }
        }

        /// <summary>
        /// 挑战内容完服的地下城结算信息列表下发
        /// </summary>
        /// <param name="buf"></param>
        void OnArenaFinished(ByteBuf buf)
        {
            // A free challenge is used first if any are left. ChallengeTimes goes up on every
            // finished battle, which CheckHD compares with challengeMax.
            if (ArenaData.Ins.FreeTimes > 0)
            {
                ArenaData.Ins.FreeTimes--;
            }

            ArenaData.Ins.ChallengeTimes++;
            //挑战时间
            long battleTime  = SocketByteUtil.ReadInt64(buf);
            //积分
            int score = SocketByteUtil.ReadInt32(buf);
            // The score change is worked out before the score is replaced. For example, 1200
            // changing to 1250 gives a ChangeScore of 50.
            ArenaData.Ins.ChangeScore = score - ArenaData.Ins.Score;
            ArenaData.Ins.Score = score;
            //是否有奖励
            if (SocketByteUtil.ReadBool(buf))
            {
                // When the reward flag is set, a result flag and a prize proto follow. Otherwise
                // the stored rewards are cleared so an earlier battle's rewards are not shown.
                bool isEnemyWin = SocketByteUtil.ReadBool(buf);
                PrizeProto prizeProto = MessageUtils.DeSerialize<PrizeProto>(buf);
                ArenaData.Ins.ItemDatas = CommonUtil.GetPrizeItemData(prizeProto);
            }
            else
            {
                ArenaData.Ins.ItemDatas.Clear();
            }
            
            EventModule.Ins.TriggerEvent(EventId.ArenaFinished);
        }

        /// <summary>
        /// 挑战记录列表回包
        /// </summary>
        /// <param name="buf"></param>
        void OnArenaBattleRecordOk(ByteBuf buf)
        {
            // The list is created on first use and emptied, then filled with every record until
            // the buffer is used up, then reversed so it runs opposite to the server's order.
            if (ArenaData.Ins.ArenaRecordList == null)
                ArenaData.Ins.ArenaRecordList = new List<ArenaRecordProto>();
            ArenaData.Ins.ArenaRecordList.Clear();
            while (buf.ReadableCount > 0)
            {
                var proto = MessageUtils.DeSerialize<ArenaRecordProto>(buf);
                ArenaData.Ins.ArenaRecordList.Add(proto);
            }
            
            ArenaData.Ins.ArenaRecordList.Reverse();
            
            EventModule.Ins.TriggerEvent(EventId.ArenaBattleRecordOk);
        }
        
        /// <summary>
        /// 竞技场UI赛季倒计时
        /// </summary>
        /// <param name="buf"></param>
        void OnArenaFightTime(ByteBuf buf)
        {
            // Only the value is stored and no event is raised, so screens see the new season end
            // time when they next read it.
            ArenaData.Ins.FightTime = SocketByteUtil.ReadInt64(buf);
        }
    }
}
