using asap.core;
using game;
using GameCore;
using Xunit;

namespace Fishing.Tests
{
    public class LoginTests
    {
        /// <summary>
        /// The login stage's act, on a device with no saved account, opens the login panel; the
        /// guest button signs in through the account SDK and PlayFab, the game's server gives the
        /// player's number, the player's record is loaded (a new player is put in the A/B group
        /// InternalId % 8), the real-time hub (SignalR) is connected, and the login stage asks for
        /// the fishing stage, which starts (its last step registers the reward stash) and opens the
        /// home panel.
        /// </summary>
        [Fact]
        public void GuestLoginLoadsThePlayerAndMovesOnToFishing()
        {
            var user = Session.LoggedIn();

            Assert.True(user.IsLogin);
            Assert.False(string.IsNullOrEmpty(user.UserId));
            uint internalId = ((PlayFabUserService)user).InternalId;
            Assert.NotEqual(0u, internalId);
            Assert.Equal($"ABVibrate#{internalId % 8}", PlayFabMgr.Instance.GetLocalData("ABTest"));
            Assert.Equal(1, GContext.container.Resolve<PlayerData>().lv);
            Assert.True(GContext.container.Resolve<IRTService>().IsConnected);
            Assert.NotNull(Session.Stage("FishingStage"));
            Assert.True(Session.RunUntil(() => GContext.container.Resolve<IRewardStashService>() != null && UIManager.Instance.IsShowingUI(UITypes.HomePanel)), "the fishing stage did not start with the home panel");
        }
    }
}
