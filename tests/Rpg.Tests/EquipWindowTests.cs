using System.Collections.Generic;
using System.Linq;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UIExtern;
using StandIns;
using UnityEngine;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>The equipment window (武器, system 30), reached from its main-view entry with every system open.</summary>
    public class EquipWindowTests : ExceptionWatch
    {
        /// <summary>The equip ids of the split list's first row, left (race 1) then right (race 2).</summary>
        private static int[] FirstRow(EquipWindow window)
        {
            var list = window.Transform.Find("MainArea/Container/SplitBag/SplitBagPack").GetComponent<LoopScrollCellList>();
            return ((List<EquipInfo>)list.GetAllCellItemDelegate()[0].Data).Select(e => e.db.id).ToArray();
        }

        /// <summary>
        /// The equip module starts on the stand-in's answer (48/0: no body equip, none activated), and the main
        /// view's 武器 entry (the right panel's sixth) opens the window on its first tab, races 1 and 2 (equips 0 to 2
        /// and 3 to 6, grade "B1"), in ascending order. The server activates equip 2 (48/1); the sort button turns the
        /// list descending; the wear button asks to put equip 2 on the main team (48/4: 2, team 0), and the server's
        /// answer (48/9: 2, team 0) shows it worn: the wear button hidden, "worn" shown.
        /// </summary>
        [Fact]
        public void TheEquipWindowSortsAndWearsAnActivatedEquip()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(600, 48);
            Assert.True(RpgStart.RunUntil(() => SystemOpener.Ins.GetSystemEnterBySystemId(SystemId.EQUIP).Initialized
                && MainViewEntryTests.Entry("武器") != null));
            errors.Clear();
            MainViewEntryTests.Press("武器");
            EquipWindow window = MainViewEntryTests.Window<EquipWindow>();
            Assert.True(RpgStart.RunUntil(() => FirstRow(window).SequenceEqual(new[] { 0, 1, 2, 3, 4, 5 })));
            server.Send(RpgStart.Account, 48, 1, 2);
            Assert.True(RpgStart.RunUntil(() => EquipData.Ins.GetEquipById(2).lv == 1));
            MainViewEntryTests.Press("SortBtn", window.Transform);
            Assert.True(RpgStart.RunUntil(() => FirstRow(window).SequenceEqual(new[] { 2, 1, 0, 6, 5, 4 })));
            int asked = server.Received.Count;
            MainViewEntryTests.Press("Wear_Btn", window.Transform);
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 48 && r.MessageId == 4 && r.Body.SequenceEqual(new byte[] { 2, 0 }))));
            server.Send(RpgStart.Account, 48, 9, 2, 0);
            Assert.True(RpgStart.RunUntil(() => window.Transform.Find("MainArea/wearTxt").gameObject.activeSelf
                && !window.Transform.Find("MainArea/TopBotGrp/BtnGrp/Wear_Btn").gameObject.activeSelf));
            NoExceptions();
            MainViewEntryTests.Back(window);
        }

        /// <summary>
        /// Race 2 has a fourth equip (6), so the split list's second row is [null, null, null, 6, null, null]: the
        /// window opens with that row's five empty cells hidden and equip 6's shown, and the sort button rebuilds
        /// the list (clearing both rows) without a fault.
        /// </summary>
        [Fact]
        public void TheEquipWindowHidesTheEmptyCellsOfAShortRow()
        {
            MainViewEntryTests.AllSystemsOpen(600, 48);
            Assert.True(RpgStart.RunUntil(() => SystemOpener.Ins.GetSystemEnterBySystemId(SystemId.EQUIP).Initialized
                && MainViewEntryTests.Entry("武器") != null));
            errors.Clear();
            MainViewEntryTests.Press("武器");
            EquipWindow window = MainViewEntryTests.Window<EquipWindow>();
            var list = window.Transform.Find("MainArea/Container/SplitBag/SplitBagPack").GetComponent<LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => list.GetAllCellItemDelegate().Count == 2));
            Transform row = list.GetAllCellItemDelegate().First(d => ((List<EquipInfo>)d.Data).Contains(null)).Transform;
            Assert.Equal(new[] { false, false, false, true, false, false },
                Enumerable.Range(0, 6).Select(i => row.GetChild(i).gameObject.activeSelf));
            MainViewEntryTests.Press("SortBtn", window.Transform);
            Assert.True(RpgStart.RunUntil(() => FirstRow(window).SequenceEqual(new[] { 2, 1, 0, 6, 5, 4 })));
            NoExceptions();
            MainViewEntryTests.Back(window);
        }
    }
}
