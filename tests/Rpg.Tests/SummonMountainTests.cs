using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using Proto;
using StandIns;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>
    /// Summon, 天道 and its parts, the meridian, runes, the mountains and the guild's cult, each reached from
    /// its entry with every system open.
    /// </summary>
    public class SummonMountainTests : ExceptionWatch
    {
        /// <summary>Every system open, the modules of these ids started.</summary>
        private RpgServer Open(params int[] modIds) => MainViewEntryTests.AllSystemsOpen(600, modIds);

        private static void Press(string name, Transform under = null) => MainViewEntryTests.Press(name, under);

        private static T Window<T>() where T : HotUpdate.Play.Window, new() => MainViewEntryTests.Window<T>();

        private static T View<T>() where T : UIView, new() => MainViewEntryTests.View<T>();

        /// <summary>A request of that module and message seen after the first asked ones (false after a while).</summary>
        internal static bool Asked(RpgServer server, int asked, int modId, int messageId)
        {
            return RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == modId && r.MessageId == messageId));
        }

        /// <summary>The prize window shows a prize of that number; the back key closes it.</summary>
        private static void PrizeShown(string number)
        {
            CommonPrizeWindow prize = Window<CommonPrizeWindow>();
            Assert.True(RpgStart.RunUntil(() => prize.Transform.GetComponentsInChildren<Text>().Any(t => t.name == "PrizeNum" && t.text == number)));
            MainViewEntryTests.Back(prize);
        }

        /// <summary>A bag of that many of the item, as the server sends it (5/1).</summary>
        internal static void Bag(RpgServer server, int itemId, int count)
        {
            var bag = new InventoryProto { Size = 100 };
            bag.Idx.Add(0);
            bag.Item.Add(new ItemProto { Id = itemId, Count = count });
            server.Send(RpgStart.Account, 5, 1, (int)BagType.bag, bag, 100, 1, true);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<BagData>.Ins.GetBagItemCount(itemId) == count));
        }

        /// <summary>
        /// With every system open and the modules of 天道 started on the stand-in's answers, the main view's 天道
        /// entry opens the 天道 window, whose button of that name opens the window of its part.
        /// </summary>
        private T Heaven<T>(string button) where T : HotUpdate.Play.Window, new()
        {
            Open(53, 70, 75, 63, 58);
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry("天道法则") != null
                && new[] { 33, 34, 54, 90, 91 }.All(id => SystemOpener.Ins.GetSystemEnterBySystemId(id).Initialized)));
            Press("天道法则");
            HeavenWindow heaven = Window<HeavenWindow>();
            Press(button, heaven.Transform);
            return Window<T>();
        }

        /// <summary>The back key closes the window of 天道's part, then the 天道 window.</summary>
        private static void LeaveHeaven(BaseView window)
        {
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(Singleton<WindowManager>.Ins.Get<HeavenWindow>());
        }

        private static readonly int[] Kinds = { CallType.CallActor, CallType.CallEquip, CallType.CallPet, CallType.CallCard, CallType.CallRune };

        /// <summary>
        /// With every system open, the server's summon state (51/0: each of the five kinds at level 1) and settings
        /// (51/3: a summon of each for one of item 1001), and ten of item 1001 in the bag, until the bottom bar's
        /// summon entry shows.
        /// </summary>
        private RpgServer Summons()
        {
            RpgServer server = Open(CallCMD.MOD_ID);
            Assert.True(RpgStart.RunUntil(() => Kinds.All(k => ManagedSingleton<CallData>.Ins.GetCallClientDataByType(k)?.proto != null)));
            Bag(server, 1001, 10);
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry("召唤") != null));
            return server;
        }

        /// <summary>The summon window's tabs of the kinds after the actor's, each shown once the one before it is centred, pressed in turn.</summary>
        private static void ToRuneKind(CallMainWindow window, System.Action<int> opened = null)
        {
            var tabs = window.Transform.Find("BotContainer/Tabs").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            foreach (int kind in Kinds.Skip(1))
            {
                Assert.True(RpgStart.RunUntil(() => tabs.GetAllCellItemDelegate().Any(c => c.Transform.name == "TabItem" + kind)));
                tabs.GetAllCellItemDelegate().First(c => c.Transform.name == "TabItem" + kind).Transform.GetComponentInChildren<Button>().onClick.Invoke();
                opened?.Invoke(kind);
            }
        }

        /// <summary>
        /// Summon: with the server's summons (Summons), the bottom bar's summon entry opens the summon window,
        /// whose strip shows a tab a kind (systems 59 to 63) and opens the centred kind's page; the actor page's
        /// single summon asks for one draw of the actor kind (51/1), and the server's draw (51/2: one of item
        /// 1001) is shown in the result window; its details button shows the pools (the limited kind's, 11).
        /// </summary>
        [Fact]
        public void TheSummonEntryShowsTheKindsAndASummonShowsTheServersDraw()
        {
            RpgServer server = Summons();
            Press("召唤");
            CallMainWindow window = Window<CallMainWindow>();
            CallActorView page = View<CallActorView>();
            int asked = server.Received.Count;
            Press("CallBtn1", page.Transform);
            Assert.True(Asked(server, asked, CallCMD.MOD_ID, CallCMD.C2S_CALL));
            var drawn = new ItemProto { Id = 1001, Count = 1 };
            server.Send(RpgStart.Account, CallCMD.MOD_ID, CallCMD.S2C_CALL_OK, CallType.CallActor, 1, 1001, drawn, 0, false);
            CallActorResultShowWindow result = Window<CallActorResultShowWindow>();
            var cells = result.Transform.Find("Container").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>().GetAllCellItemDelegate();
            Assert.Equal(1001, ((ItemProto)Assert.Single(cells).Data).Id);
            MainViewEntryTests.Back(result);
            Press("SearchBtn", page.Transform);
            MainViewEntryTests.Back(Window<CallActorInfoPopWindow>());
            NoExceptions();
            // each other kind's tab centres its kind and opens its page
            var pages = new System.Collections.Generic.Dictionary<int, System.Func<BaseView>> {
                [CallType.CallEquip] = () => Singleton<ViewManager>.Ins.Get<CallEquipView>(), [CallType.CallPet] = () => Singleton<ViewManager>.Ins.Get<CallPetView>(),
                [CallType.CallCard] = () => Singleton<ViewManager>.Ins.Get<CallCardView>(), [CallType.CallRune] = () => Singleton<ViewManager>.Ins.Get<CallRuneView>() };
            ToRuneKind(window, kind => Assert.True(RpgStart.RunUntil(() => pages[kind]()?.State == ViewState.Showed), "kind " + kind));
            MainViewEntryTests.Back(window);
            NoExceptions();
        }

        /// <summary>
        /// Card summon: with the server's summons and an empty card bag of 100 (5/1), the card kind's page's single
        /// summon asks for one draw (51/1), and the server's draw (51/2: card 2001) is revealed in the card
        /// result window, whose list then takes touches; its auto summon started (51/1 unanswered) and stopped
        /// leaves the list taking touches.
        /// </summary>
        [Fact]
        public void ACardDrawsResultsStillTakeTouchesOnceAnAutoSummonIsStopped()
        {
            RpgServer server = Summons();
            server.Send(RpgStart.Account, 5, 1, (int)BagType.card, new InventoryProto { Size = 100 }, 100, 1, true);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<BagData>.Ins.CardMaxCount == 100));
            Press("召唤");
            CallMainWindow window = Window<CallMainWindow>();
            ToRuneKind(window);
            var tabs = window.Transform.Find("BotContainer/Tabs").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            tabs.GetAllCellItemDelegate().First(c => c.Transform.name == "TabItem" + CallType.CallCard).Transform.GetComponentInChildren<Button>().onClick.Invoke();
            CallCardView page = View<CallCardView>();
            int asked = server.Received.Count;
            Press("CallBtn1", page.Transform);
            Assert.True(Asked(server, asked, CallCMD.MOD_ID, CallCMD.C2S_CALL));
            server.Send(RpgStart.Account, CallCMD.MOD_ID, CallCMD.S2C_CALL_OK, CallType.CallCard, 1, 2001, new ItemProto { Id = 2001, Count = 1, Poker = new PokerProto { QualityAttr = new AttrsProto() } }, 0, false);
            CallCardResultShowWindow result = Window<CallCardResultShowWindow>();
            Image viewport = result.Transform.Find("Container/ListDi/ListPack/Viewport").GetComponent<Image>();
            Assert.True(RpgStart.RunUntil(() => viewport.raycastTarget));
            asked = server.Received.Count;
            Press("AutoBtn", result.Transform);
            Assert.True(Asked(server, asked, CallCMD.MOD_ID, CallCMD.C2S_CALL));
            Press("QuitBtn", result.Transform);
            Assert.True(viewport.raycastTarget);
            MainViewEntryTests.Back(result);
            MainViewEntryTests.Back(window);
            NoExceptions();
        }

        /// <summary>
        /// Runes: with the server's summons, the summon window's rune page's button opens the rune window on
        /// the hero's layer (59/0: layer 1), whose one rune is locked; with its cost (one of item 1) in the bag
        /// its activate button asks to raise it (59/1: rune 0), and the server's raise (59/2: level 1, done)
        /// shows it active; closed, it opens the summon window on its rune kind again.
        /// </summary>
        [Fact]
        public void TheRunePageOpensTheRunesAndARuneActivatedShowsItsLevel()
        {
            RpgServer server = Summons();
            Bag(server, 1, 10);
            Press("召唤");
            ToRuneKind(Window<CallMainWindow>());
            Press("GoRuneBtn", View<CallRuneView>().Transform);
            RuneWindow window = Window<RuneWindow>();
            int asked = server.Received.Count;
            Press("ActiveBtn", window.Transform);
            Assert.True(Asked(server, asked, RuneCMD.MOD_ID, RuneCMD.C2S_RUNE_UPGRADE));
            server.Send(RpgStart.Account, RuneCMD.MOD_ID, RuneCMD.S2C_RUNE_UPGRADE_OK, 0, 1, true);
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry("ActiveBtn", window.Transform) == null));
            // closed, the rune window opens the summon window again on its rune kind (system 62)
            MainViewEntryTests.Back(window);
            Assert.True(RpgStart.RunUntil(() => Singleton<ViewManager>.Ins.Get<CallRuneView>()?.State == ViewState.Showed));
            MainViewEntryTests.Back(Window<CallMainWindow>());
            NoExceptions();
        }

        /// <summary>
        /// The treasure (天道's 圣物): the 天道 window's treasure button opens the treasure window on treasure 1,
        /// locked; with its cost (one of currency 1) held (the server's value, 2/1: 10) its unlock button asks to
        /// upgrade it (53/1), and the server's upgrade (53/2: level 1) shows the level.
        /// </summary>
        [Fact]
        public void TheTreasureUnlockShowsTheServersLevel()
        {
            TreasureWindow window = Heaven<TreasureWindow>("Treasure");
            RpgServer server = RpgStart.Server;
            server.Send(RpgStart.Account, 2, 1, 1, 10L, 0);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<BagData>.Ins.GetValues(1).ToLong() == 10));
            Assert.Equal("圣物", window.Transform.Find("MainArea/show_group/treasure_name_txt").GetComponent<Text>().text);
            int asked = server.Received.Count;
            Press("unlock_btn", window.Transform);
            Assert.True(Asked(server, asked, 53, 1));
            Assert.Equal(new byte[] { 1 }, server.Received.Last(r => r.ModId == 53 && r.MessageId == 1).Body);
            server.Send(RpgStart.Account, 53, 2, 1, 1);
            Text level = window.Transform.Find("MainArea/show_group/level_bg_img/level_txt").GetComponent<Text>();
            Assert.True(RpgStart.RunUntil(() => level.text == "1" && MainViewEntryTests.Entry("upgrade_btn", window.Transform) != null));
            LeaveHeaven(window);
            NoExceptions();
        }

        /// <summary>
        /// The faith (天道's 神佑): with guardian 1 awake at level 1 (the server's guardians, 70/0) and its cost
        /// (one of currency 1, 2/1: 10) held, the 天道 window's bless button opens the guardians' window on it;
        /// its upgrade button asks to raise it (70/4: guardian 1), and the server's raise (70/8: level 2) shows
        /// level 2.
        /// </summary>
        [Fact]
        public void AGuardianUpgradedShowsItsLevel()
        {
            RpgServer server = Open(70);
            var guardians = new GodProtectDatasProtoClient();
            guardians.Data.Add(new GodProtectDataProtoClient { Level = 1 });
            guardians.TeamData.Add(new GodProtectTeamDataProtoClient());
            server.Send(RpgStart.Account, 70, 0, guardians);
            server.Send(RpgStart.Account, 2, 1, 1, 10L, 0);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<GodProtectAbsData>.Ins.GetInfo(1)?.Level == 1
                && ManagedSingleton<BagData>.Ins.GetValues(1).ToLong() == 10));
            GodProtectWindow window = Heaven<GodProtectWindow>("Bless");
            Text level = window.Transform.Find("MainArea/MidGroup/InfoGroup/LvBg/Lv_Txt").GetComponent<Text>();
            Assert.True(RpgStart.RunUntil(() => level.text == "1"));
            int asked = server.Received.Count;
            Press("Upgrade_Btn", window.Transform);
            Assert.True(Asked(server, asked, 70, 4));
            Assert.Equal(new byte[] { 1 }, server.Received.Last(r => r.ModId == 70 && r.MessageId == 4).Body);
            server.Send(RpgStart.Account, 70, 8, 1, 2);
            Assert.True(RpgStart.RunUntil(() => level.text == "2"));
            LeaveHeaven(window);
            NoExceptions();
        }

        /// <summary>
        /// With three plays the server gives (75/9), the 天道 window's meditation button opens the meditation board.
        /// </summary>
        private MeditationWindow MeditationOfThreePlays(RpgServer server)
        {
            server.Send(RpgStart.Account, 75, 9, 3, 0L);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<MeditationData>.Ins.Times == 3));
            return Heaven<MeditationWindow>("Meditation");
        }

        /// <summary>
        /// The meditation (天道's 冥想): with three plays the server gives (75/9), the 天道 window's meditation
        /// button opens the meditation board, paused, showing 3 of 5 plays; its resume button starts a game
        /// (75/1), and the server's start (75/2: two plays left) shows 2 of 5.
        /// </summary>
        [Fact]
        public void AMeditationStartShowsThePlaysTheServerLeaves()
        {
            RpgServer server = Open(75);
            MeditationWindow window = MeditationOfThreePlays(server);
            Text plays = window.Transform.Find("Top/GameInfo/TimeDesTxt/TimeTxt").GetComponent<Text>();
            Assert.Equal("3/5", plays.text);
            int asked = server.Received.Count;
            Press("ResumeBtn", window.Transform);
            Assert.True(Asked(server, asked, 75, 1));
            server.Send(RpgStart.Account, 75, 2, 2, 0L);
            Assert.True(RpgStart.RunUntil(() => plays.text == "2/5"));
            LeaveHeaven(window);
            NoExceptions();
        }

        /// <summary>
        /// The meditation paused by its pause button (75/2: paused) stays as that pause left it when its rank
        /// button, which pauses it on the way to the ranking (its ask, 34/0), is pressed: no second pause is sent.
        /// </summary>
        [Fact]
        public void ARankOpenedWhilePausedKeepsTheMeditationsPause()
        {
            RpgServer server = Open(75);
            MeditationWindow window = MeditationOfThreePlays(server);
            Press("ResumeBtn", window.Transform);
            int asked = server.Received.Count;
            Press("PauseBtn", window.Transform);
            Press("RankBtn", window.Transform);
            Assert.True(Asked(server, asked, RankCMD.MOD_ID, RankCMD.C2S_RANK));
            Assert.Single(server.Received.Skip(asked), r => r.ModId == 75 && r.MessageId == 2 && r.Body.SequenceEqual(new byte[] { 1 }));
            MainViewEntryTests.Back(Window<MeditationRankWindow>());
            LeaveHeaven(window);
            NoExceptions();
        }

        /// <summary>
        /// The experience (天道's 修炼 button, 历练): it opens the experience window on type 1 at level 0 of 10;
        /// with its cost (one of item 3031) in the bag the train button asks to start it (63/1), and the
        /// server's start (63/2: type 1, a minute to go) shows it going on.
        /// </summary>
        [Fact]
        public void AnExperienceStartShowsItGoingOn()
        {
            CultivateWindow window = Heaven<CultivateWindow>("Cultivate");
            RpgServer server = RpgStart.Server;
            Bag(server, 3031, 1);
            Assert.Equal("0/10", window.Transform.Find("BotContainer/Tip_Des/Info/CultivateIcon/Level_Ima/Level_Txt").GetComponent<Text>().text);
            int asked = server.Received.Count;
            Press("CultivateBtn", window.Transform);
            Assert.True(Asked(server, asked, 63, 1));
            server.Send(RpgStart.Account, 63, 2, 1, ServerTime.Ins.Time + 60000);
            Assert.True(RpgStart.RunUntil(() => window.Transform.Find("BotContainer/Tip_Des/CultivatIng").gameObject.activeInHierarchy));
            LeaveHeaven(window);
            NoExceptions();
        }

        /// <summary>
        /// The hire (天道's 派遣): the 天道 window's hire button opens the hire window on its one building (hireCell
        /// row 1, no hero in it, the server's hiring: 58/0); a tap on it opens the building's window, whose add
        /// button lists the hero's actors of its race, whose hire button asks to send actor 1 there (58/1:
        /// building 1, actor 1), and the server's hire (58/2) shows the building's window and the building
        /// hired.
        /// </summary>
        [Fact]
        public void AHireShowsTheBuildingHired()
        {
            RpgServer server = Open(58);
            HireWindow window = Heaven<HireWindow>("Hire");
            Transform building = null;
            Assert.True(RpgStart.RunUntil(() => (building = window.Transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == "Building1")) != null));
            Assert.True(building.Find("Info/AddIma").gameObject.activeSelf);
            Touchscreen.Press(building.gameObject, new Vector2(540, 300));
            Touchscreen.Release();
            HireHistoryWindow history = Window<HireHistoryWindow>();
            Press("AddBtn", history.Transform);
            HireSelectWindow select = Window<HireSelectWindow>();
            Transform hire = null;
            Assert.True(RpgStart.RunUntil(() => (hire = select.Transform.Find("MainArea/Container/ActorGroup/Viewport/Content").GetComponentsInChildren<Transform>()
                .FirstOrDefault(t => t.name == "HireBtn" && t.gameObject.activeInHierarchy)) != null));
            int asked = server.Received.Count;
            hire.GetComponent<Button>().onClick.Invoke();
            Assert.True(Asked(server, asked, 58, 1));
            Assert.Equal(new byte[] { 1, 1 }, server.Received.Last(r => r.ModId == 58 && r.MessageId == 1).Body);
            server.Send(RpgStart.Account, 58, 2, 1, 1, ServerTime.Ins.Time, 0, 0, 0L);
            Assert.True(RpgStart.RunUntil(() => !building.Find("Info/AddIma").gameObject.activeSelf && building.Find("Info/Icon").gameObject.activeSelf));
            MainViewEntryTests.Back(select);
            MainViewEntryTests.Back(history);
            LeaveHeaven(window);
            NoExceptions();
        }
            /// <summary>
        /// The meridian: the main view's meridian entry opens the meridian window on its first tab, which
        /// shows the server's first point (93/0: eight points unlit) and the attack its first level gives;
        /// with its cost (one of item 1001) in the bag the light button asks to raise that point (93/1), and
        /// the server's raise (93/2: point 1 at level 1) shows the attack it now gives; its second tab opens the
        /// stones (system 137).
        /// </summary>
        [Fact]
        public void AMeridianPointRaisedShowsItsAttack()
        {
            RpgServer server = Open(MeridianCMD.MOD_ID);
            Bag(server, 1001, 10);
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry("经脉-洗炼") != null));
            Press("经脉-洗炼");
            MeridianMainWindow window = Window<MeridianMainWindow>();
            MerdianView page = View<MerdianView>();
            var attrs = page.Transform.Find("TabInfo/Content/Meridian/MeridianShowAtt/MeridianArrlist").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => attrs.GetAllCellItemDelegate().Count == 1));
            Assert.Equal(("0%", "+10.00"), Values(attrs));
            int asked = server.Received.Count;
            Press("AutoBtn", page.Transform);
            Assert.True(Asked(server, asked, MeridianCMD.MOD_ID, MeridianCMD.C2S_MERIDIAN_LEVEL_UPGRADE));
            server.Send(RpgStart.Account, MeridianCMD.MOD_ID, MeridianCMD.S2C_MERIDIAN_LEVEL_UPGRADE_OK, 1, 1);
            Assert.True(RpgStart.RunUntil(() => Values(attrs).Item1 == "+10.00"));
            window.Transform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2").GetComponent<HotUpdate.UIExtern.ToggleEX>().isOn = true;
            View<MeridianStoneView>();
            MainViewEntryTests.Back(window);
            NoExceptions();
        }

        /// <summary>
        /// The runes' stones (137, the meridian window's second tab): with a stone of the first point in the stone
        /// bag (5/1, bag 6: item 6001, tier 1), the stones tab lists it; a tap on it shows its tip, whose inlay button
        /// asks to inlay it (94/1: its place in the bag, 0), and the server's inlay (94/2) shows it in the first
        /// point's slot.
        /// </summary>
        [Fact]
        public void AStoneInlaidShowsInItsSlot()
        {
            RpgServer server = Open(MeridianCMD.MOD_ID, ImmortalStoneCMD.MOD_ID);
            var stones = new InventoryProto { Size = 100 };
            stones.Idx.Add(0);
            stones.Item.Add(new ItemProto { Id = 6001, Count = 1, ImmortalStone = new ImmortalStoneProto() });
            server.Send(RpgStart.Account, 5, 1, (int)BagType.immortalStone, stones, 100, 1, true);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<BagData>.Ins.GetAllImmortalStoneList().Count == 1 && MainViewEntryTests.Entry("经脉-洗炼") != null));
            Press("经脉-洗炼");
            MeridianMainWindow window = Window<MeridianMainWindow>();
            window.Transform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2").GetComponent<HotUpdate.UIExtern.ToggleEX>().isOn = true;
            MeridianStoneView view = View<MeridianStoneView>();
            Transform slot = view.Transform.Find("TabInfo/Equip/Item");
            Assert.False(slot.Find("icon").gameObject.activeSelf);
            Button stone = null;
            Assert.True(RpgStart.RunUntil(() => (stone = view.Transform.Find("TabInfo/Content/Equips/Allprops/EquipList").GetComponentsInChildren<Button>()
                .FirstOrDefault(b => b.name == "PrizeIcon" && b.gameObject.activeInHierarchy)) != null));
            stone.onClick.Invoke();
            NewStoneTipWindow tip = Window<NewStoneTipWindow>();
            int asked = server.Received.Count;
            Press("Ways_Btn2", tip.Transform);
            Assert.True(Asked(server, asked, 94, 1));
            Assert.Equal(new byte[] { 0 }, server.Received.Last(r => r.ModId == 94 && r.MessageId == 1).Body);
            server.Send(RpgStart.Account, 94, 2, 0);
            Assert.True(RpgStart.RunUntil(() => slot.Find("icon").gameObject.activeSelf && ManagedSingleton<BagData>.Ins.GetStoneItemByIdx(0)?.itemId == 6001));
            MainViewEntryTests.Back(window);
            NoExceptions();
        }

        /// <summary>
        /// The stones' forge (138, the meridian window's third tab): with the server's worn stones (94/0: stone 6001
        /// in the first point's slot), the forge shows its attack at star 0 and at star 1, and one of item 1001 its cost; its icon opens
        /// the stone's tip, which shows that attack. Each is the type's base attack times the tier, star and race
        /// rates, so none of these rates is 0.
        /// </summary>
        [Fact]
        public void TheStonesForgeShowsAWornStonesAttack()
        {
            RpgServer server = Open(MeridianCMD.MOD_ID, ImmortalStoneCMD.MOD_ID);
            var worn = new ImmortalStonesProto();
            worn.Idx.Add(0);
            worn.Stone.Add(new ItemProto { Id = 6001, Count = 1, ImmortalStone = new ImmortalStoneProto() });
            server.Send(RpgStart.Account, 94, 0, worn);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<BagData>.Ins.GetStoneItemByIdx(0) != null && MainViewEntryTests.Entry("经脉-洗炼") != null));
            Press("经脉-洗炼");
            MeridianMainWindow window = Window<MeridianMainWindow>();
            window.Transform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle3").GetComponent<HotUpdate.UIExtern.ToggleEX>().isOn = true;
            MeridianStoneForgeView forge = View<MeridianStoneForgeView>();
            var attrs = forge.Transform.Find("TabInfo/Content/Forge/Show/Arrlist").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => attrs.GetAllCellItemDelegate().Count == 1));
            Assert.Equal(("+10.00%\n", "+20.00%\n"), Values(attrs));
            var cost = (ItemEntity)forge.Transform.Find("TabInfo/Content/Forge/CostList").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>().GetAllCellItemDelegate()[0].Data;
            Assert.Equal((1001, 1), (cost.itemId, (int)cost.count));
            Press("jiaicon", forge.Transform);
            NewStoneTipWindow tip = Window<NewStoneTipWindow>();
            Assert.Equal("10.00%", tip.Transform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBaseAttrTitle_Txt/BagBaseAttr_Txt").GetComponent<Text>().text);
            MainViewEntryTests.Back(tip);
            MainViewEntryTests.Back(window);
            NoExceptions();
        }

        private static (string, string) Values(HotUpdate.UIExtern.LoopScrollCellList attrs)
        {
            var info = (ForgeAttrInfo)attrs.GetAllCellItemDelegate()[0].Data;
            return (info.value, info.nextValue);
        }

        /// <summary>
        /// 女娲 (96): on the server's blessings (202/1: the center and attack at level 1, never started), the main
        /// view's 女娲 entry opens its window with a cell a blessing; the attack cell's use button asks to start it
        /// (202/2: attack, 1), and the server's start (202/3: attack at level 1, a minute to go) shows the cell
        /// active and attack's highlight.
        /// </summary>
        [Fact]
        public void AGoddessBlessingStartedShowsItActive()
        {
            RpgServer server = Open(202);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<GoddessBlessData>.Ins.MaxTypeCount == 2 && MainViewEntryTests.Entry("女娲") != null));
            Press("女娲");
            GoddessBlessWindow window = Window<GoddessBlessWindow>();
            Transform attack = window.Transform.Find("MainArea/buff_group/attack");
            Assert.EndsWith("Lv. 1", attack.Find("sign_img/desc_txt").GetComponent<Text>().text);
            Assert.False(attack.Find("active_img").gameObject.activeSelf);
            int asked = server.Received.Count;
            Press("use_btn", attack);
            Assert.True(Asked(server, asked, 202, 2));
            Assert.Equal(new byte[] { 1 }, server.Received.Last(r => r.ModId == 202 && r.MessageId == 2).Body);
            server.Send(RpgStart.Account, 202, 3, 1, 1, ServerTime.Ins.Time + 60000, 0);
            Assert.True(RpgStart.RunUntil(() => attack.Find("active_img").gameObject.activeSelf && window.Transform.Find("MainArea/normal_img/attack").gameObject.activeSelf));
            MainViewEntryTests.Back(window);
            NoExceptions();
        }

        /// <summary>
        /// 御神宠 (120, the wild land): on the server's wild land (87/0: the post of its first chapter's map 12001,
        /// savageLandPost row 1, open and its prize unclaimed), the main view's 御神宠 entry opens the wild land's map,
        /// whose chapter 迷雾林 (savageLandChapter row 1) opens its posts; the post's prize asks for it (87/3: scene
        /// 12001, post 0), and the server's claim (87/6) shows it claimed and, once the windows are closed, its prize
        /// (five of item 1001).
        /// </summary>
        [Fact]
        public void AWildLandPostPrizeClaimedShowsItClaimed()
        {
            RpgServer server = Open(87);
            server.Send(RpgStart.Account, 87, 0, 0, new SavageLandTasksProto(), 0, 0, 12001, new byte[0], new byte[] { 1 }, new byte[0]);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<SavageLandData>.Ins.GetChapterBySceneId(12001).IsOpen && MainViewEntryTests.Entry("御神宠") != null));
            Press("御神宠");
            SavageLandWindow window = Window<SavageLandWindow>();
            Transform chapter = window.Transform.Find("MainArea/map/areas/SavageLandChapter1");
            Assert.Equal("迷雾林", chapter.Find("name_bg/name_txt").GetComponent<Text>().text);
            Press("SavageLandChapter1", window.Transform);
            SavageLandPostWindow posts = Window<SavageLandPostWindow>();
            Transform post = posts.Transform.GetComponentsInChildren<Transform>().First(t => t.name == "SavageLandPostItem1");
            Assert.False(post.Find("prize/prize_mask").gameObject.activeSelf);
            int asked = server.Received.Count;
            Press("prize", post);
            Assert.True(Asked(server, asked, 87, 3));
            // scene 12001 and post 0, each a varint
            Assert.Equal(new byte[] { 0xE1, 0x5D, 0 }, server.Received.Last(r => r.ModId == 87 && r.MessageId == 3).Body);
            server.Send(RpgStart.Account, 87, 6, 12001, 0);
            Assert.True(RpgStart.RunUntil(() => post.Find("prize/prize_mask").gameObject.activeSelf));
            MainViewEntryTests.Back(posts);
            MainViewEntryTests.Back(window);
            PrizeShown("5");
            NoExceptions();
        }

        /// <summary>
        /// Assist (稳健签到): the server's assist event (92/0: event 1 for seven days, six free gifts of 100 of currency 1,
        /// none claimed); the main view's assist entry opens its window on that event with the six gifts; the first
        /// one's button asks for it (92/1: event 1, gift 1), and the server's claim (92/2) shows it claimed and, once
        /// the window is closed, its prize.
        /// </summary>
        [Fact]
        public void AnAssistGiftClaimedShowsItClaimed()
        {
            RpgServer server = Open(92);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<AssistData>.Ins.GetActiveData(1) != null && MainViewEntryTests.Entry("ASSIST") != null));
            Press("ASSIST");
            AssistMainWindow window = Window<AssistMainWindow>();
            Transform first = window.Transform.Find("MainArea/Content/AssistGiftItem1");
            Assert.Equal(6, window.Transform.Find("MainArea/Content").childCount);
            Assert.False(first.Find("mash").gameObject.activeSelf);
            int asked = server.Received.Count;
            Press("btn", first);
            Assert.True(Asked(server, asked, 92, 1));
            Assert.Equal(new byte[] { 1, 1 }, server.Received.Last(r => r.ModId == 92 && r.MessageId == 1).Body);
            server.Send(RpgStart.Account, 92, 2, 1, 1);
            Assert.True(RpgStart.RunUntil(() => first.Find("mash").gameObject.activeSelf));
            // the gift's prize waits in the pop-up queue until the window is closed
            MainViewEntryTests.Back(window);
            PrizeShown("100");
            NoExceptions();
        }

        /// <summary>The dungeon window's list (its material page) entry of that mountain opens its window.</summary>
        private static T Mountain<T>(int type) where T : HotUpdate.Play.Window, new()
        {
            Press("副本");
            Window<DungeonMainWindow>();
            Press("DungeonItem" + type, View<DungeonMaterialVeiw>().Transform);
            return Window<T>();
        }

        /// <summary>
        /// The server's scene entry (4/0: that map) shows the dungeon's view with that rule text (if any); its return to the
        /// main city shows the main view again.
        /// </summary>
        private static void EntersMap(RpgServer server, int map, string rule)
        {
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_ENTER_SCENE_PREPARE, map, 1, 1, 10, 10);
            MainDungeon dungeon = View<MainDungeon>();
            Assert.Equal(map, Singleton<SceneModule>.Ins.MapDB.BaseID);
            if (rule != null)
                Assert.Equal(rule, dungeon.Transform.Find("BotContainer/TipsBg/TipsTxt").GetComponent<Text>().text);
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_ENTER_SCENE_PREPARE, RpgServer.MainCity, 2, 2, 10, 10);
            Assert.True(RpgStart.RunUntil(() => dungeon.State != ViewState.Showed && MainViewEntryTests.Entry("副本") != null));
        }

        /// <summary>
        /// The material mountains (协战御神 57, 末影 41, 神殿 39, 妙灵 58, 协神 79, 宠物 100) from the dungeon window's
        /// list, each on the server's state for it (the stand-in's: its first layer) with its ticket (one of
        /// item 1001) in the bag: its page's entrance asks to enter the centred level, the layer (its module's
        /// 1), and the server's scene entry (4/0: its map) shows the dungeon's view with its rule text; the
        /// server's return to the main city shows the main view again.
        /// </summary>
        [Theory]
        [InlineData(11, 55, 10004, "击败副本中的怪物获得钻石")]
        [InlineData(12, 54, 10003, "击败副本中的怪物获得咒术材料")]
        [InlineData(14, 60, 10002, "击败副本中的怪物获得符印材料")]
        [InlineData(16, 62, 10005, "击败副本中的怪物获得项链材料")]
        [InlineData(18, 65, 10006, "击败副本中的怪物获得卡牌材料")]
        [InlineData(20, 77, 10007, "击败副本中的怪物获得宠物材料")]
        public void AMountainsEntranceEntersItsMap(int type, int modId, int map, string rule)
        {
            RpgServer server = Open(modId);
            Bag(server, 1001, 10);
            Assert.True(RpgStart.RunUntil(() => (ManagedSingleton<DungeonData>.Ins.GetDungeonInfo(type) as MaterialDungeonInfo)?.Layer > 0));
            int layer = ((MaterialDungeonInfo)ManagedSingleton<DungeonData>.Ins.GetDungeonInfo(type)).Layer;
            DungeonPageWindow page = Mountain<DungeonPageWindow>(type);
            int asked = server.Received.Count;
            Assert.True(RpgStart.RunUntil(() => page.Transform.GetComponentsInChildren<HotUpdate.UIExtern.LoopScrollCellItem>()
                .Any(c => ((DungeonLevelItem)c.delegater).Level == layer && c.transform.Find("Trans").localScale.x == 1.5f)));
            Press("EntranceBtn", page.Transform);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == modId && r.MessageId == 1 && r.Body.SequenceEqual(new[] { (byte)layer }))));
            EntersMap(server, map, rule);
            NoExceptions();
        }

        /// <summary>
        /// The climb (问道之山 43) from the dungeon window's list, on the stand-in's state (its first layer): its team's
        /// first slot lists actor 1; the window's challenge button asks to enter that layer (26/1: layer 1) with the hero's team, and the server's
        /// scene entry (4/0: the layer's map, 8001) shows the dungeon's view with the climb's rule text; the
        /// server's return to the main city shows the main view again.
        /// </summary>
        [Fact]
        public void TheClimbsChallengeEntersItsLayer()
        {
            RpgServer server = Open(26);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<ClimbDungeonInfo>(DungeonType.Climb)?.Layer == 1
                && ActorData.Ins.GetActorsByTeam(0)[0] != null));
            DungeonClimbSelectWindow window = Mountain<DungeonClimbSelectWindow>(DungeonType.Climb);
            // the team's first slot lists the actors of its races, 1 and 2 (actor 1)
            Press("Actor1", window.Transform);
            DungeonActorPopWindow actors = Window<DungeonActorPopWindow>();
            Assert.True(RpgStart.RunUntil(() => actors.Transform.Find("MainArea/Container/ActorPack1").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>().GetAllCellItemDelegate().Count == 1));
            MainViewEntryTests.Back(actors);
            int asked = server.Received.Count;
            Press("ChallengeBtn", window.Transform);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 26 && r.MessageId == 1 && r.Body.SequenceEqual(new byte[] { 1 }))));
            EntersMap(server, 8001, "逐层挑战问道之山");
            NoExceptions();
        }

        /// <summary>
        /// The ring mountain (离火之山 68) from the dungeon window's list, with its ticket (one of item 1) in the
        /// bag: its damage prizes' button shows its prize tier (ringPrize row 1); its challenge opens the team window, whose challenge button asks to enter (64/1), and the server's
        /// scene entry (4/0: today's map) shows the dungeon's view with the ring's rule text; the server's
        /// return to the main city shows the main view again.
        /// </summary>
        [Fact]
        public void TheRingsChallengeEntersTodaysMap()
        {
            RpgServer server = Open(64);
            Bag(server, 1, 10);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<RingDungeonInfo>(DungeonType.Ring) != null
                && ActorData.Ins.GetActorsByTeam(0)[0] != null));
            DungeonRingWindow window = Mountain<DungeonRingWindow>(DungeonType.Ring);
            // its damage prizes' button shows the prize tiers (ringPrize)
            Press("AskBtn", window.Transform);
            DungeonRingHurtRewardWindow prizes = Window<DungeonRingHurtRewardWindow>();
            Assert.True(RpgStart.RunUntil(() => prizes.Transform.Find("MainArea/Container/RewardList").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>().GetAllCellItemDelegate().Count == 1));
            MainViewEntryTests.Back(prizes);
            Press("EntranceBtn", window.Transform);
            DungeonRingSelectPopWindow team = Window<DungeonRingSelectPopWindow>();
            int asked = server.Received.Count;
            Press("ChallengeBtn", team.Transform);
            Assert.True(Asked(server, asked, 64, 1));
            int map = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<RingDungeonInfo>(DungeonType.Ring).GetCurDB().BaseID;
            EntersMap(server, map, "挑战离火之山的首领");
            NoExceptions();
        }

        /// <summary>
        /// The five-element mountain (翠梢 42) from the dungeon window's list, on the stand-in's five elements: the
        /// window's first element (金) opens its entry window, whose entrance opens the team window, whose
        /// challenge asks to enter that element (56/1: 1), and the server's scene entry (4/0: its map, 9001)
        /// shows the dungeon's view with the mountain's rule text.
        /// </summary>
        [Fact]
        public void AnElementsChallengeEntersItsMap()
        {
            RpgServer server = Open(56);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<DungeonData>.Ins.GetWuXingDungeonInfo(1) != null && ActorData.Ins.GetActorsByTeam(0)[0] != null));
            DungeonWuxingWindow window = Mountain<DungeonWuxingWindow>(DungeonType.Wuxing);
            Assert.Equal("金之境", window.Transform.Find("MainArea/Container/WuxingGroup/Wuxing/Name").GetComponent<Text>().text);
            Press("Icon1", window.Transform);
            DungeonWuxingEnterWindow entry = Window<DungeonWuxingEnterWindow>();
            Press("EntranceBtn", entry.Transform);
            DungeonWuxingSelectWindow team = Window<DungeonWuxingSelectWindow>();
            int asked = server.Received.Count;
            Press("ChallengeBtn", team.Transform);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 56 && r.MessageId == 1 && r.Body.SequenceEqual(new byte[] { 1 }))));
            EntersMap(server, 9001, "挑战五行之山的首领");
            NoExceptions();
        }

        /// <summary>
        /// The guild job, with every system open: the main view's guild entry opens the guild create window,
        /// whose create tab sends the guild named there (22/2); the server keeps it, the hero entering it as its
        /// leader (22/3, 22/10), which opens the guild window, and answers the guild's get (22/1) with it.
        /// </summary>
        internal static GuildMainWindow Guild(RpgServer server)
        {
            Press("门派");
            GuildCreateMainWindow create = Window<GuildCreateMainWindow>();
            create.Transform.Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup/ToggleEX2").GetComponent<HotUpdate.UIExtern.ToggleEX>().isOn = true;
            GuildCreateView view = View<GuildCreateView>();
            view.Transform.Find("Container/Name/NameInput").GetComponent<InputField>().text = "青云门";
            int asked = server.Received.Count;
            Press("CreateBtn", view.Transform);
            Assert.True(Asked(server, asked, GuildCMD.MOD_ID, GuildCMD.C2S_GUILD_CREATE));
            GuildMainWindow window = Window<GuildMainWindow>();
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<GuildInfoData>.Ins.MenberCount == 1));
            Assert.Equal("青云门", ManagedSingleton<GuildInfoData>.Ins.Name);
            Assert.Same(ManagedSingleton<GuildInfoData>.Ins.Leader, ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo);
            return window;
        }

        /// <summary>The server puts the hero out of its guild (22/26) and forgets it.</summary>
        internal static void LeaveGuild(RpgServer server)
        {
            server.HeroOf(RpgStart.Account).Guild = null;
            server.Send(RpgStart.Account, GuildCMD.MOD_ID, GuildCMD.S2C_GUILD_BE_KICKED_OUT, "leader");
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<GuildInfoData>.Ins.ID == null));
        }

        /// <summary>
        /// A cult sign-in: in the guild the guild job made, the guild window's sign-in button opens the sign-in
        /// window, whose sign-in button sends it (22/23), and the server's answer (22/66: level 1) counts the
        /// hero signed in and, once the windows are closed, shows its prize (100 of item 1, guildlevel row 1's).
        /// </summary>
        [Fact]
        public void ACultSignInShowsItsPrize()
        {
            RpgServer server = Open(GuildCMD.MOD_ID);
            GuildMainWindow guild = Guild(server);
            int asked = server.Received.Count;
            Press("GuildDailyBtn", guild.Transform);
            GuildDailyMainWindow window = Window<GuildDailyMainWindow>();
            // the window asks for the guild (22/1) and shows the server's, where nobody has signed in
            Assert.True(Asked(server, asked, GuildCMD.MOD_ID, GuildCMD.C2S_GUILD_GET));
            RpgStart.RunUntil(() => false, 10);
            asked = server.Received.Count;
            Press("SignInBtn", window.Transform);
            Assert.True(Asked(server, asked, GuildCMD.MOD_ID, GuildCMD.C2S_GUILD_SIGN_IN));
            server.Send(RpgStart.Account, GuildCMD.MOD_ID, GuildCMD.S2C_GUILD_SIGN_IN_OK, 1);
            Text signedIn = window.Transform.Find("MainArea/Container/TopContainer/Info/SignInCount/SignInTxt/SignInCountTxt").GetComponent<Text>();
            Assert.True(RpgStart.RunUntil(() => signedIn.text == "<color=#4C991A>1</color>/1"), string.Join("\n", errors));
            // the prize waits in the pop-up queue until the windows are closed
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(guild);
            PrizeShown("100");
            LeaveGuild(server);
            NoExceptions();
        }

        /// <summary>In the guild the guild job made, the guild window's button of that name opens its window.</summary>
        private static T InGuild<T>(RpgServer server, string button) where T : HotUpdate.Play.Window, new()
        {
            GuildMainWindow guild = Guild(server);
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry(button, guild.Transform) != null), button);
            Press(button, guild.Transform);
            return Window<T>();
        }

        /// <summary>The windows closed down to the guild window, then it, and the hero put out of its guild.</summary>
        internal static void CloseGuild(RpgServer server, BaseView window)
        {
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(Singleton<WindowManager>.Ins.Get<GuildMainWindow>());
            LeaveGuild(server);
        }

        /// <summary>
        /// The cult's information (70): the guild window's information button opens its window, whose view asks
        /// for the guild (22/1); the server's guild (the one the hero created) shows its one member of 30 (guildlevel
        /// row 1), the hero, in the member list.
        /// </summary>
        [Fact]
        public void TheGuildInformationShowsTheServersGuild()
        {
            RpgServer server = Open(GuildCMD.MOD_ID);
            int asked = server.Received.Count;
            GuildInfoMainWindow window = InGuild<GuildInfoMainWindow>(server, "GuildInfoBtn");
            GuildInfoView view = View<GuildInfoView>();
            Assert.True(Asked(server, asked, GuildCMD.MOD_ID, GuildCMD.C2S_GUILD_GET));
            Text members = view.Transform.Find("TopContainer/Info/Member/MemberCount").GetComponent<Text>();
            Assert.True(RpgStart.RunUntil(() => members.text == "1/30"));
            var list = view.Transform.Find("MemberGroup").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => list.GetAllCellItemDelegate().Count == 1));
            Assert.Equal(GlobalModule.SelfData.HeroId, ((GuildMemberInfo)list.GetAllCellItemDelegate()[0].Data).heroId);
            CloseGuild(server, window);
            NoExceptions();
        }

        /// <summary>
        /// In the guild the guild job made, the window of that guild window's button shows three left (guild row
        /// 0) at that path; its action button asks for one (22/request), and the server's answer (22/answer: those
        /// fields) shows two left. The window is returned.
        /// </summary>
        private T ThreeLeftThenTwo<T>(RpgServer server, string button, string left, string action, int request, int answer, params object[] fields)
            where T : HotUpdate.Play.Window, new()
        {
            T window = InGuild<T>(server, button);
            Text count = window.Transform.Find(left).GetComponent<Text>();
            Assert.Equal("3", count.text);
            int asked = server.Received.Count;
            Press(action, window.Transform);
            Assert.True(Asked(server, asked, GuildCMD.MOD_ID, request));
            server.Send(RpgStart.Account, GuildCMD.MOD_ID, answer, fields);
            Assert.True(RpgStart.RunUntil(() => count.text == "2"));
            return window;
        }

        /// <summary>
        /// The cult's wine (73): the guild window's wine button opens the wine window, its three cups unknown
        /// and three drinks left; its drink button asks for a drink (22/24), and the server's drink (22/68: each
        /// cup's attack) shows two drinks left and the cups' attack.
        /// </summary>
        [Fact]
        public void AWineDrunkShowsTheServersCups()
        {
            RpgServer server = Open(GuildCMD.MOD_ID);
            GuildWineWindow window = ThreeLeftThenTwo<GuildWineWindow>(server, "GuildWineBtn", "MainArea/Container/DrinkBtn/DrinkCountTxt/CountTxt",
                "DrinkBtn", 24, 68, 2, 10L, 2, 20L, 2, 30L);
            Assert.True(RpgStart.RunUntil(() => window.Transform.Find("MainArea/Container/PantaoGroup/Viewport/Content").GetComponentsInChildren<Text>()
                .Count(t => t.name == "DesTxt" && t.text.Contains("+")) == 3));
            CloseGuild(server, window);
            NoExceptions();
        }

        /// <summary>
        /// The cult's lottery (74): the guild window's lottery button opens the lottery window with three draws
        /// left; its draw button asks for a draw (22/21), and the server's draw (22/62: a result and three boxes)
        /// shows two draws left.
        /// </summary>
        [Fact]
        public void ALotteryDrawShowsTheDrawsLeft()
        {
            RpgServer server = Open(GuildCMD.MOD_ID);
            CloseGuild(server, ThreeLeftThenTwo<GuildLotteryWindow>(server, "GuildLotteryBtn", "MainArea/Container/Buttons/LotteryBtn/LotteryCount/CountTxt",
                "LotteryBtn", 21, 62, 1, 1, 2, 3));
            NoExceptions();
        }

        /// <summary>
        /// The cult's shop (72): with the server's guild shop of one offer (6/4: 100 silver for 10 contribution)
        /// and the hero's contribution (22/43: 100), the guild window's shop button opens the shop, whose offer
        /// asks to buy it (6/0), and the server's sale (6/1) shows its prize.
        /// </summary>
        [Fact]
        public void AGuildShopOfferBoughtShowsItsPrize()
        {
            RpgServer server = Open(GuildCMD.MOD_ID);
            var offer = new ShopClientProto { Id = 7201, ShopType = (int)ShopType.Guild, CostTypes = "4=10", Prize = new PrizeProto() };
            offer.Prize.Type.Add(1);
            offer.Prize.Value.Add(100);
            if (ManagedSingleton<ShopData>.Ins.GetShopList(ShopType.Guild) == null)
                server.Send(RpgStart.Account, 6, 4, true, offer);
            GuildShopWindow window = InGuild<GuildShopWindow>(server, "GuildShopBtn");
            server.Send(RpgStart.Account, GuildCMD.MOD_ID, GuildCMD.S2C_GUILD_HERO_CONTRIBUTE_UPDATE, 100);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<GuildInfoData>.Ins.GuildCost == 100));
            int asked = server.Received.Count;
            Button item = null;
            Assert.True(RpgStart.RunUntil(() => (item = window.Transform.GetComponentsInChildren<Button>().FirstOrDefault(b => b.name.StartsWith("guildshopitem") && b.gameObject.activeInHierarchy)) != null));
            item.onClick.Invoke();
            Assert.True(Asked(server, asked, 6, 0));
            server.Send(RpgStart.Account, 6, 1, 7201, 1, 4, new BuyHistoryProto());
            // the prize waits in the pop-up queue until the windows are closed
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(Singleton<WindowManager>.Ins.Get<GuildMainWindow>());
            PrizeShown("100");
            LeaveGuild(server);
            NoExceptions();
        }

        /// <summary>
        /// The guild's practice (105): with a practice left today (the server's guild, 22/8), the guild window's
        /// practice button opens the practice window, whose challenge opens the team window on the hero's main
        /// team, whose challenge asks to enter (79/1), and the server's scene entry (4/0: the practice's map,
        /// 9801) shows the dungeon's view with its rule text (ruleDescribe 71); the server's return to the main city shows the main view again.
        /// </summary>
        [Fact]
        public void APracticeChallengeEntersItsMap()
        {
            RpgServer server = Open(GuildCMD.MOD_ID);
            Assert.True(RpgStart.RunUntil(() => ActorData.Ins.GetActorsByTeam(0)[0] != null));
            GuildMainWindow guild = Guild(server);
            server.Send(RpgStart.Account, GuildCMD.MOD_ID, GuildCMD.S2C_GUILD_GET_OK, server.HeroOf(RpgStart.Account).Guild, 0L, 0, false, 0, 0, 1, 0, 0L, 0, 0, 0, 0);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<GuildPracticeData>.Ins.PracticeInfo.Times == 1));
            Press("GuildPracticeBtn", guild.Transform);
            GuildPracticeWindow window = Window<GuildPracticeWindow>();
            Press("challenge_btn", window.Transform);
            GuildPracticeSelectWindow team = Window<GuildPracticeSelectWindow>();
            int asked = server.Received.Count;
            Press("ChallengeBtn", team.Transform);
            Assert.True(Asked(server, asked, 79, 1));
            EntersMap(server, 9801, "挑战门派练功的首领");
            LeaveGuild(server);
            NoExceptions();
        }

        /// <summary>
        /// The guild's practice (105): the practice window's record button opens the damage record, whose column heads
        /// read 日期, 最高伤害 and 阶段 under its title 门派记录.
        /// </summary>
        [Fact]
        public void ThePracticeRecordsHeadsNameTheirColumns()
        {
            RpgServer server = Open(GuildCMD.MOD_ID);
            GuildPracticeWindow practice = InGuild<GuildPracticeWindow>(server, "GuildPracticeBtn");
            Press("guild_record_btn", practice.Transform);
            GuildPracticeHurtRecordPop record = Window<GuildPracticeHurtRecordPop>();
            Transform heads = record.Transform.Find("MainArea/container/middle_container/Title");
            Assert.Equal(new[] { "日期", "最高伤害", "阶段" }, new[] { "day_txt", "max_txt", "state_txt" }.Select(n => heads.Find(n).GetComponent<Text>().text));
            Assert.Equal("门派记录", record.Transform.Find("MainArea/container/top_container/title_txt").GetComponent<Text>().text);
            MainViewEntryTests.Back(record);
            CloseGuild(server, practice);
            NoExceptions();
        }

        /// <summary>
        /// The guild's guardian (102): with the server's guild holding its guardian (22/8: type 0 at level 1, no
        /// exp, its attack untrained) and ten of item 1001 in the bag, the guild window's guardian button opens the
        /// guardian window on it, whose training asks to train it once (22/27: type 0, one), and the server's
        /// training (22/74: level 1, 10 exp) shows its exp and, once the windows are closed, its prize.
        /// </summary>
        [Fact]
        public void AGuildGuardianTrainedShowsItsExp()
        {
            RpgServer server = Open(GuildCMD.MOD_ID);
            int asked = server.Received.Count;
            GuildMainWindow guild = Guild(server);
            // the guild's gets (22/1) of its entry and creation are answered
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Count(r => r.ModId == GuildCMD.MOD_ID && r.MessageId == GuildCMD.C2S_GUILD_GET) == 2));
            RpgStart.RunUntil(() => false, 10);
            GuildProto withGuardian = server.HeroOf(RpgStart.Account).Guild.Clone();
            withGuardian.Pet.Add(new GuildPetProto { Type = 0, Level = 1 });
            server.Send(RpgStart.Account, GuildCMD.MOD_ID, GuildCMD.S2C_GUILD_GET_OK, withGuardian, 0L, 0, false, 0, 0, 0, 0, 0L, 0, 0, 0, 1, 1, 4, 0);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<GuildGuardianData>.Ins.GetAllGuardianInfo().Count == 1));
            Bag(server, 1001, 10);
            Press("GuildGuardianBtn", guild.Transform);
            GuildGuardianMainWindow window = Window<GuildGuardianMainWindow>();
            GuardianSelectView view = View<GuardianSelectView>();
            Text exp = view.Transform.Find("Top/ProgressTxt").GetComponent<Text>();
            Assert.Equal("0/100", exp.text);
            asked = server.Received.Count;
            Press("do_btn", view.Transform);
            Assert.True(Asked(server, asked, GuildCMD.MOD_ID, GuildCMD.C2S_GUILD_PET_UPGRADE));
            Assert.Equal(new byte[] { 0, 1 }, server.Received.Last(r => r.ModId == GuildCMD.MOD_ID && r.MessageId == GuildCMD.C2S_GUILD_PET_UPGRADE).Body);
            server.Send(RpgStart.Account, GuildCMD.MOD_ID, GuildCMD.S2C_GUILD_PET_UPGRADE_OK, 0, 1, 10);
            Assert.True(RpgStart.RunUntil(() => exp.text == "10/100"));
            // the training's prize (one of item 1001) waits in the pop-up queue until the windows are closed
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(guild);
            PrizeShown("1");
            LeaveGuild(server);
            NoExceptions();
        }
    }
}
