using System.Linq;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.Socket;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using StandIns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Rpg.Tests.MainViewEntryTests;

namespace Rpg.Tests
{
    /// <summary>The arena's rank prizes (arenaSeasonRankAward and arenaDayRankAward), opened from the event hall.</summary>
    public class ArenaRankPrizeTests : ExceptionWatch
    {
        /// <summary>
        /// The event hall's peak arena card opens the arena, whose prize button opens its rank prizes on the
        /// weekly tab: its rows in view (the badges of ranks 1 to 3, then 第4-10名); the server's ranking
        /// (34/1) with the hero 2nd shows the hero's rank and its row's prizes (2500 of currency 5 first);
        /// the daily tab, the hero 5th, shows the 4-10 row's (150 of currency 5).
        /// </summary>
        [Fact]
        public void TheArenaRankPrizesShowTheHerosOwnPrize()
        {
            RpgServer server = AllSystemsOpen(300);
            Press("活动大厅");
            EventHallWindow hall = Window<EventHallWindow>();
            Press("ArenaItem3", View<ArenaMainWindow>().Transform);
            ArenaRankWindow arena = Window<ArenaRankWindow>();
            Press("PrizeBtn", arena.Transform);
            ArenaRankPrizeWindow prizes = Window<ArenaRankPrizeWindow>();
            var list = prizes.Transform.Find("RankPrizeGroup").GetComponent<LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => list.GetAllCellItemDelegate().Count == 4));
            string[] ranges = list.GetComponentsInChildren<Text>(true).Where(t => t.name == "RankRangeTxt" && t.gameObject.activeInHierarchy).Select(t => t.text).ToArray();
            Assert.Equal(new[] { "第4-10名" }, ranges);
            Transform self = prizes.Transform.Find("SelfRank/SelfPrizeItem/SelfRankInfo");
            Transform prize = self.Find("PrizeGroup/PrizeItem");

            server.Send(RpgStart.Account, RankCMD.MOD_ID, RankCMD.S2C_RANK_OK, 0, (int)RankingType.ArenaSeason, 0, 0, 0, 2, 0, Profile(GlobalModule.SelfData.HeroId.Id), 1300);
            Assert.True(RpgStart.RunUntil(() => self.gameObject.activeInHierarchy));
            Assert.Equal(BagData.Ins.GetItemValueStr(5, new BigInt(2500)), prize.Find("PrizeTxt").GetComponent<Text>().text);

            prizes.Transform.GetComponentsInChildren<ToggleEX>()[0].isOn = true;
            server.Send(RpgStart.Account, RankCMD.MOD_ID, RankCMD.S2C_RANK_OK, 0, (int)RankingType.ArenaDay, 0, 0, 0, 5, 0, Profile(GlobalModule.SelfData.HeroId.Id), 1300);
            Assert.True(RpgStart.RunUntil(() => prize.Find("PrizeTxt").GetComponent<Text>().text == BagData.Ins.GetItemValueStr(5, new BigInt(150))));
            NoExceptions();
            Back(prizes);
            Back(arena);
            Back(hall);
        }
    }
}
