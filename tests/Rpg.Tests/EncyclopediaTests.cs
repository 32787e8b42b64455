using System.Linq;
using HotUpdate.Play;
using HotUpdate.UIExtern;
using StandIns;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>The encyclopedia (IllustrationMainWindow), from the actor window's and the pet tab's buttons.</summary>
    public class EncyclopediaTests : ExceptionWatch
    {
        /// <summary>
        /// With every system open (the tabs' systems 21 and 22 too), the actor window's encyclopedia button
        /// opens the encyclopedia on its actors' tab: Db/illustration's actor group 1 at level 0, its one
        /// actor (actor 1, the hero's, at star 1 as level 1 asks); its upgrade button sends the upgrade
        /// (49/1: type 1, group 1) and the stand-in's answer (49/2) shows level 1 and its attack (10, then 20 at
        /// level 2), the button gray, as level 2 asks for a star the actor lacks. The growth window's pet
        /// tab's encyclopedia button opens it on its pets' tab: pet group 1,
        /// locked, with its two pets.
        /// </summary>
        [Fact]
        public void TheEncyclopediaUpgradesAnActorGroup()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300, 49);
            Assert.True(RpgStart.RunUntil(() => SystemOpener.Ins.GetSystemEnterBySystemId(7).Initialized));
            MainViewEntryTests.Press("古神");
            ActorMainWindow actors = MainViewEntryTests.Window<ActorMainWindow>();
            MainViewEntryTests.Press("IllustationBtn", actors.Transform);
            IllustrationMainWindow window = MainViewEntryTests.Window<IllustrationMainWindow>();
            Transform cell = Cell(window);
            Assert.Equal("古神初识", cell.Find("Top/ItemNameTxt").GetComponent<Text>().text);
            Assert.Equal("0", cell.Find("Top/Lv/LvTxt").GetComponent<Text>().text);
            Assert.Single(SubItems(cell));
            Transform layout = cell.Find("Content/ItemBot/UnLock/Layout");
            Assert.Equal("攻击", layout.Find("AddInfoTxt").GetComponent<Text>().text);
            Assert.Equal("0", layout.Find("CurTxt").GetComponent<Text>().text);
            int asked = server.Received.Count;
            S3Button upgrade = cell.Find("Content/ItemBot/UnLock/UpgradeBtn").GetComponent<S3Button>();
            Assert.False(upgrade.IsGray);
            // the button sends on release (OnClickUpEvent)
            Touchscreen.Press(upgrade.gameObject, new Vector2(540, 300));
            Assert.True(RpgStart.RunUntil(() => upgrade.IsPress));
            Touchscreen.Release();
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 49 && r.MessageId == 1)));
            Assert.Equal(new byte[] { 1, 1 }, server.Received.Skip(asked).Last(r => r.ModId == 49 && r.MessageId == 1).Body);
            Assert.True(RpgStart.RunUntil(() => cell.Find("Top/Lv/LvTxt").GetComponent<Text>().text == "1"));
            Assert.Equal("10.00", layout.Find("CurTxt").GetComponent<Text>().text);
            Assert.Equal("20.00", layout.Find("NextTxt").GetComponent<Text>().text);
            // level 2 asks for actor 1 at star 2: the button turns gray
            Assert.True(upgrade.IsGray);
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(actors);
            MainViewEntryTests.Press("成长");
            GrowUpMainWindow growth = MainViewEntryTests.Window<GrowUpMainWindow>();
            growth.Transform.GetComponentsInChildren<ToggleEX>().First(t => t.name == "Toggle3").isOn = true;
            MainViewEntryTests.Press("Guide_Btn", MainViewEntryTests.View<PetView>().Transform);
            window = MainViewEntryTests.Window<IllustrationMainWindow>();
            Assert.True(RpgStart.RunUntil(() => Cell(window).Find("Top/ItemNameTxt").GetComponent<Text>().text == "神兽初识"));
            Assert.True(Cell(window).Find("Content/ItemBot/LockIma").gameObject.activeSelf);
            Assert.Equal(2, SubItems(Cell(window)).Length);
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Back(growth);
            NoExceptions();
        }

        /// <summary>The list's one drawn cell.</summary>
        private static Transform Cell(IllustrationMainWindow window)
        {
            var list = window.Transform.Find("MainArea/Item_Grp").GetComponent<LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => list.GetAllCellItemDelegate().Any(c => c.Data != null)));
            return list.GetAllCellItemDelegate().Single(c => c.Data != null).Transform;
        }

        /// <summary>The cell's shown actors or pets.</summary>
        private static Transform[] SubItems(Transform cell)
        {
            return cell.Find("Content/SubItemGroup/Viewport/ViewContent").Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
        }
    }
}
