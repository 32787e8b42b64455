using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using StandIns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>The cult's information window (70): its rank prizes tab and a member's pop-up, in the guild the guild job made.</summary>
    public class GuildInfoTests : ExceptionWatch
    {
        private RpgServer Open() => MainViewEntryTests.AllSystemsOpen(600, GuildCMD.MOD_ID);

        /// <summary>The guild window's information button opens the information window.</summary>
        private static GuildInfoMainWindow Information(GuildMainWindow guild)
        {
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry("GuildInfoBtn", guild.Transform) != null));
            MainViewEntryTests.Press("GuildInfoBtn", guild.Transform);
            return MainViewEntryTests.Window<GuildInfoMainWindow>();
        }

        /// <summary>
        /// The information window's third tab, 排名奖励, opens the rank prizes view, which lists guildRankPrize's bands:
        /// places 1, 2 and 3 by their badge, then 第4-10名, each with its prizes (gold and 强化石).
        /// </summary>
        [Fact]
        public void TheRankPrizesTabListsEachBandsPrizes()
        {
            RpgServer server = Open();
            GuildInfoMainWindow window = Information(SummonMountainTests.Guild(server));
            window.Transform.Find("MainArea/BotContainer/Bot/Tab/LabelBtn_ToggleGroup/ToggleEX3").GetComponent<ToggleEX>().isOn = true;
            GuildRankPrizeView view = MainViewEntryTests.View<GuildRankPrizeView>();
            var list = view.Transform.Find("GuildRankPrizeGroup").GetComponent<LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => list.GetAllCellItemDelegate().Count(c => c.Data != null) == 4));
            Transform[] rows = list.GetAllCellItemDelegate().Where(c => c.Data != null).Select(c => c.Transform).ToArray();
            Assert.Contains(">1<", rows[0].Find("Rank/RankTxt").GetComponent<Text>().text);
            Assert.Equal("第4-10名", rows[3].Find("RankRangeTxt").GetComponent<Text>().text);
            Assert.False(rows[3].Find("Rank").gameObject.activeSelf);
            Assert.Equal(2, rows[3].GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith("PrizeItem") && t.gameObject.activeSelf));
            SummonMountainTests.CloseGuild(server, window);
            NoExceptions();
        }

        /// <summary>
        /// With a second member in the server's guild (a member, position 0), the leader's information window lists
        /// it; its info button opens its pop-up, whose appoint button (任命副门主, open while deputies are fewer than
        /// gangposition row 2's two) asks to make it a deputy (22/13: its id, position 2) and closes the pop-up.
        /// </summary>
        [Fact]
        public void TheLeaderAppointsAMemberDeputy()
        {
            RpgServer server = Open();
            GuildMainWindow guild = SummonMountainTests.Guild(server);
            var member = new GuildMemberProto { HeroProfile = MainViewEntryTests.Profile(GlobalModule.SelfData.HeroId.Id + 1), Position = 0, TrainRoomDailyHurt = new BigIntProto() };
            server.HeroOf(RpgStart.Account).Guild.Member.Add(member);
            GuildInfoMainWindow window = Information(guild);
            var list = MainViewEntryTests.View<GuildInfoView>().Transform.Find("MemberGroup").GetComponent<LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => list.GetAllCellItemDelegate().Count(c => c.Data != null) == 2));
            Transform other = list.GetAllCellItemDelegate().First(c => ((GuildMemberInfo)c.Data).name == "hero" + member.HeroProfile.Id.HeroID).Transform;
            MainViewEntryTests.Press("InfoBtn", other);
            GuildMemberInfoPopWindow pop = MainViewEntryTests.Window<GuildMemberInfoPopWindow>();
            Transform appoint = pop.Transform.Find("ContentPanel/TransferDeputyBtn");
            Assert.Equal("任命副门主", appoint.Find("TransferDeputyTxt").GetComponent<Text>().text);
            int asked = server.Received.Count;
            MainViewEntryTests.Press("TransferDeputyBtn", pop.Transform);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == GuildCMD.MOD_ID && r.MessageId == GuildCMD.C2S_GUILD_APPOINT)));
            Assert.Equal(2, server.Received.Last(r => r.ModId == GuildCMD.MOD_ID && r.MessageId == GuildCMD.C2S_GUILD_APPOINT).Body.Last());
            Assert.True(RpgStart.RunUntil(() => pop.State == ViewState.Hidden || pop.State == ViewState.Desotryed));
            SummonMountainTests.CloseGuild(server, window);
            NoExceptions();
        }
    }
}
