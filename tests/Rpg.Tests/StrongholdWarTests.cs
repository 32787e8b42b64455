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
        /// The same war, with the six actors of the actor table dead (100/21: ids 1 to 6, all hp lost) and thirty of
        /// item 1001 in the bag (5/1: the revive's cost, five a unit): the battlefield's revive button opens the revive
        /// window, whose list draws fewer cells than that; its select-all button selects all six (the label turns to
        /// "取消全选", the cost to 30), the last one's cell, scrolled to, shows its check mark, and the revive button
        /// sends all six (100/9). The actors are then healed again (100/21).
        /// </summary>
        [Fact]
        public void SelectAllPicksEveryDeadActorForTheRevive()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300);
            StrongholdWindow war = EnterWar(server);
            var bag = new InventoryProto { Size = 100 };
            bag.Idx.Add(0);
            bag.Item.Add(new ItemProto { Id = 1001, Count = 30 });
            server.Send(RpgStart.Account, 5, 1, (int)BagType.bag, bag, 100, 1, true);
            int[] ids = Enumerable.Range(1, 6).ToArray();
            server.Send(RpgStart.Account, 100, 21, ids.Select(id => (object)new StrongpointInjuredActorProto { ActorId = id, HurtHpPer = 100 }).ToArray());
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<StrongholdData>.Ins.GetDeadActor().Count == 6 && BagData.Ins.GetBagItemCount(1001) == 30));
            MainViewEntryTests.Press("ReviveBtn", war.Transform);
            StrongholdReviveWindow revive = MainViewEntryTests.Window<StrongholdReviveWindow>();
            var list = revive.Transform.Find("Container/ContentPanel/Group").GetComponent<LoopScrollCellList>();
            Assert.InRange(list.GetAllCellItemDelegate().Count, 1, 5);
            MainViewEntryTests.Press("AllSelectBtn", revive.Transform);
            Transform panel = revive.Transform.Find("Container/ContentPanel");
            Assert.Equal("取消全选", panel.Find("AllSelectBtn/AllSelectBtnTxt").GetComponent<Text>().text);
            Assert.Equal("<color=white>30</color>", panel.Find("Cost/CostTxt").GetComponent<Text>().text);
            list.MoveToCell(5, Alignment.Bottom);
            Assert.True(list.GetCellItemDelegate(5).Transform.Find("Info/Gou").gameObject.activeSelf);
            int asked = server.Received.Count;
            MainViewEntryTests.Press("ReviveBtn", revive.Transform);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 100 && r.MessageId == 9)));
            Assert.Equal(ids.Select(id => (byte)id), server.Received.Skip(asked).Last(r => r.ModId == 100 && r.MessageId == 9).Body.OrderBy(b => b));
            NoExceptions();
            MainViewEntryTests.Back(revive);
            server.Send(RpgStart.Account, 100, 21, ids.Select(id => (object)new StrongpointInjuredActorProto { ActorId = id }).ToArray());
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<StrongholdData>.Ins.GetDeadActor().Count == 0));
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
