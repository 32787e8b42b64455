using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using Proto;
using StandIns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>The ways to grow stronger (变强途径) that a lost mountain run's defeat window lists.</summary>
    public class DefeatStrongWayTests : ExceptionWatch
    {
        /// <summary>
        /// The diamond mountain (协战御神 57), entered from the dungeon window's list as a player does (its
        /// ticket, one of item 1001, in the bag; 55/1 asked; the server's scene entry, 4/0: map 10004); the
        /// server's word that the run is lost (20/2) opens the defeat window on the map's ways (its strong
        /// field: strong rows 1, 2, 3), each with its name; the first one's tap leaves the dungeon (20/1), and
        /// once the server's main city is loaded its system (10, the actor window) opens.
        /// </summary>
        [Fact]
        public void ALostRunsWayLeavesTheDungeonAndOpensItsSystem()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(600, 55);
            var bag = new InventoryProto { Size = 100 };
            bag.Idx.Add(0);
            bag.Item.Add(new ItemProto { Id = 1001, Count = 10 });
            server.Send(RpgStart.Account, 5, 1, (int)BagType.bag, bag, 100, 1, true);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<BagData>.Ins.GetBagItemCount(1001) == 10
                && (ManagedSingleton<DungeonData>.Ins.GetDungeonInfo(DungeonType.Material) as MaterialDungeonInfo)?.Layer > 0));
            errors.Clear();
            MainViewEntryTests.Press("副本");
            MainViewEntryTests.Window<DungeonMainWindow>();
            MainViewEntryTests.Press("DungeonItem" + DungeonType.Material, MainViewEntryTests.View<DungeonMaterialVeiw>().Transform);
            DungeonPageWindow page = MainViewEntryTests.Window<DungeonPageWindow>();
            Assert.True(RpgStart.RunUntil(() => page.Transform.GetComponentsInChildren<HotUpdate.UIExtern.LoopScrollCellItem>()
                .Any(c => c.transform.Find("Trans").localScale.x == 1.5f)));
            int asked = server.Received.Count;
            MainViewEntryTests.Press("EntranceBtn", page.Transform);
            Assert.True(ActivityHallTests.Sent(server, asked, 55, 1));
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_ENTER_SCENE_PREPARE, 10004, 1, 1, 10, 10);
            MainViewEntryTests.View<MainDungeon>();
            server.Send(RpgStart.Account, DungeonCMD.MOD_ID, DungeonCMD.S2C_DUNGEON_FINISHED, true);
            DungeonDefeatWindow defeat = MainViewEntryTests.Window<DungeonDefeatWindow>();
            Transform content = defeat.Transform.Find("Container/DungeonInfo/StrongWay/Content");
            Transform[] ways = Enumerable.Range(0, content.childCount).Select(content.GetChild).Where(t => t.gameObject.activeSelf).ToArray();
            Assert.Equal(new[] { "升级古神", "成长修炼", "召唤古神" }, ways.Select(t => t.Find("Name").GetComponent<Text>().text));
            asked = server.Received.Count;
            ways[0].GetComponent<Button>().onClick.Invoke();
            Assert.True(ActivityHallTests.Sent(server, asked, DungeonCMD.MOD_ID, DungeonCMD.C2S_LEAVE_DUNGEON));
            server.Send(RpgStart.Account, SceneCMD.MOD_ID, SceneCMD.S2C_ENTER_SCENE_PREPARE, RpgServer.MainCity, 2, 2, 10, 10);
            ActorMainWindow actors = MainViewEntryTests.Window<ActorMainWindow>();
            // the first charge's pop-up, which a lost run lets show once back in the city (unless one showed
            // in the last minutes)
            ChargeFirstWindow pop = Singleton<WindowManager>.Ins.Get<ChargeFirstWindow>();
            if (pop != null && pop.State == ViewState.Showed)
                MainViewEntryTests.Back(pop);
            MainViewEntryTests.Back(actors);
            NoExceptions();
        }
    }
}
