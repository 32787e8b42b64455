using asap.core;
using GameCore;
using Xunit;

namespace Fishing.Tests
{
    public class AquariumTests
    {
        /// <summary>
        /// The home panel's aquarium button (open for a new player) moves the fishing stage to the
        /// aquarium act, which opens on its start screen; that screen's close button brings the
        /// player back to the home panel.
        /// </summary>
        [Fact]
        public void TheAquariumOpensAndClosesBackHome()
        {
            var home = Home.Panel();
            Home.Press(home, "safearea/RightPanel/layout/btn_aquarium", () => UIManager.Instance.IsShowingUI(UITypes.AquariumDetectPanel));
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<FishingAquariumAct>());

            var detect = UnityEngine.Object.FindObjectOfType<HotUpdate.AquariumDetectPanel>();
            Home.Press(detect, "btn_close", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
        }
    }
}
