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
    /// <summary>
    /// Summon, 天道 and its parts, the meridian, runes, the mountains and the guild's cult, each reached from
    /// its entry with every system open.
    /// </summary>
    public class SummonMountainTests
    {
        private static void Press(string name, Transform under = null) => FeatureWindowTests2.Press(name, under);

        private static T Window<T>() where T : HotUpdate.Play.Window, new() => FeatureWindowTests2.Window<T>();

        private static T View<T>() where T : UIView, new() => FeatureWindowTests2.View<T>();

        /// <summary>A request of that module and message seen after the first asked ones (false after a while).</summary>
        private static bool Asked(RpgServer server, int asked, int modId, int messageId)
        {
            return RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == modId && r.MessageId == messageId));
        }

        /// <summary>
        /// Summon: the server's summon state (51/0: each of the five kinds at level 1) and settings (51/3: a
        /// summon of each for one of item 1001, a hundred draws at most), and ten of item 1001 in the bag; the
        /// bottom bar's summon entry opens the summon window, whose strip shows a tab a kind (systems 59 to
        /// 63) and opens the centred kind's page; the actor page's single summon asks for one draw of the
        /// actor kind (51/1), and the server's draw (51/2: one of item 1001) is shown in the result window.
        /// </summary>
        [Fact]
        public void TheSummonEntryShowsTheKindsAndASummonShowsTheServersDraw()
        {
            RpgServer server = FeatureWindowTests2.AllSystemsOpen(600, CallCMD.MOD_ID);
            int[] kinds = { CallType.CallActor, CallType.CallEquip, CallType.CallPet, CallType.CallCard, CallType.CallRune };
            server.Send(RpgStart.Account, CallCMD.MOD_ID, CallCMD.S2C_CALL_GET_OK, kinds.SelectMany(k => new object[] { k, 1, 0, 0 }).ToArray());
            var settings = new CallClientsProto();
            foreach (int kind in kinds)
            {
                var call = new CallClientProto { Id = kind + 1, Type = kind, Level = 1, MaxCount = 100, Cost = new CostProto() };
                call.Cost.Item.Add(new CostItemProto { Id = 1001, Count = 1 });
                call.ClientParam.Add("召唤" + kind);
                call.ClientParam.AddRange(new[] { "", "", "" });
                call.CountType.Add(1);
                call.CountType.Add(10);
                call.Promise.Add(new CallPromiseProto { MinCount = 10, Quality = 5 });
                settings.Call.Add(call);
            }
            server.Send(RpgStart.Account, CallCMD.MOD_ID, CallCMD.S2C_CALL_CONFIG_OK, settings);
            var bag = new InventoryProto { Size = 100 };
            bag.Idx.Add(0);
            bag.Item.Add(new ItemProto { Id = 1001, Count = 10 });
            server.Send(RpgStart.Account, 5, 1, (int)BagType.bag, bag, 100, 1, true);
            Assert.True(RpgStart.RunUntil(() => FeatureWindowTests2.Entry("召唤") != null && ManagedSingleton<BagData>.Ins.GetBagItemCount(1001) == 10));
            Press("召唤");
            CallMainWindow window = Window<CallMainWindow>();
            CallActorView page = View<CallActorView>();
            int asked = server.Received.Count;
            Press("CallBtn1", page.Transform);
            Assert.True(Asked(server, asked, CallCMD.MOD_ID, CallCMD.C2S_CALL));
            var drawn = new ItemProto { Id = 1001, Count = 1 };
            server.Send(RpgStart.Account, CallCMD.MOD_ID, CallCMD.S2C_CALL_OK, CallType.CallActor, 1, 1001, drawn, 0, false);
            CallActorResultShowWindow result = Window<CallActorResultShowWindow>();
            var cells = result.Transform.Find("Container").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>().GetAllCellItemDelegate();
            Assert.Equal(1001, ((ItemProto)Assert.Single(cells).Data).Id);
            FeatureWindowTests2.Back(result);
            var tabs = window.Transform.Find("BotContainer/Tabs").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            // the other kinds' tabs, each shown once the one before it is centred, centre their kind and open its page
            foreach ((string tab, System.Func<BaseView> kindPage) in new (string, System.Func<BaseView>)[] {
                ("TabItem1", () => Singleton<ViewManager>.Ins.Get<CallEquipView>()), ("TabItem2", () => Singleton<ViewManager>.Ins.Get<CallPetView>()),
                ("TabItem3", () => Singleton<ViewManager>.Ins.Get<CallCardView>()), ("TabItem4", () => Singleton<ViewManager>.Ins.Get<CallRuneView>()) })
            {
                tabs.GetAllCellItemDelegate().First(c => c.Transform.name == tab).Transform.GetComponentInChildren<Button>().onClick.Invoke();
                Assert.True(RpgStart.RunUntil(() => kindPage()?.State == ViewState.Showed), tab);
            }
            FeatureWindowTests2.Back(window);
        }
    }
}
