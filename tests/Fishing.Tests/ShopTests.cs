using System.Linq;
using asap.core;
using GameCore;
using Xunit;

namespace Fishing.Tests
{
    public class ShopTests : ExceptionWatch
    {
        /// <summary>
        /// The home panel's shop button opens the shop on its items tab; an offer the player can pay
        /// takes its gems and gives its items, and one dearer than the player's gems is refused.
        /// </summary>
        [Fact]
        public void TheShopSellsAnOfferForGemsAndRefusesOneThePlayerCannotPay()
        {
            var home = Home.Panel();
            var player = GContext.container.Resolve<PlayerData>();
            var items = GContext.container.Resolve<PlayerItemData>();
            player.AddDiamond(100 - player.diamond);
            Home.Press(home, "safearea/LeftPanel/layout/btn_shop", () => UnityEngine.Object.FindObjectOfType<ItemShopSlot>() != null);
            var slots = UnityEngine.Object.FindObjectsOfType<ItemShopSlot>();
            var data = typeof(ItemShopSlot).GetField("_data", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            ItemShopSlot Offer(int cost) => slots.First(s => ((PlayerShopData.ItemShopData)data.GetValue(s)).DiamondCost == cost);

            double before = items.GetItemCount(1003);
            Home.Press(Offer(10), "btn_buy");
            Assert.Equal(90, player.diamond);
            Assert.Equal(before + 5, items.GetItemCount(1003));
            Home.CloseReward(1003);

            Home.Press(Offer(999999), "btn_buy");
            Assert.Equal(90, player.diamond);
            Assert.Equal(before + 5, items.GetItemCount(1003));
            Home.Press(Home.Shown<LackOfResourceConfirmPopupPanel>(), "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.LackOfResourceConfirmPopupPanel));
            Home.Press(UnityEngine.Object.FindObjectOfType<FishingShopPanel>(), "root/btn_close", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
        }

        /// <summary>
        /// For a player whose price level lists no daily packs, the shop's diamond tab sets itself
        /// up without an error and shows its gem offer.
        /// </summary>
        [Fact]
        public void TheDiamondTabOpensForAPlayerWithNoDailyPacks()
        {
            var home = Home.Panel();
            var packs = GContext.container.Resolve<PlayerData>().priceLevel.DailyPackList;
            var saved = packs.ToList();
            packs.Clear();
            try
            {
                Home.Press(home, "safearea/LeftPanel/layout/btn_shop", () => UnityEngine.Object.FindObjectOfType<FishingShopPanel>() != null);
                var shop = UnityEngine.Object.FindObjectOfType<FishingShopPanel>();
                Session.RunUntil(() => false, 10);
                var tab = (UnityEngine.UI.Toggle)typeof(FishingShopPanel).GetField("tog_diamond", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(shop);
                tab.isOn = true;
                Assert.True(Session.RunUntil(() => UnityEngine.Object.FindObjectOfType<DiamondShopSlot>()?.gameObject.activeInHierarchy == true), "the diamond tab is not shown");
                Session.RunUntil(() => false, 5);
                Home.Press(shop, "root/btn_close", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
            }
            finally
            {
                packs.AddRange(saved);
            }
        }
    }
}
