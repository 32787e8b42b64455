using System.Reflection;
using asap.core;
using GameCore;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Fishing.Tests
{
    public class CatchTests
    {
        private static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        /// <summary>A press of the button in a frame, as the event system makes it (what it starts runs on the frame loop).</summary>
        private static void Tap(Button button, System.Func<bool> done)
        {
            EngineLoop.NextFrame(() => button.onClick.Invoke());
            Assert.True(Session.RunUntil(done), "nothing came of pressing " + button.name);
        }

        /// <summary>
        /// From the home panel's play button: the line is cast and a fish bites (the draw button
        /// shows); the finger pressed on the draw button strikes and, held, reels the fish's HP
        /// down to the catch; the reward panel credits the coins and the catch count, and its
        /// home button leads back home. A second catch is credited too.
        /// </summary>
        [Fact]
        public void FishCaughtFromTheHomePanelAreCredited()
        {
            Home.Panel();
            var player = GContext.container.Resolve<PlayerData>();
            var fishes = GContext.container.Resolve<PlayerFishData>();
            var fishing = GContext.container.Resolve<FishingData>();
            for (int i = 0; i < 2; i++)
            {
                var home = Home.Panel();
                ulong gold = player.gold;
                int caught = fishes.GetAnglingCount();
                Tap(home.transform.Find("DownMiddlePanel/btn_play").GetComponent<Button>(), () => FishingPanel_Advanced.Instance?.drawButton?.gameObject.activeInHierarchy == true);
                var reel = Object.FindObjectOfType<FishingUpdateSys>();
                Touchscreen.Press(FishingPanel_Advanced.Instance.drawButton.gameObject, new Vector2(540, 300));
                Assert.True(Session.RunUntil(() => fishing.IsDrawing), "the strike did not hook the fish");
                float hp = Field<float>(reel, "_fishCurrentHealth");
                Assert.True(Session.RunUntil(() => Field<float>(reel, "_fishCurrentHealth") < hp), "holding the reel took no HP");
                Assert.True(Session.RunUntil(() => UIManager.Instance.IsShowingUI(UITypes.FishingRewardPanel)), "no catch");
                Touchscreen.Release();
                Assert.True(Session.RunUntil(() => player.gold > gold), "no coins");
                Assert.Equal(caught + 1, fishes.GetAnglingCount());
                var reward = Object.FindObjectOfType<FishingRewardPanel>();
                Session.RunUntil(() => false, 10);
                Tap(Field<Button>(reward, "playButton"), () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
            }
        }
    }
}
