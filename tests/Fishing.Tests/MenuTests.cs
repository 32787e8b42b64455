using asap.core;
using GameCore;
using Xunit;

namespace Fishing.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// The settings open from the more menu's settings button (nothing in the code opens the
        /// more menu, so it is opened by its address, as the mail test does): the music switch turns
        /// the music setting off and on again, and the close buttons close the settings and the menu.
        /// </summary>
        [Fact]
        public void TheSettingsSwitchTheMusicAndClose()
        {
            Home.Panel();
            Session.Run(async () => await UIManager.Instance.GetUIAsync(UITypes.FishingMorePanel));
            var more = Home.Shown<FishingMorePanel>();
            Home.Press(more, "bg/resource/btn_setting", () => UnityEngine.Object.FindObjectOfType<SettingPopupPanel>() != null);
            var settings = UnityEngine.Object.FindObjectOfType<SettingPopupPanel>();
            var service = GContext.GetService<game.ISettingService>();
            bool music = service.Music;

            Home.Press(settings, "root/normal_setting/music/btn_setting/Scrollbar", () => service.Music != music);
            Home.Press(settings, "root/normal_setting/music/btn_setting/Scrollbar", () => service.Music == music);
            Home.Press(settings, "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.SettingPopupPanel));
            Home.Press(more, "Mask", () => !UIManager.Instance.IsShowingUI(UITypes.FishingMorePanel));
        }

        /// <summary>
        /// The leaderboard is open for a new player (event 21): the social panel's leaderboard tab (home
        /// panel's friends button) lists the level board, the player first under its name, and the
        /// panel's close button leads back to the home panel.
        /// </summary>
        [Fact]
        public void TheLeaderboardListsThePlayerAndCloses()
        {
            var home = Home.Panel();
            Home.Press(home, "safearea/DownPanel/btn_friend", () => UnityEngine.Object.FindObjectOfType<FishingSocialPanel>() != null);
            var social = UnityEngine.Object.FindObjectOfType<FishingSocialPanel>();
            Session.RunUntil(() => false, 5);
            var tab = social.transform.Find("root/tab/text_tab3").GetComponent<UnityEngine.UI.Toggle>();
            UnityEngine.StandIn.EngineLoop.NextFrame(() => tab.isOn = true);
            var board = social.transform.Find("root/leaderboard");
            Assert.True(Session.RunUntil(() => board.gameObject.activeInHierarchy), "the leaderboard is not shown");
            var user = GContext.container.Resolve<game.IUserService>();
            SocialLeadboardItem self = null;
            Assert.True(Session.RunUntil(() => (self = System.Array.Find(board.GetComponentsInChildren<SocialLeadboardItem>(),
                row => row.gameObject.activeInHierarchy && row.bg_myself.activeSelf)) != null), "the player is not listed");
            Assert.Equal("1", self.text_rank.text);
            Assert.Equal(user.DisplayName, self.text_name.text);
            Home.Press(social, "root/btn_close", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
        }
    }
}
