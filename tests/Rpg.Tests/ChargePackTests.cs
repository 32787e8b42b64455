using System;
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
    /// <summary>The charge packs (pay.bytes) that the shop's currency page lists.</summary>
    public class ChargePackTests : ExceptionWatch
    {
        /// <summary>
        /// With the server's offer of the currency shop (6/4: 10000 of currency 2 for 10 of currency 1) and its
        /// single-charge rebate (102/0: its one tier, 6 yuan, not charged yet), the rebate's main-view icon opens
        /// the rebate window, whose tier's charge button opens the shop on its currency page; the page lists the
        /// charge packs first, each its diamonds and its price (60 for ￥6, 300 for ￥30, 680 for ￥68). A pack's tap
        /// pays nothing here: with no channel kit running nothing is charged and no debug payment (2/24) is
        /// asked, and the page stays.
        /// </summary>
        [Fact]
        public void TheRebatesChargeButtonListsThePricedPacks()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300);
            server.Send(RpgStart.Account, 6, 4, true, new ShopClientProto { Id = 2, ShopType = (int)ShopType.Currency, PackName = "银两", CostTypes = "1=10", Prize = ActivityHallTests.Prize(2, 10000) });
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<ShopData>.Ins.GetCommodityInfoById(2) != null));
            errors.Clear();
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var rebate = new SingleChargeRebateProto { Id = 1 };
            rebate.Times.Add(0);
            rebate.Got.Add(0);
            server.Send(RpgStart.Account, 102, 0, rebate, now - 3600000, now + 86400000, ActivityHallTests.Prize(1, 100), 1, 1, 6, 1, ActivityHallTests.Prize(1, 50), 2, "一档", "单笔充值");
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry("SINGLE_CHARGE_REBATE") != null));
            MainViewEntryTests.Press("SINGLE_CHARGE_REBATE");
            SingleChargeRebateWindow window = MainViewEntryTests.Window<SingleChargeRebateWindow>();
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry("ChargeBtn", window.Transform) != null));
            MainViewEntryTests.Press("ChargeBtn", window.Transform);
            ShopMainWindow shop = MainViewEntryTests.Window<ShopMainWindow>();
            Transform group = MainViewEntryTests.View<ShopCurrencyView>().Transform.Find("ScrollView/Viewport/Content/Group1");
            Transform[] packs = Enumerable.Range(0, group.childCount).Select(group.GetChild).Where(t => t.gameObject.activeSelf).Take(3).ToArray();
            Assert.Equal(new[] { "60", "300", "680" }, packs.Select(t => t.Find("CountTxt").GetComponent<Text>().text));
            Assert.Equal(new[] { "￥6", "￥30", "￥68" }, packs.Select(t => t.Find("PriceTxt").GetComponent<Text>().text));
            int asked = server.Received.Count;
            packs[0].GetComponent<Button>().onClick.Invoke();
            Assert.False(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 2 && r.MessageId == 24), 60));
            Assert.Equal(ViewState.Showed, shop.State);
            MainViewEntryTests.Back(shop);
            if (window.State == ViewState.Showed)
                MainViewEntryTests.Back(window);
            NoExceptions();
        }
    }
}
