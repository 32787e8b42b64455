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
            var panel = LevelUpTab(home);

            Home.Press(panel, "root/level_up/btn_levelup/btn_green");
            Assert.Equal(level + 1, rods.GetRodLevel(rod));
            Assert.Equal(15, player.pearl);

            Home.Press(panel, "root/level_up/btn_levelup_gray/btn_green");
            Assert.Equal(level + 1, rods.GetRodLevel(rod));
            Assert.Equal(15, player.pearl);
            Home.Press(panel, "root/btn_close", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
        }

        /// <summary>
        /// A level-up that brings the rods' score (a point a level, 5 a star) to the last rod reward's
        /// 600 (tbrodlevelupstats' third row) opens the reward pop-up, which shows the level reached, 3,
        /// and the bonus before it (1 + 2: 300%) and after (600%).
        /// </summary>
        [Fact]
        public void ALevelUpToTheLastRodRewardShowsItsBonus()
        {
            var home = Home.Panel();
            var player = GContext.container.Resolve<PlayerData>();
            var rods = GContext.container.Resolve<PlayerFishData>();
            int rod = player.equipRodID, level = rods.GetRodLevel(rod);
            // The player's other rods' levels (a rod the tables no longer list) make the score one short of 600.
            var levels = (System.Collections.Generic.Dictionary<int, int>)typeof(PlayerFishData)
                .GetField("rodLevelData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(rods);
            levels[2] = 599 - rods.GetRodAllScore();
            player.SetPearl(100);
            var panel = LevelUpTab(home);

            Home.Press(panel, "root/level_up/btn_levelup/btn_green", () => UnityEngine.Object.FindObjectOfType<FishingRodRewardSettlementPopupPanel>() != null);
            var popup = UnityEngine.Object.FindObjectOfType<FishingRodRewardSettlementPopupPanel>();
            Session.RunUntil(() => false, 5);
            string Text(string path) => popup.transform.Find(path).GetComponent<TMPro.TMP_Text>().text;
            Assert.Equal("3", Text("root/bg_title/leve_change/text_num_after"));
            Assert.Equal("300%", Text("root/bg_info/change/text_num_before"));
            Assert.Equal("600%", Text("root/bg_info/change/text_num_after"));

            Home.Press(popup, "btn_close", () => UnityEngine.Object.FindObjectOfType<FishingRodRewardSettlementPopupPanel>() == null);
            Home.Press(panel, "root/btn_close", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
            // The other tests meet the player's own rods again.
            levels.Remove(2);
            Assert.Equal(level + 1, rods.GetRodLevel(rod));
        }

        /// <summary>The rod panel opened by the home panel's rod button, on its level-up tab.</summary>
        private static FishingRodPanel LevelUpTab(HomePanel home)
        {
            Home.Press(home, "safearea/DownPanel/btn_rod", () => UnityEngine.Object.FindObjectOfType<FishingRodPanel>() != null);
            var panel = UnityEngine.Object.FindObjectOfType<FishingRodPanel>();
            Session.RunUntil(() => false, 30);
            panel.transform.Find("root/tab/text_tab2").GetComponent<Toggle>().isOn = true;
            return panel;
        }
    }
}
