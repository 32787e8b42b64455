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
    /// <summary>
    /// The rank prizes of the ring mountain, the stronghold war and the guild practice, each opened from its ranking with
    /// the server's ranking naming the hero.
    /// </summary>
    public class RankPrizeTests : ExceptionWatch
    {
        /// <summary>Every system open, the modules of these ids started; exceptions are counted from here.</summary>
        private RpgServer Open(params int[] modIds) => MainViewEntryTests.AllSystemsOpen(600, modIds);

        private static bool Asked(RpgServer server, int asked, int modId, int messageId) => SummonMountainTests.Asked(server, asked, modId, messageId);

        private static LoopScrollCellItemDelegate[] Cells(Transform list) => ActorGrowthTests.Cells(list);

        /// <summary>
        /// The ring mountain (离火之山 68) from the dungeon window's list: its rank button opens its damage ranking, which
        /// asks for it (34/0); the server's ranking (34/1, type 4) holds the hero at rank 2 (first, as its own row)
        /// and another hero at rank 1. The ranking shows the hero's rank, and its prize button lists the prize bands
        /// (ringRankAward), the hero's band 2=2 among them with its abyss coins and its two prizes' counts.
        /// </summary>
        [Fact]
        public void TheRingRankingsPrizesListTheHerosBand()
        {
            RpgServer server = Open(64);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<RingDungeonInfo>(DungeonType.Ring) != null));
            MainViewEntryTests.Press("副本");
            MainViewEntryTests.Window<DungeonMainWindow>();
            MainViewEntryTests.Press("DungeonItem" + DungeonType.Ring, MainViewEntryTests.View<DungeonMaterialVeiw>().Transform);
            DungeonRingWindow ring = MainViewEntryTests.Window<DungeonRingWindow>();
            int asked = server.Received.Count;
            MainViewEntryTests.Press("RankBtn", ring.Transform);
            DungeonRingRankWindow ranking = MainViewEntryTests.Window<DungeonRingRankWindow>();
            Assert.True(Asked(server, asked, RankCMD.MOD_ID, RankCMD.C2S_RANK));
            int self = GlobalModule.SelfData.HeroId.Id;
            // each: rank, likes, profile, damage (BigInt: long, int)
            server.Send(RpgStart.Account, RankCMD.MOD_ID, RankCMD.S2C_RANK_OK, 2, (int)RankingType.Ring, 1, 50, 0,
                2, 0, MainViewEntryTests.Profile(self), 900L, 0, 1, 0, MainViewEntryTests.Profile(self + 1), 1000L, 0, 2, 0, MainViewEntryTests.Profile(self), 900L, 0);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<RankingData>.Ins.CurRankingInfo?.Rank == 2));
            NoExceptions();
            MainViewEntryTests.Press("RankBtn", ranking.Transform);
            DungeonRingRankRewardWindow prizes = MainViewEntryTests.Window<DungeonRingRankRewardWindow>();
            LoopScrollCellItemDelegate band = Cells(prizes.Transform.Find("MainArea/Container/RewardList")).Single(c => ((RingRankAwardDB)c.Data).ranks == "2=2");
            Assert.True(band.Transform.Find("RankTxt2").gameObject.activeSelf);
            Assert.Equal(new[] { "400", "80", "8" }, new[] { "NumTxt0", "NumTxt1", "NumTxt2" }.Select(n => band.Transform.Find(n).GetComponent<Text>().text));
            NoExceptions();
            MainViewEntryTests.Back(prizes);
            MainViewEntryTests.Back(ranking);
            MainViewEntryTests.Back(ring);
        }

        /// <summary>The hero leads guild 7 (22/8), the gods' fight over: the main view's activity icon opens the stronghold war window, its data loaded.</summary>
        StrongholdMainWindow OpenStrongholdWar(RpgServer server)
        {
            server.Send(RpgStart.Account, ActivityCMD.MOD_ID, ActivityCMD.S2C_LIMIT_ACTIVITY_STATUS_PUSH, 1, (int)ActivityEnum.GodsFight, (int)EActivityState.End);
            MainViewEntryTests.LeadGuild7(server);
            RpgStart.RunUntil(() => false, 45);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<GuildInfoData>.Ins.Leader != null));
            errors.Clear();
            MainViewEntryTests.Press("6(Clone)");
            StrongholdMainWindow main = MainViewEntryTests.Window<StrongholdMainWindow>();
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<StrongholdData>.Ins.InitedData));
            return main;
        }

        /// <summary>
        /// The stronghold war, the hero leading guild 7 (22/8): the main view's activity icon opens the stronghold war
        /// window, whose last round's rank button opens its guild ranking, which asks for it (100/10); the server's
        /// ranking (100/23) holds the hero's guild at rank 2. Its reward tab lists the guild's prize bands
        /// (strongpointGuildRankAward), and the hero's own prize row shows band 2=2: 门派资金 4000 and 8 强化石. The person
        /// tab asks for the last round's person ranking (34/1), and the server's (34/3, type 25) holds the hero at rank
        /// 5; its reward tab lists the person's bands (strongpointPersonalRankAward), the hero's row band 4=10.
        /// </summary>
        [Fact]
        public void TheStrongholdRankingsPrizesShowTheHerosBand()
        {
            RpgServer server = Open();
            HeroId self = GlobalModule.SelfData.HeroId;
            StrongholdMainWindow main = OpenStrongholdWar(server);
            int asked = server.Received.Count;
            MainViewEntryTests.Press("PerRankBtn", main.Transform);
            StrongholdRankWindow rank = MainViewEntryTests.Window<StrongholdRankWindow>();
            Assert.True(Asked(server, asked, 100, 10));
            // last round; count, page, page size; each: rank, hero id, profile, guild id (platform, server, id), totem,
            // guild name, level, strongholds held, score
            server.Send(RpgStart.Account, 100, 23, false, 2, 1, 100,
                2, self.Id, MainViewEntryTests.Profile(self.Id), self.PlatformId, self.ServerId, 7, 1, "guild", 1, 3, 900L,
                1, self.Id + 1, MainViewEntryTests.Profile(self.Id + 1), self.PlatformId, self.ServerId, 8, 1, "other", 1, 4, 1000L);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<StrongholdData>.Ins.LastRankInfo.selfRank?.Rank == 2));
            ToggleGroupEX tabs = rank.Transform.Find("Tab/ToggleGroup").GetComponent<ToggleGroupEX>();
            tabs.childs[1].isOn = true;
            Transform prizes = rank.Transform.Find("Container/TabInfo3/PrizeRankGroup");
            Assert.Contains(Cells(prizes), c => c.Data is StrongpointGuildRankAwardDB db && db.ranks == "2=2");
            Transform own = rank.Transform.Find("Container/TabInfo3/SelfPrizeRank/ScrollView/Viewport/PrizeGroup");
            Assert.Equal(new[] { "4000", "8" }, own.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.Find("PrizeTxt").GetComponent<Text>().text));
            Assert.Equal("<color=" + UIConfigure.GetRankingColor(2) + ">2</color>", rank.Transform.Find("Container/SelfBg/SelfDi/RankIcon/RankNum").GetComponent<Text>().text);
            NoExceptions();
            asked = server.Received.Count;
            rank.Transform.Find("BotIma/BotToggleGroup/PersonToggle").GetComponent<Toggle>().isOn = true;
            Assert.True(Asked(server, asked, RankCMD.MOD_ID, RankCMD.C2S_LAST_RANK));
            // each: rank, likes, profile, server, guild name, strongholds taken, score
            server.Send(RpgStart.Account, RankCMD.MOD_ID, RankCMD.S2C_LAST_RANK_OK, 2, (int)RankingType.StrongholdPerson, 1, 100, 0,
                5, 0, MainViewEntryTests.Profile(self.Id), self.ServerId, "guild", 2, 300,
                1, 0, MainViewEntryTests.Profile(self.Id + 1), self.ServerId, "other", 6, 900);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<RankingData>.Ins.LastRankDict.TryGetValue(RankingType.StrongholdPerson, out var person) && person.selfRank?.Rank == 5));
            tabs.childs[1].isOn = true;
            Assert.Contains(Cells(prizes), c => c.Data is StrongpointPersonalRankAwardDB db && db.ranks == "4=10");
            Assert.Equal(new[] { "200", "2" }, own.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.Find("PrizeTxt").GetComponent<Text>().text));
            Assert.Equal("第4-10名", rank.Transform.Find("Container/TabInfo3/SelfPrizeRank/PrizeRankTxt").GetComponent<Text>().text);
            NoExceptions();
            MainViewEntryTests.Back(rank);
            MainViewEntryTests.Back(main);
            server.Send(RpgStart.Account, GuildCMD.MOD_ID, GuildCMD.S2C_GUILD_BE_KICKED_OUT, "leader");
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<GuildInfoData>.Ins.ID == null));
        }

        /// <summary>
        /// As above, but the server's guild ranking (100/23) holds the hero's guild at rank 60, past every prize band
        /// (the last is 11=50): the reward tab still lists the bands, and the hero's own prize row is the "not ranked" text.
        /// </summary>
        [Fact]
        public void TheStrongholdRankingsPrizesShowNoBandPastTheLast()
        {
            RpgServer server = Open();
            HeroId self = GlobalModule.SelfData.HeroId;
            StrongholdMainWindow main = OpenStrongholdWar(server);
            MainViewEntryTests.Press("PerRankBtn", main.Transform);
            StrongholdRankWindow rank = MainViewEntryTests.Window<StrongholdRankWindow>();
            rank.Transform.Find("BotIma/BotToggleGroup/GuildToggle").GetComponent<Toggle>().isOn = true;
            server.Send(RpgStart.Account, 100, 23, false, 1, 1, 100,
                60, self.Id, MainViewEntryTests.Profile(self.Id), self.PlatformId, self.ServerId, 7, 1, "guild", 1, 0, 10L);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<StrongholdData>.Ins.LastRankInfo.selfRank?.Rank == 60));
            rank.Transform.Find("Tab/ToggleGroup").GetComponent<ToggleGroupEX>().childs[1].isOn = true;
            Assert.Contains(Cells(rank.Transform.Find("Container/TabInfo3/PrizeRankGroup")), c => c.Data is StrongpointGuildRankAwardDB db && db.ranks == "1=1");
            Assert.True(rank.Transform.Find("Container/SelfBg/SelfDi/EmptyTxt").gameObject.activeSelf);
            NoExceptions();
            MainViewEntryTests.Back(rank);
            MainViewEntryTests.Back(main);
            server.Send(RpgStart.Account, GuildCMD.MOD_ID, GuildCMD.S2C_GUILD_BE_KICKED_OUT, "leader");
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<GuildInfoData>.Ins.ID == null));
        }

        /// <summary>
        /// The guild practice (105), in the guild the hero leads (the guild job): the guild window's practice button
        /// opens the practice window, whose rank button opens the guild ranking on this week's, which asks for it (34/0);
        /// the server's ranking (34/1, type 8) holds the hero's guild at rank 2 (first, as its own row) and another at
        /// rank 1. The ranking shows the guild's rank, and its prize button lists the prize bands (trainRoomRankPrize),
        /// the guild's band 2=2 among them with its 门派贡献 and 强化石.
        /// </summary>
        [Fact]
        public void ThePracticeRankingsPrizesListTheGuildsBand()
        {
            RpgServer server = Open(GuildCMD.MOD_ID);
            GuildMainWindow guild = SummonMountainTests.Guild(server);
            MainViewEntryTests.Press("GuildPracticeBtn", guild.Transform);
            GuildPracticeWindow practice = MainViewEntryTests.Window<GuildPracticeWindow>();
            int asked = server.Received.Count;
            MainViewEntryTests.Press("guild_rank_btn", practice.Transform);
            GuildPracticeRankWindow ranking = MainViewEntryTests.Window<GuildPracticeRankWindow>();
            Assert.True(Asked(server, asked, RankCMD.MOD_ID, RankCMD.C2S_RANK));
            HeroId self = GlobalModule.SelfData.HeroId;
            GuildId ours = ManagedSingleton<GuildInfoData>.Ins.ID;
            // each: rank, likes, profile (the guild's leader), guild id (platform, server, id), totem, name, level,
            // damage (BigInt: long, int)
            server.Send(RpgStart.Account, RankCMD.MOD_ID, RankCMD.S2C_RANK_OK, 2, (int)RankingType.GuildPractice, 1, 100, 0,
                2, 0, MainViewEntryTests.Profile(self.Id), ours.PlatformId, ours.ServerId, ours.Id, 1, "青云门", 1, 900L, 0,
                1, 0, MainViewEntryTests.Profile(self.Id + 1), ours.PlatformId, ours.ServerId, ours.Id + 1, 1, "other", 1, 1000L, 0,
                2, 0, MainViewEntryTests.Profile(self.Id), ours.PlatformId, ours.ServerId, ours.Id, 1, "青云门", 1, 900L, 0);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<RankingData>.Ins.CurRankingInfo?.Rank == 2));
            Assert.Equal(new[] { "other", "青云门" }, Cells(ranking.Transform.Find("GuildRankGroup")).Select(c => ((RankingGuildPracticeInfo)c.Data).name));
            Assert.Equal("青云门", ranking.Transform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/Name").GetComponent<Text>().text);
            NoExceptions();
            MainViewEntryTests.Press("reward_btn", ranking.Transform);
            GuildPracticeCumulativeHurtRankPrizePop prizes = MainViewEntryTests.Window<GuildPracticeCumulativeHurtRankPrizePop>();
            LoopScrollCellItemDelegate band = Cells(prizes.Transform.Find("Container/PrizeGrp/PrizePack")).Single(c => ((TrainRoomRankPrizeDB)c.Data).section == "2=2");
            Assert.Equal(new[] { "400", "8" }, band.Transform.Find("PrizeGroup").Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.Find("PrizeTxt").GetComponent<Text>().text));
            NoExceptions();
            MainViewEntryTests.Back(prizes);
            MainViewEntryTests.Back(ranking);
            MainViewEntryTests.Back(practice);
            MainViewEntryTests.Back(guild);
            SummonMountainTests.LeaveGuild(server);
        }
    }
}
