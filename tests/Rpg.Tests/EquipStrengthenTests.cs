using System.Linq;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using StandIns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Rpg.Tests.MainViewEntryTests;

namespace Rpg.Tests
{
    /// <summary>The worn equips' strengthen (system 124): the forge window and its total-strengthen resonance (intensifyLevels).</summary>
    public class EquipStrengthenTests : ExceptionWatch
    {
        /// <summary>
        /// With the server's sword 4001 worn at +3 in slot 0 and armour 4002 at +7 in slot 1 (5/22, no resonance
        /// yet), the actor window's first equip slot opens the sword's tip: attack 10, strengthened +30 (x4 at +3);
        /// its strengthen button opens the forge on its strengthen tab (the sword in slot 0): attack 40, next 50,
        /// for four of item 1001; the armour's slot shows max hp 800, next 900. No rate is 0 (no such error
        /// logged). Its total-strengthen button shows resonance 1 (total level 10, reached) with its attributes;
        /// the activate button sends the activation (5/18), and the server's answer (5/41: resonance 1) shows
        /// resonance 1 as current and resonance 2 (total level 20) as next.
        /// </summary>
        [Fact]
        public void TheForgesTotalStrengthenActivatesTheReachedResonance()
        {
            RpgServer server = AllSystemsOpen(300);
            int zeroRates = 0;
            Application.LogCallback zeroRate = (log, stack, type) => zeroRates += log.StartsWith("有某个属性系数为0") ? 1 : 0;
            Application.logMessageReceived += zeroRate;
            var worn = new EquipsProto();
            worn.Idx.Add(0);
            worn.Equip.Add(new ItemProto { Id = 4001, Count = 1, Equip = new EquipProto { QhLevel = 3 } });
            worn.Idx.Add(1);
            worn.Equip.Add(new ItemProto { Id = 4002, Count = 1, Equip = new EquipProto { QhLevel = 7 } });
            server.Send(RpgStart.Account, 5, 22, worn);
            Assert.True(RpgStart.RunUntil(() => BagData.Ins.GetEquipWearItemByIdx(1)?.equipClientProto.QhLevel == 7));
            Press("古神");
            ActorMainWindow actor = Window<ActorMainWindow>();
            actor.Transform.Find("MainArea/TopContainer/EquipTeam").GetChild(0).GetComponent<S3Button>().OnClickEvent();
            NewEquipTipWindow tip = Window<NewEquipTipWindow>();
            Transform attrs = tip.Transform.Find("Info_Group/BagEquipInfoGroup/BagTipsBg_Ima/bagContainer/BagScroll/bagScrollMask/BagBaseAttrTitle_Txt");
            Assert.StartsWith("10.", attrs.Find("BagBaseAttr_Txt").GetComponent<Text>().text);
            Assert.StartsWith("强化+30.", attrs.Find("BagBaseEquipAttr_Txt").GetComponent<Text>().text);
            Press("ForceBtn", tip.Transform);
            AwakenEquipMainWindow forge = Window<AwakenEquipMainWindow>();
            Assert.Equal("+3", forge.Transform.Find("TabInfo/Equip/Item/level").GetComponent<Text>().text);
            Assert.True(forge.Transform.Find("TabInfo/Equip/Item/select").gameObject.activeSelf);
            Transform forging = forge.Transform.Find("TabInfo/Content/Forge");
            ForgeAttrInfo Forged() => (ForgeAttrInfo)ActorGrowthTests.Cells(forging.Find("Show/Arrlist")).Single().Data;
            Assert.Equal(("+40.00\n", "+50.00\n"), (Forged().value, Forged().nextValue));
            ItemEntity cost = (ItemEntity)ActorGrowthTests.Cells(forging.Find("CostList")).Single().Data;
            Assert.Equal((1001, 4L), (cost.itemId, cost.count));
            forge.Transform.Find("TabInfo/Equip").GetChild(1).GetComponent<S3Button>().OnClickEvent();
            Assert.True(RpgStart.RunUntil(() => (Forged().value, Forged().nextValue) == ("+800.00\n", "+900.00\n")));
            Application.logMessageReceived -= zeroRate;
            Assert.Equal(0, zeroRates);
            NoExceptions();
            Press("QHlevel", forge.Transform);
            GeneralStateWindow state = Window<GeneralStateWindow>();
            Transform bg = state.Transform.Find("Bg_Ima");
            Assert.Equal("下一等级  共鸣1级", bg.Find("CurState_Txt").GetComponent<Text>().text);
            Assert.Equal("激活条件  穿戴装备强化总等级达到10级(已达成)", bg.Find("CurState_Txt/CurLevel_Txt").GetComponent<Text>().text);
            Assert.Contains("生命", bg.Find("CurState_Txt/CurAttr/Attr1/Desc_txt").GetComponent<Text>().text);
            int asked = server.Received.Count;
            Press("Active_Btn", state.Transform);
            Assert.True(ActivityHallTests.Sent(server, asked, 5, 18));
            server.Send(RpgStart.Account, 5, 41, 1);
            Assert.True(RpgStart.RunUntil(() => bg.Find("CurState_Txt").GetComponent<Text>().text == "当前等级  共鸣1级"));
            Assert.Equal("下一等级  共鸣2级", bg.Find("NextTarget_Txt").GetComponent<Text>().text);
            Assert.Equal("激活条件  穿戴装备强化总等级达到20级(10/20)", bg.Find("NextTarget_Txt/NextState_Txt").GetComponent<Text>().text);
            NoExceptions();
            Back(state);
            Back(forge);
            Back(actor);
        }
    }
}
