using asap.core;
using GameCore;
using UnityEngine.UI;
using Xunit;

namespace Fishing.Tests
{
    public class RodTests
    {
        /// <summary>
        /// The home panel's rod button opens the rod panel; on its level-up tab the player's rod
        /// levels up and its pearls are taken, and the next level, dearer than the pearls left, is
        /// refused.
        /// </summary>
        [Fact]
        public void ARodLevelsUpForItsPearlsAndIsRefusedWhenThePearlsAreShort()
        {
            var home = Home.Panel();
            var player = GContext.container.Resolve<PlayerData>();
            var rods = GContext.container.Resolve<PlayerFishData>();
            int rod = player.equipRodID, level = rods.GetRodLevel(rod);
            player.SetPearl(25);
            Home.Press(home, "safearea/DownPanel/btn_rod", () => UnityEngine.Object.FindObjectOfType<FishingRodPanel>() != null);
            var panel = UnityEngine.Object.FindObjectOfType<FishingRodPanel>();
            Session.RunUntil(() => false, 30);
            panel.transform.Find("root/tab/text_tab2").GetComponent<Toggle>().isOn = true;

            Home.Press(panel, "root/level_up/btn_levelup/btn_green");
            Assert.Equal(level + 1, rods.GetRodLevel(rod));
            Assert.Equal(15, player.pearl);

            Home.Press(panel, "root/level_up/btn_levelup_gray/btn_green");
            Assert.Equal(level + 1, rods.GetRodLevel(rod));
            Assert.Equal(15, player.pearl);
            Home.Press(panel, "root/btn_close", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
        }
    }
}
