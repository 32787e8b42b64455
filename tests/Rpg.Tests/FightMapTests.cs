using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using HotUpdate.Socket;
using Proto;
using StandIns;
using UnityEngine.UI;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>The fight maps the server moves the hero into (4/0), each with the dungeon view's side panel of its kind.</summary>
    public class FightMapTests : ExceptionWatch
    {
        /// <summary>
        /// The server's scene entry (4/0: that map): the client says it is ready (4/0), and the dungeon view shows
        /// the panel T of the map's kind (read as reads says) and that rule text (ruleDescribe); the server's return to the main city
        /// (4/0: map 1) shows the main view again, and the next map enters as well (the silver dungeon's 10001).
        /// </summary>
        private void EntersWithItsPanel<T>(int modId, int map, string rule, System.Action<RpgServer> before = null, System.Action<T> reads = null) where T : UIView, new()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(600, modId);
            before?.Invoke(server);
            int asked = server.Received.Count;
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_ENTER_SCENE_PREPARE, map, 1, 1, 10, 10);
            MainDungeon dungeon = MainViewEntryTests.View<MainDungeon>();
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == SceneCMD.MOD_ID && r.MessageId == SceneCMD.C2S_ENTER_SCENE_READY)));
            Assert.Equal(map, Singleton<SceneModule>.Ins.MapId);
            reads?.Invoke(MainViewEntryTests.View<T>());
            Assert.Equal(rule, dungeon.Transform.Find("BotContainer/TipsBg/TipsTxt").GetComponent<Text>().text);
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_ENTER_SCENE_PREPARE, RpgServer.MainCity, 2, 2, 10, 10);
            Assert.True(RpgStart.RunUntil(() => dungeon.State != ViewState.Showed && MainViewEntryTests.Entry("副本") != null));
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_ENTER_SCENE_PREPARE, 10001, 1, 1, 10, 10);
            Assert.True(RpgStart.RunUntil(() => Singleton<SceneModule>.Ins.MapId == 10001 && dungeon.State == ViewState.Showed));
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_ENTER_SCENE_PREPARE, RpgServer.MainCity, 2, 2, 10, 10);
            Assert.True(RpgStart.RunUntil(() => dungeon.State != ViewState.Showed && MainViewEntryTests.Entry("副本") != null));
            NoExceptions();
        }

        /// <summary>
        /// The arena's map (arenaMountain 10011, type 2), after the server's opponent (28/3: hero 5001, as the
        /// arena's match gets it): the arena's panel, which shows that opponent, and rule 63.
        /// </summary>
        [Fact]
        public void TheArenasMapShowsTheArenasPanel()
        {
            var opponent = new ArenaProto { HeroProfile = MainViewEntryTests.Profile(5001), Score = 1500, FightActors = new ArenaFightActorsProto { Power = new BigIntProto() } };
            EntersWithItsPanel<MainArenaDungeonView>(ArenaCMD.MOD_ID, 10011, "击败对手赢得积分",
                server => server.Send(RpgStart.Account, ArenaCMD.MOD_ID, ArenaCMD.S2C_ARENA_MATCH_REFRESH_SUC, opponent),
                panel => Assert.Equal("hero5001", panel.Transform.Find("MidContainer/Right/RNameTxt").GetComponent<Text>().text));
        }

        /// <summary>
        /// The 3v3's map (arena3V3Map 10012, type 3), after the server's match (33/10: the hero's side, then
        /// hero 5001's, each of section 1): the 3v3's panel and rule 63.
        /// </summary>
        [Fact]
        public void TheHighArenasMapShowsTheHighArenasPanel() => EntersWithItsPanel<HighArenaDungeonView>(Arena3v3CMD.MOD_ID, 10012, "击败对手赢得积分",
            server => server.Send(RpgStart.Account, Arena3v3CMD.MOD_ID, 10, 1, MainViewEntryTests.Profile(GlobalModule.SelfData.HeroId.Id), 1, 0, MainViewEntryTests.Profile(5001), 1, 0));

        /// <summary>
        /// The 3v3's map, as above, where the server's result (33/11: a win outside a promotion series, from the first
        /// section, row 0, to arena3V3Section row 2, 段位二) opens the result window, whose tier shows the new section.
        /// </summary>
        [Fact]
        public void TheHighArenasResultShowsTheSectionPromotedTo() => EntersWithItsPanel<HighArenaDungeonView>(Arena3v3CMD.MOD_ID, 10012, "击败对手赢得积分",
            server => server.Send(RpgStart.Account, Arena3v3CMD.MOD_ID, 10, 1, MainViewEntryTests.Profile(GlobalModule.SelfData.HeroId.Id), 1, 0, MainViewEntryTests.Profile(5001), 1, 0),
            panel =>
            {
                RpgStart.Server.Send(RpgStart.Account, Arena3v3CMD.MOD_ID, 11, true, 0, false, 0, 0, 0, 2, 0, 0, false, 1, 0, 0);
                HighArenaDungeonVictoryWindow result = MainViewEntryTests.Window<HighArenaDungeonVictoryWindow>();
                Text tier = result.Transform.Find("victory/content/name").GetComponent<Text>();
                Assert.True(RpgStart.RunUntil(() => tier.text == "段位二"));
            });

        /// <summary>The gods fight's map (godsWarMap 10013, type 7): the gods fight's panel and rule 93.</summary>
        [Fact]
        public void TheGodsFightsMapShowsTheGodsFightsPanel() => EntersWithItsPanel<GodsFightDungeonView>(ChickenWarCMD.MOD_ID, 10013, "击败其他阵营的对手，坚持到最后");

        /// <summary>The awakening's map (awakenMountain 10009, type 19): rule 61.</summary>
        [Fact]
        public void TheAwakeningsMapShowsItsRule() => EntersWithItsPanel<MainDungeon>(AwakenCMD.MOD_ID, 10009, "击败心魔，完成觉醒");

        /// <summary>The encounter's map (jiuLiMountain 10008, type 30): rule 81.</summary>
        [Fact]
        public void TheEncountersMapShowsItsRule() => EntersWithItsPanel<MainDungeon>(84, 10008, "击败奇遇中的首领");

        /// <summary>
        /// The team dungeon's map (teamMountain 4001, type 23), with the server's team of two (another hero, then the
        /// hero): the client says it is ready and the team dungeon's panel shows the teammate, and rule 81; once the
        /// server has taken the hero out of the team, its return to the main city closes the panel.
        /// </summary>
        [Fact]
        public void TheTeamDungeonsMapShowsTheTeammate()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(600, TeamCMD.MOD_ID);
            server.Send(RpgStart.Account, TeamCMD.MOD_ID, TeamCMD.S2C_TEAM_ENTERED, MainViewEntryTests.TeamOfTwo());
            TeamStageWindow stage = MainViewEntryTests.Window<TeamStageWindow>();
            int asked = server.Received.Count;
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_ENTER_SCENE_PREPARE, 4001, 1, 1, 10, 10);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == SceneCMD.MOD_ID && r.MessageId == SceneCMD.C2S_ENTER_SCENE_READY)));
            MainTeamUpDungeonView panel = MainViewEntryTests.View<MainTeamUpDungeonView>();
            Assert.Equal("hero" + (GlobalModule.SelfData.HeroId.Id + 1), panel.Transform.Find("TeamGroup/Player/Name").GetComponent<Text>().text);
            Assert.Equal("击败奇遇中的首领", MainViewEntryTests.View<MainDungeon>().Transform.Find("BotContainer/TipsBg/TipsTxt").GetComponent<Text>().text);
            server.Send(RpgStart.Account, TeamCMD.MOD_ID, TeamCMD.S2C_TEAM_LEFT, false);
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_ENTER_SCENE_PREPARE, RpgServer.MainCity, 2, 2, 10, 10);
            Assert.True(RpgStart.RunUntil(() => panel.State != ViewState.Showed && stage.State != ViewState.Showed && MainViewEntryTests.Entry("副本") != null));
            NoExceptions();
        }

        /// <summary>
        /// The server's level-up to 10 (2/2), which opens the wild land (system 120) with no exception: the main view's
        /// 御神宠 entry opens the wild land's map listing its chapters.
        /// </summary>
        [Fact]
        public void TheServersLevelTenOpensTheWildLand()
        {
            RpgServer server = MainViewEntryTests.Started();
            HeroId self = GlobalModule.SelfData.HeroId;
            errors.Clear();
            server.Send(RpgStart.Account, 2, 2, self.Id, self.PlatformId, self.ServerId, 10, 0L);
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry("御神宠") != null && ManagedSingleton<SavageLandData>.Ins.GetAllChapter().Count == 2));
            NoExceptions();
            MainViewEntryTests.Press("御神宠");
            SavageLandWindow window = MainViewEntryTests.Window<SavageLandWindow>();
            Assert.Equal("迷雾林", window.Transform.Find("MainArea/map/areas/SavageLandChapter1/name_bg/name_txt").GetComponent<Text>().text);
            MainViewEntryTests.Back(window);
            NoExceptions();
        }

        /// <summary>
        /// The conquest's map (conquerMountain 150002, type 998), after the conquest's challenge of hero 7001 from
        /// its icon, which the server accepts (83/9): the conquest's panel, which shows that target, and no rule text.
        /// </summary>
        [Fact]
        public void TheConquestsMapShowsTheConquestsPanel() => EntersWithItsPanel<ConquerDungeonView>(ConquerCMD.MOD_ID, 150002, "",
            server => { MainViewEntryTests.Press("CONQUER"); ConquerEncounterTopRankTests.Challenge(server, MainViewEntryTests.Window<ConquerMainWindow>()); },
            panel => Assert.Equal("hero7001", panel.Transform.Find("MidContainer/Right/RNameTxt").GetComponent<Text>().text));

        /// <summary>
        /// The wild land's map that its first chapter's post enters (savageLandMountain 12001, type 22), with the
        /// server's wild land (87/0: its first task, savageLandTask 1; that map's first post open): the client says it
        /// is ready and the wild land's panel shows in place of the dungeon view, and the main view counts the wood that the
        /// campfires cost (savageLandCampfire row 1: item 1001), of which the server's bag holds seven; back in the main city it hides.
        /// </summary>
        [Fact]
        public void TheWildLandsMapShowsTheWildLandsPanel()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(600, 87);
            SummonMountainTests.Bag(server, 1001, 7);
            server.Send(RpgStart.Account, 87, 0, 0, new SavageLandTasksProto { TaskID = 1 }, 0, 0, 12001, new byte[0], new byte[] { 1 }, new byte[0]);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<SavageLandData>.Ins.TaskInfo != null));
            int asked = server.Received.Count;
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_ENTER_SCENE_PREPARE, 12001, 1, 1, 10, 10);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == SceneCMD.MOD_ID && r.MessageId == SceneCMD.C2S_ENTER_SCENE_READY)));
            MainSavageLand panel = MainViewEntryTests.View<MainSavageLand>();
            Assert.NotEqual(ViewState.Showed, Singleton<ViewManager>.Ins.Get<MainDungeon>()?.State);
            Text wood = MainViewEntryTests.View<MainView>().Transform.Find("TopContainer/Player_Group/Cost/Wood/WoodNum").GetComponent<Text>();
            Assert.True(RpgStart.RunUntil(() => wood.text == "7"));
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_ENTER_SCENE_PREPARE, RpgServer.MainCity, 2, 2, 10, 10);
            Assert.True(RpgStart.RunUntil(() => panel.State != ViewState.Showed && MainViewEntryTests.Entry("副本") != null));
            NoExceptions();
        }

        /// <summary>
        /// The main city's dungeon (map 1, type 1) at its highest task, 2 (20/12; copyTask row 2: wave 2, the
        /// boss panel's second slot): the dungeon task (8/6) that comes while the hero is dead (4/13: no hp)
        /// leaves the panel's progress spot unset; after the revive (12/2) the task's switch (8/6 again) puts
        /// the spot on the second slot.
        /// </summary>
        [Fact]
        public void ATaskSwitchAfterADeathPutsTheBossPanelsSpotOnItsSlot()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(600);
            RpgServer.Hero hero = server.HeroOf(RpgStart.Account);
            SelfData self = GlobalModule.SelfData;
            UnityEngine.Transform spot = MainViewEntryTests.View<MainBoss>().Transform.Find("Boss_Group/Bg_Img/Spot_Img");
            server.Send(RpgStart.Account, DungeonCMD.MOD_ID, DungeonCMD.S2C_MAIN_DUNGEON_TASK_CHANGE_BROADCAST, 1, 2, 1, 2, false);
            Assert.True(RpgStart.RunUntil(() => DungeonData.Ins.MainDungeon.Wave == 2));
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_SCENE_OBJ_HP_CHANGED, 0, self.HeroId.Id, self.HeroId.PlatformId, self.HeroId.ServerId, 0L, 0, 0, false);
            Assert.True(RpgStart.RunUntil(() => self.IsDead));
            server.Send(RpgStart.Account, TaskCMD.MOD_ID, TaskCMD.S2C_DUNGEON_TASK_NEW, new TaskProto { TaskID = 2 });
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<TaskData>.Ins.DungeonTask?.Id == 2));
            server.Send(RpgStart.Account, ReviveCMD.MOD_ID, ReviveCMD.S2C_HERO_REVIVED, self.HeroId.Id, self.HeroId.PlatformId, self.HeroId.ServerId,
                hero.X, hero.Y, 100L, 0, 100L, 0);
            Assert.True(RpgStart.RunUntil(() => !self.IsDead));
            server.Send(RpgStart.Account, TaskCMD.MOD_ID, TaskCMD.S2C_DUNGEON_TASK_NEW, new TaskProto { TaskID = 2 });
            Assert.True(RpgStart.RunUntil(() => spot.localPosition.x == -83));
            NoExceptions();
        }

        /// <summary>
        /// The main city's boss task (8/6: copyTask row 3, a boss task whose target, taskTarget row 3, is monster 2, a
        /// boss of two hp bars): the boss entering the view (4/2) shows the boss panel; another monster (monster 1) entering
        /// after it leaves the panel on the boss, whose death (4/13: no hp) hides the panel again.
        /// </summary>
        [Fact]
        public void TheBossesDeathHidesTheBossPanelAfterAnotherMonsterEntered()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(600);
            UnityEngine.GameObject panel = BossEntered(server, 9101);
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_SCENE_OBJ_ENTER_VIEW, 1, 9102, 1, 10, 10, 100L, 0, 100L, 0, 0, 0, 0, false, 0, false);
            Assert.True(RpgStart.RunUntil(() => Singleton<UnitManager>.Ins.GetUnit(9102, UnitTypes.MONSTER) != null));
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_SCENE_OBJ_HP_CHANGED, 1, 9101, 0L, 0, 0, false);
            Assert.True(RpgStart.RunUntil(() => !panel.activeSelf));
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_SCENE_OBJ_LEAVE_VIEW, 1, 9102);
            NoExceptions();
        }

        /// <summary>
        /// The boss of the main city's boss task (copyTask row 3: monster 2, two hp bars of 50) losing 60 of its 100 hp
        /// (4/13: 40 left) shows 40 on its last bar, and healing 30 (4/13: 70) shows 70 again, with one bar behind the one
        /// shown; its death (4/13: no hp) hides the panel.
        /// </summary>
        [Fact]
        public void TheBossesHealingRaisesItsHpBar()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(600);
            UnityEngine.GameObject panel = BossEntered(server, 9103);
            Text hp = panel.transform.Find("Hp_Bg_Img/Hp_Txt").GetComponent<Text>();
            Text bars = panel.transform.Find("Hp_Bg_Img/Hp_Bar_Txt").GetComponent<Text>();
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_SCENE_OBJ_HP_CHANGED, 1, 9103, 40L, 0, 0, false);
            Assert.True(RpgStart.RunUntil(() => hp.text == "40/100" && bars.text == ""));
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_SCENE_OBJ_HP_CHANGED, 1, 9103, 70L, 0, 0, false);
            Assert.True(RpgStart.RunUntil(() => hp.text == "70/100" && bars.text == "x1"));
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_SCENE_OBJ_HP_CHANGED, 1, 9103, 0L, 0, 0, false);
            Assert.True(RpgStart.RunUntil(() => !panel.activeSelf));
            NoExceptions();
        }

        /// <summary>
        /// In the main city, a monster (4/2: monster 1), once its body has loaded, gets a super-armor buff (12/0: buff 1,
        /// buff row 3, no expiry, whose effect is buffAni row 1, a second long) that the server removes (12/1) before the
        /// effect has loaded: the effect, once loaded, runs its animation for the buff's 30 seconds on that monster.
        /// </summary>
        [Fact]
        public void ASuperArmorBuffRemovedBeforeItsEffectLoadedStillRunsTheEffect()
        {
            RpgServer server = MainViewEntryTests.Started();
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_SCENE_OBJ_ENTER_VIEW, 1, 9104, 1, 10, 10, 100L, 0, 100L, 0, 0, 0, 0, false, 0, false);
            MonsterData monster = null;
            Assert.True(RpgStart.RunUntil(() => (monster = Singleton<UnitManager>.Ins.GetUnit(9104, UnitTypes.MONSTER) as MonsterData) != null && monster.Unit.Body.IsLoaded));
            server.Send(RpgStart.Account, BuffCMD.MOD_ID, BuffCMD.S2C_BUFF_ADDED, 1, 9104, 1, 3, 0L);
            server.Send(RpgStart.Account, BuffCMD.MOD_ID, BuffCMD.S2C_BUFF_REMOVED, 1, 9104, 1);
            SliceMaterialAnimation Slice() => monster.Unit.Body.Trans.GetComponentsInChildren<UnityEngine.Transform>()
                .Select(t => t.TryGetComponent(out SliceMaterialAnimation anim) ? anim : null).FirstOrDefault(anim => anim != null);
            Assert.True(RpgStart.RunUntil(() => Slice()?.totalTime == 30));
            Assert.Empty(monster.Buffer.buffs);
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_SCENE_OBJ_LEAVE_VIEW, 1, 9104);
            NoExceptions();
        }

        /// <summary>
        /// In the main city at the boss task (20/12: its wave, 3; 8/6: copyTask row 3), the boss of the given monster id entering the view
        /// (4/2: monster 2, 100 of 100 hp); the boss panel, once it shows.
        /// </summary>
        private static UnityEngine.GameObject BossEntered(RpgServer server, int id)
        {
            UnityEngine.GameObject panel = MainViewEntryTests.View<MainBoss>().Transform.Find("Boss_Group/Boss_Info_Group").gameObject;
            server.Send(RpgStart.Account, DungeonCMD.MOD_ID, DungeonCMD.S2C_MAIN_DUNGEON_TASK_CHANGE_BROADCAST, 1, 3, 1, 3, false);
            Assert.True(RpgStart.RunUntil(() => DungeonData.Ins.MainDungeon.Wave == 3));
            server.Send(RpgStart.Account, TaskCMD.MOD_ID, TaskCMD.S2C_DUNGEON_TASK_NEW, new TaskProto { TaskID = 3 });
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<TaskData>.Ins.DungeonTask?.Id == 3));
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_SCENE_OBJ_ENTER_VIEW, 1, id, 2, 10, 10, 100L, 0, 100L, 0, 0, 0, 0, false, 0, false);
            Assert.True(RpgStart.RunUntil(() => panel.activeSelf));
            return panel;
        }
    }
}
