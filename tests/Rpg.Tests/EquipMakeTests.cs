using System;
using System.Collections.Generic;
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
    /// 严选商店 (122), the equipment maker, opened from its material's way.
    /// </summary>
    public class EquipMakeTests : ExceptionWatch
    {
        /// <summary>
        /// With the server's silver (2/1: 1000), sword 4001 worn in slot 0 (5/22) and three of item 1001 in the
        /// bag (5/1), the growth window's skill cost (item 1001) opens the items window, whose stone's way button
        /// lists its way (jumpPath 1), which opens the shop on its first set; its first slot's steel sword (4009:
        /// one of item 1001, 10 silver and the worn sword) is ready, and the make button sends the make (5/15);
        /// the server's answer (5/33: made once, in slot 0) shows the steel sword. With iron armour 4002 (type 1)
        /// worn in slot 1 the growth targets' red dots hold. The cost's sword opens its tip; the second tab
        /// shows the second set's slots; the third, material refining, opens on stone 2's recipe (one of item
        /// 1001 and 10 silver), three at once (as many as the bag holds); its make sends the make (5/15), and
        /// the server's answer (5/33: three made) shows the 心法点.
        /// </summary>
        [Fact]
        public void TheStonesWayOpensTheShopWhichMakesASword()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300);
            Assert.True(RpgStart.RunUntil(() => SystemOpener.Ins.GetSystemEnterBySystemId(SystemId.Creat_Equip).Initialized));
            errors.Clear();
            server.Send(RpgStart.Account, MiscCMD.MOD_ID, MiscCMD.S2C_VALUE_CHANGED, 2, 1000L, 0);
            var worn = new EquipsProto();
            worn.Idx.Add(0);
            worn.Equip.Add(new ItemProto { Id = 4001, Count = 1, Equip = new EquipProto() });
            worn.Idx.Add(1);
            worn.Equip.Add(new ItemProto { Id = 4002, Count = 1, Equip = new EquipProto() });
            server.Send(RpgStart.Account, 5, 22, worn);
            var bag = new InventoryProto { Size = 100 };
            bag.Idx.Add(0);
            bag.Item.Add(new ItemProto { Id = 1001, Count = 3 });
            server.Send(RpgStart.Account, 5, 1, (int)BagType.bag, bag, 100, 1, true);
            Assert.True(RpgStart.RunUntil(() => BagData.Ins.GetValues(2) >= 1000 && BagData.Ins.GetBagItemCount(1001) == 3
                && BagData.Ins.GetEquipWearItemByIdx(0)?.itemId == 4001));
            MainViewEntryTests.Press("成长");
            GrowUpMainWindow growth = MainViewEntryTests.Window<GrowUpMainWindow>();
            growth.Transform.GetComponentsInChildren<ToggleEX>().First(t => t.name == "Toggle4").isOn = true;
            Assert.True(RpgStart.RunUntil(() => Singleton<ViewManager>.Ins.Get<SkillGrowView>()?.State == ViewState.Showed));
            MainViewEntryTests.Press("Cost", Singleton<ViewManager>.Ins.Get<SkillGrowView>().Transform.Find("Skill_Grp").GetChild(0));
            var items = MainViewEntryTests.Window<ItemPopWindow>().Transform.Find("Container/ContentPanel/Item_Grp").GetComponent<LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => items.GetAllCellItemDelegate().Any(c => (c.Data as ItemBaseDB)?.id == 1001)));
            MainViewEntryTests.Press("GetBtn", items.GetAllCellItemDelegate().First(c => (c.Data as ItemBaseDB)?.id == 1001).Transform);
            Transform ways = MainViewEntryTests.Window<ItemWaysPopWindow>().Transform.Find("Container/ItemWayScroller");
            Assert.True(RpgStart.RunUntil(() => ways.GetComponentsInChildren<Button>().Any(b => b.gameObject.activeInHierarchy)));
            ways.GetComponentsInChildren<Button>().First(b => b.gameObject.activeInHierarchy).onClick.Invoke();
            CreatEquipMainWindow shop = MainViewEntryTests.Window<CreatEquipMainWindow>();
            Assert.True(shop.Transform.Find("TabInfo/Equip/Item/HD").gameObject.activeSelf);
            NoExceptions();
            int asked = server.Received.Count;
            MainViewEntryTests.Press("LZBtn", shop.Transform);
            Assert.True(ActivityHallTests.Sent(server, asked, 5, 15));
            server.Send(RpgStart.Account, 5, 33, true, 1, 1, 0, 0, 1, new ItemProto { Id = 4009, Count = 1, Equip = new EquipProto() });
            CreatPropVictypop made = MainViewEntryTests.Window<CreatPropVictypop>();
            Assert.Equal("钢剑", made.Transform.Find("Content/equip/name").GetComponent<Text>().text);
            MainViewEntryTests.Back(made);
            MainViewEntryTests.Press("PrizeIcon", shop.Transform.Find("TabInfo/Cost/CostList"));
            MainViewEntryTests.Back(MainViewEntryTests.Window<NewEquipTipWindow>());
            ToggleEX[] tabs = shop.Transform.Find("BotContainer/Tab/LabelBtn_ToggleGroup").GetComponentsInChildren<ToggleEX>();
            tabs[1].isOn = true;
            Assert.Equal("神话套装", shop.Transform.Find("TopContainer/Group_Txt").GetComponent<Text>().text);
            Assert.True(shop.Transform.Find("TabInfo/Equip").gameObject.activeSelf);
            tabs[2].isOn = true;
            Assert.False(shop.Transform.Find("TabInfo/Equip").gameObject.activeSelf);
            Assert.Equal("3", shop.Transform.Find("Di/EquipBg/role/usenum/Input_txt").GetComponent<InputField>().text);
            asked = server.Received.Count;
            MainViewEntryTests.Press("LZBtn", shop.Transform);
            Assert.True(ActivityHallTests.Sent(server, asked, 5, 15));
            server.Send(RpgStart.Account, 5, 33, true, 17, 3, -1, -1, 3, new ItemProto { Id = 501, Count = 3 });
            made = MainViewEntryTests.Window<CreatPropVictypop>();
            Assert.Equal("心法点", made.Transform.Find("Content/equip/name").GetComponent<Text>().text);
            MainViewEntryTests.Back(made);
            MainViewEntryTests.Back(shop);
            NoExceptions();
        }
    }
}
