/*
 * Routes server messages for the Mod.Misc module to handlers. OnInit registers each handler
 * against a message code. Each handler reads its fields from the ByteBuf in the exact order the
 * server wrote them, so skipping or adding one read shifts every later field. The handlers then
 * update shared state: the cached SelfData, static GlobalModule fields and ManagedSingleton data
 * stores. After that they raise EventModule events or open UI. OnDataGetted sets serverDays and
 * loginDays, and the daily and weekly reset handlers later read and advance those values.
 */
using AOT;
using HotUpdate.Event;
using Proto;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class MiscResponser : BaseResponser
    {
        /// <summary>
        /// Tells the base dispatcher which module's messages this responder receives.
        /// </summary>
        public override int ModId { get { return (int)Mod.Misc; } }
        /// <summary>
        /// Cached from GlobalModule.SelfData once in OnInit. OnExpChange checks it for null, but
        /// the other handlers that use it do not.
        /// </summary>
        private SelfData selfData;
        /// <summary>
        /// Scratch id that only OnExpChange uses, and each Decode there overwrites it. The other
        /// handlers build their own HeroId.
        /// </summary>
        private HeroId heroId;

        /// <summary>
        /// The cached data is set first, and then each message code is mapped to exactly one
        /// handler.
        /// </summary>
        protected override void OnInit()
        {
            selfData = GlobalModule.SelfData;
            heroId = new HeroId();

            handlers.Add((int)Msg.SC_SessionKickOff, OnBeKicked);
            handlers.Add((int)Msg.SC_ValueChange, OnValueChange);
            handlers.Add((int)Msg.SC_ExpChange, OnExpChange);
            handlers.Add((int)Msg.SC_SaveClientSettingErr, OnSaveErr);
            handlers.Add((int)Msg.SC_SaveClientSettingOk, OnSaveOk);
            handlers.Add((int)Msg.SC_GetSelfPowerOk, OnGetSelfPowerOk);
            // The sundry-data success reply is decoded by OnGetOtherHeroInfo as a role summary,
            // and its error reply goes to OnGetOtherHeroInfoErr.
            handlers.Add((int)Msg.SC_GetSundryDataOk, OnGetOtherHeroInfo);
            handlers.Add((int)Msg.SC_GetSundryDataErr, OnGetOtherHeroInfoErr);
            handlers.Add((int)Msg.SC_ResetHeroDaily, OnResetDailyHero);

            handlers.Add((int)Msg.SC_DataGeted, OnDataGetted);
            handlers.Add((int)Msg.SC_UnitStausChangeOk, OnStatusChanged);
            handlers.Add((int)Msg.SC_GetHeroBriefInfoOk, OnGetHeroBriefInfo);
            handlers.Add((int)Msg.SC_GetHeroBriefInfoErr, OnGetHeroBriefInfoErr);

            handlers.Add((int)Msg.SC_ResetDaily, OnResetDaily);
            handlers.Add((int)Msg.SC_ResetWeekly, OnResetWeekly);
            handlers.Add((int)Msg.SC_ResetWeeklyHero, OnResetWeeklyHero);
            handlers.Add((int)Msg.SC_RmbGoldReturn, OnRedGoldChangeResp);
            handlers.Add((int)Msg.SC_Announcements, OnGMBroadcast);

            handlers.Add((int)Msg.UM_VersionUpdate, OnVersionUpdate);
            handlers.Add((int)Msg.SC_PayRecordUpdate, OnPayRecordUpdate);            
            handlers.Add((int)Msg.SC_RenameErr, OnRenameErr);
            handlers.Add((int)Msg.SC_RenameSuc, OnRenameSuc);
            handlers.Add((int)Msg.SC_GetTeamAttrsGetOk, GetTeamAttrsGetOk);
            
            handlers.Add((int)Msg.SC_GetOffLineRewardInfo,GetOffLineRewardInfo);
            handlers.Add((int)Msg.SC_GetOffLineErr,GetOffLineRewardErr);
            handlers.Add((int)Msg.SC_GetOffLineRewardOk, GetOffLineRewardOk);
            handlers.Add((int)Msg.SC_VipExpChange, OnVipExpChange);
            handlers.Add((int)Msg.SC_VoucherBuyErr, OnVoucherBuyErr);
            handlers.Add((int)Msg.SC_VoucherBuyOk, OnVoucherBuyOk);
        }

        protected override void OnInitPriority()
        {
            base.OnInitPriority();
            // The base registration runs first, and then the session kick-off message gets its own
            // priority value.
            RegisterProtoPriority((int)Msg.SC_SessionKickOff, 3);
        }

        private void OnBeKicked(ByteBuf buf)
        {
            // Reason 1 shows the logged-in-elsewhere text and reason 3 the maintenance text. Any
            // other value, including 0 or an unknown code, falls through to the generic
            // connection-lost text.
            int reasonType = SocketByteUtil.ReadInt32(buf);
            LogUtil.LogError(string.Format("被踢下线：{0}", reasonType));
            string msg;
            switch (reasonType)
            {
                case 1:
                    msg = Lang.Ins.Get("账号从别处登录");
                    break;
                case 3:
                    msg = Lang.Ins.Get("服务器正在维护中，请稍候再登录");
                    break;
                default:
                    msg = Lang.Ins.Get("网络连接已中断,请重新登录");
                    break;
            }
            // Pressing the popup's confirm button calls ReEnterGame.
            TipsUtils.OpenPopSimpleView(msg, Singleton<EnterGameModule>.Ins.ReEnterGame, "提示", "确定");
            // Both connecter flags are cleared before Close runs, so Close already sees the close
            // tip and reconnecting turned off.
            Singleton<SocketConnecter>.Ins.ShowSocketCloseTip = false;
            Singleton<SocketConnecter>.Ins.CanReconnect = false;
            Singleton<SocketConnecter>.Ins.Close();
        }
        
        private void OnValueChange(ByteBuf buf)
        {
            int type;
            BigInt value = new BigInt(0);
            // The payload is a run of (int type, BigInt value) pairs read until the buffer is
            // empty, so an empty payload changes nothing. The same BigInt instance is decoded into
            // on each pass.
            while (buf.ReadableCount > 0)
            {
                type = SocketByteUtil.ReadInt32(buf);
                BigInt.Decode(value, buf);
                // The Exp type goes to selfData.exp through ToLong and raises View_ExpChange.
                // Every other type is handed to BagData.
                if(type == (int)MoneyType.Exp) 
                {
                    selfData.exp = value.ToLong();
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.View_ExpChange);
                }
                else
                {
                    ManagedSingleton<BagData>.Ins.SetSingleValues(type, value, false);
                }
            }
        }
        //红钻余额
        private void OnRedGoldChangeResp(ByteBuf buf)
        {
            // The int balance is widened to long for BigInt and stored under MoneyType.Rmb.
            var goldNum = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<BagData>.Ins.SetSingleValues((int)MoneyType.Rmb, new BigInt((long)goldNum), false);
        }
        private void OnGMBroadcast(ByteBuf buf)
        {
            // The read order is message text, then the isTop flag, then the isInterrupt flag.
            // ChatData stores the broadcast before the event is raised.
            var message = SocketByteUtil.ReadString(buf);
            var isTop = SocketByteUtil.ReadBool(buf);
            var isInterrupt = SocketByteUtil.ReadBool(buf);
            ManagedSingleton<ChatData>.Ins.OnGMBroadcast(message, isTop, isInterrupt);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.OnGMBroadcast);
        }

        private void OnExpChange(ByteBuf buf)
        {
            // The layout is HeroId, level, exp. All three are read before the ownership check, so
            // the buffer is fully consumed even when the message is about another role.
            heroId.Decode(buf);
            int level = SocketByteUtil.ReadInt32(buf);
            long exp = SocketByteUtil.ReadInt64(buf);
            long roleGuid = heroId.ToLong();
            if (selfData != null && selfData.IsSelfByGuid(roleGuid))
            {
                selfData.exp = exp;
                Singleton<EventModule>.Ins.TriggerEvent(EventId.View_ExpChange);
                // The level handling runs after the exp event has been raised.
                OnLevelChange(level);
            }
        }
        
        private void OnLevelChange(int level)
        {
            // The level only ever rises. A message with an equal or lower level does nothing, so
            // at level 5 a message carrying 5 is ignored while one carrying 6 runs every step
            // below.
            if(selfData.level < level)
            {
                selfData.level = level;
                // The last text argument is "MaxLayer-MaxWave" from the main dungeon; for example,
                // layer 3 and wave 12 give "3-12".
                Singleton<BackstageModule>.Ins.InfoReport(selfData.HeroId.Id.ToString(), selfData.Name, selfData.level, selfData.headId, 
                    $"{ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer}-{ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxWave}",
                    null);
                Singleton<SystemOpener>.Ins.Check(SystemOpeningType.Level);
                Singleton<GuideMgr>.Ins.Check(GuideType.Level, level);
                Singleton<EventModule>.Ins.TriggerEvent(EventId.View_LevelChange);
                Singleton<ViewManager>.Ins.Open<CommonEffectTipView>(UIRootType.AfficheUI);
                SDKHandler.Report(1);
                // This fires only when the new level equals exactly 10. A single message that
                // moves the level from 9 straight to 11 does not match.
                if(level == 10)
                {
                    Singleton<Gravity>.Ins.Track("$AppRegister");
                }
            }
        }

        public void GetTeamAttrsGetOk(ByteBuf buf)
        {
            // If MainTeamAttr is still null, no power comparison is made and no power tip opens.
            // The attribute data is still stored either way.
            bool needShowPower = ManagedSingleton<ActorData>.Ins.MainTeamAttr == null;
            var data = new Dictionary<int, CommonPowerTipView.Data>();
            // Each entry is pos, BigInt power, then AttrsProto, read until the buffer is empty.
            // The comparison runs before SetTeamAttrData overwrites the stored power.
            while (buf.ReadableCount > 0)
            {
                int pos = SocketByteUtil.ReadInt32(buf);
                BigInt power = BigInt.Decode(buf);
                if(!needShowPower)
                {
                    var prevPower = ManagedSingleton<ActorData>.Ins.GetActorPowerByCell(pos);
                    // Only a strict increase is recorded. For example, a previous power of 100 and
                    // a new power of 120 adds an entry, while 120 against 120 adds nothing.
                    if(power > prevPower)
                    {
                        var tipData = new CommonPowerTipView.Data() { cur = power, prev = prevPower };
                        data.Add(pos, tipData);
                    }
                }
                Attribute attribute = new Attribute();
                attribute.SetAttrVal(MessageUtils.DeSerialize<AttrsProto>(buf).Value.ToList());
                ManagedSingleton<ActorData>.Ins.SetTeamAttrData(pos, power, attribute);
            }

            if(data.Count > 0)
            {
                // Only one tip opens. It shows the main cell's entry if that cell gained power,
                // otherwise the first entry the dictionary yields.
                if(!data.TryGetValue(ManagedSingleton<ActorData>.Ins.MainCell, out var weAreFocuses))
                {
                    weAreFocuses = data.First().Value;
                }
                Singleton<ViewManager>.Ins.Open<CommonPowerTipView>(UIRootType.AfficheUI, weAreFocuses);
            }
            // This event is raised whether or not a tip was shown.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.View_AttrcyChange);
        }
        
        private void OnSaveErr(ByteBuf buf)
        {
            int errCode = SocketByteUtil.ReadInt32(buf);
            // The server's error code is shown together with the save-failed text.
            TipsUtils.ServerErrorCodeOpenTips("保存失败", errCode);
        }

        private void OnSaveOk(ByteBuf buf)
        {
        }

        private void OnGetSelfPowerOk(ByteBuf buf)
        {
        }

        private void OnDataGetted(ByteBuf buf)
        {
            // The field order is server stamp, login days, one int that is read only to advance
            // past it, the VIP-exp rate, then LoveNum.
            long serverStamp = SocketByteUtil.ReadInt64(buf);
            // The difference from ServerTime is treated as milliseconds and rounded up to whole
            // days. For example, 1.5 days elapsed gives 2, and exactly 0 elapsed gives 0.
            var serverDays = Mathf.CeilToInt((Singleton<ServerTime>.Ins.Time - serverStamp) / 86400000f);
            var loginDays = SocketByteUtil.ReadInt32(buf);
            int debug1 = SocketByteUtil.ReadInt32(buf);
            // This is integer division, so the value is truncated; for example, 250 becomes 2.
            int rmb2VipExp = (int)SocketByteUtil.ReadInt32(buf) / 100;
            int LoveNum = SocketByteUtil.ReadInt32(buf);
            // This value comes from the local sundry config, not from the message.
            var voucherRaTio = RoleUtils.SundryDb.voucherRaTio;

            // All the globals are assigned before the SystemOpener checks and the Global_Get_Data
            // event, so both see the new values.
            GlobalModule.serverStamp = serverStamp;
            GlobalModule.serverDays = serverDays;
            GlobalModule.loginDays = loginDays;
            GlobalModule.rmb2VipExp = rmb2VipExp;
            GlobalModule.LoveNum = LoveNum;
            GlobalModule.voucherRato = voucherRaTio;
            //通知开服天数开启功能
            Singleton<SystemOpener>.Ins.Check(SystemOpeningType.ServerDays);
            Singleton<SystemOpener>.Ins.Check(SystemOpeningType.LoginDays);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Global_Get_Data);
        }

        private void OnStatusChanged(ByteBuf buf)
        {
            
        }

        /// <summary>
        /// Decodes the sundry-data success reply into a RoleSummaryInfo. After the header (id,
        /// name, race, level, power), each section is an int count followed by that many
        /// fixed-shape entries.
        /// </summary>
        private void OnGetOtherHeroInfo(ByteBuf buf)
        {
            HeroId selectedHeroId = new HeroId();
            selectedHeroId.Decode(buf);
            var info = new RoleSummaryInfo(selectedHeroId);
            var name = SocketByteUtil.ReadString(buf);
            var race = SocketByteUtil.ReadInt32(buf);
            var level = SocketByteUtil.ReadInt32(buf);
            var power = SocketByteUtil.ReadInt64(buf);
            var count = SocketByteUtil.ReadInt32(buf);
            // Each actor entry is pos, BigInt power, AttrsProto, star and advanceStar, always read
            // in that order. It carries no actor id, so the slot's Id stays 0.
            for (int i = 0; i < count; i++)
            {
                var actorPos=SocketByteUtil.ReadInt32(buf);
                var actorPower = BigInt.Decode(buf);
                var attr = new Attribute();
                var actorBigInt = MessageUtils.DeSerialize<AttrsProto>(buf);
                attr.SetAttrVal(actorBigInt.Value.ToList());
                var star = SocketByteUtil.ReadInt32(buf);
                var advanceStar = SocketByteUtil.ReadInt32(buf);
                info.SetActorInfo(actorPos, actorPower, attr, 0, star, advanceStar);
            }
            // Each assist entry is three ints: position, type and id.
            var count1 = SocketByteUtil.ReadInt32(buf);
            for (int i = 0; i < count1; i++)
            {
                var assistPos=SocketByteUtil.ReadInt32(buf);
                var assistType=SocketByteUtil.ReadInt32(buf);
                var assistId=SocketByteUtil.ReadInt32(buf);
                info.SetAssistInfo(assistPos,assistType,assistId);
            }
            var count2 = SocketByteUtil.ReadInt32(buf);
            for (int i = 0; i < count2; i++)
            {
                var equipPos=SocketByteUtil.ReadInt32(buf);
                var equipId=SocketByteUtil.ReadInt32(buf);
                info.SetEquipInfo(equipPos,equipId);
            }
            // Each entry here is three ints that go into nothing. The reads are still needed so
            // the pet section that follows starts at the right byte.
            var count3 = SocketByteUtil.ReadInt32(buf);
            for (int i = 0; i < count3; i++)
            {
                var cardCat=SocketByteUtil.ReadInt32(buf);
                var cardGear=SocketByteUtil.ReadInt32(buf);
                var cardStar=SocketByteUtil.ReadInt32(buf);
            }
            var count4 = SocketByteUtil.ReadInt32(buf);
            // The pet list size is set before its entries are added. The card and treasure
            // sections below follow the same order.
            info.SetPetInfoSize(count4);
            for (int i = 0; i < count4; i++)
            {
                var petGear = SocketByteUtil.ReadInt32(buf);
                var petStar = SocketByteUtil.ReadInt32(buf);
                var petUseStatus = SocketByteUtil.ReadInt32(buf);
                info.SetPetInfo(petGear, petStar, petUseStatus);
            }
            var count5 = SocketByteUtil.ReadInt32(buf);
            info.SetCardInfoSize(count5);
            for (int i = 0; i < count5; i++)
            {
                var cardCat = SocketByteUtil.ReadInt32(buf);
                var cardGear = SocketByteUtil.ReadInt32(buf);
                info.SetCardInfo(cardCat, cardGear);
            }
            
            var count6 = SocketByteUtil.ReadInt32(buf);
            
            info.SetTreasurelInfoSize(count6);
            for (int i = 0; i < count6; i++) 
            {
                var treasureId = SocketByteUtil.ReadInt32(buf);
                var treasureSkillId = SocketByteUtil.ReadInt32(buf);
                info.SetTreasureInfo(treasureId, treasureSkillId);
            }
            // A true flag is followed by a god id and star. Otherwise no extra bytes follow and
            // zeros are stored, so the summary always holds a value.
            var isOpen = SocketByteUtil.ReadBool(buf);
            if (isOpen)
            {
                var godId = SocketByteUtil.ReadInt32(buf);
                var godStar = SocketByteUtil.ReadInt32(buf);
                info.SetGodProtectInfo(godId,godStar);
            }
            else
            {
                info.SetGodProtectInfo(0,0);
            }
            
            // The decoded summary travels as the event's payload.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.RoleSummary_Update, null, info, true);
        }

        private void OnGetOtherHeroInfoErr(ByteBuf buf)
        {
            int errCode = SocketByteUtil.ReadInt32(buf);
            // Codes 1 to 4 each show a specific tip, and any other code shows nothing.
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("玩家已下线", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("服务器出错了", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("类型非法", errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("古神下标非法", errCode);
                    break;
                default:
                    
                    break;
            }
        }
        
        private void OnGetHeroBriefInfo(ByteBuf buf)
        {
            // This local id shadows the shared heroId field, so OnExpChange's scratch value is
            // left untouched.
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            var name = SocketByteUtil.ReadString(buf);
            var race = SocketByteUtil.ReadInt32(buf);
            var level = SocketByteUtil.ReadInt32(buf);
            var frameId = SocketByteUtil.ReadInt32(buf);
            var headId = SocketByteUtil.ReadInt32(buf);
            var vipLv = SocketByteUtil.ReadInt32(buf);
            var layer = SocketByteUtil.ReadInt32(buf);
            var wave = SocketByteUtil.ReadInt32(buf);
            var titleId = SocketByteUtil.ReadInt32(buf);
            var wearTitle = SocketByteUtil.ReadInt32(buf);

            var teamId = SocketByteUtil.ReadInt32(buf);
            bool isLeader = false;
            // The leader flag is only present on the wire when teamId is non-zero. Reading it
            // conditionally keeps the guild fields aligned.
            if (teamId != 0)
            {
                isLeader = SocketByteUtil.ReadBool(buf);
            }

            bool isGuild = SocketByteUtil.ReadBool(buf);
            long guildId = 0;
            string guildName = null;
            int guildPosition = 0;
            // The guild id, name and position follow only when isGuild is true. Otherwise they
            // stay 0, null and 0.
            if (isGuild)
            {
                guildId = GuildId.ToLong(buf);
                guildName = SocketByteUtil.ReadString(buf);
                guildPosition = SocketByteUtil.ReadInt32(buf);
            }
            RankingBaseInfo info = new RankingBaseInfo()
            {
                HeroId = heroId,
                Name = name,
                Race = race,
                Level = level,
                FrameId = frameId,
                HeadId = headId,
                VipLv = vipLv,
                MainDungeonLayer = layer,
                MainDungeonWave = wave,
                TitleId = titleId,
                WearTitle = wearTitle,
                TeamID = teamId,
                IsLeader = isLeader,
                IsGuild = isGuild,
                GuildName = guildName,
                GuildId = guildId,
                GuildPosition = guildPosition,
            };
            
            Singleton<EventModule>.Ins.TriggerEvent(EventId.RoleBaseInfo, null, info, true);
        }
        
        private void OnGetHeroBriefInfoErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            // Listeners get RoleBaseInfo with no data here, while the success path passes a
            // RankingBaseInfo.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.RoleBaseInfo);
        }

        private void OnResetDaily(ByteBuf buf)
        {
            Singleton<EventModule>.Ins.TriggerEvent(EventId.DailyReset_System);
        }
        private void OnResetWeeklyHero(ByteBuf buf)
        {
            // The guild practice weekly update runs only once serverDays is 7 or more. The event
            // is raised in every case.
            if (GlobalModule.serverDays >= 7)
            {
                ManagedSingleton<GuildPracticeData>.Ins.WeeklyUpdate();
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.WeeklyReset_Hero);
        }
        
        /// <summary>
        /// 每日刷新
        /// </summary>
        /// <param name="buf"></param>
        private void OnResetDailyHero(ByteBuf buf)
        {
            // The day counters advance only after OnDataGetted has set a positive serverDays. For
            // example, 3 becomes 4, and loginDays rises by one with it.
            if (GlobalModule.serverDays >= 1)
            {
                GlobalModule.serverDays += 1;
                GlobalModule.loginDays += 1;
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.DailyReset_Hero);
        }

        private void OnResetWeekly(ByteBuf buf)
        {
            Singleton<EventModule>.Ins.TriggerEvent(EventId.WeeklyReset_System);
        }

        private void OnVersionUpdate(ByteBuf buf)
        {
        }
        /// <summary>
        /// sdk支付返回成功
        /// </summary>
        /// <param name="buf"></param>
        private void OnPayRecordUpdate(ByteBuf buf)
        {
            // The field order is pay type, product id, amount, then order id string.
            var playType = SocketByteUtil.ReadInt32(buf);
            var productId = SocketByteUtil.ReadInt32(buf);
            var rmbGet = SocketByteUtil.ReadInt32(buf);
            var orderId = SocketByteUtil.ReadString(buf);
            //客户端收到 payrecord 后去查对应的充值档次，然后显示获得物品UI
            if (playType == (int)PayType.sdk)
            {
                PayDB payData = DB.Get<PayDB>(productId);
                if (payData != null)
                {
                    // If rmbGet is already in chargeRmd, the bonus is freeGold; otherwise it is
                    // firstChargeFreeGold. For example, with rechargeGold 60, freeGold 6 and
                    // firstChargeFreeGold 60, a repeat amount shows 66 and a first one shows 120.
                    List<CommonItemData> items = new List<CommonItemData>();
                    //如果没首充过钻石包直接显示
                    int rmdNum = GlobalModule.chargeRmd.Contains(rmbGet) ? payData.rechargeGold + payData.freeGold
                        : payData.rechargeGold + payData.firstChargeFreeGold;
                    items.Add(new CommonItemData(1, rmdNum));
                    TipsUtils.OpenCommonPrizeWindow(Lang.Ins.Get("恭喜获得"), items);
                    Singleton<BackstageModule>.Ins.Goodslog(playType, productId, payData.commodityName, rmbGet, 3);
                }
            }
            // The amount is recorded after the SDK check, so the next payment of the same amount
            // takes the repeat branch.
            GlobalModule.chargeRmd.Add(rmbGet);
            // The amount is multiplied by 100 before tracking; for example, 6 becomes 600.
            Singleton<Gravity>.Ins.TrackPay(rmbGet * 100, "CNY", orderId, playType.ToString(), "支付宝");
            
            if(playType == (int)PayType.commodity) 
            { 
                //商品处理
                var commodityConfig = ManagedSingleton<ShopData>.Ins.GetCommodityConfigById(productId);
                // Totals are skipped only when a config is found and its shop type is
                // ContinuteCharge. A missing config still counts toward the totals.
                if(commodityConfig == null || commodityConfig.proto.ShopType != (int)ShopType.ContinuteCharge)
                {
                    GlobalModule.totalChargeRMB += rmbGet;
                    GlobalModule.todayChargeRMB += rmbGet;
                    GlobalModule.monthChargeRMB += rmbGet;
                    ManagedSingleton<ContinuteChargeData>.Ins.TodayRMB += rmbGet;
                    ManagedSingleton<SingleChargeRebateData>.Ins.UpdateCount(rmbGet);
                    ManagedSingleton<AccumulativeRebateData>.Ins.OnPaySuccess(rmbGet);
                }
            }
            else 
            {
                // Every pay type other than commodity always adds to the same totals and rebate
                // counters.
                GlobalModule.totalChargeRMB += rmbGet;
                GlobalModule.todayChargeRMB += rmbGet;
                GlobalModule.monthChargeRMB += rmbGet;
                ManagedSingleton<ContinuteChargeData>.Ins.TodayRMB += rmbGet;
                ManagedSingleton<SingleChargeRebateData>.Ins.UpdateCount(rmbGet);
                ManagedSingleton<AccumulativeRebateData>.Ins.OnPaySuccess(rmbGet);
            }

            // Pay_Success is raised for every pay type, after the totals are updated.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Pay_Success, null, new BuyData(playType, productId, rmbGet));
        }        

        private void OnRenameErr(ByteBuf buf)
        {
            var errorCodes = SocketByteUtil.ReadInt32(buf);
            // Known standard codes map to specific texts, and any other code shows the generic
            // rename-failed tip.
            switch (errorCodes)
            {
                case (int)(MessageStandardErrorCode.MSEC_Need_More_Cost):
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", errorCodes);
                    break;
                case (int)(MessageStandardErrorCode.MSEC_Name_Not_Legal):
                    TipsUtils.ServerErrorCodeOpenTips("名字非法", errorCodes);
                    break;
                case (int)(MessageStandardErrorCode.MSEC_Name_Not_Changed):
                    TipsUtils.ServerErrorCodeOpenTips("名字未更改", errorCodes);
                    break;
                case (int)(MessageStandardErrorCode.MSEC_Name_Replace):
                    TipsUtils.ServerErrorCodeOpenTips("名字重复", errorCodes);
                    break;
                case (int)(MessageStandardErrorCode.MSEC_DB_Error):
                    TipsUtils.ServerErrorCodeOpenTips("服务器出错了", errorCodes);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("修改名字失败", errorCodes);
                    break;
            }
        }
        private void OnRenameSuc(ByteBuf buf)
        {
            var roleName = SocketByteUtil.ReadString(buf);
            // The name is updated before InfoReport, so the report carries the new name.
            selfData.Name = roleName;
            Singleton<BackstageModule>.Ins.InfoReport(selfData.HeroId.Id.ToString(), selfData.Name, selfData.level, selfData.headId, 
                $"{ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer}-{ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxWave}",
                null);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.RoleBase_ChangeName);
        }
        
        private void GetOffLineRewardInfo(ByteBuf buf)
        {
            // The layout is an int64 time, then a PrizeProto. The prize list gets the Item entries
            // first, then the Type/Value pairs.
            var time = SocketByteUtil.ReadInt64(buf);
            var prize = MessageUtils.DeSerialize<PrizeProto>(buf);
            List<CommonItemData> prizeList = new List<CommonItemData>();
            foreach (var item in prize.Item)
            {
                OnCreateCommonItemData(prizeList,item.Id,new BigInt((long)item.Count));
            }
            var type = prize.Type.ToArray();
            var value = prize.Value.ToArray();
            // Type and Value are read as parallel arrays by index, so Value is expected to have at
            // least as many entries as Type.
            for (int i = 0; i < type.Length; i++)
            {
                OnCreateCommonItemData(prizeList,type[i],new BigInt(value[i]));
            }

            // When there are prizes, the window is queued as enter-game logic instead of opening
            // now. The lambda captures time and prizeList.
            if (prizeList.Count != 0)
            {
                Singleton<GameStateModule>.Ins.AddEnterGameTriggerLogic(EnterGameTriggerLogicType.OfflineReward, () =>
                {
                    ManagedSingleton<OfflineRewardModule>.Ins.SetData(time, prizeList);
                    Singleton<WindowManager>.Ins.Open<OfflineRewardWindow>();
                });
            }

            // This runs whether or not anything was queued.
            ManagedSingleton<OfflineRewardModule>.Ins.OnInitialize();
        }

        private void OnCreateCommonItemData(List<CommonItemData> prizeList,int id,BigInt count)
        {
            var common = new CommonItemData(id,count);
            prizeList.Add(common);
        }
        
        private void GetOffLineRewardErr(ByteBuf buf)
        {
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case (int)OfflineRewardErrorCode.Nothing:
                    TipsUtils.ServerErrorCodeOpenTips("没有奖励可领取",errorCode);
                    break;
                case (int)OfflineRewardErrorCode.BagIsFull:
                    TipsUtils.ServerErrorCodeOpenTips("您的背包已满，无法领奖",errorCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("领取离线收益失败，未定义的错误码",errorCode);
                    break;
            }
            // The error and success paths both clear the module data with SetData(0, null), raise
            // their event, and then close the window.
            ManagedSingleton<OfflineRewardModule>.Ins.SetData(0, null);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.OfflienReward_PrizeGetErr);
            Singleton<WindowManager>.Ins.Close<OfflineRewardWindow>(true);
        }

        private void GetOffLineRewardOk(ByteBuf buf)
        {
            // The prize is deserialized only to consume it; nothing from it is used.
            var prize = MessageUtils.DeSerialize<PrizeProto>(buf);
            ManagedSingleton<OfflineRewardModule>.Ins.SetData(0, null);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.OfflineReward_PrizeGetOk);
            Singleton<WindowManager>.Ins.Close<OfflineRewardWindow>(true);

            TipsUtils.OpenTips(Lang.Ins.Get("领取成功"));
        }
        
        private void OnVipExpChange(ByteBuf buf)
        {
            HeroId vipHeroId = new HeroId();
            vipHeroId.Decode(buf);
            // The new VIP level and exp are read only when the id is the player's own. For any
            // other role, the rest of the message is left unread.
            if(selfData.HeroId.IsSame(vipHeroId))
            {
                int newVip = SocketByteUtil.ReadInt32(buf);
                int newVipExp = SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<VipData>.Ins.exp = newVipExp;
                // The level event fires only on a rise and carries the gap; for example, going
                // from 3 to 5 passes 2. The exp is stored either way.
                if(newVip > selfData.Vip)
                {
                    int vipLvGap = newVip - selfData.Vip;
                    ManagedSingleton<VipData>.Ins.vip = newVip;
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.VIP_ChangeLevel, null, vipLvGap);
                }
            }
        }

        private void OnVoucherBuyErr(ByteBuf buf)
        {
            var err = SocketByteUtil.ReadInt32(buf);
            var errText = SocketByteUtil.ReadString(buf);
            // A type error uses a local text, while any other code uses the server's text. A
            // generic failure tip is shown after either one.
            if (err == (int)(VoucherBuyErr.VBE_Type_Err))
            {
                TipsUtils.ServerErrorCodeOpenTips("代金券购买类型非法", err);
            }
            else
            {
                TipsUtils.ServerErrorCodeOpenTips(errText, err);
            }
            TipsUtils.OpenTips(Lang.Ins.Get("使用代金券购买失败"));
        }

        private void OnVoucherBuyOk(ByteBuf buf)
        {
            // All the fields are read in order, but only the success tip uses the message.
            var reserveClose = SocketByteUtil.ReadInt32(buf);
            var buyType = SocketByteUtil.ReadInt32(buf);
            var buyId = SocketByteUtil.ReadInt32(buf);
            var subQd = SocketByteUtil.ReadString(buf);
            var itemId = SocketByteUtil.ReadInt32(buf);
            TipsUtils.OpenTips(Lang.Ins.Get("使用代金券购买成功"));
        }
    }
}
