using asap.core;
using GameCore;
using Xunit;

namespace Fishing.Tests
{
    public class EnergyTests
    {
        /// <summary>
        /// With no energy left (and the shop open) the home panel's play button is refused: no
        /// energy pack is on offer, so the lack-of-resource popup shows instead of the fishing panel.
        /// </summary>
        [Fact]
        public void PlayWithoutEnergyIsRefusedWithItsPopup()
        {
            var home = Home.Panel();
            var player = GContext.container.Resolve<PlayerData>();
            int energy = player.Energy;
            player.SetEnergy(0);
            Home.Press(home, "DownMiddlePanel/btn_play", () => UIManager.Instance.IsShowingUI(UITypes.LackOfResourcePopupPanel));
            Assert.False(UIManager.Instance.IsShowingUI(UITypes.FishingPanel));
            // The session is shared: the other tests play with the new player's energy.
            player.SetEnergy(energy);
        }
    }
}
