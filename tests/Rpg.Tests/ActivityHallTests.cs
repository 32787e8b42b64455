using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using Proto;
using StandIns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>
    /// The event hall (high arena, arena shop, challenge and rank prizes, the battlefield tab), the
    /// stronghold, the savings pot, the shops, the gods fight and the charge windows, each opened from
    /// its entry with every system open, first on the stand-in's own answers, then with the server's data.
    /// </summary>
    public class ActivityHallTests : ExceptionWatch
    {
        /// <summary>Every system open; exceptions are counted from here.</summary>
        private RpgServer Open() => MainViewEntryTests.AllSystemsOpen(300);

        private static void Press(string name, Transform under = null)
        {
            Button button = MainViewEntryTests.Entry(name, under);
            Assert.NotNull(button);
            button.onClick.Invoke();
        }

        private static T View<T>() where T : UIView, new()
        {
            Assert.True(RpgStart.RunUntil(() => Singleton<ViewManager>.Ins.Get<T>()?.State == ViewState.Showed));
            return Singleton<ViewManager>.Ins.Get<T>();
        }

        private static T Window<T>() where T : Window, new() => MainViewEntryTests.Window<T>();

        private static string TextAt(Transform root, string path) => root.Find(path).GetComponent<Text>().text;

        /// <summary>The request the client sent after the asked-th one (false after a while).</summary>
        internal static bool Sent(RpgServer server, int asked, int modId, int messageId)
        {
            return RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == modId && r.MessageId == messageId));
        }

        internal static PrizeProto Prize(int type, int value)
        {
            var prize = new PrizeProto();
            prize.Type.Add(type);
            prize.Value.Add(value);
            return prize;
        }

        /// <summary>The prize window (queued while another window is shown) shows this number.</summary>
        internal static CommonPrizeWindow PrizeShown(string number)
        {
            CommonPrizeWindow shown = Window<CommonPrizeWindow>();
            Assert.True(RpgStart.RunUntil(() => shown.Transform.GetComponentsInChildren<Text>().Any(t => t.name == "PrizeNum" && t.text == number)));
            return shown;
        }

        /// <summary>
        /// The server lists this activity in the entrance (103/0: the entrance's icon; 74/0: its one
        /// item, on for a day, under this time id); the main view's entrance icon opens the entrance
        /// window, whose item opens the activity.
        /// </summary>
        internal static void Enter(RpgServer server, int systemId, int timeId = 1)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var icons = new EntranceIconsProto();
            icons.EntranceProto.Add(new EntranceIconProto { Group = 1, IconTxt = "活动", IconRes = "icon", AdName = "活动", AdRes = "top=bg=bottom" });
            server.Send(RpgStart.Account, 103, 0, icons);
            var entrance = new EntranceProto { Group = 1, StartTime = now - 3600000, EndTime = now + 86400000, IconTxt = "活动", IconRes = "icon", AdName = "活动", AdRes = "top=bg=bottom" };
            entrance.ItemProto.Add(new EntranceItemProto { SystemId = systemId + "=活动", PathName = "活动", PathTxt = "", PathRes = "bg", PosSymbol = timeId.ToString() });
            var entrances = new EntrancesProto();
            entrances.EntranceProto.Add(entrance);
            server.Send(RpgStart.Account, 74, 0, entrances);
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry("入口活动界面") != null && EntranceData.Ins.GetTrancePanel(systemId) != null));
            Press("入口活动界面");
            Press("info", Window<EntranceWindow>().Transform);
        }

        /// <summary>
        /// The server's activities over (103/0, 74/0: none, as the stand-in answers): the entrance icon
        /// hides and the entrance window, reopened as the activity closed, closes.
        /// </summary>
        internal static void EntranceOver(RpgServer server)
        {
            server.Send(RpgStart.Account, 103, 0, new EntranceIconsProto());
            server.Send(RpgStart.Account, 74, 0, new EntrancesProto());
            EntranceWindow entrance = Singleton<WindowManager>.Ins.Get<EntranceWindow>();
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry("入口活动界面") == null
                && (entrance.State == ViewState.Hidden || entrance.State == ViewState.Desotryed)));
        }

        /// <summary>
        /// The high arena: the event hall's high arena card opens its entrance, which shows the hero's
        /// first section from the stand-in's answers (no season, no fights). With the server's arena
        /// data (one fight), the one-fight prize's button opens its prize, whose get button claims it
        /// (33/1); the windows closed, the server's prize (33/3) is shown.
        /// </summary>
        [Fact]
        public void TheHighArenaShowsTheSectionAndClaimsTheFightPrize()
        {
            RpgServer server = Open();
            Press("活动大厅");
            EventHallWindow hall = Window<EventHallWindow>();
            Press("ArenaItem2", View<ArenaMainWindow>().Transform);
            HighArenaEntranceWindow arena = Window<HighArenaEntranceWindow>();
            Assert.Equal("段位一", TextAt(arena.Transform, "Container/content/iconbg/name"));
            NoExceptions();
            server.Send(RpgStart.Account, 33, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 1, 2, false, false, 0, 0);
            Assert.True(RpgStart.RunUntil(() => Arena3V3Data.Ins.FightCount == 1));
            int asked = server.Received.Count;
            Press("rewardBtn", arena.Transform);
            HighArenaEveryDayReward reward = Window<HighArenaEveryDayReward>();
            Press("Ok_Btn", reward.Transform);
            Assert.True(Sent(server, asked, 33, 1));
            MainViewEntryTests.Back(reward);
            MainViewEntryTests.Back(arena);
            MainViewEntryTests.Back(hall);
            server.Send(RpgStart.Account, 33, 3, Prize(1, 100));
            MainViewEntryTests.Back(PrizeShown("100"));
            NoExceptions();
        }

        /// <summary>
        /// The arena shop: with the server's arena offer (6/4: 1 of item 1 for 10 of currency 5, once),
        /// the event hall's peak arena card opens the arena, whose shop button opens the arena shop (its
        /// daily goods asked, 76/1: none), showing the offer; its buy button, with none of currency 5,
        /// is refused with its tip's text (lang.txt's; the currency's row names nothing); with 100 of
        /// currency 5 (2/1) it sends the buy (6/0), and the server's answer (6/1: bought once) shows it
        /// sold out and, the windows closed, its prize.
        /// </summary>
        [Fact]
        public void TheArenaShopBuysTheServersOffer()
        {
            RpgServer server = Open();
            var offer = new ShopClientProto { Id = 701, ShopType = (int)ShopType.Arena, LimitCount = "1=1", CostTypes = "5=10", Prize = Prize(1, 1) };
            server.Send(RpgStart.Account, 6, 4, true, offer);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<ShopData>.Ins.GetCommodityInfoById(701) != null));
            Press("活动大厅");
            EventHallWindow hall = Window<EventHallWindow>();
            Press("ArenaItem3", View<ArenaMainWindow>().Transform);
            ArenaRankWindow arena = Window<ArenaRankWindow>();
            int asked = server.Received.Count;
            Press("ShopBtn", arena.Transform);
            ArenaShopWindow shop = Window<ArenaShopWindow>();
            Assert.True(Sent(server, asked, 76, 1));
            Assert.Equal("10", TextAt(shop.Transform, "MainArea/TopContainer/TopBtn/Cost/CostNum"));
            NoExceptions();
            Press("TopBtn", shop.Transform);
            Assert.Equal("不足，无法购买", TextAt(View<PopStrView>().Transform, "txtbg/txttmp"));
            server.Send(RpgStart.Account, 2, 1, 5, 100L, 0);
            Assert.True(RpgStart.RunUntil(() => BagData.Ins.GetValues(5) == 100));
            asked = server.Received.Count;
            Press("TopBtn", shop.Transform);
            Assert.True(Sent(server, asked, 6, 0));
            server.Send(RpgStart.Account, 6, 1, 701, 0, 1, new BuyHistoryProto { ShopItemID = 701, Count = 1 });
            Assert.True(RpgStart.RunUntil(() => shop.Transform.Find("MainArea/TopContainer/TopBtn/OverTxt").gameObject.activeSelf));
            MainViewEntryTests.Back(shop);
            MainViewEntryTests.Back(arena);
            MainViewEntryTests.Back(hall);
            MainViewEntryTests.Back(PrizeShown("1"));
            NoExceptions();
        }

        /// <summary>
        /// The arena's prizes: its challenge prize button lists the daily challenge prize (prize 1:
        /// 100 of item 1), and its prize button lists the weekly rank prizes.
        /// </summary>
        [Fact]
        public void TheArenaShowsItsChallengeAndRankPrizes()
        {
            Open();
            Press("活动大厅");
            EventHallWindow hall = Window<EventHallWindow>();
            Press("ArenaItem3", View<ArenaMainWindow>().Transform);
            ArenaRankWindow arena = Window<ArenaRankWindow>();
            Press("ChallentPrize", arena.Transform);
            CommonPrizePopWindow challenge = Window<CommonPrizePopWindow>();
            Assert.True(RpgStart.RunUntil(() => challenge.Transform.GetComponentsInChildren<Text>().Any(t => t.name == "PrizeNum" && t.text == "100")));
            MainViewEntryTests.Back(challenge);
            Press("PrizeBtn", arena.Transform);
            ArenaRankPrizeWindow prizes = Window<ArenaRankPrizeWindow>();
            var list = prizes.Transform.Find("RankPrizeGroup").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => list.GetAllCellItemDelegate().Count > 0));
            NoExceptions();
            MainViewEntryTests.Back(prizes);
            MainViewEntryTests.Back(arena);
            MainViewEntryTests.Back(hall);
        }

        /// <summary>
        /// The event hall's battlefield tab lists the gods fight and the stronghold war (their rows'
        /// times, from today's schedule); the gods fight's entry opens its entrance. With the
        /// server's state (18/0: the gods fight started), its go button asks to enter (95/0) and closes,
        /// and the server's refusal (95/0: already in) is shown as a tip; the server then ends it.
        /// </summary>
        [Fact]
        public void TheBattlefieldTabOpensTheGodsFight()
        {
            RpgServer server = Open();
            Press("活动大厅");
            EventHallWindow hall = Window<EventHallWindow>();
            hall.Transform.GetComponentsInChildren<HotUpdate.UIExtern.ToggleEX>()[1].isOn = true;
            ActivityWindow battlefield = View<ActivityWindow>();
            var list = battlefield.Transform.Find("Container").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => list.GetAllCellItemDelegate().Count == 2));
            Press("ActivityItem1", battlefield.Transform);
            GodsFightEnteranceWindow gods = Window<GodsFightEnteranceWindow>();
            Assert.Equal("21:30-21:30", TextAt(gods.Transform, "MainArea/TabInfo/TopGroup/showcontent/CountDown/TimeTxt"));
            NoExceptions();
            server.Send(RpgStart.Account, ActivityCMD.MOD_ID, ActivityCMD.S2C_LIMIT_ACTIVITY_STATUS_PUSH, 1, (int)ActivityEnum.GodsFight, (int)EActivityState.Start);
            Assert.True(RpgStart.RunUntil(() => ActivityData.Ins.IsActivityStart((int)ActivityEnum.GodsFight)));
            int asked = server.Received.Count;
            Press("GoBtn", gods.Transform);
            Assert.True(Sent(server, asked, ChickenWarCMD.MOD_ID, ChickenWarCMD.C2S_CHICKEN_WAR_SCENE_ENTER));
            Assert.True(RpgStart.RunUntil(() => gods.State == ViewState.Hidden || gods.State == ViewState.Desotryed));
            server.Send(RpgStart.Account, ChickenWarCMD.MOD_ID, ChickenWarCMD.S2C_CHICKEN_WAR_SCENE_ENTER_ERR, 4);
            View<PopStrView>();
            MainViewEntryTests.Back(hall);
            NoExceptions();
            server.Send(RpgStart.Account, ActivityCMD.MOD_ID, ActivityCMD.S2C_LIMIT_ACTIVITY_STATUS_PUSH, 1, (int)ActivityEnum.GodsFight, (int)EActivityState.End);
            Assert.True(RpgStart.RunUntil(() => !ActivityData.Ins.IsActivityStart((int)ActivityEnum.GodsFight)));
        }

        /// <summary>
        /// The stronghold war: the main view's activity icon opens it (the stand-in's answer, 100/2: not
        /// open), whose last-round ranking button opens the ranking. With the server's data (the hero
        /// leads a guild; the war takes sign-ups), its sign-up button asks the price (100/1), and the
        /// server's answer (100/3) opens the sign-up; the server then dissolves the guild and reopens sign-ups.
        /// </summary>
        [Fact]
        public void TheActivityIconOpensTheStronghold()
        {
            RpgServer server = Open();
            // the icon turns between the activities on: the gods fight ended, it holds the stronghold
            // alone once its next check (each second) has run
            server.Send(RpgStart.Account, ActivityCMD.MOD_ID, ActivityCMD.S2C_LIMIT_ACTIVITY_STATUS_PUSH, 1, (int)ActivityEnum.GodsFight, (int)EActivityState.End);
            RpgStart.RunUntil(() => false, 45);
            int asked = server.Received.Count;
            Press("6(Clone)");
            StrongholdMainWindow stronghold = Window<StrongholdMainWindow>();
            Assert.True(Sent(server, asked, 100, 0));
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<StrongholdData>.Ins.ActivityItem != null));
            Press("PerRankBtn", stronghold.Transform);
            StrongholdRankWindow rank = Window<StrongholdRankWindow>();
            NoExceptions();
            MainViewEntryTests.Back(rank);
            // the server's data: the hero leads a guild (22/8), the war takes sign-ups (18/0: notice)
            MainViewEntryTests.LeadGuild7(server);
            server.Send(RpgStart.Account, ActivityCMD.MOD_ID, ActivityCMD.S2C_LIMIT_ACTIVITY_STATUS_PUSH, 1, 12, (int)EActivityState.Notice);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<GuildInfoData>.Ins.ID != null && ActivityData.Ins.GetLimitActivityItem(12).State == EActivityState.Notice));
            asked = server.Received.Count;
            Press("SignUpBtn", stronghold.Transform);
            Assert.True(Sent(server, asked, 100, 1));
            server.Send(RpgStart.Account, 100, 3, 500);
            StrongholdSignUpWindow signUp = Window<StrongholdSignUpWindow>();
            NoExceptions();
            MainViewEntryTests.Back(signUp);
            MainViewEntryTests.Back(stronghold);
            server.Send(RpgStart.Account, GuildCMD.MOD_ID, GuildCMD.S2C_GUILD_BE_KICKED_OUT, "leader");
            server.Send(RpgStart.Account, ActivityCMD.MOD_ID, ActivityCMD.S2C_LIMIT_ACTIVITY_STATUS_PUSH, 1, 12, (int)EActivityState.SignUp);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<GuildInfoData>.Ins.ID == null && ActivityData.Ins.GetLimitActivityItem(12).State == EActivityState.SignUp));
        }

        /// <summary>
        /// The team shop: with the server's team shop offer (6/4: 1 of item 1 for 5 of currency 25) and
        /// 100 of currency 25 (2/1), the dungeon window's team tab opens the team shop, which lists it first;
        /// its button sends the buy (6/0), and the server's answer (6/1) is shown, the windows closed,
        /// as its prize.
        /// </summary>
        [Fact]
        public void TheTeamShopBuysTheServersOffer()
        {
            RpgServer server = Open();
            var offer = new ShopClientProto { Id = 1101, ShopType = (int)ShopType.TeamDungeon, CostTypes = "25=5", Prize = Prize(1, 1) };
            server.Send(RpgStart.Account, 6, 4, true, offer);
            server.Send(RpgStart.Account, 2, 1, 25, 100L, 0);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<ShopData>.Ins.GetCommodityInfoById(1101) != null && BagData.Ins.GetValues(25) == 100));
            Press("副本");
            DungeonMainWindow dungeon = Window<DungeonMainWindow>();
            dungeon.Transform.GetComponentsInChildren<HotUpdate.UIExtern.ToggleEX>()[1].isOn = true;
            Press("TreasureBtn", View<TeamDungeonVeiw>().Transform);
            TeamShopWindow teamShop = Window<TeamShopWindow>();
            Transform group = teamShop.Transform.Find("MainArea/Container/ScrollView/Viewport/Content/Group");
            NoExceptions();
            Transform row = group.Cast<Transform>().First(t => t.gameObject.activeSelf);
            int asked = server.Received.Count;
            row.GetComponent<Button>().onClick.Invoke();
            Assert.True(Sent(server, asked, 6, 0));
            MainViewEntryTests.Back(teamShop);
            MainViewEntryTests.Back(dungeon);
            server.Send(RpgStart.Account, 6, 1, 1101, 0, 1, new BuyHistoryProto { ShopItemID = 1101, Count = 1 });
            MainViewEntryTests.Back(PrizeShown("1"));
            NoExceptions();
        }

        /// <summary>
        /// The daily recharge's main-view icon (system 142, left top) shows only while the server holds
        /// a package for a hero who bought the first charge on an earlier day: hidden on the stand-in's answer (97/1:
        /// none), shown with the server's (a package of 6, its prize 100 of item 1, claimable, its
        /// title and text), and it opens the daily recharge window, whose button sends the claim (97/6); the server's
        /// answer (97/2) is shown as its prize; hidden again once the server has none.
        /// </summary>
        [Fact]
        public void TheDailyRechargeIconShowsWithTheServersPackage()
        {
            RpgServer server = Open();
            Assert.Null(MainViewEntryTests.Entry("测试-每日充值"));
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var day = new DailyChargeProto { Id = 1 };
            day.States.Add(1);
            server.Send(RpgStart.Account, 97, 1, now - 2 * 86400000L, day, now - 3600000, now + 3600000, 1, 1, "礼包", 6, Prize(1, 100), 4, "每日充值", "", "", "每日礼包");
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry("测试-每日充值") != null));
            Press("测试-每日充值");
            DailyRechargeWindow window = Window<DailyRechargeWindow>();
            NoExceptions();
            int asked = server.Received.Count;
            Press("BuyBtn", window.Transform);
            Assert.True(Sent(server, asked, 97, 6));
            server.Send(RpgStart.Account, 97, 2, 1, 2, Prize(1, 100));
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(PrizeShown("100"));
            NoExceptions();
            server.Send(RpgStart.Account, 97, 1, 0L);
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry("测试-每日充值") == null));
        }

        /// <summary>
        /// The exchange shop: on the server's exchange (104/0: one offer, 100 of item 1 for one of
        /// item 1001, its tab's currency) and 3 of item 1001 in the bag, the entrance's exchange item
        /// opens the exchange shop, whose offer opens its buy window; its buy button sends the
        /// exchange (104/1), and the server's answer (104/2) is shown, the windows closed, as its prize.
        /// </summary>
        [Fact]
        public void TheEntranceOpensTheExchangeShop()
        {
            RpgServer server = Open();
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var cost = new CostProto();
            cost.Item.Add(new CostItemProto { Id = 1001, Count = 1 });
            var exchange = new ExchangeProto { Id = 1 };
            exchange.Count.Add(0);
            server.Send(RpgStart.Account, 104, 0, exchange, now - 3600000, now + 86400000, 1, 11, 0, 0, 0, cost, Prize(1, 100), 4, "top", "bottom", "1001", "石");
            var bag = new InventoryProto { Size = 100 };
            bag.Idx.Add(0);
            bag.Item.Add(new ItemProto { Id = 1001, Count = 3 });
            server.Send(RpgStart.Account, 5, 1, (int)BagType.bag, bag, 100, 1, true);
            Assert.True(RpgStart.RunUntil(() => ExchangeData.Ins.GetInfo(11) != null && BagData.Ins.GetBagItemCount(1001) == 3));
            Enter(server, SystemId.EXCHANGE_SHOP);
            ExchangeShopWindow shop = Window<ExchangeShopWindow>();
            Press("ExchangeShopItem", shop.Transform);
            ExchangeBuyPopWindow buy = Window<ExchangeBuyPopWindow>();
            NoExceptions();
            int asked = server.Received.Count;
            Press("BuyBtn", buy.Transform);
            Assert.True(Sent(server, asked, 104, 1));
            Assert.True(RpgStart.RunUntil(() => buy.State == ViewState.Hidden || buy.State == ViewState.Desotryed));
            server.Send(RpgStart.Account, 104, 2, 1, 11, 1);
            Assert.True(RpgStart.RunUntil(() => ExchangeData.Ins.counts[0] == 1));
            MainViewEntryTests.Back(shop);
            MainViewEntryTests.Back(PrizeShown("100"));
            EntranceOver(server);
            NoExceptions();
        }

        /// <summary>
        /// The pass prize: its main-view icon (system 110, left top) shows only while the server holds
        /// a layer prize (20/16: 100 of item 1, layers 1 to 2); it opens the layer prize window, which
        /// asks for the prizes (20/7; the stand-in has none) and shows the server's; its get button
        /// sends the claim (20/8), and the server's answer (20/18) closes it and shows the prize.
        /// </summary>
        [Fact]
        public void ThePassPrizeIconClaimsTheServersLayerPrize()
        {
            RpgServer server = Open();
            Assert.Null(MainViewEntryTests.Entry("PASS_PRIZE"));
            server.Send(RpgStart.Account, 20, 16, Prize(1, 100), new PrizeProto(), 1, 2, 1, 2);
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry("PASS_PRIZE") != null));
            int asked = server.Received.Count;
            Press("PASS_PRIZE");
            MainLayerReward window = Window<MainLayerReward>();
            Assert.True(Sent(server, asked, 20, 7));
            server.Send(RpgStart.Account, 20, 16, Prize(1, 100), new PrizeProto(), 1, 2, 1, 2);
            var list = window.Transform.Find("Container/firstPassList").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => list.GetAllCellItemDelegate().Count == 1));
            NoExceptions();
            asked = server.Received.Count;
            Press("getBtn", window.Transform);
            Assert.True(Sent(server, asked, 20, 8));
            server.Send(RpgStart.Account, 20, 18);
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden || window.State == ViewState.Desotryed));
            MainViewEntryTests.Back(PrizeShown("100"));
            Assert.Null(MainViewEntryTests.Entry("PASS_PRIZE"));
            NoExceptions();
        }

        /// <summary>
        /// The single-charge rebate: its main-view icon (system 153, left top) shows only while the
        /// server holds a rebate on (102/0: a free prize of 100 of item 1 and one tier, charged once,
        /// its 50 of item 1 unclaimed); it opens the rebate window, whose tier's get button sends the
        /// claim (102/1), and the server's answer (102/2) is shown as the tier's prize.
        /// </summary>
        [Fact]
        public void TheSingleChargeRebateIconClaimsTheServersTier()
        {
            RpgServer server = Open();
            Assert.Null(MainViewEntryTests.Entry("SINGLE_CHARGE_REBATE"));
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var rebate = new SingleChargeRebateProto { Id = 1 };
            rebate.Times.Add(1);
            rebate.Got.Add(0);
            server.Send(RpgStart.Account, 102, 0, rebate, now - 3600000, now + 86400000, Prize(1, 100), 1, 1, 6, 1, Prize(1, 50), 2, "一档", "单笔充值");
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry("SINGLE_CHARGE_REBATE") != null));
            Press("SINGLE_CHARGE_REBATE");
            SingleChargeRebateWindow window = Window<SingleChargeRebateWindow>();
            NoExceptions();
            int asked = server.Received.Count;
            Press("GetBtn", window.Transform);
            Assert.True(Sent(server, asked, 102, 1));
            server.Send(RpgStart.Account, 102, 2, 1, 1);
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(PrizeShown("50"));
            NoExceptions();
        }

        /// <summary>
        /// The single-charge rebate's data (102/0: a past rebate 32, its free prize and its one tier,
        /// charged once, both unclaimed) lights the tier's and the free prize's red dots; the same
        /// rebate synced again, ending later, keeps both lit.
        /// </summary>
        [Fact]
        public void ASecondRebateSyncKeepsItsTiersRedDots()
        {
            RpgServer server = Open();
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            void Sync(long end)
            {
                var rebate = new SingleChargeRebateProto { Id = 32 };
                rebate.Times.Add(1);
                rebate.Got.Add(0);
                server.Send(RpgStart.Account, 102, 0, rebate, now - 7200000, end, Prize(1, 100), 1, 1, 6, 1, Prize(1, 50), 2, "一档", "单笔充值");
                Assert.True(RpgStart.RunUntil(() => ManagedSingleton<SingleChargeRebateData>.Ins.GetInfo(32)?.endTime == end));
            }
            Sync(now - 3600000);
            Assert.True(HDManager.Ins.GetState(HDManager.GetHDID(153, 32, 1)));
            Sync(now - 1800000);
            Assert.True(HDManager.Ins.GetState(HDManager.GetHDID(153, 32, 1)));
            Assert.True(HDManager.Ins.GetState(HDManager.GetHDID(153, 32, 999)));
            NoExceptions();
        }

        /// <summary>
        /// The server's limit prize start (25/0: schedule 3, limit 27, the single-charge rebate's) reaches the
        /// rebate, which asks for its events (102/0).
        /// </summary>
        [Fact]
        public void ALimitPrizeStartOfTheRebateAsksForItsEvents()
        {
            RpgServer server = Open();
            int asked = server.Received.Count;
            server.Send(RpgStart.Account, LimitPrizeCMD.MOD_ID, LimitPrizeCMD.S2C_LIMIT_PRIZE_START, 3, (int)LimitPrizeType.SINGLE_CHARGE_REBATE);
            Assert.True(Sent(server, asked, 102, 0));
            NoExceptions();
        }

        /// <summary>
        /// The cost rebate: on the server's rebate (101/0: time id 1, one call made, its one tier's
        /// 50 of item 1 for one call, unclaimed), the entrance's rebate item opens the rebate window,
        /// whose tier's get button sends the claim (101/1); the server's answer (101/2) is shown as
        /// the tier's prize.
        /// </summary>
        [Fact]
        public void TheEntranceOpensTheCostRebate()
        {
            RpgServer server = Open();
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var rebate = new CallRebateProto { Id = 1, CallCount = 1, PrizeStatus = Google.Protobuf.ByteString.CopyFrom(new byte[1]) };
            server.Send(RpgStart.Account, 101, 0, rebate, now - 3600000, now + 86400000, 1, 1, 1, 1, 1, Prize(1, 50), 2, "一档", "消耗返利");
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<CostRebateData>.Ins.GetInfo(1) != null));
            Enter(server, SystemId.COST_REBATE);
            CostRebateWindow window = Window<CostRebateWindow>();
            NoExceptions();
            int asked = server.Received.Count;
            Press("GetBtn", window.Transform);
            Assert.True(Sent(server, asked, 101, 1));
            server.Send(RpgStart.Account, 101, 2, 1, 1);
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(PrizeShown("50"));
            EntranceOver(server);
            NoExceptions();
        }

        /// <summary>
        /// The cost rebate's tier claimed on the server's rebate (101/0), then unclaimed on its next
        /// answer for the same time id (101/0, as on a restart): the rebate window's get button shows.
        /// </summary>
        [Fact]
        public void TheCostRebateTakesEachAnswersClaim()
        {
            RpgServer server = Open();
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var claimed = new CallRebateProto { Id = 1, CallCount = 1, PrizeStatus = Google.Protobuf.ByteString.CopyFrom(1) };
            server.Send(RpgStart.Account, 101, 0, claimed, now - 3600000, now + 86400000, 1, 1, 1, 1, 1, Prize(1, 50), 2, "一档", "消耗返利");
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<CostRebateData>.Ins.GetSubInfo(1, 1)?.prizeStatue == true));
            var restarted = new CallRebateProto { Id = 1, CallCount = 1, PrizeStatus = Google.Protobuf.ByteString.CopyFrom(new byte[1]) };
            server.Send(RpgStart.Account, 101, 0, restarted, now - 3600000, now + 86400000, 1, 1, 1, 1, 1, Prize(1, 50), 2, "一档", "消耗返利");
            Enter(server, SystemId.COST_REBATE);
            CostRebateWindow window = Window<CostRebateWindow>();
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry("GetBtn", window.Transform) != null));
            MainViewEntryTests.Back(window);
            EntranceOver(server);
            NoExceptions();
        }

        /// <summary>
        /// The mysterious shop: on the server's mysterious shop (76/0: one free offer of 100 of item 1,
        /// once; 76/1: the offer on the shelf until tomorrow), the entrance's shop item opens the
        /// mysterious shop, whose offer sends its buy (76/3); the server's answer (76/5: bought once)
        /// is shown as its prize.
        /// </summary>
        [Fact]
        public void TheEntranceOpensTheMysteriousShop()
        {
            RpgServer server = Open();
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            server.Send(RpgStart.Account, 76, 0, (int)MysteriousShopType.MysteriousShop, "", 0, 0, 1, 21, 0, 1, new CostProto(), 0, 0, Prize(1, 100), 0);
            var shop = new MysteriousShopDataProto { ShopType = (int)MysteriousShopType.MysteriousShop, NextRefreshTime = now + 86400000 };
            shop.ShopItems.Add(new ShopItemProto { Id = 21 });
            var shops = new MysteriousShopDatasProto();
            shops.Data.Add(shop);
            server.Send(RpgStart.Account, 76, 1, shops);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<MysteriousShopData>.Ins.GetShopCommodityInfo((int)MysteriousShopType.MysteriousShop, 21)?.config != null));
            Enter(server, SystemId.MYSTERIOUS_SHOP);
            MysteriousShopWindow window = Window<MysteriousShopWindow>();
            NoExceptions();
            int asked = server.Received.Count;
            Press("MysteriousShopItem", window.Transform);
            Assert.True(Sent(server, asked, 76, 3));
            server.Send(RpgStart.Account, 76, 5, (int)MysteriousShopType.MysteriousShop, 21, 1);
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(PrizeShown("100"));
            EntranceOver(server);
            NoExceptions();
        }

        /// <summary>
        /// The offline rewards: the server's offline prize (2/23: two hours away, 100 of item 1), once
        /// the game is entered, opens the offline reward window showing it; its get button sends the
        /// claim (2/8), and the server's answer (2/25) closes it.
        /// </summary>
        [Fact]
        public void TheServersOfflinePrizeOpensTheOfflineRewardWindow()
        {
            RpgServer server = Open();
            server.Send(RpgStart.Account, 2, 23, 7200000L, Prize(1, 100));
            OfflineRewardWindow window = Window<OfflineRewardWindow>();
            Assert.True(RpgStart.RunUntil(() => window.Transform.GetComponentsInChildren<Text>().Any(t => t.name == "Num_Txt" && t.text == "100")));
            NoExceptions();
            int asked = server.Received.Count;
            Press("Get_Btn", window.Transform);
            Assert.True(Sent(server, asked, 2, 8));
            server.Send(RpgStart.Account, 2, 25, Prize(1, 100));
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden || window.State == ViewState.Desotryed));
            NoExceptions();
        }

        /// <summary>
        /// The savings pot: on the server's pot (91/0: 250 paid in, 100 of item 1001 a batch of 10 of
        /// item 1002, 5 to start, 100 at most) and the entrance listing it, the entrance's pot item
        /// opens the savings window, which shows its name, the 250 paid in and 25 of 100 saved.
        /// </summary>
        [Fact]
        public void TheEntranceOpensTheSavingsPot()
        {
            RpgServer server = Open();
            server.Send(RpgStart.Account, 91, 0, new StorageProto { Id = 1, Count = 250 }, 0, 0L, 4102444800000L, 1, 0, "存钱罐", 100,
                1, 1001, 100, 1, 1002, 5, 1, 1002, 10, 5, "", "", "", "bg", "box1=box2");
            Assert.True(RpgStart.RunUntil(() => BannkData.Ins.HasCostNum == 250));
            Enter(server, SystemId.Bannk);
            BannkMainWindow window = Window<BannkMainWindow>();
            Assert.Equal("存钱罐", TextAt(window.Transform, "MainArea/Title_Txt"));
            Assert.Equal("250", TextAt(window.Transform, "MainArea/Cost/Num"));
            Assert.Equal("25/100", TextAt(window.Transform, "MainArea/progressbar/BarTxt"));
            NoExceptions();
            MainViewEntryTests.Back(window);
            EntranceOver(server);
        }

        /// <summary>
        /// The element island's team (system 139): the dungeon window's team tab lists its first stage
        /// (team scene 4001), whose cell opens the team stage window; its challenge button asks to
        /// create a team (9/0), and the server's team, led by the hero (9/1), is shown; as leader the
        /// button asks to enter the stage (96/2) and closes, and the server's refusal (96/4: in a
        /// dungeon) is shown as a tip. The hero then leaves the team.
        /// </summary>
        [Fact]
        public void TheTeamTabsStageChallengesWithTheServersTeam()
        {
            RpgServer server = Open();
            Press("副本");
            DungeonMainWindow dungeon = Window<DungeonMainWindow>();
            dungeon.Transform.GetComponentsInChildren<HotUpdate.UIExtern.ToggleEX>()[1].isOn = true;
            Press("TeamStageItem1", View<TeamDungeonVeiw>().Transform);
            TeamStageWindow stage = Window<TeamStageWindow>();
            NoExceptions();
            int asked = server.Received.Count;
            Press("ChallengeBtn", stage.Transform);
            Assert.True(Sent(server, asked, TeamCMD.MOD_ID, TeamCMD.C2S_TEAM_CREATE));
            var team = new TeamClientProto { TeamID = 5, SceneCfgID = 4001, Layer = 1 };
            team.Member.Add(new TeamMemberClientProto { Member = MainViewEntryTests.Profile(GlobalModule.SelfData.HeroId.Id), TeamUp = new TeamUpClientProto() });
            server.Send(RpgStart.Account, TeamCMD.MOD_ID, TeamCMD.S2C_TEAM_ENTERED, team);
            Assert.True(RpgStart.RunUntil(() => TeamData.Ins.HasTeam && TeamData.Ins.IsLeader));
            asked = server.Received.Count;
            Press("ChallengeBtn", stage.Transform);
            Assert.True(Sent(server, asked, 96, 2));
            Assert.True(RpgStart.RunUntil(() => stage.State == ViewState.Hidden || stage.State == ViewState.Desotryed));
            server.Send(RpgStart.Account, 96, 4, (int)TeamUpMsg.EnumTeamUp.IN_SCENE);
            View<PopStrView>();
            NoExceptions();
            server.Send(RpgStart.Account, TeamCMD.MOD_ID, TeamCMD.S2C_TEAM_LEFT, false);
            Assert.True(RpgStart.RunUntil(() => !TeamData.Ins.HasTeam));
            MainViewEntryTests.Back(dungeon);
        }

        /// <summary>
        /// The slot machine: on the server's wheel (99/0: two prizes and a lucky one, a spin for one of
        /// item 1001, 500 of item 1 at 10 spins) and 30 of item 1001 in the bag, the entrance's slot
        /// machine item opens its window; the spin button sends the spin (99/1), the server's result
        /// (99/2: 100 of item 1) turns the wheel to it, which then asks for the prize (99/2), and the
        /// server's answer (99/4) is shown, the windows closed, as the prize.
        /// </summary>
        [Fact]
        public void TheEntranceOpensTheSlotMachine()
        {
            RpgServer server = Open();
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var bag = new InventoryProto { Size = 100 };
            bag.Idx.Add(0);
            bag.Item.Add(new ItemProto { Id = 1001, Count = 30 });
            server.Send(RpgStart.Account, 5, 1, (int)BagType.bag, bag, 100, 1, true);
            server.Send(RpgStart.Account, 99, 0, new WheelProto { Id = 1 }, now - 3600000, now + 86400000, 1, 100, 1001, 1,
                2, 1, 100, false, 1001, 1, false, 1, 1, 1000, false, 6, "bg", "container", "mid", "老虎机", "剩余时间", "bottom", 1, 10, Prize(1, 500));
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<SlotMachineData>.Ins.EndTime > now && BagData.Ins.GetBagItemCount(1001) == 30));
            Enter(server, SystemId.SLOT_MACHINE);
            SlotMachineWindow window = Window<SlotMachineWindow>();
            NoExceptions();
            int asked = server.Received.Count;
            Press("LvUp_Btn", window.Transform);
            Assert.True(Sent(server, asked, 99, 1));
            asked = server.Received.Count;
            server.Send(RpgStart.Account, 99, 2, 1, 1, Prize(1, 100));
            Assert.True(Sent(server, asked, 99, 2));
            server.Send(RpgStart.Account, 99, 4, 1);
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(PrizeShown("100"));
            EntranceOver(server);
            NoExceptions();
        }

        /// <summary>
        /// The lottery: on the server's lottery (42/0: its first floor of two cards for one of item
        /// 1001 each, their prizes 100 and 200 of item 1, the second the floor's grand prize) and 30
        /// of item 1001 in the bag, the entrance's lottery item opens the lottery, whose first card
        /// sends its draw (42/1); the server's draw (42/2: the first card, prize 1) is shown, the
        /// lottery closed, as its prize.
        /// </summary>
        [Fact]
        public void TheEntranceOpensTheLottery()
        {
            RpgServer server = Open();
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var bag = new InventoryProto { Size = 100 };
            bag.Idx.Add(0);
            bag.Item.Add(new ItemProto { Id = 1001, Count = 30 });
            server.Send(RpgStart.Account, 5, 1, (int)BagType.bag, bag, 100, 1, true);
            var floor = new LotteryProto { Id = 1, GroupIdx = 0, CountPrizeIdx = -1, SuperPrizeIdx = -1 };
            floor.CellPrizeIdx.Add(new[] { -1, -1 });
            floor.SelectPrizeIdx.Add(1);
            var cost = new CostProto();
            cost.Item.Add(new CostItemProto { Id = 1001, Count = 1 });
            // the free prizes' tiers (count, then prize: prize 3 at 10 draws), the floor (its cost,
            // two cards, prizes 1 and 2, eight texts), then the prizes
            server.Send(RpgStart.Account, 42, 0, floor, now - 3600000, now + 86400000, 1, 10, 3,
                1, 0, cost, 2, 2, 1, 2, 8, "许愿福袋", "1=2", "a_b", "top", "container", "bottom", "big", "item",
                1, 0, Prize(1, 100), 2, 1, Prize(1, 200), 3, 0, Prize(1, 50));
            Assert.True(RpgStart.RunUntil(() => LuckDrawData.Ins.EndTime > now && BagData.Ins.GetBagItemCount(1001) == 30));
            Enter(server, SystemId.LOTTERY);
            LuckDrawWindow window = Window<LuckDrawWindow>();
            NoExceptions();
            int asked = server.Received.Count;
            Press("lookBtn", window.Transform);
            Assert.True(Sent(server, asked, 42, 1));
            server.Send(RpgStart.Account, 42, 2, 1, 0, 1);
            Assert.True(RpgStart.RunUntil(() => LuckDrawData.Ins.GetCellPrize(0) == 1));
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(PrizeShown("100"));
            EntranceOver(server);
            NoExceptions();
        }

        /// <summary>
        /// The server's festival sign-in (89/0: seven days of 100 to 700 of item 1, on the signed day, the
        /// days signed a bit each in prizeStatus), which opens the sign-in window itself.
        /// </summary>
        private static FestiveSignMainWindow FestivalSignIn(RpgServer server, int signedDay, byte prizeStatus)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var sign = new FestivalSigninProto { Id = 1, SignedDay = signedDay, PrizeStatus = Google.Protobuf.ByteString.CopyFrom(new byte[] { prizeStatus }), OpenTime = now - 3600000 };
            var fields = new List<object> { sign, now - 3600000, now + 7 * 86400000L, 7 };
            for (int day = 1; day <= 7; day++)
                fields.AddRange(new object[] { day, day, Prize(1, 100 * day), 4, "节日签到", "签到", "bg", "item" });
            server.Send(RpgStart.Account, 89, 0, fields.ToArray());
            return Window<FestiveSignMainWindow>();
        }

        /// <summary>
        /// The festival sign-in: the server's sign-in (89/0: seven days of 100 to 700 of item 1, day 1
        /// not signed) opens the sign-in window itself, as the game does once it is entered; its get
        /// button sends the sign-in (89/1), and the server's answer (89/2) closes it and shows the
        /// day's prize.
        /// </summary>
        [Fact]
        public void TheServersFestivalSignInOpensItsWindowAndSigns()
        {
            RpgServer server = Open();
            FestiveSignMainWindow window = FestivalSignIn(server, 1, 0);
            NoExceptions();
            int asked = server.Received.Count;
            Press("Get_Btn", window.Transform);
            Assert.True(Sent(server, asked, 89, 1));
            server.Send(RpgStart.Account, 89, 2, 1);
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden || window.State == ViewState.Desotryed));
            MainViewEntryTests.Back(PrizeShown("100"));
            NoExceptions();
        }

        /// <summary>
        /// On the festival sign-in's last day (89/0: seventh day, days 1 to 6 signed) the window's get
        /// button sends the sign-in (89/1), and the server's answer (89/2) shows day 7's prize.
        /// </summary>
        [Fact]
        public void TheFestivalSignInSignsItsLastDay()
        {
            RpgServer server = Open();
            FestiveSignMainWindow window = FestivalSignIn(server, 7, 0x3F);
            int asked = server.Received.Count;
            Press("Get_Btn", window.Transform);
            Assert.True(Sent(server, asked, 89, 1));
            server.Send(RpgStart.Account, 89, 2, 1);
            MainViewEntryTests.Back(PrizeShown("700"));
            NoExceptions();
        }

        /// <summary>
        /// The festival tasks: on the server's tasks (90/1: day 1's task done, its prize 100 of item 1
        /// unclaimed, seven days' score prizes) and the entrance listing them, the entrance's tasks
        /// item opens the tasks window on day 1; the task's prize button sends the claim (90/2), and
        /// the server's answer (90/2: 10 points, the task claimed) shows the task claimed.
        /// </summary>
        [Fact]
        public void TheEntranceOpensTheFestivalTasks()
        {
            RpgServer server = Open();
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var none = Google.Protobuf.ByteString.CopyFrom(new byte[1]);
            var tasks = new FestivalTaskProto { Id = 1, OpenTime = now - 3600000, TaskPrizeStatus = none, ScorePrizeStatus = none };
            tasks.TargetProgresses.Add(1);
            // the task (type, target, count, no extra arguments, group, id, day, prize type, its
            // texts), the prize of type 1, then the days' score prizes
            var fields = new List<object> { tasks, now - 3600000, now + 7 * 86400000L,
                1, 1, 1, 1, 0, 1, 1, 1, 1, 5, "任务", "", "", "top", "bg", 1, 1, 10, Prize(1, 100), 7 };
            for (int day = 0; day < 7; day++)
                fields.AddRange(new object[] { day, 10 * (day + 1), Prize(1, 50) });
            server.Send(RpgStart.Account, 90, 1, fields.ToArray());
            Assert.True(RpgStart.RunUntil(() => FestiveTaskData.Ins.GetDayTask(1)?.IsCompleted == true));
            Enter(server, SystemId.FESTIVE_TASK);
            FestiveTaskWindow window = Window<FestiveTaskWindow>();
            Func<bool> claimed = () => window.Transform.GetComponentsInChildren<Transform>().Any(t => t.name == "HasGetIcon");
            Assert.False(claimed());
            NoExceptions();
            int asked = server.Received.Count;
            Press("ItemBg_Btn", window.Transform);
            Assert.True(Sent(server, asked, 90, 2));
            server.Send(RpgStart.Account, 90, 2, 1, 10, 1);
            Assert.True(RpgStart.RunUntil(claimed));
            Assert.Equal(10, FestiveTaskData.Ins.CurScore);
            MainViewEntryTests.Back(window);
            EntranceOver(server);
            NoExceptions();
        }

        /// <summary>
        /// The charge packages (system 97): on the server's sale (40/0: sale 3 with one free package
        /// of 100 of item 1, on sale for a day) and the entrance listing it under the sale's time id,
        /// the entrance's item opens the package window, whose package's button sends its free claim
        /// (40/1); the server's answer (40/2) is shown, the windows closed, as the package's prize.
        /// </summary>
        [Fact]
        public void TheEntranceOpensTheChargePackages()
        {
            RpgServer server = Open();
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var sale = new SaleProto { Id = 3 };
            sale.Count.Add(0);
            // the sale (no refresh, its times), its package (sub id, no limit, no price, free once,
            // its prize) and the package's texts (the last: the sale's type)
            server.Send(RpgStart.Account, 40, 0, sale, 0, now - 3600000, now + 86400000L, 1,
                31, 0, 1, 0, 0, "礼包", Prize(1, 100), true, 1, 5, "", "首冲礼包", "97", "top=bg=bottom", "1");
            Assert.True(RpgStart.RunUntil(() => EntrancePackageData.Ins.GetSaleDataCache(3) != null));
            Enter(server, SystemId.ENTRANCE_GIFT, 3);
            EntrancePackageWindow window = Window<EntrancePackageWindow>();
            NoExceptions();
            int asked = server.Received.Count;
            Press("buyBtn", window.Transform);
            Assert.True(Sent(server, asked, 40, 1));
            server.Send(RpgStart.Account, 40, 2, 3, 31);
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(PrizeShown("100"));
            EntranceOver(server);
            NoExceptions();
        }

        /// <summary>
        /// The growth targets (system 123): with the server's sword 4001 worn in slot 0 (5/22: no target
        /// lit), the entrance's item opens the targets window on its first target (the sword's group 1);
        /// the sword's slot sends its light (5/20), and the server's answer (5/45: group 1, slot 0) lights it.
        /// </summary>
        [Fact]
        public void TheEntranceOpensTheGrowthTargetsAndLightsTheWornSword()
        {
            RpgServer server = Open();
            var worn = new EquipsProto();
            worn.Idx.Add(0);
            worn.Equip.Add(new ItemProto { Id = 4001, Count = 1, Equip = new EquipProto() });
            server.Send(RpgStart.Account, 5, 22, worn);
            Assert.True(RpgStart.RunUntil(() => BagData.Ins.GetEquipWearItemByIdx(0)?.itemId == 4001));
            Enter(server, SystemId.Creat_Targe);
            TargetEquipSuitMainWindow window = Window<TargetEquipSuitMainWindow>();
            Transform slots = window.Transform.Find("TabInfo/Equip");
            NoExceptions();
            int asked = server.Received.Count;
            Press("Item", slots);
            Assert.True(Sent(server, asked, ItemCMD.MOD_ID, ItemCMD.C2S_EQUIP_TARGET_ACTIVE));
            server.Send(RpgStart.Account, ItemCMD.MOD_ID, ItemCMD.S2C_EQUIP_TARGET_ACTIVE_OK, 1, 0);
            Assert.True(RpgStart.RunUntil(() => !slots.Find("Item/mash").gameObject.activeSelf));
            MainViewEntryTests.Back(window);
            EntranceOver(server);
            NoExceptions();
        }

        /// <summary>
        /// The first charge (system 88): its main-view icon (left top) opens the first charge window on
        /// the stand-in's first pack (35/0: 6 yuan, 100 of item 1), priced; its buy button pays nothing (no
        /// payment kit: the pack stays unbought). With the server's data (35/0: the pack bought now) its
        /// button claims the day's prize (35/1), and the server's answer (35/2) is shown as the prize.
        /// </summary>
        [Fact]
        public void TheFirstChargeIconShowsThePackAndClaimsItOnceBought()
        {
            RpgServer server = Open();
            Press("首充界面");
            ChargeFirstWindow window = Window<ChargeFirstWindow>();
            Text price = window.Transform.Find("MainArea/BuyBtn/BuyTxt").GetComponent<Text>();
            Assert.Equal("￥6", price.text);
            Assert.Equal("100", TextAt(window.Transform, "MainArea/RewardPanel1/RewardGroupContent/Item1/InfoGroup/NumTxt"));
            Press("BuyBtn", window.Transform);
            Assert.False(ChargeFirstData.Ins.GetInfo(1).HasBuy);
            NoExceptions();
            var bought = new ChargeFirstsProto();
            bought.Proto.Add(new ChargeFirstProto { Id = 1, Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() });
            server.Send(RpgStart.Account, 35, 0, bought, 0);
            Assert.True(RpgStart.RunUntil(() => price.text != "￥6"));
            int asked = server.Received.Count;
            Press("BuyBtn", window.Transform);
            Assert.True(Sent(server, asked, 35, 1));
            server.Send(RpgStart.Account, 35, 2, 1, Prize(1, 100), 1, 0);
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(PrizeShown("100"));
            NoExceptions();
        }
    }
}
