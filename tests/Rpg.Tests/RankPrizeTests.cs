using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using HotUpdate.UIExtern;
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
        private RpgServer Open(params int[] modIds)
        {
            RpgServer server = FeatureWindowTests2.AllSystemsOpen(600, modIds);
            errors.Clear();
            return server;
        }

        /// <summary>The request of that module and message sent after the asked-th one (false after a while).</summary>
        private static bool Asked(RpgServer server, int asked, int modId, int messageId)
        {
            return RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == modId && r.MessageId == messageId));
        }

        /// <summary>The list's cells that hold data, once there are some.</summary>
        private static LoopScrollCellItemDelegate[] Cells(Transform list)
        {
            var cells = list.GetComponent<LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => cells.GetAllCellItemDelegate().Any(c => c.Data != null)));
            return cells.GetAllCellItemDelegate().Where(c => c.Data != null).ToArray();
        }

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
            FeatureWindowTests2.Press("副本");
            FeatureWindowTests2.Window<DungeonMainWindow>();
            FeatureWindowTests2.Press("DungeonItem" + DungeonType.Ring, FeatureWindowTests2.View<DungeonMaterialVeiw>().Transform);
            DungeonRingWindow ring = FeatureWindowTests2.Window<DungeonRingWindow>();
            int asked = server.Received.Count;
            FeatureWindowTests2.Press("RankBtn", ring.Transform);
            DungeonRingRankWindow ranking = FeatureWindowTests2.Window<DungeonRingRankWindow>();
            Assert.True(Asked(server, asked, RankCMD.MOD_ID, RankCMD.C2S_RANK));
            int self = GlobalModule.SelfData.HeroId.Id;
            // each: rank, likes, profile, damage (BigInt: long, int)
            server.Send(RpgStart.Account, RankCMD.MOD_ID, RankCMD.S2C_RANK_OK, 2, (int)RankingType.Ring, 1, 50, 0,
                2, 0, FeatureWindowTests2.Profile(self), 900L, 0, 1, 0, FeatureWindowTests2.Profile(self + 1), 1000L, 0, 2, 0, FeatureWindowTests2.Profile(self), 900L, 0);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<RankingData>.Ins.CurRankingInfo?.Rank == 2));
            NoExceptions();
            FeatureWindowTests2.Press("RankBtn", ranking.Transform);
            DungeonRingRankRewardWindow prizes = FeatureWindowTests2.Window<DungeonRingRankRewardWindow>();
            LoopScrollCellItemDelegate band = Cells(prizes.Transform.Find("MainArea/Container/RewardList")).Single(c => ((RingRankAwardDB)c.Data).ranks == "2=2");
            Assert.True(band.Transform.Find("RankTxt2").gameObject.activeSelf);
            Assert.Equal(new[] { "400", "80", "8" }, new[] { "NumTxt0", "NumTxt1", "NumTxt2" }.Select(n => band.Transform.Find(n).GetComponent<Text>().text));
            NoExceptions();
            FeatureWindowTests2.Back(prizes);
            FeatureWindowTests2.Back(ranking);
            FeatureWindowTests2.Back(ring);
        }
    }
}
