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
using static Rpg.Tests.FeatureWindowTests2;

namespace Rpg.Tests
{
    /// <summary>The worn equips' strengthen (system 124): the forge window and its total-strengthen resonance (intensifyLevels).</summary>
    public class EquipStrengthenTests : ExceptionWatch
    {
        /// <summary>
        /// With the server's sword 4001 worn at +10 in slot 0 (5/22, no resonance yet), the actor window's first
        /// equip slot opens its tip, whose strengthen button opens the forge on its strengthen tab (the sword in
        /// slot 0); its total-strengthen button shows resonance 1 (total level 10, reached) with its attributes;
        /// the activate button sends the activation (5/18), and the server's answer (5/41: resonance 1) shows
        /// resonance 1 as current and resonance 2 (total level 20) as next.
        /// </summary>
        [Fact]
        public void TheForgesTotalStrengthenActivatesTheReachedResonance()
        {
            RpgServer server = AllSystemsOpen(300);
            errors.Clear();
            var worn = new EquipsProto();
            worn.Idx.Add(0);
            worn.Equip.Add(new ItemProto { Id = 4001, Count = 1, Equip = new EquipProto { QhLevel = 10 } });
            server.Send(RpgStart.Account, 5, 22, worn);
            Assert.True(RpgStart.RunUntil(() => BagData.Ins.GetEquipWearItemByIdx(0)?.equipClientProto.QhLevel == 10));
            Press("古神");
            ActorMainWindow actor = Window<ActorMainWindow>();
            actor.Transform.Find("MainArea/TopContainer/EquipTeam").GetChild(0).GetComponent<S3Button>().OnClickEvent();
            NewEquipTipWindow tip = Window<NewEquipTipWindow>();
            Press("ForceBtn", tip.Transform);
            AwakenEquipMainWindow forge = Window<AwakenEquipMainWindow>();
            Assert.Equal("+10", forge.Transform.Find("TabInfo/Equip/Item/level").GetComponent<Text>().text);
            Assert.True(forge.Transform.Find("TabInfo/Equip/Item/select").gameObject.activeSelf);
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
