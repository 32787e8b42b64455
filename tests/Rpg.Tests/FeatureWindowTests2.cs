using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.Socket;
using HotUpdate.UI;
using Proto;
using StandIns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>The guild, pet, arena and dungeon windows, opened from the main view's own buttons after a login.</summary>
    public class FeatureWindowTests2
    {
        /// <summary>
        /// Logged in, and the module start queue run to its end on the stand-in's answers (the guild
        /// module's start: no guild), so the main view's guild and event hall entries exist.
        /// </summary>
        internal static RpgServer Started()
        {
            RpgServer server = RpgStart.LoggedIn();
            Assert.True(RpgStart.RunUntil(() => ModuleInitManager.Ins.IsLoadFinished && Entry("活动大厅") != null));
            return server;
        }

        /// <summary>Started, and every system opened by the server (1/11): the modules of these ids register their responders within those frames.</summary>
        internal static RpgServer AllSystemsOpen(int maxFrames, params int[] modIds)
        {
            RpgServer server = Started();
            server.Send(RpgStart.Account, 1, 11);
            Assert.True(RpgStart.RunUntil(() => modIds.All(SocketModule.Ins.IsAddResponsers), maxFrames));
            return server;
        }

        /// <summary>The profile of the hero of this id on the hero's own platform and server.</summary>
        internal static HeroProfileProto Profile(int heroId)
        {
            HeroId self = GlobalModule.SelfData.HeroId;
            var id = new HeroIDProto { HeroID = heroId, PlatformID = self.PlatformId, ServerID = self.ServerId };
            return new HeroProfileProto { Id = id, Name = Google.Protobuf.ByteString.CopyFromUtf8("hero" + heroId), Level = 1, Power = new BigIntProto() };
        }

        /// <summary>A team of two on team scene 4001, layer 1: another hero, then the hero.</summary>
        internal static TeamClientProto TeamOfTwo()
        {
            int self = GlobalModule.SelfData.HeroId.Id;
            var team = new TeamClientProto { TeamID = 5, SceneCfgID = 4001, Layer = 1 };
            foreach (int id in new[] { self + 1, self })
                team.Member.Add(new TeamMemberClientProto { Member = Profile(id), TeamUp = new TeamUpClientProto() });
            return team;
        }

        /// <summary>The shown button of that name (a main view entry is named after its system row's objName).</summary>
        internal static Button Entry(string name, Transform under = null)
        {
            return (under == null ? Object.FindObjectsOfType<Button>() : under.GetComponentsInChildren<Button>())
                .FirstOrDefault(b => b.name == name && b.gameObject.activeInHierarchy);
        }

        private static void Press(string name, Transform under = null)
        {
            Button button = Entry(name, under);
            Assert.NotNull(button);
            button.onClick.Invoke();
        }

        /// <summary>The view once shown (false after a while).</summary>
        private static T Shown<T>(System.Func<T> get) where T : BaseView
        {
            Assert.True(RpgStart.RunUntil(() => get()?.State == ViewState.Showed));
            return get();
        }

        private static T Window<T>() where T : Window, new() => Shown(() => Singleton<WindowManager>.Ins.Get<T>());

        private static T View<T>() where T : UIView, new() => Shown(() => Singleton<ViewManager>.Ins.Get<T>());

        /// <summary>
        /// The silver dungeon module asks for its dungeon (27/0) and the server answers (layer 1, 2
        /// free times, no challenge); the dungeon entry of the main view's bottom bar opens the dungeon
        /// window on its material dungeons, whose silver entry shows its name and the free times left
        /// of its 2 a day; the back key closes it.
        /// </summary>
        [Fact]
        public void TheDungeonEntryOpensTheDungeonWindow()
        {
            RpgServer server = Started();
            Assert.True(RpgStart.RunUntil(() => server.Received.Any(r => r.ModId == 27 && r.MessageId == 0)));
            server.Send(RpgStart.Account, 27, 0, 1, 2, 0);
            Assert.True(RpgStart.RunUntil(() => DungeonData.Ins.GetMaterialDungeonInfo(DungeonType.InfiniteWealth)?.times == 2));
            Press("副本");
            DungeonMainWindow window = Window<DungeonMainWindow>();
            Transform silver = View<DungeonMaterialVeiw>().Transform.GetComponentsInChildren<Transform>().First(t => t.name == "DungeonItem10");
            Assert.Equal("银两副本", silver.Find("Top/Name").GetComponent<Text>().text);
            // The free-times text is the language table's "剩余免费次数" (not held there: empty), then left/free.
            Assert.Equal("2/<color=#524E4E>2</color>", silver.Find("Cost/FreeTxt").GetComponent<Text>().text);
            Singleton<UIController>.Ins.CloseWindow(true);
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden));
        }

        /// <summary>
        /// The guild entry, for a hero in no guild, opens the guild create window on its recommended
        /// list, which asks the server (22/0) and draws a cell for each guild of its answer (22/6); the window's
        /// quit button closes it.
        /// </summary>
        [Fact]
        public void TheGuildEntryShowsTheGuildsTheServerRecommends()
        {
            RpgServer server = Started();
            int asked = server.Received.Count;
            Press("门派");
            GuildCreateMainWindow window = Window<GuildCreateMainWindow>();
            View<GuildRecommendView>();
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == GuildCMD.MOD_ID && r.MessageId == 0)));
            server.Send(RpgStart.Account, GuildCMD.MOD_ID, 6, false,
                1, 1, 7, "青云门", 1, 12, 5000L, "欢迎", 0, 0L, 1, 9, 1, 1, "掌门", 1, 0, false);
            var list = Singleton<ViewManager>.Ins.Get<GuildRecommendView>().Transform.Find("GuildGroup").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => list.GetAllCellItemDelegate().Count == 1));
            Assert.Equal("青云门", list.GetAllCellItemDelegate()[0].Transform.Find("Name").GetComponent<Text>().text);
            Press("QuiBtn", window.Transform);
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden || window.State == ViewState.Desotryed));
        }

        /// <summary>
        /// The server's arena data (28/1: season start, challenge, free and bought counts, score 1200,
        /// fights and wins); the event hall entry opens the event hall on its arena tab, whose legend
        /// arena shows that score and asks for its season rank (34/0); its close button closes it.
        /// </summary>
        [Fact]
        public void TheEventHallEntryShowsTheArena()
        {
            RpgServer server = Started();
            server.Send(RpgStart.Account, ArenaCMD.MOD_ID, ArenaCMD.S2C_ARENA_GET_OK, 0L, 5, 5, 0, 1200, 3, 2);
            Assert.True(RpgStart.RunUntil(() => ArenaData.Ins.Score == 1200));
            int asked = server.Received.Count;
            Press("活动大厅");
            EventHallWindow window = Window<EventHallWindow>();
            Transform legend = View<ArenaMainWindow>().Transform.Find("Container/Viewport/Content/ArenaItem3");
            // The score label is the language table's "积分：" (not held there: empty) and the score.
            Assert.Equal("1200", legend.Find("ScoreTxt").GetComponent<Text>().text);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == RankCMD.MOD_ID && r.MessageId == RankCMD.C2S_RANK)));
            Press("Close_Btn", window.Transform);
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden || window.State == ViewState.Desotryed));
        }

        /// <summary>
        /// The server's savings pot (91/0: 250 paid in, 100 of item 1001 a batch of 10 of item 1002,
        /// 5 to start, 100 at most); the main view's savings entry opens the savings window, which
        /// shows its name, the 250 paid in and 25 of 100 saved; the back key closes it.
        /// </summary>
        [Fact]
        public void TheSavingsEntryShowsTheServersSavingsPot()
        {
            RpgServer server = Started();
            server.Send(RpgStart.Account, 91, 0, new StorageProto { Id = 1, Count = 250 }, 0, 0L, 4102444800000L, 1, 0, "存钱罐", 100,
                1, 1001, 100, 1, 1002, 5, 1, 1002, 10, 5, "", "", "", "bg", "box1=box2");
            Assert.True(RpgStart.RunUntil(() => BannkData.Ins.HasCostNum == 250));
            Press("Bannk");
            BannkMainWindow window = Window<BannkMainWindow>();
            Assert.Equal("存钱罐", window.Transform.Find("MainArea/Title_Txt").GetComponent<Text>().text);
            Assert.Equal("250", window.Transform.Find("MainArea/Cost/Num").GetComponent<Text>().text);
            Assert.Equal("25/100", window.Transform.Find("MainArea/progressbar/BarTxt").GetComponent<Text>().text);
            Singleton<UIController>.Ins.CloseWindow(true);
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden || window.State == ViewState.Desotryed));
        }

        /// <summary>
        /// The server's pets (19/0: pet 1 at level 5 in team 0's first cell); the growth entry opens
        /// the growth window, whose pet tab shows that pet's name and level in the team's first cell
        /// and its level in its cell of the pet list; the back key closes the window.
        /// </summary>
        [Fact]
        public void ThePetTabOfTheGrowthWindowShowsThePets()
        {
            RpgServer server = Started();
            server.Send(RpgStart.Account, PetCMD.MOD_ID, PetCMD.S2C_PET_GET_ALL_OK, 1, 5, 1, 0, 0);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<PetAbsData>.Ins.GetTeamInfo(0)[0]?.Level == 5));
            Press("成长");
            GrowUpMainWindow window = Window<GrowUpMainWindow>();
            window.Transform.GetComponentsInChildren<HotUpdate.UIExtern.ToggleEX>().First(t => t.name == "Toggle3").isOn = true;
            Transform cell = View<PetView>().Transform.Find("Platform/PetActorGroup").GetChild(0);
            Assert.Equal("青龙", cell.Find("InfoGroup/NameBg/Name_Txt").GetComponent<Text>().text);
            Assert.Equal("5", cell.Find("InfoGroup/LvGrp/Lv_Txt").GetComponent<Text>().text);
            // The pet list draws a cell a pet of the table, pet 1 at its level.
            Transform pet = View<PetView>().Transform.Find("MidBag/MidBagPack").GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == "PetItem1");
            Assert.NotNull(pet);
            Assert.Equal("5", pet.Find("Info_Grp/LvGrp/Lv_Txt").GetComponent<Text>().text);
            Singleton<UIController>.Ins.CloseWindow(true);
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden));
        }

        /// <summary>
        /// The main menu's rank button opens the ranking window on its level tab, which asks the
        /// server for the level ranking (34/0); the server's answer (34/1: two other heroes, at
        /// layers 5-1 and 3-1) puts them first and second on the podium; the reward tab shows the
        /// level rewards; the back key closes the window.
        /// </summary>
        [Fact]
        public void TheRankButtonShowsTheServersLevelRanking()
        {
            RpgServer server = Started();
            int asked = server.Received.Count;
            Press("MenuBtn");
            Press("Rank_btn");
            RankingWindow window = Window<RankingWindow>();
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == RankCMD.MOD_ID && r.MessageId == RankCMD.C2S_RANK)));
            int self = GlobalModule.SelfData.HeroId.Id;
            // server type, rank type, page, count, total; then each entry: rank, likes, profile, layer, wave
            server.Send(RpgStart.Account, RankCMD.MOD_ID, RankCMD.S2C_RANK_OK, 1, (int)RankingType.Dungeon, 1, 100, 2,
                1, 0, Profile(self + 1), 5, 1, 2, 0, Profile(self + 2), 3, 1);
            Transform top = window.Transform.Find("TabInfo/RankingView/TopGroup");
            Assert.True(RpgStart.RunUntil(() => top.Find("No2/Name").GetComponent<Text>().text.EndsWith("hero" + (self + 2))));
            Assert.EndsWith("hero" + (self + 1), top.Find("No1/Name").GetComponent<Text>().text);
            Assert.Equal("5-1", top.Find("No1/DungeonItem/Dungeon_Txt").GetComponent<Text>().text);
            window.Transform.GetComponentsInChildren<HotUpdate.UIExtern.ToggleEX>().First(t => t.name == "Tab3").isOn = true;
            View<RankRewardView>();
            Singleton<UIController>.Ins.CloseWindow(true);
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden || window.State == ViewState.Desotryed));
        }
    }
}
