using asap.core;
using game;
using GameCore;
using TMPro;
using UnityEngine.UI;
using Xunit;

namespace Fishing.Tests
{
    public class SocialTests
    {
        /// <summary>
        /// The home panel's friend button opens the social panel; on its club tab a player in no
        /// club creates one there (named in the create popup, paid in coins), and the game's server
        /// then holds the player's club; the friends tab then shows its page.
        /// </summary>
        [Fact]
        public void AClubIsCreatedAndTheFriendsPageLoads()
        {
            var home = Home.Panel();
            var clubs = GContext.container.Resolve<ClubService>();
            Assert.False(clubs.IsClubJoined());
            Home.Press(home, "safearea/DownPanel/btn_friend", () => UnityEngine.Object.FindObjectOfType<FishingSocialPanel>() != null);
            var social = UnityEngine.Object.FindObjectOfType<FishingSocialPanel>();
            Session.RunUntil(() => false, 10);
            social.transform.Find("root/tab/text_tab1").GetComponent<Toggle>().isOn = true;

            Home.Press(social, "root/club/club_application/rank/btn_enter/btn_green", () => UnityEngine.Object.FindObjectOfType<ClubCreatePopupPanel>() != null);
            var create = UnityEngine.Object.FindObjectOfType<ClubCreatePopupPanel>();
            Session.RunUntil(() => false, 5);
            create.transform.Find("root/info/name/InputField_name").GetComponent<TMP_InputField>().text = "Anglers";
            Home.Press(create, "root/btn_creat/btn_green", () => clubs.IsClubJoined());
            Assert.Equal("Anglers", clubs.myClubInfo.clubSettingData.clubName);
            Home.Press(Home.Shown<ClubPromoteNoticePopupPanel>(), "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.ClubPromoteNoticePopupPanel));

            social.transform.Find("root/tab/text_tab2").GetComponent<Toggle>().isOn = true;
            Session.RunUntil(() => false, 10);
            Assert.True(social.transform.Find("root/friends").gameObject.activeInHierarchy);
            Home.Press(social, "root/btn_close", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
        }
    }
}
