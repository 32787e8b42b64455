using asap.core;
using GameCore;
using Xunit;

namespace Fishing.Tests
{
    public class EventTests
    {
        /// <summary>
        /// The new players' seven-day sign-in is open for a new player: the home panel's sign-in
        /// button opens it, and its claim button takes the first day's reward (drop 1: 50 gems).
        /// </summary>
        [Fact]
        public void TheSignInGivesTheFirstDaysReward()
        {
            var home = Home.Panel();
            var player = GContext.container.Resolve<PlayerData>();
            var signIn = GContext.container.Resolve<SigninData>();
            int gems = player.diamond;
            Home.Press(home, "safearea/RightPanel/layout/btn_sign", () => UnityEngine.Object.FindObjectOfType<EventSignupPopupPanel>() != null);
            var panel = UnityEngine.Object.FindObjectOfType<EventSignupPopupPanel>();

            Home.Press(panel, "reward/btn_play/btn_green", () => player.diamond == gems + 50);
            Assert.Equal(1, signIn.newSignEvent.index);
            Assert.False(panel.transform.Find("reward").gameObject.activeSelf);
            Home.Press(panel, "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.EventSignupPopupPanel));
        }
    }
}
