using System.Linq;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using StandIns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Rpg.Tests.MainViewEntryTests;

namespace Rpg.Tests
{
    /// <summary>The pets' element (petType): the pet tab's element filter and each pet's element badge.</summary>
    public class PetElementTests : ExceptionWatch
    {
        /// <summary>
        /// With the server's pet 1 (19/0: level 5), the growth entry's pet tab shows the element filter's options
        /// (all, then 金 with its icon) and pet 1's element badge (金's icon); picking 金 lists the pets of that
        /// element (both pets of the table).
        /// </summary>
        [Fact]
        public void ThePetTabShowsThePetsElement()
        {
            RpgServer server = Started();
            errors.Clear();
            server.Send(RpgStart.Account, PetCMD.MOD_ID, PetCMD.S2C_PET_GET_ALL_OK, 1, 5, 1, 0, 0);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<PetAbsData>.Ins.GetTeamInfo(0)[0]?.Level == 5));
            Press("成长");
            GrowUpMainWindow window = Window<GrowUpMainWindow>();
            window.Transform.GetComponentsInChildren<ToggleEX>().First(t => t.name == "Toggle3").isOn = true;
            PetView pets = View<PetView>();
            var filter = pets.Transform.Find("MidBag/Border/Sort_Dropdown").GetComponent<UIDropDown>();
            Assert.Equal(new[] { "所有属性", "金" }, filter.options.Select(o => o.text));
            Assert.True(RpgStart.RunUntil(() => filter.options[1].image?.name == "common_icon_wuxing_jin"));
            var list = pets.Transform.Find("MidBag/MidBagPack").GetComponent<LoopScrollCellList>();
            Transform pet = list.GetComponentsInChildren<LoopScrollCellItem>().First(p => p.name == "PetItem1").transform;
            Image badge = pet.Find("Wuxing_Img").GetComponent<Image>();
            Assert.True(RpgStart.RunUntil(() => badge.sprite?.name == "common_icon_wuxing_jin"));
            filter.value = 1;
            Assert.True(RpgStart.RunUntil(() => list.GetAllCellItemDelegate().Count == 2));
            NoExceptions();
            Back(window);
        }
    }
}
