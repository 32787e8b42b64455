/*
 * Decodes the server's 3v3 arena replies for module 33 and turns them into client state, tips and
 * UI events. OnInit binds each sub-message id to a handler. Each handler reads its fields from the
 * ByteBuf in a fixed order that must match what the server writes, stores the result in the shared
 * Arena3V3Data singleton, and then raises an EventModule event or opens a window. Several handlers
 * read "until the buffer is empty", so those lists must come last in their payload. The reward
 * handlers call ReqArenaInfo afterwards, and OnArenaInfoGetOk then rebuilds the award and record
 * state from the reply.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// ModId 33 is the module number these handlers answer to. The numeric keys registered in
    /// OnInit are sub-ids within that module.
    /// </summary>
    public class Arena3V3Responser : BaseResponser
    {


        /// <summary>
        /// Holds the Arena3V3Data instance fetched in OnInit and stays null until then. Handlers
        /// use both this field and ManagedSingleton&lt;Arena3V3Data&gt;.Ins, so anything that swaps
        /// the singleton would make the two disagree.
        /// </summary>
        Arena3V3Data arena3V3Data;
        Action<ByteBuf> action;

        int messageId;

        /// <summary>
        /// Stays null until the first successful OnMatchOk. It is then filled with every
        /// Arena3V3MapDB row.
        /// </summary>
        List<Arena3V3MapDB> mapDbs;

        public override int ModId => 33;
        /// <summary>
        /// Each sub-id from 1 to 21 maps to exactly one handler, and the order of the Add calls
        /// does not affect dispatch.
        /// </summary>
        protected override void OnInit()
        {
            arena3V3Data = ManagedSingleton<Arena3V3Data>.Ins;
            handlers.Add(1, OnArenaInfoGetOk);
            handlers.Add(2, OnFightRewardGetErr);
            handlers.Add(3, OnArenaFightRewardGetOk);
            handlers.Add(4, OnSectionRewardGetErr);
            handlers.Add(5, OnSectionRewardGetOk);
            handlers.Add(6, OnMatchErr);
            handlers.Add(7, OnMatchOk);
            handlers.Add(8, OnCancelMatchErr);
            handlers.Add(9, OnCancelMatchOk);
            handlers.Add(10, OnMatchSuccess);
            handlers.Add(11, OnBattleFinish);
            handlers.Add(12, OnSeasonTimeGetOk);
            handlers.Add(13, OnSeaSonEnd);
            handlers.Add(14, OnSeaSonPromoted);
            handlers.Add(15, OnRankInfoGetOk);
            handlers.Add(16, OnLastRankInfoGetOk);
            handlers.Add(17, OnSceneInfo);
            handlers.Add(18, OnKilledBroadcast);
            handlers.Add(19, OnVsInfoGetErr);
            handlers.Add(20, OnVsInfoGetOK);
            handlers.Add(21, OnGetRecommend);
        }
        void InitMapDbs()
        {
            var dbs = DB.GetAll<Arena3V3MapDB>();
            // new List copies the table's values into a list owned by this responser.
            mapDbs = new List<Arena3V3MapDB>(dbs.Values);
        }
        //自身竞技场信息
        void OnArenaInfoGetOk(ByteBuf buf)
        {
            // Payload order: section id, star, win point, best section id, best star, best win
            // point, wins, losses, bless, fight count, won fights, all fights, then two
            // count-prefixed bool lists, then count-prefixed record protos.
            Arena3V3SectionData sectionData = new Arena3V3SectionData();
            var bId = SocketByteUtil.ReadInt32(buf);
            var bStar = SocketByteUtil.ReadInt32(buf);
            var bWinPoint = SocketByteUtil.ReadInt32(buf);
            var maxBId = SocketByteUtil.ReadInt32(buf);
            var maxStar = SocketByteUtil.ReadInt32(buf);
            var maxWinpoint = SocketByteUtil.ReadInt32(buf);
            var winCount = SocketByteUtil.ReadInt32(buf);
            var loseCount = SocketByteUtil.ReadInt32(buf);
            var bless = SocketByteUtil.ReadInt32(buf);
            var fightCount = SocketByteUtil.ReadInt32(buf);
            var winFightCount = SocketByteUtil.ReadInt32(buf);
            var allFightCount = SocketByteUtil.ReadInt32(buf);
            int count = SocketByteUtil.ReadInt32(buf);
            // Both status lists are cleared before refilling, so a repeated reply replaces the
            // flags rather than appending. A count of zero leaves them empty.
            arena3V3Data.fightAwardStatus.Clear();
            for (int i = 0; i < count; i++)
            {
                arena3V3Data.fightAwardStatus.Add(SocketByteUtil.ReadBool(buf));
            }
            count = SocketByteUtil.ReadInt32(buf);
            arena3V3Data.sectionAwardStatus.Clear();
            for (int i = 0; i < count; i++)
            {
                arena3V3Data.sectionAwardStatus.Add(SocketByteUtil.ReadBool(buf));
            }

            // The record history is replaced with a fresh list on every reply. Records added
            // locally by OnBattleFinish are therefore dropped in favour of the server's copy.
            arena3V3Data.recordDataList = new List<Arena3V3RecordData>();
            int dataCount = SocketByteUtil.ReadInt32(buf);
            if (dataCount > 0)
            {
                for (int i = 0; i < dataCount; i++)
                {
                    Arena3V3RecordData data = new Arena3V3RecordData();
                    var proto = MessageUtils.DeSerialize<Proto.Arena3v3RecordProto>(buf);
                    data.isWin = proto.IsWin;
                    data.oldSectionId = proto.OldSectionId;
                    data.sectionId = proto.SectionId;
                    data.oldWinPoint = proto.OldWinPoint;
                    data.winPoint = proto.WinPoint;
                    data.time = proto.Time;
                    arena3V3Data.recordDataList.Add(data);
                }
            }

            sectionData.sectionId = bId;
            sectionData.star = bStar;
            sectionData.winPoint = bWinPoint;
            sectionData.winCount = winCount;
            sectionData.loseCount = loseCount;
            sectionData.bless = bless;
            // This stores a new object rather than updating the old one, so code holding the
            // previous mySectionData reference will not see these values.
            arena3V3Data.mySectionData = sectionData;
            arena3V3Data.FightCount = fightCount;
            arena3V3Data.AllFightCount = allFightCount;
            // The guard keeps a player with no wins at 0 instead of computing 0/0 as NaN when both
            // counts are zero. Example: 3 won fights of 12 total gives 3/12 = 0.25.
            if (winFightCount > 0)
            {
                arena3V3Data.FightRate = (float)winFightCount / (float)allFightCount;
            }
            else
            {
                arena3V3Data.FightRate = 0;
            }
            arena3V3Data.MaxSectionId = maxBId;
            arena3V3Data.MaxStar = maxStar;
            arena3V3Data.MaxWinPoint = maxWinpoint;
            // The event fires only after every field above has been written, so listeners see a
            // complete snapshot.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.HighArena_GetData);
        }
        /// <summary>
        /// 领取击杀奖励异常
        /// \param phase 1-无效id,2-条件不足
        /// </summary>
        void OnFightRewardGetErr(ByteBuf buf)
        {
            // Phases 1 to 4 each show a localized tip with the phase number. Any other value shows
            // nothing.
            var phase = SocketByteUtil.ReadInt32(buf);
            switch (phase)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips(Lang.Ins.Get("无效id"), phase);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips(Lang.Ins.Get("条件不足"), phase);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips(Lang.Ins.Get("您已领取奖励，请勿重复操作"), phase);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips(Lang.Ins.Get("背包空间不足"), phase);
                    break;
            }
        }
        void OnArenaFightRewardGetOk(ByteBuf buf)
        {
            // Shows the prize from the server's PrizeProto and then asks for arena info, so
            // fightAwardStatus is refreshed by OnArenaInfoGetOk instead of being set here.
            var Prize = MessageUtils.DeSerialize<Proto.PrizeProto>(buf);
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, Prize);
            BaseRequester<Arena3V3Requester>.Ins.ReqArenaInfo();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.HighArena_GetEveryReward);
        }
        /// <summary>
        /// 领取战绩奖励异常
        /// \param phase 1-无效id,2-条件不足
        /// </summary>
        void OnSectionRewardGetErr(ByteBuf buf)
        {
            // Same phase-to-tip mapping as the kill-reward error. Values outside 1 to 4 are
            // ignored silently.
            var phase = SocketByteUtil.ReadInt32(buf);
            switch (phase)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips(Lang.Ins.Get("无效id"), phase);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips(Lang.Ins.Get("条件不足"), phase);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips(Lang.Ins.Get("您已领取奖励，请勿重复操作"), phase);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips(Lang.Ins.Get("背包空间不足"), phase);
                    break;
            }
        }
        /// <summary>
        /// 领取战绩奖励成功
        /// </summary>
        void OnSectionRewardGetOk(ByteBuf buf)
        {
            //根据战绩领取奖励
            var id = SocketByteUtil.ReadInt32(buf);
            // The id is the key of the awarded Arena3V3SectionAwardDB row. If no row matches, no
            // prize window or event appears, but the arena info request below still runs.
            var db = DB.Get<Arena3V3SectionAwardDB>(id);
            if (db != null)
            {
                // Currency pairs are listed before item pairs. Either group may be absent, in
                // which case it adds nothing.
                List<CommonItemData> list = new List<CommonItemData>();
                if (db.PRIZE_CurrencyStruct != null)
                {
                    foreach (var pair in db.PRIZE_CurrencyStruct)
                    {
                        list.Add(new CommonItemData(pair.Key, pair.Value));
                    }
                }
                if (db.PRIZE_ItemStruct != null)
                {
                    foreach (var pair in db.PRIZE_ItemStruct)
                    {
                        list.Add(new CommonItemData(pair.Key, pair.Value));
                    }
                }
                // sectionAwardStatus is indexed by db.id. When the list is too short it is padded
                // with false up to that index first. Example: Count 3 and id 5 adds entries at
                // indices 3, 4 and 5, then sets index 5 to true.
                if (ManagedSingleton<Arena3V3Data>.Ins.sectionAwardStatus.Count > db.id)
                {
                    ManagedSingleton<Arena3V3Data>.Ins.sectionAwardStatus[db.id] = true;
                }
                else
                {
                    while (ManagedSingleton<Arena3V3Data>.Ins.sectionAwardStatus.Count <= db.id)
                    {
                        ManagedSingleton<Arena3V3Data>.Ins.sectionAwardStatus.Add(false);
                    }

                    ManagedSingleton<Arena3V3Data>.Ins.sectionAwardStatus[db.id] = true;
                }
                TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, list);
                Singleton<EventModule>.Ins.TriggerEvent(EventId.HighArena_GetSectionPrize);
            }
            // Runs whether or not the config row was found, so the server's status list eventually
            // overwrites the local flag set above.
            BaseRequester<Arena3V3Requester>.Ins.ReqArenaInfo();

        }
        /// <summary>
        /// 匹配错误
        /// \param phase 1-不在活动时间内，无法匹配,2-已在匹配中了,3-已在副本中,4-在组队中,5-等级不够
        /// </summary>
        void OnMatchErr(ByteBuf buf)
        {
            // The switch matches by value, so listing case 3 before case 2 changes nothing. Phases
            // other than 1 to 5 produce no tip.
            var phase = SocketByteUtil.ReadInt32(buf);
            switch (phase)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips(Lang.Ins.Get("不在活动时间内，无法匹配"), phase);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips(Lang.Ins.Get("已在副本中"), phase);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips(Lang.Ins.Get("已经在匹配中了"), phase);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips(Lang.Ins.Get("在组队中"), phase);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips(Lang.Ins.Get("等级不够"), phase);
                    break;
            }
        }
        /// <summary>
        /// 匹配成功
        /// </summary>
        void OnMatchOk(ByteBuf buf)
        {
            TipsUtils.OpenTips(Lang.Ins.Get("开始3V3匹配"));
            // Map configs are loaded lazily on the first successful match and reused afterwards.
            if (mapDbs == null)
            {
                InitMapDbs();
            }
            // isMatch is set before the event because OnCancelMatchOk raises the same
            // HighArena_Matching event. Listeners tell the two cases apart only by reading
            // isMatch.
            ManagedSingleton<Arena3V3Data>.Ins.isMatch = true;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.HighArena_Matching);
        }
        /// <summary>
        /// 取消匹配异常
        /// </summary>
        void OnCancelMatchErr(ByteBuf buf)
        {

        }
        /// <summary>
        /// 取消匹配成功
        /// </summary> 
        void OnCancelMatchOk(ByteBuf buf)
        {
            // Clears the matching flag before raising the shared HighArena_Matching event.
            // Listeners then read false and leave the matching state.
            ManagedSingleton<Arena3V3Data>.Ins.isMatch = false;
            TipsUtils.OpenTips(Lang.Ins.Get("取消3V3匹配"));
            Singleton<EventModule>.Ins.TriggerEvent(EventId.HighArena_Matching);
        }
        /// <summary>
        /// 匹配成功进入副本
        /// </summary>
        void OnMatchSuccess(ByteBuf buf)
        {
            // A found match ends the matching state, so isMatch must be false before the match
            // window opens.
            ManagedSingleton<Arena3V3Data>.Ins.isMatch = false;
            //阵营A
            List<Arena3V3PlayerData> playerListA = new List<Arena3V3PlayerData>();

            // Side A is count-prefixed. Each entry is a HeroProfileProto followed by section id
            // and win point, and the HeroId is rebuilt from the proto's Id.
            int playerCountA = SocketByteUtil.ReadInt32(buf);
            for (int i = 0; i < playerCountA; i++)
            {
                Arena3V3PlayerData data = new Arena3V3PlayerData();
                var petData = MessageUtils.DeSerialize<Proto.HeroProfileProto>(buf);
                var sectionId = SocketByteUtil.ReadInt32(buf);
                var winPoint = SocketByteUtil.ReadInt32(buf);
                HeroId heroid = new HeroId();
                heroid.DecodeForHeroIDProto(petData.Id);
                data.heroID = heroid;
                data.proto = petData;
                data.sectionId = sectionId;
                data.winPoint = winPoint;
                playerListA.Add(data);
            }

            //阵营B
            List<Arena3V3PlayerData> playerListB = new List<Arena3V3PlayerData>();

            // Side B has no count and is read until the buffer is empty, so it must be the last
            // thing in the message. Any trailing bytes would be parsed as another player.
            while (buf.ReadableCount > 0)
            {
                Arena3V3PlayerData data = new Arena3V3PlayerData();
                var petData = MessageUtils.DeSerialize<Proto.HeroProfileProto>(buf);
                var sectionId = SocketByteUtil.ReadInt32(buf);
                var winPoint = SocketByteUtil.ReadInt32(buf);
                HeroId heroid = new HeroId();
                heroid.DecodeForHeroIDProto(petData.Id);
                data.heroID = heroid;
                data.proto = petData;
                data.sectionId = sectionId;
                data.winPoint = winPoint;
                playerListB.Add(data);
            }
            // Both lists are published only after parsing finishes, so listeners never see side A
            // updated while side B is stale.
            ManagedSingleton<Arena3V3Data>.Ins.playerDataListA = playerListA;
            ManagedSingleton<Arena3V3Data>.Ins.playerDataListB = playerListB;

            //进入副本
            Singleton<EventModule>.Ins.TriggerEvent(EventId.HighArena_MatchSuccse);
            // The event is raised before the window opens, so listeners can prepare before
            // HighArenaMatchWindow reads the player lists.
            Singleton<WindowManager>.Ins.Open<HighArenaMatchWindow>(UIRootType.AfficheUI);
        }
        /// <summary>
        /// 副本战绩
        /// </summary>
        void OnBattleFinish(ByteBuf buf)
        {
            // Read order: win flag, end state, promotion flag, old rank, wins, losses, section id,
            // new rank, bless, win-point flag, then a win point or star, and finally two
            // count-prefixed battle-record lists.
            Arena3V3SectionData sectionData = new Arena3V3SectionData();
            //胜利失败
            bool isWin = SocketByteUtil.ReadBool(buf);
            //结束状态
            var resultType = SocketByteUtil.ReadInt32(buf);
            bool isJinji = SocketByteUtil.ReadBool(buf);
            int oldRank = SocketByteUtil.ReadInt32(buf);
            sectionData.winCount = SocketByteUtil.ReadInt32(buf);
            sectionData.loseCount = SocketByteUtil.ReadInt32(buf);
            sectionData.sectionId = SocketByteUtil.ReadInt32(buf);
            // The previous bless is captured before mySectionData is overwritten further down.
            // This and later reads of mySectionData require an earlier OnArenaInfoGetOk to have
            // set it.
            ManagedSingleton<Arena3V3Data>.Ins.oldBless = arena3V3Data.mySectionData.bless;
            int nowRank = SocketByteUtil.ReadInt32(buf);
            sectionData.bless = SocketByteUtil.ReadInt32(buf);
            bool isWpRef = SocketByteUtil.ReadBool(buf);
            // On promotion the server may report 0 wins and 0 losses. If the local record was
            // nonzero, the current result is added to the local count instead. Example: local 4
            // wins and 2 losses, server 0/0 with a win gives winCount 5 while loseCount stays at
            // the server's 0.
            if (isJinji && sectionData.winCount + sectionData.loseCount == 0 && arena3V3Data.mySectionData.winCount + arena3V3Data.mySectionData.loseCount != 0)
            {
                if (isWin)
                {
                    sectionData.winCount = arena3V3Data.mySectionData.winCount + 1;
                }
                else
                {
                    sectionData.loseCount = arena3V3Data.mySectionData.loseCount + 1;
                }
            }
            ManagedSingleton<Arena3V3Data>.Ins.isWin = isWin;
            ManagedSingleton<Arena3V3Data>.Ins.isJinJi = isJinji;
            ManagedSingleton<Arena3V3Data>.Ins.resultType = resultType;
            ManagedSingleton<Arena3V3Data>.Ins.oldrank = oldRank;
            ManagedSingleton<Arena3V3Data>.Ins.nowrank = nowRank;
            // oldSectionId and oldpoint are taken from mySectionData before it is updated, so the
            // result screen can compare before and after.
            ManagedSingleton<Arena3V3Data>.Ins.oldSectionId = ManagedSingleton<Arena3V3Data>.Ins.mySectionData.sectionId;
            ManagedSingleton<Arena3V3Data>.Ins.oldpoint = arena3V3Data.mySectionData.winPoint;

            // The record's "old" fields and its time come from local state at this moment. Its new
            // win point is filled in only after the final value is read.
            Arena3V3RecordData recordData = new Arena3V3RecordData();
            recordData.time = Singleton<ServerTime>.Ins.Time;
            recordData.isWin = isWin;
            recordData.oldSectionId = arena3V3Data.mySectionData.sectionId;
            recordData.sectionId = sectionData.sectionId;
            recordData.oldWinPoint = arena3V3Data.mySectionData.winPoint;

            // Exactly one of win point or star follows in the buffer, chosen by isWpRef. The other
            // stays 0. Example: isWpRef true reads the win point and leaves star at 0.
            sectionData.winPoint = 0;
            sectionData.star = 0;
            if (isWpRef)
            {
                sectionData.winPoint = SocketByteUtil.ReadInt32(buf);
            }
            else
            {
                sectionData.star = SocketByteUtil.ReadInt32(buf);
            }

            // A system chat message is posted only when the new section id is higher than the old
            // one and the config row's notice is not 1. The text is formatted with the section's
            // subName.
            if (arena3V3Data.mySectionData != null && arena3V3Data.mySectionData.sectionId < sectionData.sectionId)
            {
                var cfg = DB.Get<Arena3V3SectionDB>(sectionData.sectionId);
                if (cfg != null)
                {
                    if (cfg.notice != 1)
                    {
                        ChatResponser.addXiTong(string.Format(Lang.Ins.Get("恭喜你成功晋级至{0}"), cfg.subName));
                    }
                }
            }

            // Unlike OnArenaInfoGetOk, this writes into the existing mySectionData object, so
            // references held elsewhere see the new values.
            arena3V3Data.mySectionData.sectionId = sectionData.sectionId;
            arena3V3Data.mySectionData.winCount = sectionData.winCount;
            arena3V3Data.mySectionData.loseCount = sectionData.loseCount;
            arena3V3Data.mySectionData.star = sectionData.star;
            arena3V3Data.mySectionData.bless = sectionData.bless;
            arena3V3Data.mySectionData.winPoint = sectionData.winPoint;

            // A higher section replaces all three best values. The same section updates only the
            // win point when the best section is the top one, and only the star otherwise.
            // Example: best section 7 with star 2, result section 7 with star 3 below the top
            // gives MaxStar 3.
            if (ManagedSingleton<Arena3V3Data>.Ins.MaxSectionId < sectionData.sectionId)
            {
                ManagedSingleton<Arena3V3Data>.Ins.MaxSectionId = sectionData.sectionId;
                ManagedSingleton<Arena3V3Data>.Ins.MaxStar = sectionData.star;
                ManagedSingleton<Arena3V3Data>.Ins.MaxWinPoint = sectionData.winPoint;
            }
            else if (ManagedSingleton<Arena3V3Data>.Ins.MaxSectionId == sectionData.sectionId)
            {
                if (ManagedSingleton<Arena3V3Data>.Ins.IsMaxSecton(ManagedSingleton<Arena3V3Data>.Ins.GetMyMaxSectionDB()))
                {
                    //等于最高段位
                    if (ManagedSingleton<Arena3V3Data>.Ins.MaxWinPoint < sectionData.winPoint)
                    {
                        ManagedSingleton<Arena3V3Data>.Ins.MaxWinPoint = sectionData.winPoint;
                    }
                }
                else
                {
                    if (ManagedSingleton<Arena3V3Data>.Ins.MaxStar < sectionData.star)
                    {
                        ManagedSingleton<Arena3V3Data>.Ins.MaxStar = sectionData.star;
                    }
                }
            }

            // The record stores the new win point, which is 0 when the server sent a star instead.
            // It is appended locally, and FightCount is bumped without waiting for the server.
            recordData.winPoint = sectionData.winPoint;
            ManagedSingleton<Arena3V3Data>.Ins.recordDataList.Add(recordData);
            ManagedSingleton<Arena3V3Data>.Ins.FightCount++;

            // Outside an instance zone the battle-record lists are left unread, and
            // HighArena_DungeonEnd is not raised.
            if (!Singleton<SceneModule>.Ins.IsInstanceZones)
            {
                return;
            }
            // Each side is count-prefixed. Each player has a HeroId, race, name, level, section
            // id, win point, kills, deaths and assists, then three BigInt values for damage dealt,
            // damage taken and healing.
            int playerCountA = SocketByteUtil.ReadInt32(buf);
            List<Arena3V3BattleRecordData> playerListA = new List<Arena3V3BattleRecordData>();
            for (int i = 0; i < playerCountA; i++)
            {
                Arena3V3BattleRecordData data = new Arena3V3BattleRecordData();
                HeroId heroid = new HeroId();
                heroid.Decode(buf);
                data.heroID = heroid;
                data.race = SocketByteUtil.ReadInt32(buf);
                data.name = SocketByteUtil.ReadString(buf);
                data.level = SocketByteUtil.ReadInt32(buf);
                data.sectionId = SocketByteUtil.ReadInt32(buf);
                data.winPoint = SocketByteUtil.ReadInt32(buf);
                data.kill = SocketByteUtil.ReadInt32(buf);
                data.beKilled = SocketByteUtil.ReadInt32(buf);
                data.assist = SocketByteUtil.ReadInt32(buf);
                data.damageDealt = BigInt.Decode(buf);
                data.damageToken = BigInt.Decode(buf);
                data.heal = BigInt.Decode(buf);
                playerListA.Add(data);
            }
            ManagedSingleton<Arena3V3Data>.Ins.recordListA = playerListA;

            int playerCountB = SocketByteUtil.ReadInt32(buf);
            List<Arena3V3BattleRecordData> playerListB = new List<Arena3V3BattleRecordData>();
            for (int i = 0; i < playerCountB; i++)
            {
                Arena3V3BattleRecordData data = new Arena3V3BattleRecordData();
                HeroId heroid = new HeroId();
                heroid.Decode(buf);
                data.heroID = heroid;
                data.race = SocketByteUtil.ReadInt32(buf);
                data.name = SocketByteUtil.ReadString(buf);
                data.level = SocketByteUtil.ReadInt32(buf);
                data.sectionId = SocketByteUtil.ReadInt32(buf);
                data.winPoint = SocketByteUtil.ReadInt32(buf);
                data.kill = SocketByteUtil.ReadInt32(buf);
                data.beKilled = SocketByteUtil.ReadInt32(buf);
                data.assist = SocketByteUtil.ReadInt32(buf);
                data.damageDealt = BigInt.Decode(buf);
                data.damageToken = BigInt.Decode(buf);
                data.heal = BigInt.Decode(buf);
                playerListB.Add(data);
            }
            ManagedSingleton<Arena3V3Data>.Ins.recordListB = playerListB;
            // The win flag travels with the event, so listeners do not need to read isWin from the
            // data object.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.HighArena_DungeonEnd, null, isWin);
        }
        /// <summary>
        /// 返回活动时间
        /// </summary>
        void OnSeasonTimeGetOk(ByteBuf buf)
        {
            // Payload is an int season number followed by int64 start and end times.
            Arena3V3SeasonTimeInfo info = new Arena3V3SeasonTimeInfo();
            info.season = SocketByteUtil.ReadInt32(buf);
            info.startTime = SocketByteUtil.ReadInt64(buf);
            info.endTime = SocketByteUtil.ReadInt64(buf);
            // If a season was already stored and the number changed, SeasonEnd runs before the new
            // info replaces it. The first reply after startup only stores the info.
            if (arena3V3Data.SeasonTimeInfo != null)
            {
                if (info.season != arena3V3Data.SeasonTimeInfo.season)
                {
                    arena3V3Data.SeasonEnd();
                }
            }
            arena3V3Data.SeasonTimeInfo = info;
            // InitHD runs after SeasonTimeInfo is assigned, so it sees the new season's times.
            ManagedSingleton<Arena3V3Data>.Ins.InitHD();
        }
        /// <summary>
        /// 赛季结算
        /// </summary>
        void OnSeaSonEnd(ByteBuf buf)
        {
            // The server's settlement notice takes the same path as a detected season change in
            // OnSeasonTimeGetOk.
            arena3V3Data.SeasonEnd();
        }
        /// <summary>
        /// 赛季晋级
        /// </summary>
        void OnSeaSonPromoted(ByteBuf buf)
        {
        }
        /// <summary>
        /// 赛季榜单
        /// </summary>
        void OnRankInfoGetOk(ByteBuf buf)
        {
            // MyRankData is reset first, so it stays null when the local player is absent from the
            // list.
            List<Arena3V3RankData> list = new List<Arena3V3RankData>();
            arena3V3Data.MyRankData = null;
            int id = 0;
            // Entries are read until the buffer is empty. Each holds a rank, a profile proto,
            // section id and win point, and id is the zero-based position in arrival order.
            while (buf.ReadableCount > 0)
            {
                Arena3V3RankData data = new Arena3V3RankData();
                data.rank = SocketByteUtil.ReadInt32(buf);
                data.proto = MessageUtils.DeSerialize<Proto.HeroProfileProto>(buf);
                HeroId heroid = new HeroId();
                heroid.DecodeForHeroIDProto(data.proto.Id);
                data.heroID = heroid;
                data.sectionId = SocketByteUtil.ReadInt32(buf);
                data.winPoint = SocketByteUtil.ReadInt32(buf);
                data.id = id;
                list.Add(data);

                // The local player is found by comparing SelfData.Guid with the hero id's long
                // form. With duplicates, the last matching entry wins.
                if (GlobalModule.SelfData.Guid == heroid.ToLong())
                {
                    arena3V3Data.MyRankData = data;
                }
                id++;
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.HighArena_GetRankData, null, list);
            // The rank list is passed to listeners through the event and is not stored on
            // Arena3V3Data. HighArenaModule.OnInitialize runs afterwards.
            ManagedSingleton<HighArenaModule>.Ins.OnInitialize();
        }
        /// <summary>
        /// 上赛季赛季榜单
        /// </summary>
        void OnLastRankInfoGetOk(ByteBuf buf)
        {
        }
        void OnSceneInfo(ByteBuf buf)
        {
        }
        void OnKilledBroadcast(ByteBuf buf)
        {
            // Payload order is killer HeroId, killer name, victim HeroId, victim name, then the
            // victim's death count.
            HeroId heroid = new HeroId();
            heroid.Decode(buf);
            string killName = SocketByteUtil.ReadString(buf);
            HeroId deadHeroid = new HeroId();
            deadHeroid.Decode(buf);
            string deadName = SocketByteUtil.ReadString(buf);
            int deadCount = SocketByteUtil.ReadInt32(buf);
            HighArenaKillData highArenaReviveData = new HighArenaKillData();
            highArenaReviveData.Killname = killName;
            highArenaReviveData.hero = heroid;
            highArenaReviveData.deadname = deadName;
            highArenaReviveData.deadhero = deadHeroid;
            highArenaReviveData.revivedcount = deadCount;
            // Every client gets the kill event, but only the victim may get the revive popup
            // below.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.HighArena_KillData, null, highArenaReviveData);
            // Only the local player's own death is considered, matched by HeroId.Id.
            if (GlobalModule.SelfData.HeroId.Id == deadHeroid.Id)
            {
                // The current scene's map config must be an Arena3V3MapDB to supply
                // maxReviveCount. The popup opens unless the death count equals that limit.
                // Example: with a limit of 3, deaths 1 and 2 open it and death 3 does not.
                int reviveCount = (Singleton<SceneModule>.Ins.MapDB as Arena3V3MapDB).maxReviveCount;
                if (deadCount != reviveCount)
                {
                    Singleton<WindowManager>.Ins.Open<HighArenaReverivePop>(UIRootType.PopUI, highArenaReviveData);
                }
            }
        }
        void OnVsInfoGetErr(ByteBuf buf)
        {
            // Only phase 1 shows a tip. Other phases are read and ignored.
            var phase = SocketByteUtil.ReadInt32(buf);
            //1未在副本中
            if (phase == 1)
            {
                TipsUtils.ServerErrorCodeOpenTips(Lang.Ins.Get("不在对战中"), phase);
            }
        }
        void OnVsInfoGetOK(ByteBuf buf)
        {
            // Three int64 times come first: extra time end, dungeon start and dungeon end.
            var extraTimeEnd = SocketByteUtil.ReadInt64(buf);
            var dungeonStartTime = SocketByteUtil.ReadInt64(buf);
            var dungeonEndTime = SocketByteUtil.ReadInt64(buf);
            // Each count-prefixed player has a HeroId, race, name, BigInt power, frame id, head
            // id, section id, win point, hp percent, revive count, an int64 revive time and a kill
            // count.
            int playerACount = SocketByteUtil.ReadInt32(buf);
            List<Arena3V3PlayerData> playerListA = new List<Arena3V3PlayerData>();
            for (int i = 0; i < playerACount; i++)
            {
                Arena3V3PlayerData data = new Arena3V3PlayerData();
                HeroId heroid = new HeroId();
                heroid.Decode(buf);
                data.heroID = heroid;
                data.race = SocketByteUtil.ReadInt32(buf);
                data.name = SocketByteUtil.ReadString(buf);
                data.power = BigInt.Decode(buf);
                data.frameID = SocketByteUtil.ReadInt32(buf);
                data.headid = SocketByteUtil.ReadInt32(buf);
                data.sectionId = SocketByteUtil.ReadInt32(buf);
                data.winPoint = SocketByteUtil.ReadInt32(buf);
                data.hpPer = SocketByteUtil.ReadInt32(buf);
                data.reviveCount = SocketByteUtil.ReadInt32(buf);
                data.reviveTime = SocketByteUtil.ReadInt64(buf);
                data.killCount = SocketByteUtil.ReadInt32(buf);
                playerListA.Add(data);
            }
            arena3V3Data.playerDataListA = playerListA;

            int playerBCount = SocketByteUtil.ReadInt32(buf);
            List<Arena3V3PlayerData> playerListB = new List<Arena3V3PlayerData>();
            for (int i = 0; i < playerBCount; i++)
            {
                Arena3V3PlayerData data = new Arena3V3PlayerData();
                HeroId heroid = new HeroId();
                heroid.Decode(buf);
                data.heroID = heroid;
                data.race = SocketByteUtil.ReadInt32(buf);
                data.name = SocketByteUtil.ReadString(buf);
                data.power = BigInt.Decode(buf);
                data.frameID = SocketByteUtil.ReadInt32(buf);
                data.headid = SocketByteUtil.ReadInt32(buf);
                data.sectionId = SocketByteUtil.ReadInt32(buf);
                data.winPoint = SocketByteUtil.ReadInt32(buf);
                data.hpPer = SocketByteUtil.ReadInt32(buf);
                data.reviveCount = SocketByteUtil.ReadInt32(buf);
                data.reviveTime = SocketByteUtil.ReadInt64(buf);
                data.killCount = SocketByteUtil.ReadInt32(buf);
                playerListB.Add(data);
            }
            arena3V3Data.playerDataListB = playerListB;

            // The times are assigned after both lists are parsed, and the event fires last, so
            // listeners see consistent player and time data.
            arena3V3Data.DungeonStartTime = dungeonStartTime;
            arena3V3Data.DungeonEndTime = dungeonEndTime;
            arena3V3Data.ExtraTimeEnd = extraTimeEnd;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.HighArena_GetDungeonData);

        }
        void OnGetRecommend(ByteBuf buf)
        {
            List<HighRecommend> list = new List<HighRecommend>();
            // Recommendations have no count prefix and are read until the buffer is empty. Each
            // holds a profile proto, section id and win point.
            while (buf.ReadableCount > 0)
            {
                HighRecommend data = new HighRecommend();
                data.proto = MessageUtils.DeSerialize<Proto.HeroProfileProto>(buf);
                HeroId heroid = new HeroId();
                heroid.DecodeForHeroIDProto(data.proto.Id);
                data.heroid = heroid;
                data.sectionId = SocketByteUtil.ReadInt32(buf);
                data.winPoint = SocketByteUtil.ReadInt32(buf);
                list.Add(data);
            }
            // The list is replaced wholesale, so an empty payload clears the previous
            // recommendations.
            ManagedSingleton<Arena3V3Data>.Ins.RecommendList = list;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.HighArena_GetRecommeds);
        }
    }
}
