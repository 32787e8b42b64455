using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using Proto;
using StandIns;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>The stronghold war's own window (the battlefield), entered from the stronghold war window's button while the war is on.</summary>
    public class StrongholdWarTests : ExceptionWatch
    {
        /// <summary>
        /// The hero leads guild 7 (22/8), signed up for the war that is on (18/0: started); the main view's activity
        /// icon opens the stronghold war window, and the server's war data (100/2) holds the guild's home base
        /// (stronghold 1), an attack team of actor 1 and one garrison team (actors 2, 3, 4) on stronghold 2, which the
        /// guild holds. The window's button enters the battlefield, whose window is returned.
        /// </summary>
        StrongholdWindow EnterWar(RpgServer server)
        {
            server.Send(RpgStart.Account, ActivityCMD.MOD_ID, ActivityCMD.S2C_LIMIT_ACTIVITY_STATUS_PUSH, 1, (int)ActivityEnum.GodsFight, (int)EActivityState.End);
            GuildIdProto guildId = MainViewEntryTests.LeadGuild7(server);
            server.Send(RpgStart.Account, ActivityCMD.MOD_ID, ActivityCMD.S2C_LIMIT_ACTIVITY_STATUS_PUSH, 1, 12, (int)EActivityState.Start);
            RpgStart.RunUntil(() => false, 45);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<GuildInfoData>.Ins.ID != null));
            errors.Clear();
            MainViewEntryTests.Press("6(Clone)");
            StrongholdMainWindow main = MainViewEntryTests.Window<StrongholdMainWindow>();
            StrongpointTeamActorProto Actor(int id) => new StrongpointTeamActorProto { ActorId = id, Power = new BigIntProto(), CurHp = 100 };
            // round 1, signed up, open; score, wins, guild score, strongholds held; no one injured; the
            // attack team (actor 1); the garrisons (stronghold 2: three actors); the strongholds
            // (home base 1 of guild 7: not taken, colour 1, held by guild 7, guard hp 0, nobody on it)
            server.Send(RpgStart.Account, 100, 2, 1, true, true, 0, 0, 0, 0L, 0, 0,
                1, Actor(1),
                1, 2, Actor(2), Actor(3), Actor(4),
                2, 1, guildId, false, 0L, 0, 1, guildId, "guild", 0L, 0, 0, 0, 0, 0, 0,
                2, guildId, "guild", 0L, 0, 0, 0, 1, MainViewEntryTests.Profile(GlobalModule.SelfData.HeroId.Id), 0, 0);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.Count == 1));
            MainViewEntryTests.Press("SignUpBtn", main.Transform);
            return MainViewEntryTests.Window<StrongholdWindow>();
        }

        /// <summary>Closes the battlefield and leaves things as the other tests find them: no guild, the war taking sign-ups, its data not open.</summary>
        static void LeaveWar(RpgServer server, StrongholdWindow war)
        {
            MainViewEntryTests.Back(war);
            server.Send(RpgStart.Account, GuildCMD.MOD_ID, GuildCMD.S2C_GUILD_BE_KICKED_OUT, "leader");
            server.Send(RpgStart.Account, ActivityCMD.MOD_ID, ActivityCMD.S2C_LIMIT_ACTIVITY_STATUS_PUSH, 1, 12, (int)EActivityState.SignUp);
            server.Send(RpgStart.Account, 100, 2, 0, false, false);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<GuildInfoData>.Ins.ID == null && ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.Count == 0));
        }

        /// <summary>
        /// The hero leads guild 7 (22/8), signed up for the war that is on (18/0: started); the server's
        /// war data (100/2) holds the guild's home base (stronghold 1), an attack team of actor 1 and one
        /// garrison team (actors 2, 3, 4) on stronghold 2, which the guild holds. The main view's activity
        /// icon opens the stronghold war window, whose button enters the battlefield; its team button shows
        /// the attack team's three slots (actor 1, two to add) and the garrison list's one row, named for
        /// stronghold 2, its three actors shown.
        /// </summary>
        [Fact]
        public void TheTeamButtonShowsTheAttackTeamAndTheGarrisons()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300);
            StrongholdWindow war = EnterWar(server);
            NoExceptions();
            MainViewEntryTests.Press("TeamBtn", war.Transform);
            StrongholdTeamManageWindow team = MainViewEntryTests.Window<StrongholdTeamManageWindow>();
            NoExceptions();
            Transform slots = team.Transform.Find("Container/AttackTeamItem/Group");
            Assert.Equal(new[] { true, false, false }, slots.Cast<Transform>().Select(slot => slot.Find("Info").gameObject.activeSelf));
            Assert.Equal(new[] { false, true, true }, slots.Cast<Transform>().Select(slot => slot.Find("AddBtn").gameObject.activeSelf));
            var garrisons = team.Transform.Find("Container/GroupList").GetComponent<LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => garrisons.GetAllCellItemDelegate().Any(c => c.Data != null)));
            LoopScrollCellItemDelegate garrison = garrisons.GetAllCellItemDelegate().Single(c => c.Data != null);
            Assert.Equal(2, ((StrongholdTeamInfo)garrison.Data).strongholdId);
            Assert.Equal(Lang.Ins.DBGet("point"), garrison.Transform.Find("NameBg/NameTxt").GetComponent<Text>().text);
            Assert.All(garrison.Transform.Find("Group").Cast<Transform>(), slot => Assert.True(slot.Find("Info").gameObject.activeSelf));
            MainViewEntryTests.Back(team);
            LeaveWar(server, war);
        }

        /// <summary>
        /// The same war data (an attack team of actor 1 alone): a hurt hero's hp push (100/21) while the team
        /// window shows the two empty attack slots changes nothing there, and the window's setting button
        /// opens the team select with actor 1 and two slots to add.
        /// </summary>
        [Fact]
        public void EmptyAttackSlotsTakeHpPushesAndTheTeamSelectOpens()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300);
            StrongholdWindow war = EnterWar(server);
            MainViewEntryTests.Press("TeamBtn", war.Transform);
            StrongholdTeamManageWindow team = MainViewEntryTests.Window<StrongholdTeamManageWindow>();
            server.Send(RpgStart.Account, 100, 21, new StrongpointInjuredActorProto { ActorId = 1, HurtHpPer = 30 });
            RpgStart.RunUntil(() => false, 10);
            NoExceptions();
            MainViewEntryTests.Press("SettingBtn", team.Transform);
            StrongholdTeamSelectWindow select = MainViewEntryTests.Window<StrongholdTeamSelectWindow>();
            Transform slots = select.Transform.Find("Container/ActorTeam");
            Assert.Equal(new[] { true, false, false }, slots.Cast<Transform>().Select(slot => slot.Find("Info").gameObject.activeSelf));
            NoExceptions();
            MainViewEntryTests.Back(select);
            MainViewEntryTests.Back(team);
            LeaveWar(server, war);
        }
    }
}
