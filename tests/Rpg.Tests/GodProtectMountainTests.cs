using System.Collections.Generic;
using System.Linq;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using StandIns;
using UnityEngine;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>协战御神图鉴 (system 101), the daily boss mountain, reached from its main-view entry with every system open.</summary>
    public class GodProtectMountainTests : ExceptionWatch
    {
        /// <summary>
        /// The mountain's module starts on the stand-in's answer (78/0: no runs), and the server then gives one free
        /// run (78/0: start 0, 1 run, no challenge). The main view's 协战御神图鉴 entry (the right panel's seventh)
        /// opens the boss window on today's map (godProtectMountain 10010), whose damage prizes list prize level 1
        /// (godProtectPrize row 1); its entrance asks to enter (78/1), and the server's scene entry (4/0: map 10010)
        /// shows the dungeon's view with its rule text (ruleDescribe row 70); its return to the main city shows the main view again.
        /// </summary>
        [Fact]
        public void TheBossMountainsEntranceEntersTodaysMap()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(600, 78);
            Assert.True(RpgStart.RunUntil(() => SystemOpener.Ins.GetSystemEnterBySystemId(SystemId.GOD_PROTECT_MOUNTAIN).Initialized
                && MainViewEntryTests.Entry("协战御神图鉴") != null && ActorData.Ins.GetActorsByTeam(0)[0] != null));
            server.Send(RpgStart.Account, 78, 0, 0L, 1, 0);
            var info = DungeonData.Ins.GetDungeonInfo<GodProtectDungeonInfo>(DungeonType.GodProtect);
            Assert.True(RpgStart.RunUntil(() => info.times == 1));
            errors.Clear();
            MainViewEntryTests.Press("协战御神图鉴");
            DungeonRingWindow window = MainViewEntryTests.Window<DungeonRingWindow>();
            MainViewEntryTests.Press("AskBtn", window.Transform);
            DungeonRingHurtRewardWindow prizes = MainViewEntryTests.Window<DungeonRingHurtRewardWindow>();
            Assert.True(RpgStart.RunUntil(() => prizes.Transform.Find("MainArea/Container/RewardList").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>().GetAllCellItemDelegate().Count == 1));
            MainViewEntryTests.Back(prizes);
            int asked = server.Received.Count;
            MainViewEntryTests.Press("EntranceBtn", window.Transform);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 78 && r.MessageId == 1)));
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_ENTER_SCENE_PREPARE, 10010, 1, 1, 10, 10);
            MainDungeon dungeon = MainViewEntryTests.View<MainDungeon>();
            Assert.Equal("挑战协战御神的首领", dungeon.Transform.Find("BotContainer/TipsBg/TipsTxt").GetComponent<UnityEngine.UI.Text>().text);
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_ENTER_SCENE_PREPARE, RpgServer.MainCity, 2, 2, 10, 10);
            Assert.True(RpgStart.RunUntil(() => dungeon.State != ViewState.Showed && MainViewEntryTests.Entry("协战御神图鉴") != null));
            NoExceptions();
        }
    }
}
