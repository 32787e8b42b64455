using System.Reflection;
using asap.core;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Fishing.Tests
{
    public class EventPackTests
    {
        /// <summary>
        /// The collecting target (event 310) is on for a new player: its bubble shows on the home panel,
        /// a caught fish brings a token, and the token that reaches the first tier (50 tokens) completes it,
        /// whose drop (50 gems) the reward pop-up shows; the bubble opens the target's panel, which
        /// shows the first tier's reward taken and the next tier's. (The session is shared: other tests' catches
        /// brought tokens too, fewer than the tier's, and the fish on the line may be a new player's scripted one,
        /// which brings none: a first catch takes it, then the tokens short of the tier but one come as an event's
        /// drop grants them, and the next catch brings the last.)
        /// </summary>
        [Fact]
        public void CaughtTokensCompleteTheCollectingTargetsFirstTier()
        {
            var home = Home.Panel();
            var events = GContext.container.Resolve<FishingEventData>();
            var player = GContext.container.Resolve<PlayerData>();
            Assert.True(home.transform.Find("safearea/MiddlePanel").gameObject.activeInHierarchy);
            Assert.Equal(3101, events.collectingTarget.TaskID);
            Catch(home);
            int required = events.collectingTarget.TokenRequired;
            int lacking = required - 1 - events.GetAllCollectingTarget();
            EngineLoop.NextFrame(() => GContext.container.Resolve<PlayerItemData>().AddItemCount(3101, lacking));
            Assert.True(Session.RunUntil(() => events.GetAllCollectingTarget() == required - 1), "the tokens were not granted");
            Assert.Equal(3101, events.collectingTarget.TaskID);
            int gems = player.diamond;
            Catch(Home.Panel());
            Assert.Equal(3102, events.collectingTarget.TaskID);
            Assert.Equal(required, events.GetAllCollectingTarget());
            Assert.Equal(gems + 50, player.diamond);
            Home.CloseReward(1005);
            home = Home.Panel();
            Assert.Equal("0/100", home.transform.Find("safearea/MiddlePanel/0/text_progress").GetComponent<TMP_Text>().text);

            Home.Press(home, "safearea/MiddlePanel/0", () => Object.FindObjectOfType<FishingTargetPopupPanel>() != null);
            var panel = Object.FindObjectOfType<FishingTargetPopupPanel>();
            Session.RunUntil(() => false, 5);
            // The bar's middle third is the second tier, 0 of its 100 tokens; the first tier's reward is taken.
            Assert.Equal(0.3f, panel.transform.Find("root/bg_bar/bar").GetComponent<Image>().fillAmount, 3);
            Assert.True(panel.transform.Find("root/bg_bar/layout_reward/reward1/received").gameObject.activeSelf);
            Home.Press(panel, "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.FishingTargetPopupPanel));
        }

        /// <summary>
        /// The rank event (event 311) is on for a new player: the home panel's rank button shows its time left; points
        /// that arrive (5 of the first target's 100, as a mini-game's drop grants them) are sent to the board, which the
        /// server's stand-in keeps (the player ranks first); the button opens the event's panel, whose bar shows the
        /// points toward the first target and whose board shows the player's row.
        /// </summary>
        [Fact]
        public void TheRankEventsPointsGoToItsBoardAndPanel()
        {
            var home = Home.Panel();
            var events = GContext.container.Resolve<FishingEventData>();
            var board = GContext.container.Resolve<LeadboardData>();
            Assert.True(home.btn_rank.gameObject.activeInHierarchy);
            Assert.NotEqual("", home.transform.Find("safearea/RightPanel/layout/btn_rank/text_time").GetComponent<TMP_Text>().text);
            // the points that other tests' games brought stay in the score
            int points = events.GetAllRankTarget() + 5;
            EngineLoop.NextFrame(() => GContext.container.Resolve<PlayerItemData>().AddItemCount(3102, 5));
            Assert.True(Session.RunUntil(() => board.GetMeRank() == 1), "the score was not ranked");
            Assert.Equal(points, events.GetAllRankTarget());

            Home.Press(home, "safearea/RightPanel/layout/btn_rank", () => Object.FindObjectOfType<EventRankPopupPanel>() != null);
            var panel = Object.FindObjectOfType<EventRankPopupPanel>();
            EventLeadboardItem mine = null;
            Assert.True(Session.RunUntil(() => (mine = System.Array.Find(panel.GetComponentsInChildren<EventLeadboardItem>(), row => row.data?.isMe == true)) != null), "no row of the player");
            Assert.Equal(1, mine.data.rank);
            Assert.True(Session.RunUntil(() => mine.data.value.count == points), "the board does not hold the points");
            Assert.Equal(points / 300f, panel.transform.Find("root/bar_layout/bg_bar/bar").GetComponent<Image>().fillAmount, 3);
            Home.Press(panel, "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.EventRankPopupPanel));
        }

        /// <summary>
        /// The 1A1 pack (event 312) is on for a new player: the home panel's gift button opens its panel, which shows the
        /// paid pack's reward (drop 1: 50 gems) at its store price and the free pack after it; the paid pack's buy comes
        /// back unpaid, so neither pack is taken, and the free one is refused while the paid one is not bought.
        /// </summary>
        [Fact]
        public void TheOneAndOnePackOffersItsPaidPackAndLocksTheFreeOne()
        {
            var home = Home.Panel();
            var events = GContext.container.Resolve<FishingEventData>();
            var player = GContext.container.Resolve<PlayerData>();
            Home.Press(home, "safearea/LeftPanel/layout/btn_gift10", () => Object.FindObjectOfType<GiftPopupPanel_10_sub>() != null);
            var panel = Object.FindObjectOfType<GiftPopupPanel_10_sub>();
            Session.RunUntil(() => false, 5);
            Assert.Equal("US$0.99", panel.transform.Find("gift1/Item/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>().text);
            Assert.Equal("x50", panel.transform.Find("gift1/Item/reward/item1").GetComponent<RewardItemNew>().text_num.text);
            Assert.True(panel.transform.Find("gift2/Item/btn_buy/btn_green/Ani_Container/p_text/lock").gameObject.activeSelf);
            int gems = player.diamond;

            Home.Press(panel, "gift1/Item/btn_buy/btn_green");
            Home.Press(panel, "gift2/Item/btn_buy/btn_green");
            Assert.Equal(0, events.Pack1A1Data.index);
            Assert.Equal(gems, player.diamond);
            Home.Press(panel, "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.GiftPopupPanel_10));
        }

        /// <summary>
        /// The rod selection pack (event 313): the home panel's button opens its offer, the pack's drop (50 gems) and the
        /// first of its rods (drop 3110: items 3103, 3109 and 3110, each rod 1) at its store price; the reward's button opens
        /// the three rods, and a tap on the second and the confirm make it the pack's rod. The buy comes back unpaid and the
        /// offer stays, unbought.
        /// </summary>
        [Fact]
        public void TheRodSelectionPackOffersItsRewardAndStaysUnbought()
        {
            var home = Home.Panel();
            var pack = GContext.container.Resolve<RodSelectionPackData>();
            Home.Press(home, "safearea/LeftPanel/layout/btn_gift_rodselection", () => Object.FindObjectOfType<GiftRodSelectionPopupPanel>() != null);
            var panel = Object.FindObjectOfType<GiftRodSelectionPopupPanel>();
            Session.RunUntil(() => false, 5);
            Assert.Equal("US$2.99", panel.transform.Find("root/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>().text);
            Assert.Equal("x50", panel.transform.Find("root/reward_4/gift1").GetComponent<RewardItemNew>().text_num.text);
            Assert.Equal(3103, panel.transform.Find("root/reward_4/gift2").GetComponentInChildren<RewardItemNew>().id);

            Home.Press(panel, "root/reward_4/gift1/btn_selection", () => Object.FindObjectOfType<GiftRodSelectePopupPanel>() != null);
            var picker = Object.FindObjectOfType<GiftRodSelectePopupPanel>();
            Session.RunUntil(() => false, 5);
            Touchscreen.Press(picker.transform.Find("root/Content/Item2").gameObject, new Vector2(540, 300));
            Touchscreen.Release();
            Home.Press(picker, "root/btn_confrim/btn_green", () => !UIManager.Instance.IsShowingUI(UITypes.GiftRodSelectePopupPanel));
            Assert.Equal(3109, pack.RodID);
            Assert.Equal(3109, panel.transform.Find("root/reward_4/gift2").GetComponentInChildren<RewardItemNew>().id);

            Home.Press(panel, "root/btn_buy/btn_green");
            Assert.Equal(0, pack.PurchaseCount);
            Assert.True(UIManager.Instance.IsShowingUI(UITypes.GiftRodSelectionPopupPanel));
            Home.Press(panel, "root/btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.GiftRodSelectionPopupPanel));
        }

        /// <summary>
        /// The custom selection pack (event 314): the home panel's button opens its three empty slots at the pack's store
        /// price; a slot's choice (the second of its drop: 1000 coins) is kept and shown, and the buy is refused until
        /// every slot is chosen.
        /// </summary>
        [Fact]
        public void TheCustomSelectionPackKeepsAChoiceAndWantsEverySlot()
        {
            var home = Home.Panel();
            var pack = GContext.container.Resolve<SelectionPackData>();
            Home.Press(home, "safearea/LeftPanel/layout/btn_gift_selection", () => Object.FindObjectOfType<GiftSelectionPackPanel>() != null);
            var panel = Object.FindObjectOfType<GiftSelectionPackPanel>();
            Session.RunUntil(() => false, 5);
            Assert.Equal("US$3.99", panel.transform.Find("root/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>().text);
            Assert.True(panel.transform.Find("root/reward_3/gift2/empty").gameObject.activeSelf);

            Home.Press(panel, "root/reward_3/gift2/empty", () => Object.FindObjectOfType<GiftSelectionPackCustomizePanel>() != null);
            var choice = Object.FindObjectOfType<GiftSelectionPackCustomizePanel>();
            Session.RunUntil(() => false, 5);
            choice.transform.Find("root/Content_item/Item2").GetComponent<Toggle>().isOn = true;
            Home.Press(choice, "root/btn_confrim/btn_green", () => !UIManager.Instance.IsShowingUI(UITypes.GiftSelectPackCustomizePanel));
            Assert.Equal(1, pack.Selections[1]);
            Assert.True(panel.transform.Find("root/reward_3/gift2/reward_1").gameObject.activeSelf);

            Home.Press(panel, "root/btn_buy/btn_green");
            Assert.Equal(0, pack.PurchaseCount);
            Home.Press(panel, "root/btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.GiftSelectionPanel));
        }

        /// <summary>
        /// The Black Friday coupon (event 315, tbeventcoupon row 3101: +50% for a day) is on for a new player: the home
        /// panel's coupon button opens it, and its claim takes the player to the shop's diamond tab, whose gem offer (100
        /// gems) shows the coupon's 150; the buy comes back unpaid, so the coupon stays for the next diamond buy.
        /// </summary>
        [Fact]
        public void TheBlackFridayCouponRaisesTheGemOfferAndStaysUnbought()
        {
            var home = Home.Panel();
            var coupon = GContext.container.Resolve<PlayerShopData>().CouponData;
            var player = GContext.container.Resolve<PlayerData>();
            Assert.True(coupon.IsActive);
            Home.Press(home, "safearea/RightPanel/layout/btn_blackfriday/btn", () => Object.FindObjectOfType<BlackFridayCouponPopupPanel>() != null);
            var panel = Object.FindObjectOfType<BlackFridayCouponPopupPanel>();
            Home.Press(panel, "btnClaim", () => Object.FindObjectOfType<DiamondShopSlot>()?.gameObject.activeInHierarchy == true);
            var slot = Object.FindObjectOfType<DiamondShopSlot>();
            Session.RunUntil(() => false, 5);
            Assert.True(slot.transform.Find("position/friday").gameObject.activeSelf);
            Assert.Equal("150", slot.transform.Find("position/friday/text_num1").GetComponent<TMP_Text>().text);
            int gems = player.diamond;

            Home.Press(slot, "position/btn_purchase/btn_green");
            Assert.Equal(gems, player.diamond);
            Assert.True(coupon.IsActive);
            Home.Press(Object.FindObjectOfType<FishingShopPanel>(), "root/btn_close", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
        }

        /// <summary>
        /// The 1A2 rod pack (event 316) is on for a new player: the home panel's gift button opens its three packs at
        /// their store prices, the first showing the player's best rod of the pack's choice (item 3103 in place of the
        /// code's placeholder 330040000) and 50 gems; the first pack's buy comes back unpaid, and a later pack is
        /// refused while the first is not bought.
        /// </summary>
        [Fact]
        public void TheOneAndTwoPackShowsItsRodAndOffersItsPacksInTurn()
        {
            var home = Home.Panel();
            var events = GContext.container.Resolve<FishingEventData>();
            Home.Press(home, "safearea/LeftPanel/layout/btn_gift11", () => Object.FindObjectOfType<GiftPopupPanel_11_sub>() != null);
            var panel = Object.FindObjectOfType<GiftPopupPanel_11_sub>();
            Session.RunUntil(() => false, 5);
            Assert.Equal(3103, panel.transform.Find("gift2/Item/reward/item1").GetComponent<RewardItemNew>().id);
            Assert.Equal("x50", panel.transform.Find("gift2/Item/reward/item2").GetComponent<RewardItemNew>().text_num.text);
            Assert.Equal("US$1.99", panel.transform.Find("gift2/Item/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>().text);
            Assert.True(panel.transform.Find("gift3/Item/btn_buy/btn_green/Ani_Container/p_text/lock").gameObject.activeSelf);

            Home.Press(panel, "gift2/Item/btn_buy/btn_green");
            Home.Press(panel, "gift3/Item/btn_buy/btn_green");
            Assert.Equal(0, events.Pack1A2Data.index);
            Home.Press(panel, "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.GiftPopupPanel_11));
        }

        /// <summary>
        /// The winter chain pack (event 317) is on for a new player: the home panel's entrance opens its six packs, taken
        /// in turn; the first is free, and its claim grants its gems and tokens (the bar's 5 of 10) and moves the chain on;
        /// the next pack, paid, shows its price and its buy comes back unpaid, so the chain stays.
        /// </summary>
        [Fact]
        public void TheChainPacksFreePackIsClaimedAndTheNextStaysUnpaid()
        {
            var home = Home.Panel();
            var chain = GContext.container.Resolve<FishingEventData>().ThanksGivingPackData;
            var player = GContext.container.Resolve<PlayerData>();
            Home.Press(home, "safearea/RightPanel/layout/btn_wintersnow/btn", () => Object.FindObjectOfType<ThanksGivingPopupPanel>() != null);
            var panel = Object.FindObjectOfType<ThanksGivingPopupPanel>();
            Session.RunUntil(() => false, 5);
            Assert.Equal(0, chain.ChainProgress);
            int gems = player.diamond;

            Home.Press(panel, "root/content/slot1/Item/btn_buy/btn_green", () => player.diamond == gems + 20);
            Assert.Equal(1, chain.ChainProgress);
            Assert.Equal(5, chain.TokenProgress);
            Home.CloseReward(1005);
            Session.RunUntil(() => false, 30);
            Assert.Equal("5/10", panel.transform.Find("textProgress").GetComponent<TMP_Text>().text);
            Assert.Equal("US$1.99", panel.transform.Find("root/content/slot2/Item/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>().text);
            Home.Press(panel, "root/content/slot2/Item/btn_buy/btn_green");
            Assert.Equal(1, chain.ChainProgress);
            Home.Press(panel, "btnClose", () => !UIManager.Instance.IsShowingUI(UITypes.ChainPackPanel));
        }

        /// <summary>
        /// The battle pass's claims: once the player's pass exp (item 7003, as the pass's tasks grant it) reaches level
        /// 2, the pass's claim-all button takes the free rewards of levels 1 and 2 (drop 1 each: 100 gems), which the
        /// reward pop-up shows, and the rows show them taken.
        /// </summary>
        [Fact]
        public void TheBattlePassClaimsTheRewardsOfTheLevelsReached()
        {
            var home = Home.Panel();
            var pass = GContext.container.Resolve<BattlePassDataProvider>();
            var player = GContext.container.Resolve<PlayerData>();
            EngineLoop.NextFrame(() => GContext.container.Resolve<PlayerItemData>().AddItemCount(7003, 100));
            Assert.True(Session.RunUntil(() => pass.GetBPCurLevel == 2), "the pass did not reach level 2");
            Home.Press(home, "safearea/RightPanel/layout/btn_battlePass", () => Object.FindObjectOfType<BattlePassRecordPanel>() != null);
            var record = Object.FindObjectOfType<BattlePassRecordPanel>();
            int gems = player.diamond;

            Home.Press(record, "getall/btn_GetAllReward", () => player.diamond == gems + 100);
            Assert.Equal(0, pass.GetAllToGetRewardCount());
            Home.CloseReward(1005);
            Session.RunUntil(() => false, 5);
            Assert.True(record.gameObject.activeInHierarchy);
            var rows = System.Array.FindAll(record.GetComponentsInChildren<BPRewardBar>(), bar => bar.data <= 2);
            Assert.Equal(2, rows.Length);
            Assert.All(rows, bar => Assert.True(bar.transform.Find("gift1/position/reward/received").gameObject.activeSelf));
            Home.Press(Object.FindObjectOfType<BattlePassPanel>(), "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.BattlePassPanel));
            // The session is shared: the other tests meet a new player's pass again.
            var data = pass.Data.BattlePassRecord;
            data.Level = 1;
            data.Exp = 0;
            data.NormalRewardGet.Clear();
        }

        /// <summary>
        /// The monthly sign-in (event 9) is open for a new player: the more menu's sign-in button opens the daily week
        /// (tbdailysign: 20 gems a day); the first day's claim grants its drop, shown in the reward pop-up, and the day
        /// shows taken; a second claim today is refused.
        /// </summary>
        [Fact]
        public void TheMonthlySignInGivesTheFirstDaysReward()
        {
            Home.Panel();
            var player = GContext.container.Resolve<PlayerData>();
            var signIn = GContext.container.Resolve<SigninData>();
            Session.Run(async () => await UIManager.Instance.GetUIAsync(UITypes.FishingMorePanel));
            var more = Home.Shown<FishingMorePanel>();
            Home.Press(more, "bg/resource/btn_signin", () => Object.FindObjectOfType<DailySignupPopupPanel>() != null);
            var panel = Object.FindObjectOfType<DailySignupPopupPanel>();
            Session.RunUntil(() => false, 5);
            Assert.Equal("x20", panel.transform.Find("root/day1/item").GetComponent<RewardItemNew>().text_num.text);
            int gems = player.diamond;

            Home.Press(panel, "root/day1", () => player.diamond == gems + 20);
            Assert.Equal(1, signIn.dailySignEvent.index);
            Assert.True(panel.transform.Find("root/day1/received").gameObject.activeSelf);
            Home.CloseReward(1005);
            Home.Press(panel, "root/day2");
            Assert.Equal(gems + 20, player.diamond);
            Home.Press(panel, "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.EventSignupPopupPanel_2));
            Home.Press(more, "Mask", () => !UIManager.Instance.IsShowingUI(UITypes.FishingMorePanel));
        }

        /// <summary>
        /// The piggy bank (event 318, pack type 2; tbspecialpack row 3103) starts when its fish is caught (item 3105 of
        /// sub-type 22; tbglobalconfig's CommercialFishParam 0 rolls it for no catch, so the test takes it from the fixed fish
        /// list, as a new player's catch of it): the catch's panel tells of the bank, and its button leads home, where the
        /// bank's pop-up follows with its first 100 coins, buyable at its store price; the buy comes back unpaid and the bank
        /// stays. A later catch fills the bank by its fish's 10, which the home panel's bank button opens to show.
        /// </summary>
        [Fact]
        public void APiggyBankFishStartsTheBankThatCatchesFill()
        {
            Home.Panel();
            var bank = GContext.container.Resolve<PiggyBankPackData>();
            Assert.Equal(318, bank.CurrentEventID);
            Assert.False(bank.IsPackActivated);
            CatchGameTests.Catch(3105);
            Assert.True(Session.RunUntil(() => bank.IsPackActivated), "the catch did not start the bank");
            var reward = Object.FindObjectOfType<FishingRewardPanel>();
            Home.Press(reward, "root_target/reward/btn_play/btn_green", () => Object.FindObjectOfType<GiftPiggyBankPopupPanel>() != null);
            var panel = Object.FindObjectOfType<GiftPiggyBankPopupPanel>();
            Session.RunUntil(() => false, 5);
            Assert.Equal("100", panel.transform.Find("root/bubble_full/resin1/text_num").GetComponent<TMP_Text>().text);
            Assert.Equal("US$4.99", panel.transform.Find("root/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>().text);

            Home.Press(panel, "root/btn_buy/btn_green");
            Assert.Equal(0, bank.PurchaseCount);
            Assert.Equal(100, bank.Progress);
            Home.Press(panel, "root/btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.GiftPiggyBankPopupPanel));

            Catch(Home.Panel());
            Assert.Equal(110, bank.Progress);
            Home.Press(Home.Panel(), "safearea/LeftPanel/layout/btn_gift_piggybank", () => Object.FindObjectOfType<GiftPiggyBankPopupPanel>() != null);
            panel = Object.FindObjectOfType<GiftPiggyBankPopupPanel>();
            Session.RunUntil(() => false, 5);
            Assert.Equal("110", panel.transform.Find("root/bubble_full/resin1/text_num").GetComponent<TMP_Text>().text);
            Assert.Equal(0.11f, panel.transform.Find("root/bg_bar/bar").GetComponent<Image>().fillAmount, 3);
            Home.Press(panel, "root/btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.GiftPiggyBankPopupPanel));
        }

        /// <summary>
        /// The "choose one of three" pack (event 319, pack type 1) is on for a new player: the home panel's gift button
        /// opens its pack (tbpack 3101: 50 gems) at its store price, one buy of one left; the buy comes back unpaid and the
        /// offer stays, unbought.
        /// </summary>
        [Fact]
        public void TheChooseOneOfThreePackOffersItsPackAndStaysUnbought()
        {
            var home = Home.Panel();
            var pack = GContext.container.Resolve<EventPackData>();
            Assert.Equal(319, pack.CurrentEventID);
            Home.Press(home, "safearea/LeftPanel/layout/btn_gift9", () => Object.FindObjectOfType<GiftPopupPanel_9>() != null);
            var panel = Object.FindObjectOfType<GiftPopupPanel_9>();
            Session.RunUntil(() => false, 5);
            Assert.Equal("US$0.99", panel.transform.Find("root/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>().text);
            Assert.Equal("x50", panel.transform.Find("root/reward_3/gift1").GetComponent<RewardItemNew>().text_num.text);

            Home.Press(panel, "root/btn_buy/btn_green");
            Assert.Equal(0, pack.PurchaseCount);
            Assert.True(UIManager.Instance.IsShowingUI(UITypes.GiftPopupPanel_9));
            Home.Press(panel, "root/btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.GiftPopupPanel_9));
        }

        /// <summary>
        /// The collecting target's pack (tbcollectingtargetinit's TriggerPackID: tbeventpackmanager 3108, tbpack 3101): the
        /// home panel's target gift button opens it at its store price; the buy comes back unpaid, so no pack is counted.
        /// </summary>
        [Fact]
        public void TheCollectingTargetsPackIsOfferedAndStaysUnbought()
        {
            var home = Home.Panel();
            var events = GContext.container.Resolve<FishingEventData>();
            Home.Press(home, "safearea/LeftPanel/layout/btn_gift7", () => Object.FindObjectOfType<GiftPopupPanel_7>() != null);
            var panel = Object.FindObjectOfType<GiftPopupPanel_7>();
            Session.RunUntil(() => false, 5);
            Assert.Equal("US$0.99", panel.transform.Find("root/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>().text);
            Assert.Equal("x50", panel.transform.Find("root/reward_3/gift1").GetComponent<RewardItemNew>().text_num.text);

            Home.Press(panel, "root/btn_buy/btn_green");
            Assert.Equal(0, events.GetCollectingTargetCount());
            Home.Press(panel, "root/btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.GiftPopupPanel_7));
        }

        /// <summary>
        /// The bargain (event 3110, pack type 3; tbspecialpack row 3104) starts when its fish is caught (item 3107 of sub-type
        /// 21, from the fixed fish list as the piggy bank's): the catch's panel leads home and the bargain's pop-up follows with
        /// its first 10 tokens toward the next discount's 1000 and its pack (50 gems) at the undiscounted price; the buy comes
        /// back unpaid; the home panel's bargain button opens it again.
        /// </summary>
        [Fact]
        public void ABargainFishStartsTheBargainOffer()
        {
            Home.Panel();
            var bargain = GContext.container.Resolve<BargainPackData>();
            Assert.Equal(3110, bargain.CurrentEventID);
            CatchGameTests.Catch(3107);
            Assert.True(Session.RunUntil(() => bargain.IsPackActivated), "the catch did not start the bargain");
            var reward = Object.FindObjectOfType<FishingRewardPanel>();
            Home.Press(reward, "root_target/reward/btn_play/btn_green", () => Object.FindObjectOfType<GiftBargainPopupPanel>() != null);
            var panel = Object.FindObjectOfType<GiftBargainPopupPanel>();
            Session.RunUntil(() => false, 5);
            Assert.Equal("10/1000", panel.transform.Find("root/bg_bar/text_progress").GetComponent<TMP_Text>().text);
            Assert.Equal("US$9.99", panel.transform.Find("root/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>().text);
            Assert.Equal("x50", panel.transform.Find("root/reward/gift1").GetComponent<RewardItemNew>().text_num.text);

            Home.Press(panel, "root/btn_buy/btn_green");
            Assert.Equal(0, bargain.PurchaseCount);
            Home.Press(panel, "root/btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.GiftBargainPopupPanel));
            Home.Press(Home.Panel(), "safearea/LeftPanel/layout/btn_gift_bargain", () => Object.FindObjectOfType<GiftBargainPopupPanel>() != null);
            Home.Press(Object.FindObjectOfType<GiftBargainPopupPanel>(), "root/btn_close", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel)
                && !UIManager.Instance.IsShowingUI(UITypes.GiftBargainPopupPanel));
        }

        /// <summary>A fish caught from the home panel's play button (the draw button held until the catch), then back home.</summary>
        private static void Catch(HomePanel home)
        {
            Home.Press(home, "DownMiddlePanel/btn_play", () => FishingPanel_Advanced.Instance?.drawButton?.gameObject.activeInHierarchy == true);
            Touchscreen.Press(FishingPanel_Advanced.Instance.drawButton.gameObject, new Vector2(540, 300));
            Assert.True(Session.RunUntil(() => UIManager.Instance.IsShowingUI(UITypes.FishingRewardPanel)), "no catch");
            Touchscreen.Release();
            var reward = Object.FindObjectOfType<FishingRewardPanel>();
            Session.RunUntil(() => false, 10);
            var play = (Button)typeof(FishingRewardPanel).GetField("playButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(reward);
            EngineLoop.NextFrame(() => play.onClick.Invoke());
            Assert.True(Session.RunUntil(() => UIManager.Instance.IsShowingUI(UITypes.HomePanel)), "not back home");
        }
    }
}
