using System;
using asap.core;
using cfg;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

namespace Fishing.Tests
{
    /// <summary>The home panel after the guest login, and a player's press on a button of a screen.</summary>
    internal static class Home
    {
        public static HomePanel Panel()
        {
            Session.LoggedIn();
            HomePanel home = null;
            Xunit.Assert.True(Session.RunUntil(() => GameCore.UIManager.Instance.IsShowingUI(UITypes.HomePanel)
                && (home = UnityEngine.Object.FindObjectOfType<HomePanel>()) != null), "no home panel");
            Session.RunUntil(() => false, 10);
            if (!pastTheFixedFish)
            {
                // The fixed fish list scripts a new player's first catches, the catch games' items among them: the tests
                // share one player, so their catches are the map's fish, and CatchGameTests picks the rows it catches.
                pastTheFixedFish = true;
                PastTheFixedFish();
            }
            return home;
        }

        private static bool pastTheFixedFish;

        /// <summary>The player's count of catches is past the fixed fish list (the fish rolled next is the map's).</summary>
        public static void PastTheFixedFish() => SetCatches(Math.Max(GContext.container.Resolve<PlayerFishData>().GetAnglingCount(),
            GContext.container.Resolve<Tables>().TbFixedFishList.DataList.Count));

        /// <summary>The player's count of catches, which picks the row of the fixed fish list that the next fish is rolled from.</summary>
        public static void SetCatches(int count) =>
            typeof(PlayerFishData).GetField("_fishingFrequency", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(GContext.container.Resolve<PlayerFishData>(), count);

        /// <summary>Presses the shown button at the path under the screen, then runs frames until done() (or a few frames).</summary>
        public static void Press(Component screen, string path, Func<bool> done = null)
        {
            // The screen is up a few frames (its Start has run) before the player presses.
            Session.RunUntil(() => false, 5);
            var button = (path == "" ? screen.transform : screen.transform.Find(path)).GetComponent<Button>();
            Xunit.Assert.True(button.gameObject.activeInHierarchy, path + " is not shown");
            // The press reaches the button in a frame, as the player's touch does.
            UnityEngine.StandIn.EngineLoop.NextFrame(() => button.onClick.Invoke());
            Session.RunUntil(() => false, 1);
            if (done == null)
                Session.RunUntil(() => false, 10);
            else
                Xunit.Assert.True(Session.RunUntil(done), "nothing came of pressing " + path);
        }

        /// <summary>Empties the player's energy once it is full, and returns the energy to put back.</summary>
        public static int EmptyEnergy(PlayerData player)
        {
            // Full energy stops its recovery (a catch leaves it running), which would refill a hook.
            Xunit.Assert.True(Session.RunUntil(() => player.Energy >= player.MaxEnergy), "the energy did not recover");
            int energy = player.Energy;
            player.SetEnergy(0);
            return energy;
        }

        /// <summary>
        /// The reward pop-up that a grant brings: it shows the item, and a tap on its close button (the grid's once every item
        /// is shown; the one-at-a-time view's next button after the last item) closes it.
        /// </summary>
        public static void CloseReward(int itemId)
        {
            RewardPopupPanel popup = null;
            Xunit.Assert.True(Session.RunUntil(() => (popup = UnityEngine.Object.FindObjectOfType<RewardPopupPanel>()) != null
                && Array.Exists(popup.GetComponentsInChildren<RewardItemNew>(), item => item.id == itemId)), "the reward pop-up does not show item " + itemId);
            var close = popup.reward.gameObject.activeSelf ? popup.transform.Find("reward/receive/btn_play/btn_green") : popup.reward1.btn_next.transform;
            Xunit.Assert.True(Session.RunUntil(() => close.gameObject.activeInHierarchy), "the reward pop-up's close button is not shown");
            // The view is up a few frames (its Start has run) before the player taps.
            Session.RunUntil(() => false, 5);
            UnityEngine.StandIn.Touchscreen.Press(close.gameObject, new Vector2(540, 300));
            UnityEngine.StandIn.Touchscreen.Release();
            Xunit.Assert.True(Session.RunUntil(() => !GameCore.UIManager.Instance.IsShowingUI(UITypes.RewardPopupPanel)), "the reward pop-up did not close");
        }

        public static T Shown<T>() where T : Component
        {
            T found = null;
            Session.RunUntil(() => (found = UnityEngine.Object.FindObjectOfType<T>()) != null);
            return found;
        }
    }
}
