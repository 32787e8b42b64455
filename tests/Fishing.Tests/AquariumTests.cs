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

        /// <summary>
        /// The boxes the aquarium brought in are opened when the update pop-up's button closes it, a kind behind five
        /// others too (box 2002 behind 2001 and four kinds of none): each box's drop (50 of item 1005) is the player's.
        /// </summary>
        [Fact]
        public void TheUpdatePopupOpensEveryBroughtInBox()
        {
            Home.Panel();
            var data = GContext.container.Resolve<FishingBoxDataProvier>().Data;
            var items = GContext.container.Resolve<PlayerItemData>();
            double coins = items.GetItemCount(1005);
            data.FishingBoxs[2001] = 1;
            for (int id = 2003; id <= 2006; id++)
                data.FishingBoxs[id] = 0;
            data.FishingBoxs[2002] = 1;
            Session.Run(async () => await UIManager.Instance.GetUIAsync(UITypes.AquariumUpdatePopupPanel));
            Home.Press(Home.Shown<AquariumUpdatePopupPanel>(), "root/bg/btn_sure/btn_green", () => UnityEngine.Object.FindObjectOfType<RewardFishBoxOpen>() != null);
            TapThroughTheOpenedBoxes();
            Assert.Equal(coins + 100, items.GetItemCount(1005));
        }

        /// <summary>
        /// Kinds of none take no place of the update pop-up's five: a box behind five of them (2001 behind 2003 to 2007) is
        /// shown and opened when the pop-up's button closes it, and the pop-up does not come back.
        /// </summary>
        [Fact]
        public void TheUpdatePopupOpensABoxBehindKindsOfNone()
        {
            Home.Panel();
            var data = GContext.container.Resolve<FishingBoxDataProvier>().Data;
            var items = GContext.container.Resolve<PlayerItemData>();
            double coins = items.GetItemCount(1005);
            for (int id = 2003; id <= 2007; id++)
                data.FishingBoxs[id] = 0;
            data.FishingBoxs[2001] = 1;
            Session.Run(async () => await UIManager.Instance.GetUIAsync(UITypes.AquariumUpdatePopupPanel));
            Home.Press(Home.Shown<AquariumUpdatePopupPanel>(), "root/bg/btn_sure/btn_green", () => UnityEngine.Object.FindObjectOfType<RewardFishBoxOpen>() != null);
            TapThroughTheOpenedBoxes();
            Assert.Equal(coins + 50, items.GetItemCount(1005));
            Assert.False(UIManager.Instance.IsShowingUI(UITypes.AquariumUpdatePopupPanel), "the update pop-up came back");
        }

        /// <summary>The reward pop-up's opening of the boxes: once each kind's drops are listed, the player taps on until it closes.</summary>
        private static void TapThroughTheOpenedBoxes()
        {
            var open = UnityEngine.Object.FindObjectOfType<RewardFishBoxOpen>();
            var listed = open.transform.Find("fishingBoxRewardPanel").gameObject;
            var skip = open.transform.Find("btn_skip").gameObject;
            while (UIManager.Instance.IsShowingUI(UITypes.RewardPopupPanel))
            {
                Assert.True(Session.RunUntil(() => listed.activeSelf && !skip.activeSelf), "the opened boxes' drops are not listed");
                Home.Press(open, open.transform.Find("btn_next").gameObject.activeSelf ? "btn_next" : "btn_close");
            }
        }
    }
}
