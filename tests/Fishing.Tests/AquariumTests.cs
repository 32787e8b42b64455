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

        /// <summary>
        /// The start screen offers a search (tbaquariumconfig: three a day): its enter button rolls
        /// the first tank (tbaquariuminit: map 101, one slot from tbbenefits row 7, egg 1) and opens
        /// the tank with its one slot hatching; the tank's close button brings the player home.
        /// </summary>
        [Fact]
        public void TheAquariumIsEnteredAndShowsItsTank()
        {
            var home = Home.Panel();
            // The running tank is the player's saved aquarium; it is put back for the other tests.
            string saved = PlayFabMgr.Instance.GetLocalData(AquariumManager.AquariumEventDataKey);
            Home.Press(home, "safearea/RightPanel/layout/btn_aquarium", () => UIManager.Instance.IsShowingUI(UITypes.AquariumDetectPanel));
            var detect = UnityEngine.Object.FindObjectOfType<HotUpdate.AquariumDetectPanel>();
            Home.Press(detect, "root_main/btn_enter/btn_green", () => UnityEngine.Object.FindObjectOfType<AquariumPanel>() != null
                && !UIManager.Instance.IsShowingUI(UITypes.AquariumDetectPanel));

            var tank = UnityEngine.Object.FindObjectOfType<AquariumPanel>();
            var slots = tank.GetComponentsInChildren<AquariumSlot>(true);
            Assert.Equal(1, GContext.container.Resolve<AquariumManager>().Slot);
            Assert.Equal(1, slots[0].slotState);
            Assert.False(slots[1].gameObject.activeSelf);
            Home.Press(tank, "btn_close", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
            PlayFabMgr.Instance.UpdateUserDataValue(AquariumManager.AquariumEventDataKey, saved);
        }
    }
}
