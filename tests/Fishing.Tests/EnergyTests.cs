using System.Linq;
using asap.core;
using GameCore;
using Xunit;

namespace Fishing.Tests
{
    public class EnergyTests
    {
        /// <summary>
        /// With no energy left (and the shop open) the home panel's play button is refused: no
        /// energy pack is on offer, so the lack-of-resource popup shows instead of the fishing panel;
        /// its mask closes it, and the novice pack that the refusal adds is offered by the gift button.
        /// </summary>
        [Fact]
        public void PlayWithoutEnergyIsRefusedWithItsPopup()
        {
            var home = Home.Panel();
            var player = GContext.container.Resolve<PlayerData>();
            var packs = GContext.container.Resolve<TriggerPackData>();
            var shop = GContext.container.Resolve<PlayerShopData>();
            int energy = Home.EmptyEnergy(player), packsAdded = shop.GetShopPackBuyCount(2);
            var packList = packs.triggerPackList.ToList();
            Home.Press(home, "DownMiddlePanel/btn_play", () => UIManager.Instance.IsShowingUI(UITypes.LackOfResourcePopupPanel));
            Assert.False(UIManager.Instance.IsShowingUI(UITypes.FishingPanel));
            Home.Press(UnityEngine.Object.FindObjectOfType<LackOfResourcePopupPanel>(), "mask", () => !UIManager.Instance.IsShowingUI(UITypes.LackOfResourcePopupPanel));
            // The refusal adds the novice pack (trigger pack 4000001: pack 1, in-app), which the home panel's gift button offers.
            Home.Press(home, "safearea/LeftPanel/layout/btn_gift1", () => UnityEngine.Object.FindObjectOfType<CommerceNoviceGiftPopupPanel>() != null);
            var gift = UnityEngine.Object.FindObjectOfType<CommerceNoviceGiftPopupPanel>();
            Session.RunUntil(() => false, 5);
            Assert.Equal("US$1.99", gift.transform.Find("txt_buy").GetComponent<TMPro.TMP_Text>().text);
            Home.Press(gift, "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.CommerceNoviceGiftPopupPanel));
            // The session is shared: the other tests play with the new player's energy and packs.
            player.SetEnergy(energy);
            packs.triggerPackList.Clear();
            packs.triggerPackList.AddRange(packList);
            shop.AddShopPackDailyBuyCount(2, packsAdded - shop.GetShopPackBuyCount(2));
        }
    }
}
