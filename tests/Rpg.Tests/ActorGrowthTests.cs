using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using StandIns;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>The actor, growth, settings and chat windows' own features, from their buttons after a login with every system open.</summary>
    public class ActorGrowthTests
    {
        private static void Press(string name, Transform under = null)
        {
            Button button = MainViewEntryTests.Entry(name, under);
            Assert.NotNull(button);
            button.onClick.Invoke();
        }

        private static T Window<T>() where T : Window, new() => MainViewEntryTests.Window<T>();

        /// <summary>The requests of this module and message sent since `from` (waits for one).</summary>
        private static RpgServer.Request Sent(RpgServer server, int from, int modId, int messageId)
        {
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(from).Any(r => r.ModId == modId && r.MessageId == messageId)));
            return server.Received.Skip(from).Last(r => r.ModId == modId && r.MessageId == messageId);
        }

        /// <summary>The server's bag of this type (5/1), its slot 0 holding the item.</summary>
        private static void Bag(RpgServer server, BagType type, ItemProto item)
        {
            var bag = new InventoryProto { Size = 100 };
            bag.Idx.Add(0);
            bag.Item.Add(item);
            server.Send(RpgStart.Account, 5, 1, (int)type, bag, 100, 1, true);
        }

        /// <summary>The list's drawn cells that hold data.</summary>
        internal static LoopScrollCellItemDelegate[] Cells(Transform list)
        {
            var cells = list.GetComponent<LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => cells.GetAllCellItemDelegate().Any(c => c.Data != null)));
            return cells.GetAllCellItemDelegate().Where(c => c.Data != null).ToArray();
        }

        /// <summary>The main menu's settings, its account tab and its head button open the head window, on this tab.</summary>
        private static RoleHeadWindow HeadWindowOn(string tab, out SettingMainWindow settings)
        {
            Transform menu = Singleton<ViewManager>.Ins.Get<MainMenu>().Transform;
            Press("MenuBtn", menu);
            Press("Set_btn", menu);
            settings = Window<SettingMainWindow>();
            settings.Transform.GetComponentsInChildren<ToggleEX>().First(t => t.name == "RoleTab1").isOn = true;
            Assert.True(RpgStart.RunUntil(() => Singleton<ViewManager>.Ins.Get<SettingAccountView>()?.State == ViewState.Showed));
            Press("head_icon_btn", Singleton<ViewManager>.Ins.Get<SettingAccountView>().Transform);
            RoleHeadWindow window = Window<RoleHeadWindow>();
            window.Transform.GetComponentsInChildren<ToggleEX>().First(t => t.name == tab).isOn = true;
            return window;
        }

        private static bool Closed(BaseView view) => view.State == ViewState.Hidden || view.State == ViewState.Desotryed;

        private static void Tap(LoopScrollCellItemDelegate cell) => cell.Transform.GetComponent<Button>().onClick.Invoke();

        /// <summary>
        /// The server's weapon spirit bag (5/1: spirit 3001 of race 1, star 1, worn by none); the actor
        /// window's weapon spirit button opens the weapon spirit window on all races, whose list holds
        /// it; its cell and the wear button open the actor choice, whose actor 1 and wear button send
        /// the wear (88/2: bag slot 0, actor 1); the server's answer (88/5) closes the choice and marks
        /// the spirit's cell worn.
        /// </summary>
        [Fact]
        public void TheWeaponSpiritWindowWearsASpiritOnAnActor()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300, 88);
            Bag(server, BagType.weaponSpirit, new ItemProto { Id = 3001, Count = 1, WeaponSoul = new WeaponSoulProto { Star = 1, ActorId = -1 } });
            Assert.True(RpgStart.RunUntil(() => BagData.Ins.WeaponSpiritCount == 1));
            Press("古神");
            ActorMainWindow actors = Window<ActorMainWindow>();
            Press("WeaponSpirit_Btn", actors.Transform);
            WeaponSpiritWindow window = Window<WeaponSpiritWindow>();
            var cell = Cells(window.Transform.Find("MainArea/Container/bag_scroll")).Single();
            Tap(cell);
            Press("wear_btn", window.Transform);
            WeaponSpiritActorSelectWindow choice = Window<WeaponSpiritActorSelectWindow>();
            Tap(Cells(choice.Transform.Find("MainArea/Container/ActorPack")).Single());
            int asked = server.Received.Count;
            Press("wear_btn", choice.Transform);
            Assert.Equal(new byte[] { 0, 1 }, Sent(server, asked, 88, 2).Body);
            server.Send(RpgStart.Account, 88, 5, 0, 1);
            Assert.True(RpgStart.RunUntil(() => Closed(choice)));
            Assert.True(RpgStart.RunUntil(() => cell.Transform.Find("actor_bg_img").gameObject.activeSelf));
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(actors);
        }
        /// <summary>
        /// The server's weapon spirit bag (5/1: spirit 3002, actor 1's own, worn by none); the actor
        /// window's first team slot opens the lineup on actor 1, which wears no spirit, and its weapon
        /// spirit dot shows, as actor 1 can wear it. The server then empties the bag again.
        /// </summary>
        [Fact]
        public void TheLineupMarksAnActorsOwnSpiritToWear()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300, 88);
            Bag(server, BagType.weaponSpirit, new ItemProto { Id = 3002, Count = 1, WeaponSoul = new WeaponSoulProto { Star = 1, ActorId = -1 } });
            Assert.True(RpgStart.RunUntil(() => BagData.Ins.GetAllWeaponSpirit().Values.Any(s => s.itemId == 3002)));
            Press("古神");
            ActorMainWindow actors = Window<ActorMainWindow>();
            Press("Actor1", actors.Transform.Find("MainArea/TopContainer/ActorTeam"));
            ActorSelectWindow lineup = Window<ActorSelectWindow>();
            Assert.Equal(1, ((ActorInfo)Cells(lineup.Transform.Find("DoMove/BotContainer/FixBot/Role_List")).Single().Data).db.id);
            Assert.True(lineup.Transform.Find("DoMove/LeftContainer/WeaponSpiritItem/weapon_spirit_hd").gameObject.activeSelf);
            MainViewEntryTests.Back(lineup);
            MainViewEntryTests.Back(actors);
            server.Send(RpgStart.Account, 5, 1, (int)BagType.weaponSpirit, new InventoryProto { Size = 100 }, 100, 1, true);
            Assert.True(RpgStart.RunUntil(() => BagData.Ins.WeaponSpiritCount == 0));
        }
        /// <summary>
        /// The weapon spirit window's currency is its level-up cost, item 1001 (weapon spirit level 1's
        /// cost), whose tip it opens.
        /// </summary>
        [Fact]
        public void TheWeaponSpiritWindowsCurrencyOpensItsCostsTip()
        {
            MainViewEntryTests.AllSystemsOpen(300);
            Press("古神");
            ActorMainWindow actors = Window<ActorMainWindow>();
            Press("WeaponSpirit_Btn", actors.Transform);
            WeaponSpiritWindow window = Window<WeaponSpiritWindow>();
            Press("currency_bg_img", window.Transform);
            MainViewEntryTests.Back(Window<ItemPopWindow>());
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(actors);
        }
        /// <summary>
        /// The actor window's magic weapon button opens the magic weapon window on its owned tab, which
        /// lists weapon 1 as one to compose (its cost held: none); its icon opens its details, whose
        /// button sends the compose (85/1: weapon 1), and the server's answer (85/2) closes the details
        /// and takes the compose badge off the weapon's cell.
        /// </summary>
        [Fact]
        public void TheMagicWeaponWindowComposesAWeapon()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300);
            Press("古神");
            ActorMainWindow actors = Window<ActorMainWindow>();
            Press("MagicWeapon_Btn", actors.Transform);
            MagicWeaponMainWindow window = Window<MagicWeaponMainWindow>();
            Assert.True(RpgStart.RunUntil(() => Singleton<ViewManager>.Ins.Get<MagicWeaponBagView>()?.State == ViewState.Showed));
            System.Func<Transform> weapon = () => Cells(Singleton<ViewManager>.Ins.Get<MagicWeaponBagView>().Transform.Find("MainArea/magic_scroll"))
                .Single(c => ((MagicWeaponInfo)c.Data).Id == 1).Transform;
            Transform cell = weapon();
            Assert.True(cell.Find("compose_bg_img").gameObject.activeSelf);
            Press("icon_img", cell);
            MagicWeaponDetailsWindow details = Window<MagicWeaponDetailsWindow>();
            int asked = server.Received.Count;
            Press("upgrade_btn", details.Transform);
            Assert.Equal(new byte[] { 1 }, Sent(server, asked, 85, 1).Body);
            server.Send(RpgStart.Account, 85, 2, 1);
            Assert.True(RpgStart.RunUntil(() => Closed(details)));
            Assert.True(RpgStart.RunUntil(() => !weapon().Find("compose_bg_img").gameObject.activeSelf));
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(actors);
        }
        /// <summary>
        /// The actor window's first team slot opens the lineup on the hero's actor 1, of race 1 (the
        /// first of the six race tabs, named from the race rows), with its three passives and its active
        /// skill; the active skill's icon opens its tip by the skill's name; the back key closes them.
        /// </summary>
        [Fact]
        public void TheLineupShowsTheActorAndItsSkillsTip()
        {
            MainViewEntryTests.AllSystemsOpen(300);
            Press("古神");
            ActorMainWindow actors = Window<ActorMainWindow>();
            Press("Actor1", actors.Transform.Find("MainArea/TopContainer/ActorTeam"));
            ActorSelectWindow lineup = Window<ActorSelectWindow>();
            var cell = Cells(lineup.Transform.Find("DoMove/BotContainer/FixBot/Role_List")).Single();
            Assert.Equal(1, ((ActorInfo)cell.Data).db.id);
            Assert.Equal("剑客", lineup.Transform.Find("DoMove/BotContainer/Select_Grp/Career_Grp/RaceBtnGroup").GetChild(0).Find("Txt").GetComponent<Text>().text);
            Press("Skill_Item1", lineup.Transform);
            SkillInfoPopWindow tip = Window<SkillInfoPopWindow>();
            Assert.Equal("斩击", tip.Transform.Find("ContentPanel/Title/NameTxt").GetComponent<Text>().text);
            MainViewEntryTests.Back(tip);
            MainViewEntryTests.Back(lineup);
            MainViewEntryTests.Back(actors);
        }
        /// <summary>
        /// The server's actor 3 (46/1: race 3, in no team); the actor window's second team cell (cell 1:
        /// races 3 and 4) opens the lineup on race 3, whose actor 3 is chosen; its cell sends its place
        /// in that cell of the main team (46/3), and the server's answer (46/7) marks it in the team.
        /// The server then takes it out again (46/9), as the other tests find the hero's team.
        /// </summary>
        [Fact]
        public void TheLineupPutsAnActorInTheTeam()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300);
            server.Send(RpgStart.Account, ActorCMD.MOD_ID, ActorCMD.S2C_ACTOR_ACTIVE_BROADCAST,
                new ActorCardProto { Id = 3, Level = 1, Star = 1, Team = new ActorTeamProto(), AssistTeam = new ActorTeamProto() });
            Assert.True(RpgStart.RunUntil(() => ActorData.Ins.GetActorByActorId(3).proto != null));
            Press("古神");
            ActorMainWindow actors = Window<ActorMainWindow>();
            Press("Actor2", actors.Transform.Find("MainArea/TopContainer/ActorTeam"));
            ActorSelectWindow lineup = Window<ActorSelectWindow>();
            var cell = Cells(lineup.Transform.Find("DoMove/BotContainer/FixBot/Role_List")).Single();
            Assert.Equal(3, ((ActorInfo)cell.Data).db.id);
            GameObject inTeam = cell.Transform.Find("Up_Ima").gameObject;
            Assert.False(inTeam.activeSelf);
            Assert.True(RpgStart.RunUntil(() => cell.Transform.Find("Mask/RoleDown_Btn").gameObject.activeSelf));
            RpgStart.RunUntil(() => false, 15);
            int asked = server.Received.Count;
            Tap(cell);
            int team = ActorData.Ins.MainTeamId;
            Assert.Equal(new byte[] { (byte)team, 1, 3, 0 }, Sent(server, asked, ActorCMD.MOD_ID, ActorCMD.C2S_ACTOR_TEAM_ADD_MEMBER).Body);
            server.Send(RpgStart.Account, ActorCMD.MOD_ID, ActorCMD.S2C_ACTOR_TEAM_ADD_MEMBER_OK, team, 1, 3);
            Assert.True(RpgStart.RunUntil(() => inTeam.activeSelf));
            MainViewEntryTests.Back(lineup);
            MainViewEntryTests.Back(actors);
            server.Send(RpgStart.Account, ActorCMD.MOD_ID, ActorCMD.S2C_ACTOR_TEAM_REMOVE_MEMBER_OK, team, 1, 3);
            Assert.True(RpgStart.RunUntil(() => ActorData.Ins.MainTeam[1] == null));
        }
        /// <summary>
        /// The server's bag (5/1: ten of item 1001, actor 1's star-up item); the lineup shows actor 1 at
        /// star 1, and its star-up button sends the star-up (46/1: actor 1); the server's answer (46/3:
        /// star 2) shows star 2 and the star-up window. The server then puts the shared hero's actor back at star 1.
        /// </summary>
        [Fact]
        public void TheLineupsStarUpShowsTheServersStar()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300);
            Bag(server, BagType.bag, new ItemProto { Id = 1001, Count = 10 });
            Assert.True(RpgStart.RunUntil(() => BagData.Ins.GetBagItemCount(1001) == 10));
            Press("古神");
            ActorMainWindow actors = Window<ActorMainWindow>();
            Press("Actor1", actors.Transform.Find("MainArea/TopContainer/ActorTeam"));
            ActorSelectWindow lineup = Window<ActorSelectWindow>();
            Text star = lineup.Transform.Find("DoMove/RightContainer/StarBg_Ima/Star_Tm").GetComponent<Text>();
            Assert.Equal("1", star.text);
            int asked = server.Received.Count;
            Press("StarUp_Btn", lineup.Transform);
            Assert.Equal(new byte[] { 1 }, Sent(server, asked, ActorCMD.MOD_ID, ActorCMD.C2S_ACTOR_STAR_UPGRADE).Body);
            server.Send(RpgStart.Account, ActorCMD.MOD_ID, ActorCMD.S2C_ACTOR_STAR_UPGRADE_OK, 1, 2);
            Assert.True(RpgStart.RunUntil(() => star.text == "2"));
            MainViewEntryTests.Back(Window<ActorStarUpWindow>());
            MainViewEntryTests.Back(lineup);
            MainViewEntryTests.Back(actors);
            server.Send(RpgStart.Account, ActorCMD.MOD_ID, ActorCMD.S2C_ACTOR_STAR_UPGRADE_OK, 1, 1);
            Assert.True(RpgStart.RunUntil(() => ActorData.Ins.GetActorByActorId(1).proto.Star == 1));
        }
        /// <summary>
        /// The server's bag (5/1: one of item 1001) and the stand-in's awakening (73/0: stage 0, its nine
        /// beads at level 0); the bottom bar's awakening tab opens the awakening window on the first bead it can
        /// afford, bead 1, whose upgrade button held down sends its upgrade (73/1: bead 1), and the
        /// server's answer (73/2: level 1) shows on the bead.
        /// </summary>
        [Fact]
        public void TheAwakeningWindowUpgradesABead()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300, 73);
            Assert.True(RpgStart.RunUntil(() => SystemOpener.Ins.GetSystemEnterBySystemId(SystemId.AWAKEN).Initialized));
            Bag(server, BagType.bag, new ItemProto { Id = 1001, Count = 1 });
            Assert.True(RpgStart.RunUntil(() => BagData.Ins.GetBagItemCount(1001) == 1 && AwakenData.Ins.GetInitData() == 1));
            Press("觉醒");
            AwakenWindow window = Window<AwakenWindow>();
            Text level = window.Transform.Find("MainArea/center_group/bead_group/item1/content_group/level_img/level_txt").GetComponent<Text>();
            Assert.Equal("0", level.text);
            int asked = server.Received.Count;
            Touchscreen.Press(window.Transform.Find("MainArea/upgrade_group/upgrade_btn").gameObject, new Vector2(540, 300));
            Assert.Equal(new byte[] { 1 }, Sent(server, asked, 73, 1).Body);
            Touchscreen.Release();
            server.Send(RpgStart.Account, 73, 2, 1, 1);
            Assert.True(RpgStart.RunUntil(() => level.text == "1"));
            MainViewEntryTests.Back(window);
        }
        /// <summary>
        /// The stand-in answers the card module's start (66/0: the main team's six cells empty), so the
        /// actor window's card button opens the card window; the server's card bag (5/1: card 2001)
        /// fills its list, whose card opens its info, whose wear button sends the wear into the first
        /// empty cell (66/2: team 0, cell 0, bag slot 0); the server's answer (66/4) shows it in the
        /// team's first cell. The server then takes it off the shared hero's team (66/6).
        /// </summary>
        [Fact]
        public void TheCardWindowWearsACardInTheFirstEmptyCell()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300, PokerCMD.MOD_ID);
            Assert.True(RpgStart.RunUntil(() => SystemOpener.Ins.GetSystemEnterBySystemId(29).Initialized));
            Bag(server, BagType.card, new ItemProto { Id = 2001, Count = 1, Poker = new PokerProto { QualityAttr = new AttrsProto() } });
            Assert.True(RpgStart.RunUntil(() => BagData.Ins.GetCardByIndex(0) != null));
            Press("古神");
            ActorMainWindow actors = Window<ActorMainWindow>();
            Press("Card_Btn", actors.Transform);
            CardWindow window = Window<CardWindow>();
            Transform cell = window.Transform.Find("MainArea/MainPanel/MainTopGroup/CardCell1");
            Assert.True(cell.Find("AddGroup").gameObject.activeSelf);
            Press("CardBg_Ima", window.Transform.Find("MainArea/MainPanel/MainMiddleGroup/MidMask/CardList/Viewport/Content").GetComponentsInChildren<Transform>().First(t => t.name.StartsWith("RowCardItem") && t.gameObject.activeInHierarchy).GetChild(0));
            CardInfoWindow info = Window<CardInfoWindow>();
            int asked = server.Received.Count;
            Press("Dismount_Btn", info.Transform);
            Assert.Equal(new byte[] { 0, 0, 0 }, Sent(server, asked, PokerCMD.MOD_ID, PokerCMD.C2S_POKER_PUT_ON).Body);
            server.Send(RpgStart.Account, PokerCMD.MOD_ID, PokerCMD.S2C_POKER_PUT_ON_OK, 0, 0, 0);
            Assert.True(RpgStart.RunUntil(() => !cell.Find("AddGroup").gameObject.activeSelf && Closed(info)));
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(actors);
            server.Send(RpgStart.Account, PokerCMD.MOD_ID, PokerCMD.S2C_POKER_TAKE_OFF_OK, 0, 0);
            Assert.True(RpgStart.RunUntil(() => CardData.Ins.GetIndex(0) == -1));
        }
        /// <summary>
        /// The stand-in answers the quenching module's start (98/0: no pill eaten), so the actor
        /// window's quenching button opens the quenching window on race 1, whose first pill (pill 0: its
        /// cost, item 1001, held: the server's bag) shows its attack; its eat button sends the eat (98/1:
        /// race 1, one of pill 0), and the server's answer (98/2: one eaten) changes the attack shown.
        /// </summary>
        [Fact]
        public void TheQuenchingWindowEatsAPill()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300, 98);
            Assert.True(RpgStart.RunUntil(() => SystemOpener.Ins.GetSystemEnterBySystemId(145).Initialized));
            Bag(server, BagType.bag, new ItemProto { Id = 1001, Count = 1 });
            Assert.True(RpgStart.RunUntil(() => BagData.Ins.GetBagItemCount(1001) == 1));
            Press("古神");
            ActorMainWindow actors = Window<ActorMainWindow>();
            Press("QuenchedBody_Btn", actors.Transform);
            QuenchedBodyWindow window = Window<QuenchedBodyWindow>();
            Text attack = window.Transform.Find("DoMove/BotContainer/BotGrp/AttrInfo/FightAttr").GetChild(0).Find("AttrValue").GetComponent<Text>();
            Assert.Equal("+10.00A", attack.text);
            int asked = server.Received.Count;
            Press("LvUp_Btn", window.Transform);
            Assert.Equal(new byte[] { 1, 0, 1 }, Sent(server, asked, 98, 1).Body);
            server.Send(RpgStart.Account, 98, 2, 1, 0, 1);
            Assert.True(RpgStart.RunUntil(() => attack.text != "+10.00A"));
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(actors);
        }
        /// <summary>
        /// The stand-in answers the rune module's start (59/0: layer 0, no rune) and the encyclopedia's
        /// (49/0: nothing collected), so both modules start: the actor window's encyclopedia button opens
        /// the encyclopedia window, and its rune button's system is ready (its window is the rune
        /// system's own).
        /// </summary>
        [Fact]
        public void TheRuneAndEncyclopediaModulesStartOnTheServersAnswers()
        {
            MainViewEntryTests.AllSystemsOpen(300, RuneCMD.MOD_ID, 49);
            Assert.True(RpgStart.RunUntil(() => SystemOpener.Ins.GetSystemEnterBySystemId(56).Initialized
                && SystemOpener.Ins.GetSystemEnterBySystemId(7).Initialized));
            Press("古神");
            ActorMainWindow actors = Window<ActorMainWindow>();
            Press("IllustationBtn", actors.Transform);
            IllustrationMainWindow window = Window<IllustrationMainWindow>();
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(actors);
        }
        /// <summary>The main view's growth button opens the growth window, whose talent tab shows the talent view.</summary>
        private static Transform TalentTab(out GrowUpMainWindow window)
        {
            Press("成长");
            window = Window<GrowUpMainWindow>();
            window.Transform.GetComponentsInChildren<ToggleEX>().First(t => t.name == "Toggle2").isOn = true;
            Assert.True(RpgStart.RunUntil(() => Singleton<ViewManager>.Ins.Get<TalentView>()?.State == ViewState.Showed));
            return Singleton<ViewManager>.Ins.Get<TalentView>().Transform;
        }
        /// <summary>
        /// The stand-in answers the talent module's start (50/0: no point); the server's talents
        /// (50/0: one point, none learnt) and the growth window's talent tab, which selects talent 1
        /// (learnable with the point), not learnt: no level shown; its upgrade button held down sends the
        /// upgrade (50/1: talent 1), and the server's answer (50/2: level 1, no point left) shows 1/2.
        /// </summary>
        [Fact]
        public void TheTalentTabLevelsATalent()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300, TalentCMD.MOD_ID);
            Assert.True(RpgStart.RunUntil(() => SystemOpener.Ins.GetSystemEnterBySystemId(16).Initialized));
            server.Send(RpgStart.Account, TalentCMD.MOD_ID, TalentCMD.S2C_TALENT_GET_ALL_OK, 1);
            Assert.True(RpgStart.RunUntil(() => TalentData.Ins.TalentPoint == 1));
            Transform talents = TalentTab(out GrowUpMainWindow window);
            Text level = Cells(talents.Find("TalentPack")).Single().Transform.GetComponentsInChildren<Text>(true).First(t => t.name == "LevelTxt");
            Assert.False(level.gameObject.activeSelf);
            int asked = server.Received.Count;
            Touchscreen.Press(talents.Find("BotContainer/Tip_Des/TalentUp_Btn").gameObject, new Vector2(540, 300));
            Assert.Equal(new byte[] { 1 }, Sent(server, asked, TalentCMD.MOD_ID, TalentCMD.C2S_TALENT_UPGRADE).Body);
            Touchscreen.Release();
            server.Send(RpgStart.Account, TalentCMD.MOD_ID, TalentCMD.S2C_TALENT_UPGRADE_OK, 1, 1, 0);
            Assert.True(RpgStart.RunUntil(() => level.gameObject.activeSelf && level.text == "1/2"));
            MainViewEntryTests.Back(window);
        }
        /// <summary>
        /// The server's talents naming talent 1 unlearnt (50/0: one point, talent 1 at level 0) leave it
        /// learnable with the point: its red dot is lit, and the growth window's talent tab shows its cost, 1.
        /// </summary>
        [Fact]
        public void ATalentTheServerNamesAtLevel0StaysLearnable()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300, TalentCMD.MOD_ID);
            Assert.True(RpgStart.RunUntil(() => SystemOpener.Ins.GetSystemEnterBySystemId(16).Initialized));
            server.Send(RpgStart.Account, TalentCMD.MOD_ID, TalentCMD.S2C_TALENT_GET_ALL_OK, 1, 1, 0);
            Assert.True(RpgStart.RunUntil(() => TalentData.Ins.TalentPoint == 1));
            Assert.True(TalentData.Ins.CheckHD(TalentData.Ins.GetTalentInfoByType(1)));
            Transform talents = TalentTab(out GrowUpMainWindow window);
            Assert.Equal("1", talents.Find("BotContainer/Tip_Des/NeedPoint/NeedPointTxt").GetComponent<Text>().text);
            MainViewEntryTests.Back(window);
        }
        /// <summary>
        /// The stand-in answers the training module's start (47/0: none trained); the server's
        /// silver (2/1: 1000); the growth window opens on its training tab, whose training 0 (open to
        /// level 10, 10 silver a level) is held down until a level is added and released, which sends
        /// the training to the level shown (47/1: training 0, that level); the server's answer (47/2)
        /// sets that level.
        /// </summary>
        [Fact]
        public void TheTrainingTabTrainsOnHold()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300, TrainCMD.MOD_ID);
            Assert.True(RpgStart.RunUntil(() => SystemOpener.Ins.GetSystemEnterBySystemId(15).Initialized));
            server.Send(RpgStart.Account, MiscCMD.MOD_ID, MiscCMD.S2C_VALUE_CHANGED, 2, 1000L, 0);
            Assert.True(RpgStart.RunUntil(() => BagData.Ins.GetValues(2) >= 1000));
            Press("成长");
            GrowUpMainWindow window = Window<GrowUpMainWindow>();
            Assert.True(RpgStart.RunUntil(() => Singleton<ViewManager>.Ins.Get<TrainView>()?.State == ViewState.Showed));
            Transform training = Cells(Singleton<ViewManager>.Ins.Get<TrainView>().Transform.Find("Train_Grp")).Single(c => ((TrainInfo)c.Data).db.id == 0).Transform;
            Text level = training.Find("Trans/Num_Txt").GetComponent<Text>();
            Assert.Equal("0", level.text);
            int asked = server.Received.Count;
            Touchscreen.Press(training.Find("Trans/UpgradBtn").gameObject, new Vector2(540, 300));
            Assert.True(RpgStart.RunUntil(() => level.text != "0"));
            Touchscreen.Release();
            byte[] body = Sent(server, asked, TrainCMD.MOD_ID, TrainCMD.C2S_TRAIN_UPGRADE).Body;
            Assert.Equal(0, body[0]);
            Assert.Equal(level.text, body[1].ToString());
            server.Send(RpgStart.Account, TrainCMD.MOD_ID, TrainCMD.S2C_TRAIN_UPGRADE_OK, 0, (int)body[1]);
            Assert.True(RpgStart.RunUntil(() => TrainData.Ins.GetTrainInfoById(0).level == body[1]));
            MainViewEntryTests.Back(window);
        }
        /// <summary>
        /// The growth window's skill tab shows skill 2's cost, one of item 1001 a level; the cost
        /// opens that item's tip.
        /// </summary>
        [Fact]
        public void TheSkillTabsCostOpensTheItemsTip()
        {
            MainViewEntryTests.AllSystemsOpen(300);
            Press("成长");
            GrowUpMainWindow window = Window<GrowUpMainWindow>();
            window.Transform.GetComponentsInChildren<ToggleEX>().First(t => t.name == "Toggle4").isOn = true;
            Assert.True(RpgStart.RunUntil(() => Singleton<ViewManager>.Ins.Get<SkillGrowView>()?.State == ViewState.Showed));
            Transform skill = Singleton<ViewManager>.Ins.Get<SkillGrowView>().Transform.Find("Skill_Grp").GetChild(0);
            Assert.Equal("1", skill.Find("UpgradGroup/Cost/Coin_Txt").GetComponent<Text>().text);
            Press("Cost", skill);
            MainViewEntryTests.Back(Window<ItemPopWindow>());
            MainViewEntryTests.Back(window);
        }
        /// <summary>
        /// The server's cosmetics (17/0: heads 1 and 2 owned, head 1 in use); the main menu's settings
        /// button, the account tab and its head button open the head window, and its head tab lists the heads; head 2's
        /// cell and the change button send its use (17/2: head, 2), and the server's answer (17/4)
        /// makes head 2 the hero's, in use, and closes the head window.
        /// </summary>
        [Fact]
        public void TheHeadWindowPutsOnAHead()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300);
            var cosmetics = new CosmeticProto { Heads = new HeadProto { Use = 1 }, Frames = new FrameProto(), Bubbles = new BubbleProto() };
            cosmetics.Heads.Level.Add(new[] { 1, 1 });
            server.Send(RpgStart.Account, CosmeticCMD.MOD_ID, CosmeticCMD.S2C_COSMETIC_GET_ALL_OK, cosmetics);
            Assert.True(RpgStart.RunUntil(() => PhotoFrameData.Ins.GetInfo(DecorationType.Head, 1).ActState == 0));
            RoleHeadWindow window = HeadWindowOn("RoleTab0", out SettingMainWindow settings);
            Transform head2 = Cells(window.Transform.Find("MainArea/Container/Head_Grp")).Single(c => ((DecorationInfo)c.Data).Id == 2).Transform;
            head2.GetComponent<Button>().onClick.Invoke();
            int asked = server.Received.Count;
            Press("ChangeBtn", window.Transform);
            Assert.Equal(new byte[] { 3, 2 }, Sent(server, asked, CosmeticCMD.MOD_ID, CosmeticCMD.C2S_COSMETIC_USE).Body);
            server.Send(RpgStart.Account, CosmeticCMD.MOD_ID, CosmeticCMD.S2C_COSMETIC_USE_OK, 3, 2);
            Assert.True(RpgStart.RunUntil(() => Closed(window)));
            Assert.Equal(2, GlobalModule.SelfData.headId);
            Assert.Equal(0, PhotoFrameData.Ins.GetInfo(DecorationType.Head, 2).ActState);
            MainViewEntryTests.Back(settings);
        }
        /// <summary>
        /// The server's bag (5/1: one of item 1001, title 1's cost); the head window's title tab
        /// (system 131) shows title 1, not active ("激活"); its button sends the activation (31/1:
        /// title 1), and the server's answer (31/2) shows it active, to level up ("升级"). The server
        /// then lets it run out (31/10), as the other tests find the hero.
        /// </summary>
        [Fact]
        public void TheHeadWindowsTitleTabActivatesATitle()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300);
            Bag(server, BagType.bag, new ItemProto { Id = 1001, Count = 1 });
            Assert.True(RpgStart.RunUntil(() => BagData.Ins.GetBagItemCount(1001) == 1));
            RoleHeadWindow window = HeadWindowOn("RoleTab3", out SettingMainWindow settings);
            Text action = window.Transform.Find("MainArea/BottomContain/Buttons/UpdateLevelBtn/UpdateBtnText").GetComponent<Text>();
            Assert.True(RpgStart.RunUntil(() => action.text == "激活"));
            int asked = server.Received.Count;
            Press("UpdateLevelBtn", window.Transform);
            Assert.Equal(new byte[] { 1 }, Sent(server, asked, 31, 1).Body);
            server.Send(RpgStart.Account, 31, 2, new TitleProto { Id = 1 });
            Assert.True(RpgStart.RunUntil(() => action.text == "升级"));
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(settings);
            server.Send(RpgStart.Account, 31, 10, 1);
            Assert.True(RpgStart.RunUntil(() => !RoleTitleData.Ins.GetTitleData(1).IsActive));
        }
        /// <summary>
        /// The server's VIP (69/0: VIP 1 with 100 exp, no level's prize claimed); the main view's
        /// player icon opens the role window, whose VIP tab (system 86) shows VIP 1's prize, 100 of
        /// currency 1; its check button opens the privilege list; the prize's button sends the claim
        /// of level 1 (69/1), and the server's answer (69/2: the prize) marks it claimed; the prize window waits in the
        /// window queue until a view closes with no window shown: the task bar's tip, once the role
        /// window is closed.
        /// </summary>
        [Fact]
        public void TheVipTabClaimsTheLevelsPrize()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300, VipCMD.MOD_ID);
            var vip = new VipLevelProto { Level = 1, Exp = 100, PrizeStatus = Google.Protobuf.ByteString.CopyFrom(new byte[1]) };
            server.Send(RpgStart.Account, VipCMD.MOD_ID, VipCMD.S2C_VIP_INFO_GET_OK, new VipDataProto { LevelData = vip, DailyTaskData = new VipDailyTaskProto() });
            Assert.True(RpgStart.RunUntil(() => GlobalModule.SelfData.Vip == 1));
            Press("PlayerIcon");
            RoleBaseMainWindow window = Window<RoleBaseMainWindow>();
            window.Transform.GetComponentsInChildren<ToggleEX>().First(t => t.name == "RoleTab1").isOn = true;
            Assert.True(RpgStart.RunUntil(() => Singleton<ViewManager>.Ins.Get<VIPPrivilegeView>()?.State == ViewState.Showed));
            Transform view = Singleton<ViewManager>.Ins.Get<VIPPrivilegeView>().Transform;
            Press("checkBtn", view);
            MainViewEntryTests.Back(Window<VIPPrivilegeDesWindow>());
            Transform prize = Cells(view.Find("Container/Info_Grp/Reward_Grp/Goods_Grp/RewardList")).Single().Transform;
            Assert.Equal("100", prize.Find("text").GetComponent<Text>().text);
            Assert.False(prize.Find("GouImg").gameObject.activeSelf);
            int asked = server.Received.Count;
            Press("bgImg", prize);
            Assert.Equal(new byte[] { 1 }, Sent(server, asked, VipCMD.MOD_ID, VipCMD.C2S_VIP_LEVEL_PRIZE_GET).Body);
            var won = new PrizeProto();
            won.Type.Add(1);
            won.Value.Add(100);
            server.Send(RpgStart.Account, VipCMD.MOD_ID, VipCMD.S2C_VIP_LEVEL_PRIZE_GET_OK, won, 1);
            Assert.True(RpgStart.RunUntil(() => prize.Find("GouImg").gameObject.activeSelf));
            MainViewEntryTests.Back(window);
            Press("Task_Btn");
            MainViewEntryTests.Back(Window<CommonPrizeWindow>());
        }
        /// <summary>
        /// The main view's player icon opens the role window, whose stats list Db/roleBase's three rows (the
        /// main dungeon, the silver dungeon and the tower) and privilege list Db/privilege's three (types 1, 3
        /// and 4, none owned); the privilege 云游特权 opens the shop on the month cards, whose free card 1 (type 1)
        /// offers its claim;
        /// its free button sends the claim (57/1: card 1), and the server's answer (57/2: card 1 for 30
        /// days) greys the button, claimed; its prize window follows from the window queue once the
        /// windows are closed and a view closes (the task bar's tip).
        /// </summary>
        [Fact]
        public void TheMonthCardsFreeCardIsClaimed()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300);
            Press("PlayerIcon");
            RoleBaseMainWindow role = Window<RoleBaseMainWindow>();
            Assert.True(RpgStart.RunUntil(() => Singleton<ViewManager>.Ins.Get<RoleBaseView>()?.State == ViewState.Showed));
            Transform view = Singleton<ViewManager>.Ins.Get<RoleBaseView>().Transform;
            Assert.Equal(new[] { "主线关卡", "银两副本", "爬塔" }, Cells(view.Find("Container/Base_Grp")).Select(c => c.Transform.Find("Num_Txt").GetComponent<Text>().text));
            Transform[] privileges = Cells(view.Find("Container/Tq_Grp/Item_Grp")).Select(c => c.Transform).ToArray();
            Assert.Equal(new[] { "云游特权", "扫荡特权", "主线特权" }, privileges.Select(c => c.Find("BtnName_Icon/BtnName_Txt").GetComponent<Text>().text));
            privileges.First(c => c.Find("BtnName_Icon/BtnName_Txt").GetComponent<Text>().text == "云游特权").GetComponent<Button>().onClick.Invoke();
            ShopMainWindow shop = Window<ShopMainWindow>();
            S3Button free = shop.Transform.Find("Container/MonthCard/ScrollView/Viewport/Content").GetComponentsInChildren<S3Button>().First(b => b.name == "FreeBtn");
            Assert.False(free.IsGray);
            int asked = server.Received.Count;
            free.onClick.Invoke();
            Assert.Equal(new byte[] { 1 }, Sent(server, asked, 57, 1).Body);
            long month = System.DateTimeOffset.UtcNow.AddDays(30).ToUnixTimeMilliseconds();
            server.Send(RpgStart.Account, CardMonthCMD.MOD_ID, CardMonthCMD.S2C_CARD_MONTH_ACTIVE_OK, new CardMonthBuyTimeProto { Id = 1, ExpireTime = month });
            Assert.True(RpgStart.RunUntil(() => free.IsGray));
            MainViewEntryTests.Back(shop);
            if (role.State == ViewState.Showed)
            {
                MainViewEntryTests.Back(role);
            }
            Press("Task_Btn");
            MainViewEntryTests.Back(Window<CommonPrizeWindow>());
        }
        /// <summary>
        /// The server's main dungeon record (20/15: yesterday's best layer 1, its prize not claimed); the
        /// main menu's rank button and the ranking's reward tab show the level rewards from layer 1 and
        /// yesterday's prize; its get button sends the claim (20/5), and the server's answer (20/14)
        /// greys it, claimed; the prize window follows from the window queue once the windows are closed.
        /// </summary>
        [Fact]
        public void TheRankRewardTabClaimsYesterdaysPrize()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300);
            server.Send(RpgStart.Account, DungeonCMD.MOD_ID, DungeonCMD.S2C_MAIN_DUNGEON_LAST_INFO_GET_OK, 1, false);
            Assert.True(RpgStart.RunUntil(() => DungeonData.Ins.MainDungeon.LastDayLayer == 1));
            Transform menu = Singleton<ViewManager>.Ins.Get<MainMenu>().Transform;
            Press("MenuBtn", menu);
            Press("Rank_btn", menu);
            RankingWindow window = Window<RankingWindow>();
            window.Transform.GetComponentsInChildren<ToggleEX>().First(t => t.name == "Tab3").isOn = true;
            Assert.True(RpgStart.RunUntil(() => Singleton<ViewManager>.Ins.Get<RankRewardView>()?.State == ViewState.Showed));
            Transform rewards = Singleton<ViewManager>.Ins.Get<RankRewardView>().Transform;
            Assert.Equal("1-1~1-10", rewards.Find("MainArea/botGroup/lastPlanTxt").GetComponent<Text>().text);
            S3Button get = rewards.Find("MainArea/botGroup/get_btn").GetComponent<S3Button>();
            int asked = server.Received.Count;
            get.onClick.Invoke();
            Sent(server, asked, DungeonCMD.MOD_ID, DungeonCMD.C2S_MAIN_DUNGEON_DAILY_PRIZE_GET);
            server.Send(RpgStart.Account, DungeonCMD.MOD_ID, DungeonCMD.S2C_MAIN_DUNGEON_DAILY_PRIZE_GET_OK);
            Assert.True(RpgStart.RunUntil(() => get.IsGray));
            MainViewEntryTests.Back(window);
            Press("Task_Btn");
            MainViewEntryTests.Back(Window<CommonPrizeWindow>());
        }
        /// <summary>
        /// The chat window's emoji button opens the emoji list on the three emojis; the first emoji's
        /// cell puts its name in the input ("[表情1]"), to send with the message (not sent here: a
        /// channel's send interval would hold the chat test's message).
        /// </summary>
        [Fact]
        public void TheChatsEmojiListPutsAnEmojiInTheMessage()
        {
            MainViewEntryTests.Started();
            Press("ChatBg_Btn");
            ChatWindow window = Window<ChatWindow>();
            window.inputField.text = "";
            Press("EmoBtn", window.Transform);
            // The emoji window names no area to animate in (OnInitArea), so it stays Showing, shown.
            Assert.True(RpgStart.RunUntil(() => Singleton<WindowManager>.Ins.Get<ChatFaceWindow>()?.State == ViewState.Showing));
            ChatFaceWindow faces = Singleton<WindowManager>.Ins.Get<ChatFaceWindow>();
            var emojis = Cells(faces.Transform.Find("panel/di/ChatFaceLoopList"));
            Assert.Equal(new[] { 1, 2, 3 }, emojis.Select(c => ((ChatFaceDB)c.Data).id));
            Tap(emojis[0]);
            Assert.Equal("[表情1]", window.inputField.text);
            window.inputField.text = "";
            MainViewEntryTests.Back(faces);
            MainViewEntryTests.Back(window);
        }
        /// <summary>
        /// Auto-fight (system 31) is open, so the main view's auto-fight button turns the hero's own
        /// fighting on (Escrower's setting, which its skills follow where it runs, and the saved
        /// setting) and tells the server (46/7: on); pressed again it turns it off (46/7: off), as the
        /// other tests find the hero.
        /// </summary>
        [Fact]
        public void TheAutoFightButtonTurnsTheHerosFightingOnAndOff()
        {
            RpgServer server = MainViewEntryTests.Started();
            Assert.True(RpgStart.RunUntil(() => Escrower.Ins.OpenedAutoFight));
            Assert.False(Escrower.Ins.RunningSkillsShow);
            int asked = server.Received.Count;
            Press("AutoFIght_Btn");
            Assert.Equal(new byte[] { 1 }, Sent(server, asked, ActorCMD.MOD_ID, ActorCMD.C2S_ACTOR_FIGHT_CHANGE).Body);
            Assert.True(Escrower.Ins.RunningSkillsShow);
            Assert.Equal(1, SettingData.Ins.GetInt(SettingType.AutoCastSkill));
            asked = server.Received.Count;
            Press("AutoFIght_Btn");
            Assert.Equal(new byte[] { 0 }, Sent(server, asked, ActorCMD.MOD_ID, ActorCMD.C2S_ACTOR_FIGHT_CHANGE).Body);
            Assert.False(Escrower.Ins.RunningSkillsShow);
        }
    }
}
