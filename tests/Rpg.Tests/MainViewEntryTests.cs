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
    /// <summary>The guild, pet, actor, arena and dungeon windows, opened from the main view's own buttons after a login.</summary>
    public class MainViewEntryTests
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

        /// <summary>
        /// Started, and every system opened by the server (1/11): the modules of these ids register their
        /// responders within those frames. The daily check-in pops up the first time, once the hero's state
        /// arrives (24/0: not signed in today); the back key closes it. Fails on an exception logged while the systems open.
        /// </summary>
        internal static RpgServer AllSystemsOpen(int maxFrames, params int[] modIds)
        {
            RpgServer server = Started();
            var raised = new System.Collections.Generic.List<string>();
            Application.LogCallback watch = (condition, stack, type) =>
            {
                if (ExceptionWatch.IsException(condition, type))
                    raised.Add(condition + stack);
            };
            Application.logMessageReceived += watch;
            server.Send(RpgStart.Account, 1, 11);
            Assert.True(RpgStart.RunUntil(() => modIds.All(SocketModule.Ins.IsAddResponsers)
                && SystemOpener.Ins.GetSystemEnterBySystemId(SystemId.DAY_PRIZE).Initialized, maxFrames));
            DailyCheckInWindow checkIn = Singleton<WindowManager>.Ins.Get<DailyCheckInWindow>();
            if (checkIn != null && checkIn.State != ViewState.Hidden && checkIn.State != ViewState.Desotryed)
            {
                Assert.True(RpgStart.RunUntil(() => checkIn.State == ViewState.Showed));
                Back(checkIn);
            }
            Application.logMessageReceived -= watch;
            Assert.True(raised.Count == 0, string.Join("\n", raised));
            return server;
        }

        /// <summary>The profile of the hero of this id on the hero's own platform and server.</summary>
        internal static HeroProfileProto Profile(int heroId)
        {
            HeroId self = GlobalModule.SelfData.HeroId;
            var id = new HeroIDProto { HeroID = heroId, PlatformID = self.PlatformId, ServerID = self.ServerId };
            return new HeroProfileProto { Id = id, Name = Google.Protobuf.ByteString.CopyFromUtf8("hero" + heroId), Level = 1, Power = new BigIntProto() };
        }

        /// <summary>The server's guild data (22/8): the hero leads guild 7, its one member. Returns the guild's id.</summary>
        internal static GuildIdProto LeadGuild7(RpgServer server)
        {
            HeroId self = GlobalModule.SelfData.HeroId;
            var guildId = new GuildIdProto { PlatformID = self.PlatformId, ServerID = self.ServerId, GuildID = 7 };
            var guild = new GuildProto { Id = guildId, Name = Google.Protobuf.ByteString.CopyFromUtf8("guild"), Level = 1, TrainRoomHurt = new BigIntProto() };
            guild.Member.Add(new GuildMemberProto { HeroProfile = Profile(self.Id), Position = 1, TrainRoomDailyHurt = new BigIntProto() });
            server.Send(RpgStart.Account, GuildCMD.MOD_ID, 8, guild, 0L, 0, false, 0, 0, 3, 1, 100L, 0, 0, 1, 1, 10L, false, 0);
            return guildId;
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

        internal static void Press(string name, Transform under = null)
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

        internal static T Window<T>() where T : Window, new() => Shown(() => Singleton<WindowManager>.Ins.Get<T>());

        /// <summary>The back key closes the top window: this view is hidden or gone (false after a while).</summary>
        internal static void Back(BaseView view)
        {
            Singleton<UIController>.Ins.CloseWindow(true);
            Assert.True(RpgStart.RunUntil(() => view.State == ViewState.Hidden || view.State == ViewState.Desotryed));
        }

        internal static T View<T>() where T : UIView, new() => Shown(() => Singleton<ViewManager>.Ins.Get<T>());

        /// <summary>
        /// The silver dungeon module asks for its dungeon (27/0) and the server answers (layer 1, 2
        /// free times, no challenge); the dungeon entry of the main view's bottom bar opens the dungeon
        /// window on its material dungeons, whose silver entry shows its name and the free times left
        /// of its 2 a day. The silver entry opens its page, whose level row centres level 1 (the
        /// layer); the entrance asks to enter that level (27/1), and the server's scene entry (4/0:
        /// the silver dungeon's map, 10001) shows the dungeon's view with its rule text (ruleDescribe
        /// 45); the server's return to the main city shows the main view again.
        /// </summary>
        [Fact]
        public void TheDungeonEntryOpensTheDungeonWindowAndTheSilverEntranceEntersTheCentredLevel()
        {
            RpgServer server = Started();
            Assert.True(RpgStart.RunUntil(() => server.Received.Any(r => r.ModId == 27 && r.MessageId == 0)));
            server.Send(RpgStart.Account, 27, 0, 1, 2, 0);
            Assert.True(RpgStart.RunUntil(() => DungeonData.Ins.GetMaterialDungeonInfo(DungeonType.InfiniteWealth)?.times == 2));
            Press("副本");
            DungeonMainWindow window = Window<DungeonMainWindow>();
            Transform silver = View<DungeonMaterialVeiw>().Transform.GetComponentsInChildren<Transform>().First(t => t.name == "DungeonItem10");
            Assert.Equal("银两副本", silver.Find("Top/Name").GetComponent<Text>().text);
            // The free-times text is the language table's "剩余免费次数", then left/free.
            Assert.Equal("剩余免费次数2/<color=#524E4E>2</color>", silver.Find("Cost/FreeTxt").GetComponent<Text>().text);
            Press("DungeonItem10");
            DungeonPageWindow page = Window<DungeonPageWindow>();
            int asked = server.Received.Count;
            Assert.True(RpgStart.RunUntil(() => page.Transform.GetComponentsInChildren<HotUpdate.UIExtern.LoopScrollCellItem>()
                .Any(c => ((DungeonLevelItem)c.delegater).Level == 1 && c.transform.Find("Trans").localScale.x == 1.5f)));
            Press("EntranceBtn", page.Transform);
            // The level is written as the client writes an int: 1 is the one byte 1.
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 27 && r.MessageId == 1 && r.Body.SequenceEqual(new byte[] { 1 }))));
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_ENTER_SCENE_PREPARE, 10001, 1, 1, 10, 10);
            MainDungeon dungeon = View<MainDungeon>();
            Assert.Equal("击败副本中的怪物获得银两", dungeon.Transform.Find("BotContainer/TipsBg/TipsTxt").GetComponent<Text>().text);
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_ENTER_SCENE_PREPARE, RpgServer.MainCity, 2, 2, 10, 10);
            Assert.True(RpgStart.RunUntil(() => dungeon.State != ViewState.Showed && Entry("副本") != null));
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
            // The score label is the language table's "积分：" and the score.
            Assert.Equal("积分：1200", legend.Find("ScoreTxt").GetComponent<Text>().text);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == RankCMD.MOD_ID && r.MessageId == RankCMD.C2S_RANK)));
            Press("Close_Btn", window.Transform);
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden || window.State == ViewState.Desotryed));
        }

        /// <summary>
        /// The arena's challenge: with the server's actor 1 in team 0 (its answer to 46/0) and its arena data, the
        /// event hall's peak arena card opens the arena, which asks for the day's rank (34/0) and
        /// draws the names of the server's two ranked heroes; its prepare button opens the lineup,
        /// whose challenge button opens the match window, which asks for an opponent (28/1). The
        /// server's opponent (28/3) is revealed by name and the window asks to fight it (28/3).
        /// </summary>
        [Fact]
        public void TheArenasChallengeMatchesTheOpponentTheServerSends()
        {
            RpgServer server = AllSystemsOpen(300, ActorEquipCMD.MOD_ID);
            server.Send(RpgStart.Account, ArenaCMD.MOD_ID, ArenaCMD.S2C_ARENA_GET_OK, 0L, 5, 5, 0, 1200, 3, 2);
            Assert.True(RpgStart.RunUntil(() => ArenaData.Ins.Score == 1200 && ActorData.Ins.GetActorsByTeam(0)[0] != null));
            Press("活动大厅");
            EventHallWindow hall = Window<EventHallWindow>();
            int asked = server.Received.Count;
            Press("ArenaItem3", View<ArenaMainWindow>().Transform);
            ArenaRankWindow arena = Window<ArenaRankWindow>();
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == RankCMD.MOD_ID && r.MessageId == RankCMD.C2S_RANK)));
            // The day's arena rank (type 5): rank, likes, profile and score of each.
            server.Send(RpgStart.Account, RankCMD.MOD_ID, RankCMD.S2C_RANK_OK, 0, (int)RankingType.ArenaDay, 0, 0, 0, 1, 0, Profile(5001), 1500, 2, 0, Profile(5002), 1300);
            Assert.True(RpgStart.RunUntil(() => arena.Transform.Find("TopGroup/No2/Name").GetComponent<Text>().text == "hero5002"));
            Assert.Equal("hero5001", arena.Transform.Find("TopGroup/No1/Name").GetComponent<Text>().text);
            Press("PrepareBtn", arena.Transform);
            ArenaSelectPopWindow lineup = Window<ArenaSelectPopWindow>();
            asked = server.Received.Count;
            Press("ChallengeBtn", lineup.Transform);
            ArenaMatchWindow match = Window<ArenaMatchWindow>();
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == ArenaCMD.MOD_ID && r.MessageId == ArenaCMD.C2S_ARENA_MATCH_REFRESH)));
            var opponent = new ArenaProto { HeroProfile = Profile(5001), Score = 1500, FightActors = new ArenaFightActorsProto { Power = new BigIntProto() } };
            server.Send(RpgStart.Account, ArenaCMD.MOD_ID, ArenaCMD.S2C_ARENA_MATCH_REFRESH_SUC, opponent);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == ArenaCMD.MOD_ID && r.MessageId == ArenaCMD.C2S_ARENA_DUNGEON_ENTER)));
            Assert.Equal("hero5001", match.Transform.Find("bottom_group/enemy_head_bg_img/enemy_name_txt").GetComponent<Text>().text);
            foreach (BaseView view in new BaseView[] { match, lineup, arena, hall })
            {
                Back(view);
            }
        }

        /// <summary>
        /// The main menu's settings button opens the settings window on its game settings; its language
        /// button opens the language list, a row for each language the game has (its own name), the one in use checked;
        /// a row's tap picks its language (the setting, the next start's, the texts) and closes the list,
        /// and zh_cn picked again is back; the low resolution chosen there is saved when the window's close
        /// button closes it (2/0: the resolution's two bits of the packed levels, 0).
        /// </summary>
        [Fact]
        public void TheSettingsWindowSavesAChangedSetting()
        {
            RpgServer server = RpgStart.LoggedIn();
            Transform menu = Singleton<ViewManager>.Ins.Get<MainMenu>().Transform;
            Press("MenuBtn", menu);
            Press("Set_btn", menu);
            SettingMainWindow window = Window<SettingMainWindow>();
            Transform settings = View<SettingBaseView>().Transform;
            settings.Find("MainArea/scroll_view/Viewport/Content/resolution_toggles/low_toggle").GetComponent<Toggle>().isOn = true;
            // the language button's list once it shows its five rows, and a row's tap that closes it
            SettingLanguageSelectWindow picker = null;
            System.Func<System.Collections.Generic.List<HotUpdate.UIExtern.LoopScrollCellItemDelegate>> open = () =>
            {
                Press("language_btn", settings);
                picker = Window<SettingLanguageSelectWindow>();
                var list = picker.Transform.Find("MainArea/LanguageList").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
                Assert.True(RpgStart.RunUntil(() => list.GetAllCellItemDelegate().Count == 5));
                return list.GetAllCellItemDelegate();
            };
            System.Action<HotUpdate.UIExtern.LoopScrollCellItemDelegate> pick = row =>
            {
                Press("BG", row.Transform);
                Assert.True(RpgStart.RunUntil(() => picker.State == ViewState.Hidden || picker.State == ViewState.Desotryed));
            };
            var languages = open();
            Assert.Equal(Singleton<Lang>.Ins.languages, languages.Select(c => (string)c.Data));
            // each row shows its language's own name (lang.txt)
            Assert.Equal(new[] { "简体中文", "繁體中文", "English", "한국어", "Tiếng Việt" }, languages.Select(c => c.Transform.Find("LanguageTxt").GetComponent<Text>().text));
            // the check mark on the language in use (zh_cn) only
            Assert.Equal(new[] { true, false, false, false, false }, languages.Select(c => c.Transform.Find("CheckMark").gameObject.activeSelf));
            // a row's tap picks its language: kept as the setting (its row) and for the next start, the
            // language's texts loaded, the list closed; picked again from the list, zh_cn is back
            pick(languages[1]);
            Assert.Equal("zh_tw", PlayerPrefs.GetString("GAME_LANGUAGE"));
            Assert.Equal(1, ManagedSingleton<SettingData>.Ins.GetInt(SettingType.Language));
            languages = open();
            Assert.True(RpgStart.RunUntil(() => languages[1].Transform.Find("CheckMark").gameObject.activeSelf));
            pick(languages[0]);
            Assert.True(RpgStart.RunUntil(() => Singleton<Lang>.Ins.Get("完成任务") == "完成任务"));
            Assert.Equal("zh_cn", PlayerPrefs.GetString("GAME_LANGUAGE"));
            int asked = server.Received.Count;
            Press("Close_Btn", window.Transform);
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden || window.State == ViewState.Desotryed));
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 2 && r.MessageId == 0)));
            byte[] body = server.Received.Skip(asked).Last(r => r.ModId == 2 && r.MessageId == 0).Body;
            var saved = ClientsimpleProto.Parser.ParseFrom(new Google.Protobuf.CodedInputStream(body).ReadBytes());
            Assert.Equal(0, (saved.IntValue[1] >> ((int)SettingType.Resolution - 32) * 2) & 3);
        }

        /// <summary>
        /// A plain int setting held above keys not held (the guardians' auto lottery, key 58, which their module's
        /// start sets to 4, while no key from 53 to 57 is set) is saved when the settings window closes (2/0) where a
        /// load, which gives the plain ints to keys 50, 51 and on by position, reads it back.
        /// </summary>
        [Fact]
        public void TheSettingsSaveAPlainIntWhereItsKeyIsReadBack()
        {
            RpgServer server = AllSystemsOpen(600, 70);
            Assert.Equal(4, ManagedSingleton<SettingData>.Ins.GetInt(SettingType.GodProtectAutoLottery));
            Transform menu = Singleton<ViewManager>.Ins.Get<MainMenu>().Transform;
            Press("MenuBtn", menu);
            Press("Set_btn", menu);
            SettingMainWindow window = Window<SettingMainWindow>();
            int asked = server.Received.Count;
            Press("Close_Btn", window.Transform);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 2 && r.MessageId == 0)));
            var saved = ClientsimpleProto.Parser.ParseFrom(new Google.Protobuf.CodedInputStream(server.Received.Skip(asked).Last(r => r.ModId == 2 && r.MessageId == 0).Body).ReadBytes());
            Assert.Equal(4, saved.IntValue.ElementAtOrDefault(2 + (int)SettingType.GodProtectAutoLottery - 50));
        }

        /// <summary>
        /// Friends, with every system open and the friend module started (the stand-in answers its first
        /// list, 201/0, with none): the main menu's friend button opens the friend window,
        /// which asks for the list (201/0) and draws the server's one friend (201/1); its add button opens
        /// the add window on the two players the server recommends (201/5 → 201/11); the first one's add
        /// button asks to add that hero (201/2), and the server's answer (201/8) draws both friends. A
        /// request the server sends (201/5) is a row of the request window that the window's request
        /// button opens; the row's agree button answers it (201/3: agreed, that hero) and the row goes, and
        /// the server's answer (201/8) draws the third friend.
        /// </summary>
        [Fact]
        public void AFriendAddedFromTheRecommendedIsDrawnInTheFriendList()
        {
            RpgServer server = AllSystemsOpen(600, (int)EModId.Friend);
            const int mod = (int)EModId.Friend;
            SystemEnter entry = SystemOpener.Ins.GetSystemEnterBySystemId(SystemId.FRIEND_MAIN);
            Assert.True(RpgStart.RunUntil(() => entry.Initialized));
            // a player's record: hero id, name, level, power, frame, vip, head, stage 1-1, awaken, no
            // guild, title, team, meridian, zone, section; a friend's also not blacklisted, online
            HeroId self = GlobalModule.SelfData.HeroId;
            System.Func<int, bool, object[]> player = (id, friend) => new object[] { id, self.PlatformId, self.ServerId, "hero" + id,
                12, 900L, 0, 0, 0, 0, 1, 1, 0, false, 0, 0, 0, 0, 0 }.Concat(friend ? new object[] { false, true } : new object[0]).ToArray();
            Transform menu = Singleton<ViewManager>.Ins.Get<MainMenu>().Transform;
            int asked = server.Received.Count;
            Press("MenuBtn", menu);
            Press("friend_btn", menu);
            FriendWindow window = Window<FriendWindow>();
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == mod && r.MessageId == 0)));
            server.Send(RpgStart.Account, mod, (int)EFriendResp.Get_Ok, player(self.Id + 1, true));
            var list = window.Transform.Find("mainArea/list_view").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => list.GetAllCellItemDelegate().Count == 1));

            Press("friend_add_btn", window.Transform);
            FriendAddWindow add = Window<FriendAddWindow>();
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == mod && r.MessageId == 5)));
            server.Send(RpgStart.Account, mod, (int)EFriendResp.Recommend_Ok, player(self.Id + 2, false).Concat(player(self.Id + 3, false)).ToArray());
            var recommended = add.Transform.Find("PopArea/bg_img/list_scroll").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => recommended.GetAllCellItemDelegate().Count == 2));
            Press("add_btn", recommended.GetAllCellItemDelegate()[0].Transform);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == mod && r.MessageId == 2)));
            Assert.Equal(self.Id + 2, new Google.Protobuf.CodedInputStream(server.Received.Last(r => r.ModId == mod && r.MessageId == 2).Body).ReadInt32());
            Press("close_btn", add.Transform);
            server.Send(RpgStart.Account, mod, (int)EFriendResp.Add_Ok, player(self.Id + 2, true));
            Assert.True(RpgStart.RunUntil(() => list.GetAllCellItemDelegate().Count == 2));
            Assert.Equal(new[] { "hero" + (self.Id + 1), "hero" + (self.Id + 2) },
                list.GetAllCellItemDelegate().Select(c => c.Transform.Find("name_txt").GetComponent<Text>().text.Trim()).OrderBy(n => n));

            // a request from another hero (201/5: its id, then its record)
            server.Send(RpgStart.Account, mod, (int)EFriendResp.Add_Req, player(self.Id + 4, false));
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<FriendData>.Ins.GetFriendReq().Count == 1));
            Press("friend_request_btn", window.Transform);
            FriendRequestWindow requests = Window<FriendRequestWindow>();
            var requested = requests.Transform.Find("popArea/list_scroll").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => requested.GetAllCellItemDelegate().Count == 1));
            Assert.Equal("hero" + (self.Id + 4), requested.GetAllCellItemDelegate()[0].Transform.Find("name_txt").GetComponent<Text>().text.Trim());
            asked = server.Received.Count;
            Press("agree_btn", requested.GetAllCellItemDelegate()[0].Transform);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == mod && r.MessageId == 3)));
            // agreed (1), then the hero's id, platform and server
            var reply = new Google.Protobuf.CodedInputStream(server.Received.Last(r => r.ModId == mod && r.MessageId == 3).Body);
            Assert.Equal(new[] { 1, self.Id + 4, self.PlatformId, self.ServerId }, Enumerable.Range(0, 4).Select(_ => reply.ReadInt32()));
            Assert.True(RpgStart.RunUntil(() => requested.GetAllCellItemDelegate().Count == 0));
            server.Send(RpgStart.Account, mod, (int)EFriendResp.Add_Ok, player(self.Id + 4, true));
            Assert.True(RpgStart.RunUntil(() => list.GetAllCellItemDelegate().Count == 3));
            Press("close_btn", requests.Transform);
            Assert.True(RpgStart.RunUntil(() => requests.State == ViewState.Hidden || requests.State == ViewState.Desotryed));
            Press("closeBtn", window.Transform);
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden || window.State == ViewState.Desotryed));
        }

        /// <summary>
        /// The add window's add button on a recommended player asks to add that hero (201/2); pressed again
        /// while the invite waits (a second of server time) it asks nothing, once the invite has timed out it
        /// asks again, and right after that it asks nothing.
        /// </summary>
        [Fact]
        public void AnInviteIsSentAgainOnlyOnceItHasTimedOut()
        {
            RpgServer server = AllSystemsOpen(600, (int)EModId.Friend);
            const int mod = (int)EModId.Friend;
            Assert.True(RpgStart.RunUntil(() => SystemOpener.Ins.GetSystemEnterBySystemId(SystemId.FRIEND_MAIN).Initialized));
            HeroId self = GlobalModule.SelfData.HeroId;
            Transform menu = Singleton<ViewManager>.Ins.Get<MainMenu>().Transform;
            int asked = server.Received.Count;
            Press("MenuBtn", menu);
            Press("friend_btn", menu);
            FriendWindow window = Window<FriendWindow>();
            Press("friend_add_btn", window.Transform);
            FriendAddWindow add = Window<FriendAddWindow>();
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == mod && r.MessageId == 5)));
            server.Send(RpgStart.Account, mod, (int)EFriendResp.Recommend_Ok, self.Id + 2, self.PlatformId, self.ServerId, "hero" + (self.Id + 2),
                12, 900L, 0, 0, 0, 0, 1, 1, 0, false, 0, 0, 0, 0, 0);
            var recommended = add.Transform.Find("PopArea/bg_img/list_scroll").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => recommended.GetAllCellItemDelegate().Count == 1));
            Transform player = recommended.GetAllCellItemDelegate()[0].Transform;
            System.Func<int> adds = () => server.Received.Skip(asked).Count(r => r.ModId == mod && r.MessageId == 2);
            long invited = Singleton<ServerTime>.Ins.Time;
            Press("add_btn", player);
            Assert.True(RpgStart.RunUntil(() => adds() == 1));
            RpgStart.RunUntil(() => false, 20);
            Press("add_btn", player);
            Assert.True(RpgStart.RunUntil(() => Singleton<ServerTime>.Ins.Time > invited + 1000, 3000));
            Press("add_btn", player);
            Assert.True(RpgStart.RunUntil(() => adds() == 2));
            Press("add_btn", player);
            RpgStart.RunUntil(() => false, 10);
            Assert.Equal(2, adds());
            Press("close_btn", add.Transform);
            Press("closeBtn", window.Transform);
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden || window.State == ViewState.Desotryed));
        }

        /// <summary>
        /// The server's pets (19/0: pet 1 at level 5 in team 0's first cell); the growth entry opens
        /// the growth window, whose pet tab shows that pet's name and level in the team's first cell,
        /// and a cell a pet of the table (pets 1 and 2) with pet 1's level; pet 1's cell opens its info
        /// window (its attack at level 5), whose upgrade button sends the upgrade (19/1), and the
        /// server's answer (19/2: level 6) shows; the back key closes the window.
        /// </summary>
        [Fact]
        public void ThePetTabOfTheGrowthWindowShowsThePetsAndUpgradesOne()
        {
            RpgServer server = Started();
            GrowUpMainWindow window = OpenPetTab(server);
            Transform cell = View<PetView>().Transform.Find("Platform/PetActorGroup").GetChild(0);
            Assert.Equal("青龙", cell.Find("InfoGroup/NameBg/Name_Txt").GetComponent<Text>().text);
            Assert.Equal("5", cell.Find("InfoGroup/LvGrp/Lv_Txt").GetComponent<Text>().text);
            var pets = View<PetView>().Transform.Find("MidBag/MidBagPack").GetComponentsInChildren<HotUpdate.UIExtern.LoopScrollCellItem>();
            Assert.Equal(new[] { "PetItem1", "PetItem2" }, pets.Select(p => p.name).OrderBy(n => n));
            Transform pet = pets.First(p => p.name == "PetItem1").transform;
            Assert.Equal("5", pet.Find("Info_Grp/LvGrp/Lv_Txt").GetComponent<Text>().text);
            pet.GetComponent<Button>().onClick.Invoke();
            PetInfoWindow info = View<PetInfoWindow>();
            // Attack (attribute 4): 100 at level 1 and 20 a level.
            Assert.Equal("攻击<color=#ff8e32>180.00</color>", info.Transform.Find("MainArea/UpEffectGroup/UpEffectDes_Txt").GetComponent<Text>().text);
            int asked = server.Received.Count;
            Press("Right_Btn", info.Transform);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == PetCMD.MOD_ID && r.MessageId == PetCMD.C2S_PET_UPGRADE)));
            server.Send(RpgStart.Account, PetCMD.MOD_ID, PetCMD.S2C_PET_UPGRADE_OK, 1, 6);
            Text level = info.Transform.Find("MainArea/LvGrp/Lv_Txt").GetComponent<Text>();
            Assert.True(RpgStart.RunUntil(() => level.text == "Lv.6"));
            Singleton<UIController>.Ins.CloseWindow(true);
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden));
        }

        /// <summary>
        /// Pet 1's upgrade (19/2: level 6) counts its attack up in its info window; closed at once, and pet 2
        /// (not owned) opened in it, the window shows pet 2's attack at level 1 (100), and still does once the
        /// count would have ended.
        /// </summary>
        [Fact]
        public void APetsInfoOpenedWhileAnotherPetsAttackCountsUpShowsItsOwn()
        {
            RpgServer server = Started();
            GrowUpMainWindow window = OpenPetTab(server);
            PetInfoWindow info = PetInfo("PetItem1");
            Text level = info.Transform.Find("MainArea/LvGrp/Lv_Txt").GetComponent<Text>();
            server.Send(RpgStart.Account, PetCMD.MOD_ID, PetCMD.S2C_PET_UPGRADE_OK, 1, 6);
            Assert.True(RpgStart.RunUntil(() => level.text == "Lv.6"));
            CloseInfo(info);
            info = PetInfo("PetItem2");
            Text attack = info.Transform.Find("MainArea/UpEffectGroup/UpEffectDes_Txt").GetComponent<Text>();
            RpgStart.RunUntil(() => false, 60);
            Assert.Equal("攻击<color=#ff8e32>100.00</color>", attack.text);
            Singleton<UIController>.Ins.CloseWindow(true);
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden));
        }

        /// <summary>
        /// Pet 1's info window (level 5), closed; the server's upgrade of pet 1 after that (19/2: level 6)
        /// no longer refreshes the closed window, which still reads level 5.
        /// </summary>
        [Fact]
        public void APetsInfoWindowOnceClosedNoLongerFollowsItsPetsUpgrades()
        {
            RpgServer server = Started();
            GrowUpMainWindow window = OpenPetTab(server);
            Text level = PetInfo("PetItem1").Transform.Find("MainArea/LvGrp/Lv_Txt").GetComponent<Text>();
            Assert.Equal("Lv.5", level.text);
            CloseInfo(Singleton<ViewManager>.Ins.Get<PetInfoWindow>());
            server.Send(RpgStart.Account, PetCMD.MOD_ID, PetCMD.S2C_PET_UPGRADE_OK, 1, 6);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<PetAbsData>.Ins.GetTeamInfo(0)[0]?.Level == 6));
            RpgStart.RunUntil(() => false, 10);
            Assert.Equal("Lv.5", level.text);
            Singleton<UIController>.Ins.CloseWindow(true);
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden));
        }

        /// <summary>The pet tab's cell of the given name, pressed; the pet info window it opens.</summary>
        static PetInfoWindow PetInfo(string cell)
        {
            var pets = View<PetView>().Transform.Find("MidBag/MidBagPack").GetComponentsInChildren<HotUpdate.UIExtern.LoopScrollCellItem>();
            pets.First(p => p.name == cell).GetComponent<Button>().onClick.Invoke();
            return View<PetInfoWindow>();
        }

        /// <summary>The pet info window's close button, pressed; the window closed.</summary>
        static void CloseInfo(PetInfoWindow info)
        {
            Press("CloseInfo_Btn", info.Transform);
            Assert.True(RpgStart.RunUntil(() => info.State == ViewState.Hidden || info.State == ViewState.Desotryed));
        }

        /// <summary>The server's pets (19/0: pet 1 at level 5 in team 0's first cell), then the growth window on its pet tab.</summary>
        static GrowUpMainWindow OpenPetTab(RpgServer server)
        {
            server.Send(RpgStart.Account, PetCMD.MOD_ID, PetCMD.S2C_PET_GET_ALL_OK, 1, 5, 1, 0, 0);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<PetAbsData>.Ins.GetTeamInfo(0)[0]?.Level == 5));
            Press("成长");
            GrowUpMainWindow window = Window<GrowUpMainWindow>();
            window.Transform.GetComponentsInChildren<HotUpdate.UIExtern.ToggleEX>().First(t => t.name == "Toggle3").isOn = true;
            return window;
        }

        /// <summary>
        /// The server's actors (its answer to 46/0: actor 1 in team 0's first cell), the hero's worn equips (5/22:
        /// sword 4001 at +1 in slot 0) and equip bag (5/3: another at +2); the actor entry opens the
        /// actor window, whose first equip slot shows the worn sword and whose spare list the other;
        /// its icon opens its tip, whose wear button sends the wear of its bag slot (5/11), and the
        /// server's answer (5/24) puts it in the slot; the back key closes the window.
        /// </summary>
        [Fact]
        public void TheActorWindowShowsTheHerosEquipsAndWearsOne()
        {
            RpgServer server = Started();
            var worn = new EquipsProto();
            worn.Idx.Add(0);
            worn.Equip.Add(new ItemProto { Id = 4001, Count = 1, Equip = new EquipProto { QhLevel = 1 } });
            server.Send(RpgStart.Account, 5, 22, worn);
            var bag = new InventoryProto { Size = 100 };
            bag.Idx.Add(3);
            bag.Item.Add(new ItemProto { Id = 4001, Count = 1, Equip = new EquipProto { QhLevel = 2 } });
            server.Send(RpgStart.Account, 5, 3, (int)BagType.equip, true, bag, 100, 1, true);
            Assert.True(RpgStart.RunUntil(() => Entry("古神") != null && BagData.Ins.GetEquipWearItemByIdx(0)?.equipClientProto.QhLevel == 1
                && BagData.Ins.GetEquipByIndex(3)?.equipClientProto.QhLevel == 2));
            Press("古神");
            ActorMainWindow window = Window<ActorMainWindow>();
            Text slot = window.Transform.Find("MainArea/TopContainer/EquipTeam").GetChild(0).Find("level").GetComponent<Text>();
            Assert.Equal("+1", slot.text);
            // the bag's spare (a piece worn by an earlier 5/22 stays in the bag data's equip list, listed too)
            var spare = window.Transform.Find("MainArea/Content/EquipList").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>().GetAllCellItemDelegate()
                .First(c => c.Data is ItemEntity { stashType: StashType.Bag, idx: 3 });
            Assert.Equal("+2", spare.Transform.Find("Info/level").GetComponent<Text>().text);
            Press("PrizeIcon", spare.Transform);
            NewEquipTipWindow tip = Window<NewEquipTipWindow>();
            int asked = server.Received.Count;
            Press("Ways_Btn2", tip.Transform);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 5 && r.MessageId == 11)));
            server.Send(RpgStart.Account, 5, 24, 3);
            Assert.True(RpgStart.RunUntil(() => slot.text == "+2"));
            Back(window);
        }

        /// <summary>
        /// The hero's equip bag (5/3: sword 4001 at +2 in slot 3) sent again from its first page (the sword
        /// now at +3); the actor window's spare list shows the sword once, at +3.
        /// </summary>
        [Fact]
        public void TheEquipBagSentAgainListsItsPieceOnce()
        {
            RpgServer server = Started();
            var bag = new InventoryProto { Size = 100 };
            bag.Idx.Add(3);
            bag.Item.Add(new ItemProto { Id = 4001, Count = 1, Equip = new EquipProto { QhLevel = 2 } });
            server.Send(RpgStart.Account, 5, 3, (int)BagType.equip, true, bag, 100, 1, true);
            bag.Item[0].Equip.QhLevel = 3;
            server.Send(RpgStart.Account, 5, 3, (int)BagType.equip, true, bag, 100, 1, true);
            Assert.True(RpgStart.RunUntil(() => Entry("古神") != null && BagData.Ins.GetEquipByIndex(3)?.equipClientProto.QhLevel == 3));
            Press("古神");
            ActorMainWindow window = Window<ActorMainWindow>();
            var spares = window.Transform.Find("MainArea/Content/EquipList").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>().GetAllCellItemDelegate()
                .Where(c => (c.Data as ItemEntity)?.stashType == StashType.Bag);
            Assert.Equal("+3", Assert.Single(spares).Transform.Find("Info/level").GetComponent<Text>().text);
            Back(window);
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
            Back(window);
        }

        /// <summary>
        /// The daily check-in, with every system open (the hero's state, 24/0: day 0 of loop 0, not signed
        /// in today): the main menu's daily button opens the check-in window, whose seven cards show each
        /// day's 100 bound gold, today's (the first) highlighted; its get button sends the sign-in (24/3:
        /// not automatic), and the server's answer (24/6: 100 of item 1) closes the window and shows that
        /// prize; the back key closes the prize window.
        /// </summary>
        [Fact]
        public void TheDailyButtonSignsInAndShowsTheServersPrize()
        {
            RpgServer server = AllSystemsOpen(300);
            Transform menu = Singleton<ViewManager>.Ins.Get<MainMenu>().Transform;
            Press("MenuBtn", menu);
            Press("Daily_btn", menu);
            DailyCheckInWindow window = Window<DailyCheckInWindow>();
            Transform cards = window.Transform.Find("MainArea/CheckIn_Grp");
            Assert.Equal(Enumerable.Repeat("100", 7), Enumerable.Range(1, 7).Select(i => cards.Find($"CheckInItem{i}/Total_Txt").GetComponent<Text>().text));
            Assert.Equal(new[] { true, false }, new[] { 1, 2 }.Select(i => cards.Find($"CheckInItem{i}/HD").gameObject.activeSelf));
            int asked = server.Received.Count;
            Press("Get_Btn", window.Transform);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == BoonCMD.MOD_ID
                && r.MessageId == BoonCMD.C2S_SIGNIN_PRIZE_GET && r.Body.SequenceEqual(new byte[] { 0 }))));
            var prize = new PrizeProto();
            prize.Type.Add(1);
            prize.Value.Add(100);
            server.Send(RpgStart.Account, BoonCMD.MOD_ID, BoonCMD.S2C_SIGNIN_PRIZE_GET_OK, prize);
            CommonPrizeWindow shown = Window<CommonPrizeWindow>();
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden || window.State == ViewState.Desotryed));
            Assert.True(RpgStart.RunUntil(() => shown.Transform.GetComponentsInChildren<Text>().Any(t => t.name == "PrizeNum" && t.text == "100")));
            Back(shown);
        }
    }
}
