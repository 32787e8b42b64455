/*
 * Decodes ERank replies into RankingData. A rank reply is a five-int header followed by entries
 * read back to back until the buffer is empty. The entry class is picked from the rank type, the
 * player's own row is split off, and the matching RankingData dictionary is updated before events
 * announce the result. Error replies hold one code that becomes a tip. Like replies update
 * counters or post a chat notice.
 */
using System;
using AOT;
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class RankingResponser : BaseResponser
    {
        public override int ModId => (int)SocketModEnums.EMod.ERank;

        /// <summary>
        /// The fetch and its previous-round variant share OnHandRankData and differ only in the
        /// isLast flag.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            handlers.Add((int)RankingEnums.EMsgId.DEFAULT_GET_OK, OnRankOk);
            handlers.Add((int)RankingEnums.EMsgId.DEFAULT_GET_ERR, OnRankError);
            handlers.Add((int)RankingEnums.EMsgId.LAST_GET_OK, OnLastRankOk);
            handlers.Add((int)RankingEnums.EMsgId.LAST_GET_ERR, OnLastRankError);
            
            handlers.Add((int)RankingEnums.EMsgId.DEFAULT_LOVE_ERR, OnRankLoveErr);
            handlers.Add((int)RankingEnums.EMsgId.DEFAULT_LOVE_OK, OnRankLoveOk);
            handlers.Add((int)RankingEnums.EMsgId.DEFAULT_LOVE_ME_OK, OnRankLoveMeOk);
        }

        private void OnRankOk(ByteBuf buf)
        {
            OnHandRankData(buf); 
        }
        
        private void OnLastRankOk(ByteBuf buf)
        {
            OnHandRankData(buf,true);
        }

        private void OnHandRankData(ByteBuf buf,bool isLast = false)
        {
            // Emptied at once, so after any response the shared list holds only this response's
            // entries, whether current or previous round.
            ManagedSingleton<RankingData>.Ins.RankingList.Clear();
            // Of the five header ints only the second, the rank type, is kept; the rest are read
            // to move the buffer to the first entry.
            SocketByteUtil.ReadInt32(buf);
            int type = SocketByteUtil.ReadInt32(buf);
            SocketByteUtil.ReadInt32(buf);
            SocketByteUtil.ReadInt32(buf);
            SocketByteUtil.ReadInt32(buf);
            
            RankingType rankType = (RankingType)type;

            // The cache object for this type is fetched or created in the dictionary chosen by
            // isLast. The same object is reused on later refreshes, so earlier references see the
            // new contents.
            RankInfo rankInfo = null;
            if (isLast)
            {
                if (!ManagedSingleton<RankingData>.Ins.LastRankDict.TryGetValue(rankType, out rankInfo))
                {
                    rankInfo = new RankInfo();
                    rankInfo.type = rankType;
                    ManagedSingleton<RankingData>.Ins.LastRankDict.Add((RankingType)type, rankInfo);
                }
            }
            else
            {
                if (!ManagedSingleton<RankingData>.Ins.CurrentRankDict.TryGetValue(rankType, out rankInfo))
                {
                    rankInfo = new RankInfo();
                    rankInfo.type = rankType;
                    ManagedSingleton<RankingData>.Ins.CurrentRankDict.Add((RankingType)type, rankInfo);
                }
            }

            
            
            // Resetting before decoding drops the rows and self entry of the previous refresh. The
            // new updateTime starts the freshness window that GetCurrentRank and GetLastRank
            // check.
            rankInfo.selfRank = null;
            rankInfo.rankList.Clear();
            rankInfo.updateTime = ServerTime.Ins.Time;
            ManagedSingleton<RankingData>.Ins.CurRankingInfo = null;

            // Entries have no count or length prefix, so each Decode must consume exactly its own
            // bytes or every later entry is read misaligned.
            while (buf.ReadableCount > 0)
            {
                RankingBaseInfo tRankingInfo = null;
                switch (rankType)
                {
                    case RankingType.Dungeon:
                        tRankingInfo = new RankingDungeonInfo();
                        break;
                    case RankingType.Actor:
                        tRankingInfo = new RankingActorInfo();
                        break;
                    case RankingType.Pet:
                        tRankingInfo = new RankingPetInfo();
                        break;
                    case RankingType.Guild:
                        tRankingInfo = new RankingGuildInfo();
                        break;
                    case RankingType.Ring:
                        tRankingInfo = new RankingRingInfo();
                        break;
                    // RankingArenaInfo serves both arena types, so Type is assigned after
                    // construction, as it is for the meditation and guild-practice rows.
                    case RankingType.ArenaDay:
                        tRankingInfo = new RankingArenaInfo();
                        tRankingInfo.Type = RankingType.ArenaDay;
                        break;
                    case RankingType.ArenaSeason:
                        tRankingInfo = new RankingArenaInfo();
                        tRankingInfo.Type = RankingType.ArenaSeason;
                        break;
                    case RankingType.Meditation:
                        tRankingInfo = new RankingMeditationInfo();
                        tRankingInfo.Type = RankingType.Meditation;
                        break;
                    case RankingType.GuildPractice:
                        tRankingInfo = new RankingGuildPracticeInfo();
                        tRankingInfo.Type = RankingType.GuildPractice;
                        break;
                    case RankingType.TopRankProp:
                    case RankingType.TopRankGodCallHistory:
                    case RankingType.TopRankEquipCallHistory:
                    case RankingType.TopRankPetCallHistory:
                    case RankingType.TopRankCardCallHistory:
                    case RankingType.TopRankGodCall:
                    case RankingType.TopRankEquipCall:
                    case RankingType.TopRankPetCall:
                    case RankingType.TopRankCardCall:
                    case RankingType.TopRankNeckCallHistory:
                    case RankingType.TopRankNeckCall:
                    case RankingType.TopRankRingCallHistory:
                    case RankingType.TopRankRingCall:
                    case RankingType.TopRankAwakenLevel:
                    case RankingType.TopRankPowerHistory:
                        // RankingTopRankInfo.Decode picks its fields by Type, so Type must be set
                        // here, before Decode runs.
                        tRankingInfo = new RankingTopRankInfo();
                        tRankingInfo.Type = rankType;
                        break;
                    // The stronghold classes set their own Type inside Decode.
                    case RankingType.StrongholdGuild:
                        tRankingInfo = new RankingStrongholdGuildInfo();
                        break;
                    case RankingType.StrongholdPerson:
                        tRankingInfo = new RankingStrongholdPersonInfo();
                        break;
                }

                
                tRankingInfo.Decode(buf);
                rankInfo.rankList.Add(tRankingInfo);
                ManagedSingleton<RankingData>.Ins.RankingList.Add(tRankingInfo);
            }

            // Only the first row is tested as the player's own row. A match is moved out of both
            // lists into selfRank and CurRankingInfo. Example: rows [self, A, B] become [A, B]
            // with selfRank set to self. If the first row belongs to someone else, the lists stay
            // as received and selfRank stays null.
            if (ManagedSingleton<RankingData>.Ins.RankingList.Count > 0)
            {
                RankingBaseInfo tRankingInfo = ManagedSingleton<RankingData>.Ins.RankingList[0];
                // Guild-type rows are matched against the guild leader's hero id, and the test is
                // skipped when no leader data exists.
                if (tRankingInfo.Type == RankingType.Guild || tRankingInfo.Type == RankingType.GuildPractice || tRankingInfo.Type == RankingType.StrongholdGuild)
                {
                    if (ManagedSingleton<GuildInfoData>.Ins.Leader != null && tRankingInfo.HeroId.ToLong() == ManagedSingleton<GuildInfoData>.Ins.Leader.heroId.ToLong())
                    {
                        rankInfo.rankList.RemoveAt(0);
                        ManagedSingleton<RankingData>.Ins.RankingList.RemoveAt(0);
                        ManagedSingleton<RankingData>.Ins.CurRankingInfo = tRankingInfo;
                        rankInfo.selfRank = tRankingInfo;
                    }
                }
                else
                {
                    if (tRankingInfo.HeroId.ToLong() == GlobalModule.SelfData.HeroId.ToLong())
                    {
                        rankInfo.rankList.RemoveAt(0);
                        ManagedSingleton<RankingData>.Ins.RankingList.RemoveAt(0);
                        ManagedSingleton<RankingData>.Ins.CurRankingInfo = tRankingInfo;
                        rankInfo.selfRank = tRankingInfo;
                    }
                }
            }

            
            // OnRankGetOk fires for both kinds and carries the raw int type; the kind-specific
            // events carry the RankingType value.
            EventModule.Ins.TriggerEvent(EventId.OnRankGetOk, null, type);

            if (isLast)
            {
                EventModule.Ins.TriggerEvent(EventId.OnLastRankGetOk, null, rankType);
            }
            else
            {
                EventModule.Ins.TriggerEvent(EventId.OnCurrentRankGetOk, null, rankType);
            }
        }
        
        /// <summary>
        /// The reply holds one int code; codes not listed here fall to a generic message.
        /// </summary>
        private void OnRankError(ByteBuf buf)
        {
            int errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case (int)RankingEnums.Err.RANK_TYPE:
                    TipsUtils.ServerErrorCodeOpenTips("排行类型非法", errCode);
                    break;
                case (int)RankingEnums.Err.PAGE:
                    TipsUtils.ServerErrorCodeOpenTips("页数非法", errCode);
                    break;
                case (int)RankingEnums.Err.PER_PAGE_NUM:
                    TipsUtils.ServerErrorCodeOpenTips("每页数量非法", errCode);
                    break;
                case (int)RankingEnums.Err.DATA_ERR:
                    TipsUtils.ServerErrorCodeOpenTips("数据未加载好", errCode);
                    break;
                case (int)RankingEnums.Err.SERVER_TYPE:
                    TipsUtils.ServerErrorCodeOpenTips("服务器类型非法", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("拉取排行信息失败" + "未知错误", errCode);
                    break;
            }
        }
        
        /// <summary>
        /// Same codes as OnRankError, with messages marked as previous-round.
        /// </summary>
        private void OnLastRankError(ByteBuf buf)
        {
            int errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case (int)RankingEnums.Err.RANK_TYPE:
                    TipsUtils.ServerErrorCodeOpenTips("上一届排行类型非法", errCode);
                    break;
                case (int)RankingEnums.Err.PAGE:
                    TipsUtils.ServerErrorCodeOpenTips("上一届页数非法", errCode);
                    break;
                case (int)RankingEnums.Err.PER_PAGE_NUM:
                    TipsUtils.ServerErrorCodeOpenTips("上一届每页数量非法", errCode);
                    break;
                case (int)RankingEnums.Err.DATA_ERR:
                    TipsUtils.ServerErrorCodeOpenTips("上一届数据未加载好", errCode);
                    break;
                case (int)RankingEnums.Err.SERVER_TYPE:
                    TipsUtils.ServerErrorCodeOpenTips("上一届服务器类型非法", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("上一届拉取排行信息失败" + "未知错误", errCode);
                    break;
            }
        }
        
        /// <summary>
        /// Reuses the rank error codes, but the tips mapped to them here differ from those of the
        /// fetch handlers.
        /// </summary>
        private void OnRankLoveErr(ByteBuf buf)
        {
            int errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case (int)RankingEnums.Err.RANK_TYPE:
                    TipsUtils.ServerErrorCodeOpenTips("非法排名类型", errCode);
                    break;
                case (int)RankingEnums.Err.PAGE:
                    TipsUtils.ServerErrorCodeOpenTips("非法名次", errCode);
                    break;
                case (int)RankingEnums.Err.PER_PAGE_NUM:
                    TipsUtils.ServerErrorCodeOpenTips("达到次数上限", errCode);
                    break;
                case (int)RankingEnums.Err.DATA_ERR:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", errCode);
                    break;
                case (int)RankingEnums.Err.SERVER_TYPE:
                    TipsUtils.ServerErrorCodeOpenTips("服务器类型非法", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("拉取排行信息失败" + "未知错误", errCode);
                    break;
            }
        }
        
        /// <summary>
        /// Finds the first shared-list row whose Type and Rank match the liked slot. It raises that
        /// row's like count and the daily LoveNum, shows the gold-bound reward, and raises OnLoveOk
        /// so the like red-dot node is checked again. If no row matches, for example because the
        /// list now holds another type, nothing is counted or shown.
        /// </summary>
        private void OnRankLoveOk(ByteBuf buf)
        {
            int serverType = SocketByteUtil.ReadInt32(buf);
            int type = SocketByteUtil.ReadInt32(buf);
            int idx = SocketByteUtil.ReadInt32(buf);

            for (int i = 0; i < ManagedSingleton<RankingData>.Ins.RankingList.Count; i++)
            {
                RankingBaseInfo rankingBaseInfo = ManagedSingleton<RankingData>.Ins.RankingList[i];
                if ((int)rankingBaseInfo.Type == type && idx == rankingBaseInfo.Rank)
                {
                    rankingBaseInfo.loveCount++;
                    GlobalModule.LoveNum ++;
                    var sunDryDb = RoleUtils.SundryDb;
                    var itemData = new CommonItemData
                    {
                        Id = (int)CurrencyType.GoldBound,
                        IntNum = sunDryDb.LOVE_PRIZE_gold_bound
                    };
                    List<CommonItemData> items = new List<CommonItemData> { itemData };
                    TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, items);
                    EventModule.Ins.TriggerEvent(EventId.OnLoveOk);
                    break;
                }
            }
        }
        
        /// <summary>
        /// The notice is read in wire order: server type, rank type, rank index, hero id, then the
        /// liker's name.
        /// </summary>
        private void OnRankLoveMeOk(ByteBuf buf)
        {
            int serverType = SocketByteUtil.ReadInt32(buf);
            int rankType = SocketByteUtil.ReadInt32(buf);
            int idx = SocketByteUtil.ReadInt32(buf);
            HeroId heroId = new HeroId();
            heroId.Decode(buf);

            string name = SocketByteUtil.ReadString(buf);
                
            // Only the dungeon, actor and pet types get a label; for other types typeName stays
            // null, and string.Format prints it as empty text.
            string typeName = null;
            switch ((RankingType)rankType)
            {
                case RankingType.Dungeon:
                    typeName = Lang.Ins.Get("关卡");
                    break;
                case RankingType.Actor:
                    typeName = Lang.Ins.Get("古神");
                    break;
                case RankingType.Pet:
                    typeName = Lang.Ins.Get("宠物");
                    break;
            }
            
            ChatResponser.addXiTong(string.Format(Lang.Ins.Get("你在{0}排行榜排名第{1}，{2}玩家给你点赞👍！"), typeName, idx, name), ChatEnums.ChatViewType.itemTemplateXT);
        }
    }
  }
