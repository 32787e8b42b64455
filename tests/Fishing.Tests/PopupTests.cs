using System.Linq;
using asap.core;
using GameCore;
using Xunit;

namespace Fishing.Tests
{
    public class PopupTests
    {
        /// <summary>
        /// The VIP popup (opened by its address: no screen's button opens it) lists the 21 tiers
        /// with the player's tier 0 selected and its progress; a tier's button shows that tier's
        /// benefits.
        /// </summary>
        [Fact]
        public void TheVipPopupListsTheTiersAndATiersBenefits()
        {
            Home.Panel();
            Session.Run(async () => await UIManager.Instance.ShowUI(UITypes.VipPopupPanel));
            var vip = Home.Shown<VipPopupPanel>();
            Session.RunUntil(() => false, 10);
            var tiers = vip.vipScrollPanel.GetComponentsInChildren<VipItem>().Where(t => t.gameObject.activeSelf).ToList();
            Assert.Equal(21, tiers.Count);
            Assert.Equal(0, vip.currrentlySelected.Level);
            Assert.Equal("0/100", vip.txt_progress.text);

            Home.Press(tiers.First(t => t.Level == 5), "");
            Assert.Equal(5, vip.currrentlySelected.Level);
            var energy = vip.benefitPanel.GetComponentsInChildren<BenefitItem>().First(b => b.benefitName == "ShopEnergy");
            Assert.Equal("+25%", energy.desc);
            Home.Press(vip, "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.VipPopupPanel));
        }

        /// <summary>
        /// The lack-of-energy popup (as the home panel opens it when the player can't pay a cast)
        /// sells energy for gems: its offer's buy takes the gems and gives the energy, and with too
        /// few gems it is refused and the popup asks to go to the shop.
        /// </summary>
        [Fact]
        public void TheLackOfEnergyPopupSellsEnergyForGems()
        {
            Home.Panel();
            var player = GContext.container.Resolve<PlayerData>();
            int energy = Home.EmptyEnergy(player), gems = player.diamond;
            player.AddDiamond(15 - player.diamond);
            Session.Run(async () => await UIManager.Instance.ShowUI(UITypes.LackOfResourcePopupPanel));
            var offer = Home.Shown<LackOfResourcePopupPanel>().GetComponentInChildren<EnergyShopSlot>();

            Home.Press(offer, "position/btn_purchase/btn_green", () => player.Energy == 10);
            Assert.Equal(5, player.diamond);
            Home.CloseReward(1001);
            Home.Press(offer, "position/btn_purchase/btn_green", () => UIManager.Instance.IsShowingUI(UITypes.LackOfResourceConfirmPopupPanel));
            Assert.Equal(10, player.Energy);
            Assert.Equal(5, player.diamond);

            Home.Press(Home.Shown<LackOfResourceConfirmPopupPanel>(), "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.LackOfResourceConfirmPopupPanel));
            Home.Press(Home.Shown<LackOfResourcePopupPanel>(), "mask", () => !UIManager.Instance.IsShowingUI(UITypes.LackOfResourcePopupPanel));
            player.SetEnergy(energy);
            player.AddDiamond(gems - player.diamond);
        }
    }
}
