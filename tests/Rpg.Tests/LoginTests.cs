using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.UI;
using StandIns;
using UnityEngine;
using Xunit;

namespace Rpg.Tests
{
    public class LoginTests
    {
        /// <summary>
        /// The login job, from AOT.Launcher and the login page, with the stand-in as backend and game
        /// server: the account typed and the page's button → client/init2 → client/serverinfo → the
        /// socket → login → the hero the server keeps → the main view → the hero's map entered and the
        /// hero in it (after S2C_ENTER_SCENE) → client/entergame reported. Logging out (the account
        /// view's quit button) brings the login page back; an empty account leaves it up; the same
        /// account logs in again and gets the same hero back, no longer new (S2C_LOGIN_OK), and enters its map again.
        /// </summary>
        [Fact]
        public void AnAccountTypedOnTheLoginPageEntersItsHerosMapAndGetsTheSameHeroNextTime()
        {
            RpgServer server = RpgStart.LoggedIn();
            RpgServer.Hero hero = server.HeroOf(RpgStart.Account);
            SelfData self = GlobalModule.SelfData;
            Assert.True(RpgStart.RunUntil(() => InMap(hero)));
            Assert.Equal(hero.Name, self.Name);
            Assert.NotNull(Singleton<ViewManager>.Ins.Get<MainView>());
            Assert.True(RpgStart.RunUntil(() => server.Reports.Any(r => r.account == RpgStart.Account && r.roleId == self.HeroId.Id.ToString())));

            var account = Singleton<ViewManager>.Ins.Open<SettingAccountView>(UIRootType.UI);
            Assert.True(RpgStart.RunUntil(() => account.State == ViewState.Showed));
            account.Transform.Find("MainArea/btn_group/quit_btn").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Transform login = GameObject.Find(HomePage.PREFAB).transform.Find("Login");
            Assert.True(RpgStart.RunUntil(() => login.gameObject.activeInHierarchy));
            RpgStart.Login(string.Empty);
            Assert.True(login.gameObject.activeInHierarchy);

            server.Received.Clear();
            RpgStart.Login(RpgStart.Account);
            Assert.True(RpgStart.RunUntil(() => server.Received.Any(r => r.ModId == LoginCMD.MOD_ID) && Singleton<GameStateModule>.Ins.State == GameState.Game, 600));
            Assert.Equal(hero.Id, self.HeroId.Id);
            Assert.False(self.IsNewHero);
            Assert.True(RpgStart.RunUntil(() => InMap(hero), 600));
        }

        /// <summary>
        /// In the hero's map, the server's kill of the hero (12/0: revive time, no killer, free, no
        /// counts) and its revive where the hero stands (12/2: hero id, x, y, hp and max hp) revive
        /// the hero's own unit: Hero_Revive is raised for the hero, alive at that place.
        /// </summary>
        [Fact]
        public void TheServersKillAndReviveOfTheHeroReviveItInItsMap()
        {
            RpgServer server = RpgStart.LoggedIn();
            RpgServer.Hero hero = server.HeroOf(RpgStart.Account);
            SelfData self = GlobalModule.SelfData;
            object revived = null;
            System.Action<object> seen = data => revived = data;
            EventModule.Ins.WatchEvent(Events.Hero_Revive, seen);
            server.Send(RpgStart.Account, ReviveCMD.MOD_ID, ReviveCMD.S2C_YOU_WERE_KILLED, 5000L, false, true, 0, 0, 0);
            server.Send(RpgStart.Account, ReviveCMD.MOD_ID, ReviveCMD.S2C_HERO_REVIVED, self.HeroId.Id, self.HeroId.PlatformId, self.HeroId.ServerId,
                hero.X, hero.Y, 100L, 0, 100L, 0);
            bool done = RpgStart.RunUntil(() => revived != null);
            EventModule.Ins.RemoveEvent(Events.Hero_Revive, seen);
            Assert.True(done);
            Assert.Same(self, revived);
            Assert.False(self.IsDead);
            Assert.Equal((hero.X, hero.Y), (self.x, self.y));
        }

