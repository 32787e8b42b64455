using asap.core;
using GameCore;
using Xunit;

namespace Fishing.Tests
{
    public class EventTests
    {
        /// <summary>
        /// The new players' seven-day sign-in is open for a new player: the home panel's sign-in
        /// button opens it, and its claim button takes the first day's reward (drop 1: 50 gems), which
        /// the reward pop-up shows until its close button is tapped.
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
            Home.CloseReward(1005);
            Home.Press(panel, "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.EventSignupPopupPanel));
        }

        /// <summary>
        /// The battle pass is open for a new player: the home panel's battle-pass button opens its
        /// panel, which lists the pass's three levels from level 1.
        /// </summary>
        [Fact]
        public void TheBattlePassOpensWithItsLevels()
        {
            var home = Home.Panel();
            Home.Press(home, "safearea/RightPanel/layout/btn_battlePass", () => UnityEngine.Object.FindObjectOfType<BattlePassRecordPanel>() != null);
            Session.RunUntil(() => false, 10);
            var pass = GContext.container.Resolve<BattlePassDataProvider>();
            Assert.Equal(3, pass.BPMaxLevel);
            Assert.Equal(1, pass.GetBPCurLevel);
            var bars = UnityEngine.Object.FindObjectOfType<BattlePassRecordPanel>().GetComponentInChildren<PanelScroll>().content;
            Assert.Equal(3, System.Array.FindAll(bars.GetComponentsInChildren<BPRewardBar>(), bar => bar.gameObject.activeSelf).Length);
            Home.Press(UnityEngine.Object.FindObjectOfType<BattlePassPanel>(), "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.BattlePassPanel));
        }

        /// <summary>
        /// The wheel is open for a new player: the home panel's wheel button opens it, and a spin
        /// takes one of the two tickets and grants its slot's drop (every slot holds drop 1: 50 gems).
        /// </summary>
        [Fact]
        public void ASpinOfTheWheelTakesATicketAndGrantsItsDrop()
        {
            var panel = Wheel(2);
            var player = GContext.container.Resolve<PlayerData>();
            var shop = GContext.container.Resolve<PlayerShopData>();
            int gems = player.diamond;

            // The wheel takes the player's input again when it has stopped (its StopClick cover is hidden).
            Home.Press(panel, "root/turntable/btn_draw/btn_green",
                () => player.diamond == gems + 50 && !panel.transform.Find("StopClick").gameObject.activeSelf);
            Assert.Equal(1, (int)shop.TurntableCoupon);
            Home.Press(panel, "root/btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.FishingTurntablePanel));
        }

        /// <summary>
        /// A free spin (item 6002 gives them) takes no ticket and grants its slot's free drop, which
        /// the slots show in the free mode (every slot's ExtraDropID is drop 2: 10 cash).
        /// </summary>
        [Fact]
        public void AFreeSpinOfTheWheelGrantsItsFreeDrop()
        {
            var events = GContext.container.Resolve<FishingEventData>();
            events.AddFreecount(1 - events.freecount);
            var panel = Wheel(1);
            var items = GContext.container.Resolve<PlayerItemData>();
            var shop = GContext.container.Resolve<PlayerShopData>();
            double cash = items.GetItemCount(1002);

            Home.Press(panel, "root/turntable/btn_draw/btn_green",
                () => events.freecount == 0 && !panel.transform.Find("StopClick").gameObject.activeSelf);
            double got = items.GetItemCount(1002);
            Home.Press(panel, "root/btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.FishingTurntablePanel));
            Assert.Equal(cash + 10, got);
            Assert.Equal(1, (int)shop.TurntableCoupon);
        }

        /// <summary>
        /// A spin without a ticket offers tickets instead: the lack-of-ticket popup sells the wheel
        /// level's 10 tickets for gems, the first time at its first discount (half of 10 gems).
        /// </summary>
        [Fact]
        public void ASpinWithoutATicketOffersTicketsForGems()
        {
            var panel = Wheel(0);
            var player = GContext.container.Resolve<PlayerData>();
            var shop = GContext.container.Resolve<PlayerShopData>();
            player.AddDiamond(20 - player.diamond);
            Home.Press(panel, "root/turntable/btn_draw/btn_green", () => UnityEngine.Object.FindObjectOfType<LackOfTicketPopupPanel>() != null);

            Home.Press(UnityEngine.Object.FindObjectOfType<LackOfTicketPopupPanel>(), "btnDiscount", () => shop.TurntableCoupon == 10);
            Assert.Equal(15, player.diamond);
            Home.CloseReward(1004);
            Home.Press(panel, "root/btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.FishingTurntablePanel));
        }

        /// <summary>
        /// The wheel's ad button offers its ad reward (tbwheelad row 1: item drop package 1, 50
        /// gems); below the VIP level that makes it free, the reward waits on an ad, and with no ad
        /// to be had nothing is granted.
        /// </summary>
        [Fact]
        public void TheWheelsAdOfferShowsItsRewardAndWaitsOnAnAd()
        {
            var panel = Wheel(1);
            var player = GContext.container.Resolve<PlayerData>();
            int gems = player.diamond;
            Home.Press(panel, "root/turntable/btn_advert", () => UnityEngine.Object.FindObjectOfType<TurntableAdPopupPanel>() != null);
            var offer = UnityEngine.Object.FindObjectOfType<TurntableAdPopupPanel>();
            Session.RunUntil(() => false, 5);
            Assert.Equal("50", offer.GetComponentInChildren<RewardItemNew>().text_num.text);

            Home.Press(offer, "btnWatch");
            Assert.Equal(gems, player.diamond);
            Home.Press(offer, "btnClose", () => UnityEngine.Object.FindObjectOfType<TurntableAdPopupPanel>() == null);
            Home.Press(panel, "root/btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.FishingTurntablePanel));
        }

        /// <summary>
        /// The wheel's ad offer, opened while its next ad is some seconds off, shows the countdown and
        /// no watch button; when the countdown runs out it shows the watch button.
        /// </summary>
        [Fact]
        public void TheWheelsAdOfferShowsTheWatchButtonWhenItsCountdownRunsOut()
        {
            var panel = Wheel(1);
            var shop = GContext.container.Resolve<PlayerShopData>();
            shop.GetTurntableAdCofig();
            string next = shop.TurntableAdData.time;
            shop.TurntableAdData.time = ZZTimeHelper.UtcNow().UtcNowOffset().AddSeconds(4).ToString();
            try
            {
                Home.Press(panel, "root/turntable/btn_advert", () => UnityEngine.Object.FindObjectOfType<TurntableAdPopupPanel>() != null);
                var offer = UnityEngine.Object.FindObjectOfType<TurntableAdPopupPanel>();
                Session.RunUntil(() => false, 5);
                var watch = offer.transform.Find("goWatch").gameObject;
                Assert.False(watch.activeSelf);
                Assert.True(Session.RunUntil(() => watch.activeSelf, 1000));
                Assert.False(offer.transform.Find("goRefresh").gameObject.activeSelf);
                Home.Press(offer, "btnClose", () => UnityEngine.Object.FindObjectOfType<TurntableAdPopupPanel>() == null);
            }
            finally
            {
                shop.TurntableAdData.time = next;
            }
            Home.Press(panel, "root/btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.FishingTurntablePanel));
        }

        /// <summary>
        /// The battle pass's activate button offers its two paid tiers at their store prices
        /// (tbiapitemlist rows 3 and 4); a buy comes back from the store unpaid, and the pass stays
        /// locked.
        /// </summary>
        [Fact]
        public void TheBattlePassOffersItsPaidTiersAndStaysLockedUnpaid()
        {
            var home = Home.Panel();
            Home.Press(home, "safearea/RightPanel/layout/btn_battlePass", () => UnityEngine.Object.FindObjectOfType<BattlePassRecordPanel>() != null);
            Home.Press(UnityEngine.Object.FindObjectOfType<BattlePassRecordPanel>(), "btn_activateBattlePass",
                () => UnityEngine.Object.FindObjectOfType<BattlePassActivePopupPanel>() != null);
            var offer = UnityEngine.Object.FindObjectOfType<BattlePassActivePopupPanel>();
            Session.RunUntil(() => false, 5);
            Assert.Equal("US$4.99", offer.transform.Find("txt_normalCost").GetComponent<TMPro.TMP_Text>().text);
            Assert.Equal("US$9.99", offer.transform.Find("txt_specialCost").GetComponent<TMPro.TMP_Text>().text);

            Home.Press(offer, "btn_buyNormal");
            Assert.False(GContext.container.Resolve<BattlePassDataProvider>().IsUnlockVip);
            Home.Press(offer, "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.BattlePassActivePopupPanel));
            Home.Press(UnityEngine.Object.FindObjectOfType<BattlePassPanel>(), "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.BattlePassPanel));
        }

        /// <summary>
        /// The battle pass's weekly task (tbbattlepasstask row 2: catch 2 fish, the count that each catch publishes): two
        /// catches from the home panel show it done on the pass's task tab, and its claim takes its drop (drop 3: 100 pass
        /// exp and 10 gems), which raises the pass to level 2; the reward pop-up shows the gems.
        /// </summary>
        [Fact]
        public void TheBattlePassWeeklyTaskCountsCatchesAndItsClaimGivesExp()
        {
            Home.Panel();
            var pass = GContext.container.Resolve<BattlePassDataProvider>();
            var weekly = pass.Data.BattleTask.dic_weeklyTasks;
            weekly[2] = 0; // the session is shared: the other tests' catches count too
            for (int i = 0; i < 2; i++)
            {
                CatchGameTests.Reel(() => UIManager.Instance.IsShowingUI(UITypes.FishingRewardPanel));
                Home.Press(UnityEngine.Object.FindObjectOfType<FishingRewardPanel>(), "root_success/info/btn_play/btn_green", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
            }
            Home.Press(Home.Panel(), "safearea/RightPanel/layout/btn_battlePass", () => UnityEngine.Object.FindObjectOfType<BattlePassRecordPanel>() != null);
            var panel = UnityEngine.Object.FindObjectOfType<BattlePassPanel>();
            Session.RunUntil(() => false, 5);
            UnityEngine.StandIn.EngineLoop.NextFrame(() => panel.transform.Find("tog_task").GetComponent<UnityEngine.UI.Toggle>().isOn = true);
            BPTaskSlot slot = null;
            Assert.True(Session.RunUntil(() => (slot = System.Array.Find(panel.GetComponentsInChildren<BPTaskSlot>(), s => s.TaskID == 2)) != null), "no weekly task");
            Assert.Equal("2/2", slot.transform.Find("finish_notice/btn_go/text_progress").GetComponent<TMPro.TMP_Text>().text);

            Home.Press(slot, "finish_notice/btn_finish/btn_green_c", () => pass.GetBPCurLevel == 2);
            Assert.Equal(-1, weekly[2]);
            Assert.True(slot.transform.Find("finish_notice/done").gameObject.activeSelf);
            Home.CloseReward(1005);
            Home.Press(panel, "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.BattlePassPanel));
            // The other tests meet a new player's pass again.
            weekly[2] = 0;
            pass.Data.BattlePassRecord.Level = 1;
            pass.Data.BattlePassRecord.Exp = 0;
        }

        /// <summary>
        /// A drop's entry with no chance never drops: drop 4 (50 gems for sure, 10 cash at a
        /// probability of 0), rolled a thousand times, gives the gems alone each time.
        /// </summary>
        [Fact]
        public void ADropsEntryWithNoChanceNeverDrops()
        {
            Session.LoggedIn();
            var items = GContext.container.Resolve<PlayerItemData>();
            for (int i = 0; i < 1000; i++)
                Assert.Equal(1005, Assert.Single(items.GetItemDataByDropIdAndType(4)).id);
        }

        /// <summary>The wheel opened by the home panel's wheel button, the player holding the given tickets.</summary>
        private static FishingTurntablePanel Wheel(int tickets)
        {
            var home = Home.Panel();
            var shop = GContext.container.Resolve<PlayerShopData>();
            shop.AddTurntableCoupon(tickets - shop.TurntableCoupon);
            Home.Press(home, "safearea/RightPanel/layout/btn_event", () => UnityEngine.Object.FindObjectOfType<FishingTurntablePanel>() != null);
            return UnityEngine.Object.FindObjectOfType<FishingTurntablePanel>();
        }
    }
}