        /// <summary>
        /// In the hero's map, two other heroes entering its view in one message (4/2): the first wears
        /// title 5 with its own text, the second none. Both are made, each with its own hero id, the
        /// first with its title's text; their leaving (4/3) takes them out again.
        /// </summary>
        [Fact]
        public void TwoHeroesEnteringTheViewTogetherAreMadeWithTheirOwnIdsAndTitle()
        {
            RpgServer server = RpgStart.LoggedIn();
            Assert.True(RpgStart.RunUntil(() => InMap(server.HeroOf(RpgStart.Account))));
            HeroId self = GlobalModule.SelfData.HeroId;
            object[] Other(int id, int title) => new object[] { 0, id, self.PlatformId, self.ServerId, "hero" + id, RpgServer.FirstActor, 1,
                false, 10, 10, 100L, 0, 100L, 0, 0, 0, 0, 0, 0, 0, false, title }
                .Concat(title > 0 ? new object[] { true, "称号" } : new object[0]).Concat(new object[] { 0L, false }).ToArray();
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_SCENE_OBJ_ENTER_VIEW, Other(9001, 5).Concat(Other(9002, 0)).ToArray());
            HeroData Made(int id) => Singleton<UnitManager>.Ins.GetUnit(HeroId.ToLong(id, self.PlatformId, self.ServerId)) as HeroData;
            Assert.True(RpgStart.RunUntil(() => Made(9002) != null));
            Assert.Equal(("hero9001", 9001, 5, "称号"), (Made(9001).Name, Made(9001).HeroId.Id, Made(9001).title, Made(9001).titleText));
            Assert.Equal(("hero9002", 9002), (Made(9002).Name, Made(9002).HeroId.Id));
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_SCENE_OBJ_LEAVE_VIEW, 0, 9001, self.PlatformId, self.ServerId, 0, 9002, self.PlatformId, self.ServerId);
            Assert.True(RpgStart.RunUntil(() => Made(9001) == null && Made(9002) == null));
        }

        /// <summary>
        /// A hero entering the view (4/2) with a buff of no states (12/0: buff 1, buff row 0, no expiry)
        /// dies when the server's hp change (4/13) brings it to 0: Hero_Dead is raised for it.
        /// </summary>
        [Fact]
        public void AHeroUnderABuffOfNoStatesDiesAtNoHp()
        {
            RpgServer server = RpgStart.LoggedIn();
            HeroId self = GlobalModule.SelfData.HeroId;
            HeroData other = EnteredUnderBuff(server, 9003, 0);
            object dead = null;
            System.Action<object> seen = data => dead = data;
            EventModule.Ins.WatchEvent(Events.Hero_Dead, seen);
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_SCENE_OBJ_HP_CHANGED, 0, 9003, self.PlatformId, self.ServerId, 0L, 0, 0, false);
            bool done = RpgStart.RunUntil(() => dead != null);
            EventModule.Ins.RemoveEvent(Events.Hero_Dead, seen);
            Assert.True(done);
            Assert.Same(other, dead);
        }

        /// <summary>
        /// Another hero in view (4/2) changes its title: the server's title broadcast (31/9: its hero
        /// id, title 7) leaves the hero's own title as it was; the hero then leaves the view (4/3).
        /// </summary>
        [Fact]
        public void AnotherHerosTitleBroadcastLeavesTheHerosOwnTitle()
        {
            RpgServer server = RpgStart.LoggedIn();
            EnteredView(server, 9004);
            HeroId self = GlobalModule.SelfData.HeroId;
            int title = GlobalModule.SelfData.title;
            server.Send(RpgStart.Account, 31, 9, 9004, self.PlatformId, self.ServerId, title + 7);
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_SCENE_OBJ_LEAVE_VIEW, 0, 9004, self.PlatformId, self.ServerId);
            Assert.True(RpgStart.RunUntil(() => Singleton<UnitManager>.Ins.GetUnit(HeroId.ToLong(9004, self.PlatformId, self.ServerId)) == null));
            Assert.Equal(title, GlobalModule.SelfData.title);
        }

        /// <summary>
        /// A hero entering the view (4/2) gets a card-frame buff of no states (12/0: buff 1, buff row 2,
        /// no expiry), which freezes it in the card frame; the buff's removal (12/1) takes the card
        /// frame off again.
        /// </summary>
        [Fact]
        public void ACardFrameBuffOfNoStatesTakesItsFrameOffWhenRemoved()
        {
            RpgServer server = RpgStart.LoggedIn();
            HeroId self = GlobalModule.SelfData.HeroId;
            HeroData other = EnteredUnderBuff(server, 9005, 2);
            Assert.True(other.Unit.State.HasEffective(StateType.CARD_FRAME));
            server.Send(RpgStart.Account, BuffCMD.MOD_ID, BuffCMD.S2C_BUFF_REMOVED, 0, 9005, self.PlatformId, self.ServerId, 1);
            Assert.True(RpgStart.RunUntil(() => other.Buffer.buffs.Count == 0));
            Assert.False(other.Unit.State.HasEffective(StateType.CARD_FRAME));
        }

        /// <summary>
        /// In the hero's map, another hero (the given id) entering the view (4/2) and getting buff 1 of
        /// the given buff row (12/0, no expiry); that hero once the buff is on it.
        /// </summary>
        private static HeroData EnteredUnderBuff(RpgServer server, int id, int buffRow)
        {
            HeroData other = EnteredView(server, id);
            HeroId self = GlobalModule.SelfData.HeroId;
            server.Send(RpgStart.Account, BuffCMD.MOD_ID, BuffCMD.S2C_BUFF_ADDED, 0, id, self.PlatformId, self.ServerId, 1, buffRow, 0L);
            Assert.True(RpgStart.RunUntil(() => other.Buffer.buffs.Count == 1));
            return other;
        }

        /// <summary>In the hero's map, another hero (the given id) entering the view (4/2); that hero once in view.</summary>
        private static HeroData EnteredView(RpgServer server, int id)
        {
            Assert.True(RpgStart.RunUntil(() => InMap(server.HeroOf(RpgStart.Account))));
            HeroId self = GlobalModule.SelfData.HeroId;
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_SCENE_OBJ_ENTER_VIEW, 0, id, self.PlatformId, self.ServerId, "hero" + id,
                RpgServer.FirstActor, 1, false, 10, 10, 100L, 0, 100L, 0, 0, 0, 0, 0, 0, 0, false, 0, 0L, false);
            HeroData other = null;
            Assert.True(RpgStart.RunUntil(() => (other = Singleton<UnitManager>.Ins.GetUnit(HeroId.ToLong(id, self.PlatformId, self.ServerId)) as HeroData) != null));
            return other;
        }

        /// <summary>The hero's map is open and the hero stands in it.</summary>
        private static bool InMap(RpgServer.Hero hero)
        {
            SelfData self = GlobalModule.SelfData;
            return Singleton<SceneModule>.Ins.MapDB?.BaseID == hero.SceneId && Singleton<SceneModule>.Ins.MapInited
                && Singleton<UnitManager>.Ins.GetUnits(self.Type)?.ContainsKey(self.Guid) == true;
        }
    }
}
