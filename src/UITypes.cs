/*
 * Keeps a string-keyed lookup of UIType objects and a fixed set of named UIType instances. Each
 * instance is built once from a name string and, for many, a second integer. SetTopmost lifts a
 * Transform above other UI by giving it an overriding Canvas, and it returns the sorting data it
 * replaced. The caller passes that array back in a later call with value false, which restores the
 * old layer and order or removes the added components.
 */
using System.Collections.Generic;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class UITypes
{
    /// <summary>
    /// Static initializers run in textual order, so this dictionary exists before any of the UIType
    /// properties below is built. No statement in this class adds entries; it is only read through
    /// GetUIType and the indexer.
    /// </summary>
    public static Dictionary<string, UIType> UITypesDic = new Dictionary<string, UIType>();

    /// <summary>
    /// This instance indexer forwards to the static lookup, so every UITypes instance reads the
    /// same shared dictionary and carries no state of its own.
    /// </summary>
    public UIType this[string key] => GetUIType(key);

    /// <summary>
    /// Reading UITypesDic first runs every static initializer in the class, so all the instances
    /// below already exist when the lookup happens. Dictionary indexer rules apply: an unknown key
    /// throws KeyNotFoundException and a null key throws ArgumentNullException, with no null
    /// result.
    /// </summary>
    public static UIType GetUIType(string key) => UITypesDic[key];

    /// <summary>
    /// 将指定节点置顶
    /// </summary>
    /// <param name="t">需要置顶的节点</param>
    /// <param name="value">是否置顶</param>
    /// <param name="order">调整层级</param>
    /// <param name="layerName">置顶的层级名称，默认为"Topmost"</param>
    /// <param name="topmostData">还原置顶操作需要用到的参数（如果不用还原可以不用考虑）</param>
    public static int[] SetTopmost(Transform t, bool value, int order = 0, string layerName = "Topmost",
        int[] topmostData = null)
    {
        // A null result here decides two things: whether raising adds a new Canvas, and whether
        // cancelling does anything at all.
        Canvas comp = t.gameObject.GetComponent<Canvas>();
        // The array starts as [0, 0]. Cancel calls never write to it, so every call with value
        // false returns [0, 0], and only the return of a raising call is worth keeping.
        int[] tempTopmostData = new int[2];

        if (value)
        {
            // An existing Canvas has its current layer ID and order saved for a later cancel. For
            // example, layer 3 with order 5 returns [3, 5], and passing that back with value false
            // puts them back.
            if (comp != null)
            {
                tempTopmostData[0] = comp.sortingLayerID;
                tempTopmostData[1] = comp.sortingOrder;
            }
            else
            {
                // A newly added Canvas is marked with -1 in both slots, so a cancel that receives
                // this array knows to remove it. The GraphicRaycaster is added alongside it so
                // graphics under the new nested Canvas still receive pointer raycasts.
                comp = t.gameObject.AddComponent<Canvas>();
                t.gameObject.AddComponent<GraphicRaycaster>();
                tempTopmostData[0] = -1;
                tempTopmostData[1] = -1;
            }

            // A nested Canvas uses its own sorting layer and order only when overrideSorting is
            // true; otherwise it inherits the parent's and would not rise above anything.
            comp.overrideSorting = true;
            comp.sortingLayerID = SortingLayer.NameToID(layerName);
            comp.sortingOrder = order;
        }
        // cancel
        else if (comp != null)
        {
            // A saved layer ID puts back the layer and order recorded by the raising call, and
            // overrideSorting is set true in this path. With no Canvas on the node, the whole
            // cancel branch is skipped.
            if (topmostData != null && topmostData[0] != -1)
            {
                comp.overrideSorting = true;
                comp.sortingLayerID = topmostData[0];
                comp.sortingOrder = topmostData[1];
            }
            else
            {
                // This runs when topmostData is null or holds the -1 marker. With null
                // topmostData, a Canvas that the node had before raising is removed too. The
                // raycaster is destroyed before the Canvas because GraphicRaycaster requires a
                // Canvas on the same object. Destroy takes effect at the end of the frame, so the
                // override stays in force until then.
                GameObject.Destroy(t.gameObject.GetComponent<GraphicRaycaster>());
                GameObject.Destroy(comp);
            }
        }

        return tempTopmostData;
    }

    /// <summary>
    /// Each get-only auto-property is initialized once, on the class's first use, and afterwards
    /// returns that same instance. The first argument is the name string passed to UIType. Where
    /// only one argument is given, the second value comes from the UIType constructor itself.
    /// </summary>
    public static UIType UIRoot { get; } = new UIType("UIRoot");
    public static UIType MessageDialog { get; } = new UIType("MessageDialog");
    /// <summary>
    /// FishingLoginPanel is one of three entries that pass -1; the others are
    /// HomeTargetBuffPopupPanel and HomeBuffPopupPanel.
    /// </summary>
    public static UIType FishingLoginPanel { get; } = new UIType("FishingLoginPanel", -1);

    /// <summary>
    /// This is the only name string here with a folder-style Prefabs/ prefix, which the property
    /// name leaves out.
    /// </summary>
    public static UIType DebugScreenBlocker { get; } = new UIType("Prefabs/DebugScreenBlocker");
    public static UIType NiceVibrationsView { get; } = new UIType("NiceVibrationsView");
    /// <summary>
    /// HomePanel is one of six entries that pass 80, alongside ToastPanel, CampPanel,
    /// FishingShopPanel, LackOfResourcePopupPanel and SurveyPanel. Most other explicit values in
    /// this class are 20.
    /// </summary>
    public static UIType HomePanel { get; } = new UIType("HomePanel", 80);

    public static UIType FishingRewardPanel { get; } = new UIType("FishingRewardPanel", 20);
    public static UIType AirdropRewardPanel { get; } = new UIType("AirdropRewardPanel");

    public static UIType
        FishingRewardInfoPopupPanel { get; } = new UIType("FishingRewardInfoPopupPanel", 20);

    public static UIType EventBankHeistOpponentPopupPanel { get; } = new UIType("EventBankHeistOpponentPopupPanel", 20);

    public static UIType EventGamePlayPanel { get; } = new UIType("EventGamePlayPanel");
    public static UIType CloudTransitionPanel { get; } = new UIType("CloudTransitionPanel");
    public static UIType DownLoadPopupPanel { get; } = new UIType("DownLoadPopupPanel");
    public static UIType EventIslandBombHeistPanel { get; } = new UIType("EventIslandBombHeistPanel", 20);
    public static UIType EventBankHeistPanel { get; } = new UIType("EventBankHeistPanel", 20);
    public static UIType EventBankHeistRewardPanel { get; } = new UIType("EventBankHeistRewardPanel", 20);
    public static UIType EventShowDownPanel { get; } = new UIType("EventShowDownPanel", 20);
    public static UIType EventShowDownPopupPanel { get; } = new UIType("EventShowDownPopupPanel", 20);
    public static UIType EventShowdownInfoPopupPanel { get; } = new UIType("EventShowdownInfoPopupPanel", 20);
    public static UIType EventShowDownRewardPopupPanel { get; } = new UIType("EventShowDownRewardPopupPanel", 20);
    public static UIType EventConvertedPopupPanel { get; } = new UIType("EventConvertedPopupPanel", 20);
    /// <summary>
    /// The property name and the string differ here, so every use of FishingPanel refers to
    /// FishingPanel_Advanced. Search by the string as well as the property when tracing which panel
    /// opens.
    /// </summary>
    public static UIType FishingPanel { get; } = new UIType("FishingPanel_Advanced", 20);
    public static UIType EventRewardPanel { get; } = new UIType("EventRewardPanel", 20);
    public static UIType DeBugPanel { get; } = new UIType("DeBugPanel", 20);
    public static UIType FishingMapPanel { get; } = new UIType("FishingMapPanel", 20);

    public static UIType FishCardReviewPopupPanel { get; } = new UIType("FishCardReviewPopupPanel", 20);
    /// <summary>
    /// Like FishingPanel, FishingRodPanel and FishingRodRewardPopupPanel map to names with an
    /// _Advanced suffix that their property names do not show.
    /// </summary>
    public static UIType FishingRodPanel { get; } = new UIType("FishingRodPanel_Advanced", 20);
    public static UIType FishingRodReviewPanel { get; } = new UIType("FishingRodReviewPanel", 20);
    public static UIType FishingReviewPanel { get; } = new UIType("FishingReviewPanel", 20);
    public static UIType FishingRodPeakPanel { get; } = new UIType("FishingRodPeakPanel", 20);
    public static UIType FishingRodRewardPopupPanel { get; } = new UIType("FishingRodRewardPopupPanel_Advanced", 20);
    public static UIType AppearancePanel { get; } = new UIType("AppearancePanel", 20);
    public static UIType MapRewardPopupPanel { get; } = new UIType("MapRewardPopupPanel", 20);

    public static UIType FishingDownLoadPopupPanel { get; } = new UIType("FishingDownLoadPopupPanel", 20);
    public static UIType ToastPanel { get; } = new UIType("ToastPanel", 80);
    public static UIType CampPanel { get; } = new UIType("CampPanel", 80);

    /// <summary>
    /// CampInfoPanel, CampSkyscraperPanel and CampSettlementPanel pass no second value, unlike
    /// CampPanel just above with 80.
    /// </summary>
    public static UIType CampInfoPanel { get; } = new UIType("CampInfoPanel");
    public static UIType CampSkyscraperPanel { get; } = new UIType("CampSkyscraperPanel");
    public static UIType CampSettlementPanel { get; } = new UIType("CampSettlementPanel");
    public static UIType UnlockNewMapPopupPanel { get; } = new UIType("UnlockNewMapPopupPanel", 20);
    public static UIType FishingAlbumPanel { get; } = new UIType("FishingAlbumPanel", 20);
    public static UIType FishingAlbumPopupPanel { get; } = new UIType("FishingAlbumPopupPanel", 20);
    public static UIType AlbumPictureReviewPopupPanel { get; } = new UIType("AlbumPictureReviewPopupPanel", 20);
    public static UIType AlbumExchangePopupPanel { get; } = new UIType("AlbumExchangePopupPanel", 20);
    public static UIType RewardPopupPanel { get; } = new UIType("RewardPopupPanel", 20);
    public static UIType SettingPopupPanel { get; } = new UIType("SettingPopupPanel", 20);
    public static UIType SelectlanguagePopupPanel { get; } = new UIType("SelectlanguagePopupPanel", 20);

    public static UIType DeleteAccountPopupPanel { get; } = new UIType("DeleteAccountPopupPanel", 20);
    public static UIType NoticePopupPanel { get; } = new UIType("NoticePopupPanel", 20);

    public static UIType BindAccountPopupPanel { get; } = new UIType("BindAccountPopupPanel", 20);
    public static UIType RedemptionCodePopupPanel { get; } = new UIType("RedemptionCodePopupPanel", 20);
    public static UIType FishingShopNoticePopupPanel { get; } = new UIType("FishingShopNoticePopupPanel", 20);

    public static UIType FishingMorePanel { get; } = new UIType("FishingMorePanel", 20);
    public static UIType PlayerHeadPopupPanel { get; } = new UIType("PlayerHeadPopupPanel", 20);
    public static UIType PlayerNamePopupPanel { get; } = new UIType("PlayerNamePopupPanel", 20);

    public static UIType AppraisePopupPanel { get; } = new UIType("AppraisePopupPanel", 20);
    /// <summary>
    /// The Washing, Potion, Pinball and Can event entries from here pass no second value, while
    /// most earlier event entries pass 20.
    /// </summary>
    public static UIType EventWashingPanel { get; } = new UIType("EventWashingPanel");
    public static UIType EventWashingInfoPopupPanel { get; } = new UIType("EventWashingInfoPopupPanel");
    public static UIType EventPotionPanel { get; } = new UIType("EventPotionPanel");
    public static UIType EventPotionInfoPopupPanel { get; } = new UIType("EventPotionInfoPopupPanel");
    public static UIType EventPotionRewardPopupPanel { get; } = new UIType("EventPotionRewardPopupPanel");

    public static UIType EventPotionRewardTips { get; } = new UIType("EventPotionRewardTips");
    public static UIType EventPinballPanel { get; } = new UIType("EventPinballPanel");
    public static UIType EventCanPanel { get; } = new UIType("EventCanPanel");
    /// <summary>
    /// The property is spelled EventCanInfoPannel, but its string is EventCanInfoPopupPanel, so the
    /// two names must be searched separately.
    /// </summary>
    public static UIType EventCanInfoPannel { get; } = new UIType("EventCanInfoPopupPanel");
    public static UIType EventCanRewardPopupPanel { get; } = new UIType("EventCanRewardPopupPanel");
    public static UIType FishingNoticePopupPanel { get; } = new UIType("FishingNoticePopupPanel", 20);
    public static UIType AdvertPanel { get; } = new UIType("AdvertPanel", 20);

    public static UIType FishingShopPanel { get; } = new UIType("FishingShopPanel", 80);
    public static UIType FishingTargetPopupPanel { get; } = new UIType("FishingTargetPopupPanel", 20);

    public static UIType LackOfResourcePopupPanel { get; } = new UIType("LackOfResourcePopupPanel", 80);
    public static UIType LackOfResourceConfirmPopupPanel { get; } = new UIType("LackOfResourceConfirmPopupPanel", 20);
    public static UIType LackOfLuresConfirmPopupPanel { get; } = new UIType("LackOfLuresConfirmPopupPanel", 20);
    public static UIType LackOfTicketPopupPanel { get; } = new UIType("LackOfTicketPopupPanel", 20);

    public static UIType EventRankPopupPanel { get; } = new UIType("EventRankPopupPanel", 20);
    public static UIType EventRankInfoPopupPanel { get; } = new UIType("EventRankInfoPopupPanel", 20);

    public static UIType PlayerGradePopupPanel { get; } = new UIType("PlayerGradePopupPanel", 20);
    public static UIType PlayerGradePanel { get; } = new UIType("PlayerGradePanel", 20);
    public static UIType PlayerGradeAquariumPanel { get; } = new UIType("PlayerGradeAquariumPanel", 20);
    public static UIType PlayerGradeAquariumInfoPanel { get; } = new UIType("PlayerGradeAquariumInfoPanel", 20);
    public static UIType PlayerGradeBenefitPopupPanel { get; } = new UIType("PlayerGradeBenefitPopupPanel", 20);
    public static UIType PlayerGradeBenefitInfoPopupPanel { get; } = new UIType("PlayerGradeBenefitInfoPopupPanel", 20);

    /// <summary>
    /// These three entries use lowercase, underscore-separated strings in a different style from
    /// the panel names, and their property names copy the strings exactly.
    /// </summary>
    public static UIType common_tips { get; } = new UIType("common_tips");
    public static UIType item_tips { get; } = new UIType("item_tips");
    public static UIType item_sanddig_tips { get; } = new UIType("item_sanddig_tips");

    public static UIType VipPopupPanel { get; } = new UIType("VipPopupPanel");
    public static UIType VipInfoPopupPanel { get; } = new UIType("VipInfoPopupPanel");
    public static UIType GiftPopupPanel_2 { get; } = new UIType("GiftPopupPanel_2");
    public static UIType GiftPopupPanel_3 { get; } = new UIType("GiftPopupPanel_3");
    public static UIType GiftPopupPanel_4 { get; } = new UIType("GiftPopupPanel_4");
    public static UIType MapPackPanel { get; } = new UIType("MapPackPanel");
    public static UIType GiftPopupPanel_6 { get; } = new UIType("GiftPopupPanel_6");
    public static UIType GiftPopupPanel_7 { get; } = new UIType("GiftPopupPanel_7");
    public static UIType GiftPopupPanel_8 { get; } = new UIType("GiftPopupPanel_8");
    public static UIType GiftPopupPanel_9 { get; } = new UIType("GiftPopupPanel_9");
    /// <summary>
    /// GiftPopupPanel_10 and GiftPopupPanel_11 are the only numbered gift entries that pass 20.
    /// MapPackPanel sits among the numbered run under its own name.
    /// </summary>
    public static UIType GiftPopupPanel_10 { get; } = new UIType("GiftPopupPanel_10", 20);
    public static UIType GiftPopupPanel_11 { get; } = new UIType("GiftPopupPanel_11", 20);

    public static UIType AdsPackPanel { get; } = new UIType("AdsPackPanel");
    /// <summary>
    /// The property names below these lines differ from their strings. AquariumGiftPopupPanel maps
    /// to a B-suffixed name, BlackFridayPopupPanel maps to the numbered GiftPopupPanel_13, and
    /// ChainPackPanel maps to a FestPack name.
    /// </summary>
    public static UIType AquariumGiftPopupPanel { get; } = new UIType("AquariumGiftPopupPanelB");
    public static UIType BlackFridayPopupPanel { get; } = new UIType("GiftPopupPanel_13");
    public static UIType ChainPackPanel { get; } = new UIType("FestPack_WinterSnowPanel");
    public static UIType EventAdvertPopupPanel { get; } = new UIType("EventAdvertPopupPanel", 20);

    public static UIType FishingTurntablePanel { get; } = new UIType("FishingTurntablePanel", 20);
    public static UIType TurntableRewardInfoPopupPanel { get; } = new UIType("TurntableRewardInfoPopupPanel", 20);
    public static UIType FishingTurntableInfoPopupPanel { get; } = new UIType("FishingTurntableInfoPopupPanel", 20);
    public static UIType TurntableRewardPopupPanel { get; } = new UIType("TurntableRewardPopupPanel");
    /// <summary>
    /// TurntableAdPopupPanel maps to EventTurntableAdvertPopupPanel, which adds an Event prefix and
    /// spells out Advert.
    /// </summary>
    public static UIType TurntableAdPopupPanel { get; } = new UIType("EventTurntableAdvertPopupPanel");
    public static UIType GiftBargainPopupPanel { get; } = new UIType("GiftBargainPopupPanel");
    public static UIType GiftBargainInfoPopupPanel { get; } = new UIType("GiftBargainInfoPopupPanel");
    public static UIType GiftPiggyBankPopupPanel { get; } = new UIType("GiftPiggyBankPopupPanel");
    public static UIType GiftPiggyBankInfoPopupPanel { get; } = new UIType("GiftPiggyBankInfoPopupPanel");

    public static UIType GiftRodSelectionPopupPanel { get; } = new UIType("GiftRodSelectionPopupPanel");
    /// <summary>
    /// GiftRodSelectionPopupPanel and GiftRodSelectePopupPanel are two separate keys that differ
    /// only in the word ending, so the wrong one opens a different panel.
    /// </summary>
    public static UIType GiftRodSelectePopupPanel { get; } = new UIType("GiftRodSelectePopupPanel");

    public static UIType GiftSelectionPanel { get; } = new UIType("GiftSelectionPopupPanel");
    /// <summary>
    /// GiftSelectionPanel and GiftSelectPackCustomizePanel map to GiftSelectionPopupPanel and
    /// GiftSelectePopupPanel, the same Selection and Selecte pairing as the rod entries above.
    /// </summary>
    public static UIType GiftSelectPackCustomizePanel { get; } = new UIType("GiftSelectePopupPanel");

    public static UIType FishingSocialPanel { get; } = new UIType("FishingSocialPanel", 20);

    //Club 社团
    public static UIType ClubCreatePopupPanel { get; } = new UIType("ClubCreatePopupPanel", 20);
    /// <summary>
    /// Every Club entry from ClubCreatePopupPanel through ClubChestPopupPanel passes 20, and so
    /// does EventReportPopupPanel at the end of the run.
    /// </summary>
    public static UIType ClubHeadPopupPanel { get; } = new UIType("ClubHeadPopupPanel", 20);
    public static UIType ClubApplyPopupPanel { get; } = new UIType("ClubApplyPopupPanel", 20);
    public static UIType ClubInfoPopupPanel { get; } = new UIType("ClubInfoPopupPanel", 20);
    public static UIType ClubQuitNoticePopupPanel { get; } = new UIType("ClubQuitNoticePopupPanel", 20);
    public static UIType ClubPromotePopupPanel { get; } = new UIType("ClubPromotePopupPanel", 20);
    public static UIType ClubPromoteNoticePopupPanel { get; } = new UIType("ClubPromoteNoticePopupPanel", 20);
    public static UIType ClubChooseHeirPopupPanel { get; } = new UIType("ClubChooseHeirPopupPanel", 20);
    public static UIType ClubRankPopupPanel { get; } = new UIType("ClubRankPopupPanel", 20);
    public static UIType ClubChestSettlementPanel { get; } = new UIType("ClubChestSettlementPanel", 20);
    public static UIType ClubChestPopupPanel { get; } = new UIType("ClubChestPopupPanel", 20);
    public static UIType EventReportPopupPanel { get; } = new UIType("EventReportPopupPanel", 20);


    public static UIType FishingLeaderboardPanel { get; } = new UIType("FishingLeaderboardPanel", 20);

    public static UIType FishingMailPopupPanel { get; } = new UIType("FishingMailPopupPanel", 20);
    public static UIType FishingMailInfoPopupPanel { get; } = new UIType("FishingMailInfoPopupPanel", 20);

    public static UIType FishingRankPanel { get; } = new UIType("FishingRankPanel", 20);

    public static UIType EventDailyTaskPopupPanel { get; } = new UIType("EventDailyTaskPopupPanel", 20);
    public static UIType EventSignupPopupPanel { get; } = new UIType("EventSignupPopupPanel", 20);

    /// <summary>
    /// The multi-line layout changes nothing; this is an ordinary get-only property with an
    /// initializer. The _2 suffix makes it a separate key from EventSignupPopupPanel.
    /// </summary>
    public static UIType EventSignupPopupPanel_2
    {
        get;
    } = new UIType("EventSignupPopupPanel_2",
        20);

    public static UIType FishingBoxPanel { get; } = new UIType("FishingBoxPanel", 20);
    public static UIType GuidancePanel { get; } = new UIType("GuidancePanel");
    public static UIType GuidancePopupPanel { get; } = new UIType("GuidancePopupPanel");//新手引导任务入口



    //礼包引导使用的UI
    public static UIType GiftNoticePanel { get; } = new UIType("GiftNoticePanel");


    /// <summary>
    /// This entry also maps to an _Advanced name, but unlike the other _Advanced entries it passes
    /// no second value.
    /// </summary>
    public static UIType FishingRodRewardSettlementPopupPanel
    {
        get;
    } = new UIType("FishingRodRewardSettlementPopupPanel_Advanced");

    /// <summary>
    /// The EventPartner strings mix the spellings Fishbowl and Fishingbowl, and the property names
    /// use neither, so copy each string exactly when adding a related entry.
    /// </summary>
    public static UIType EventPartnerPanel { get; } = new UIType("EventPartnerFishbowlPanel");
    public static UIType EventPartnerInfoPopupPanel { get; } = new UIType("EventPartnerFishingbowlInfoPopupPanel");
    public static UIType EventPartnerPopupPanel { get; } = new UIType("EventPartnerFishingbowlPopupPanel");

    public static UIType EventPartnerMatchNoticePanel
    {
        get;
    } = new UIType("EventPartnerMatchingNoticePopupPanel");

    /// <summary>
    /// This is another lowercase tips-style string, like common_tips, used for a partner entry.
    /// </summary>
    public static UIType EventPartnerTip { get; } = new UIType("event_partner_fishingbowl_tips");

    public static UIType EventPartnerInvitationPanel
    {
        get;
    } = new UIType("EventPartnerInvitePopupPanel");

    /// <summary>
    /// EventPartnerInvitedPanel maps to an Application name, while EventPartnerInvitationPanel
    /// above maps to an Invite name.
    /// </summary>
    public static UIType EventPartnerInvitedPanel
    {
        get;
    } = new UIType("EventPartnerApplicationPopupPanel");

    public static UIType NoticeConfirmPopupPanel
    {
        get;
    } = new UIType("NoticeConfirmPopupPanel");

    public static UIType HomeTargetBuffPopupPanel
    {
        // This is the second of the three entries that pass -1, next to HomeBuffPopupPanel.
        get;
    } = new UIType("HomeTargetBuffPopupPanel", -1);

    public static UIType HomeBuffPopupPanel { get; } = new UIType("HomeBuffPopupPanel", -1);

    public static UIType HomeGiftButtonPopupPanel
    {
        get;
    } = new UIType("HomeGiftButtonPopupPanel");

    public static UIType AirdropBetInfoPopupPanel
    {
        get;
    } = new UIType("AirdropBetInfoPopupPanel");

    public static UIType EventChallangeMatchingPopupPanel
    {
        // The Challange spelling is the same in the property and in the string, so the two match
        // here.
        get;
    } = new UIType("EventChallangeMatchingPopupPanel", 20);

    public static UIType EventChallangeInfoPopupPanel
    {
        get;
    } = new UIType("EventChallangeInfoPopupPanel", 20);

    public static UIType EventChallangeFacePopupPanel
    {
        get;
    } = new UIType("EventChallangeFacePopupPanel", 20);

    public static UIType EventChallangePanel { get; } = new UIType("EventChallangePanel", 20);

    public static UIType CommunityGuidancePanel
    {
        get;
    } = new UIType("CommunityGuidancePanel");

    public static UIType EventWinterShootingPanel
    {
        // In the Shooting entries from here, the property names say Shooting or ShootingRange,
        // while the strings say EventWinterShooting or FestPack_WinterShooting.
        get;
    } = new UIType("EventWinterShootingPanel");

    public static UIType ShootingChainPackPanel
    {
        get;
    } = new UIType("FestPack_WinterShootingPanel");

    public static UIType ShootingRangeFinalRewardPopup
    {
        get;
    } = new UIType("EventWinterShootingRewardPopupPanel");

    public static UIType ShootingRangeInfoPanel
    {
        get;
    } = new UIType("EventWinterShootingInfoPopupPanel");

    public static UIType ShootingNormalPackPanel
    {
        get;
    } = new UIType("FestPack_WinterShooting2Panel");

    public static UIType ShootingRangeTransitionPanel
    {
        get;
    } = new UIType("EventWinterShootingTransitionPanel");

    public static UIType EventBreakPanel
    {
        // The EventBreak properties all map to BreakDrill strings, both for the event panels and
        // for the FestPack entries.
        get;
    } = new UIType("EventBreakDrillPanel");

    public static UIType EventBreakTransitionPanel
    {
        get;
    } = new UIType("EventBreakDrillTransitionPanel");

    public static UIType EventBreakChainPackPanel
    {
        get;
    } = new UIType("FestPack_BreakDrillPanel");

    public static UIType EventBreakNormalPackPanel
    {
        get;
    } = new UIType("FestPack_BreakDrill2Panel");

    public static UIType EventBreakInfoPanel
    {
        get;
    } = new UIType("EventBreakDrillInfoPopupPanel");

    public static UIType EventBreakRewardPopupPanel
    {
        get;
    } = new UIType("EventBreakDrillRewardPopupPanel");

    public static UIType CommerceNoviceGiftPopupPanel
    {
        get;
    } = new UIType("CommerceNoviceGiftPopupPanel");

    public static UIType FishingShopSelectMapPopupPanel
    {
        get;
    } = new UIType("FishingShopSelectMapPopupPanel");

    public static UIType BattlePassPanel
    {
        get;
    } = new UIType("BattlePassPanel");

    public static UIType BattlePassActivePopupPanel
    {
        get;
    } = new UIType("BattlePassActivePopupPanel");

    public static UIType BattlePassBuyGradePopupPanel
    {
        get;
    } = new UIType("BattlePassBuyGradePopupPanel");

    public static UIType BattlePassBuyNoticePopupPanel
    {
        get;
    } = new UIType("BattlePassBuyNoticePopupPanel");

    public static UIType EventSandDigPanel
    {
        get;
    } = new UIType("EventSandDigPanel");

    public static UIType EventSandDigInfoPopupPanel
    {
        get;
    } = new UIType("EventSandDigInfoPopupPanel");

    public static UIType FishingBuffInfoPopupPanel
    {
        get;
    } = new UIType("FishingBuffInfoPopupPanel");

    public static UIType SurveyPopupPanel
    {
        // SurveyPopupPanel passes 20 and SurveyPanel passes 80, so the two survey entries differ
        // in their second value.
        get;
    } = new UIType("SurveyPopupPanel", 20);

    public static UIType SurveyPanel
    {
        get;
    } = new UIType("SurveyPanel", 80);

    public static UIType EventFishingDuelArea
    {
        // EventFishingDuelArea is the only FishingDuel entry with no second value; every other
        // duel entry below passes 20.
        get;
    } = new UIType("EventFishingDuelArea");

    public static UIType EventFishingDuelRewardPanel
    {
        get;
    } = new UIType("EventFishingDuelRewardPanel", 20);

    public static UIType EventFishingDuelPanel
    {
        get;
    } = new UIType("EventFishingDuelPanel", 20);

    public static UIType EventFishingDuelRankChangePopupPanel
    {
        get;
    } = new UIType("EventFishingDuelRankChangePopupPanel", 20);

    public static UIType EventFishingDuelRankPopupPanel
    {
        get;
    } = new UIType("EventFishingDuelRankPopupPanel", 20);

    public static UIType EventFishingDuelSettlementPanel
    {
        get;
    } = new UIType("EventFishingDuelSettlementPanel", 20);

    public static UIType EventFishingDuelRewardPopupPanel
    {
        get;
    } = new UIType("EventFishingDuelRewardPopupPanel", 20);

    public static UIType EventFishingduelShopPopupPanel
    {
        // The lowercase d in Fishingduel appears in both the property and the string, so the key
        // matches the property name as written.
        get;
    } = new UIType("EventFishingduelShopPopupPanel", 20);

    public static UIType EventFishingDuelBuffPopupPanel
    {
        get;
    } = new UIType("EventFishingDuelBuffPopupPanel", 20);

    //社交模块
    public static UIType FishingSocialInviteFriendsPopupPanel
    {
        get;
    } = new UIType("FishingSocialInviteFriendsPopupPanel", 20);

    public static UIType FishingSocialFriendSearchPanel
    {
        // FishingSocialFriendSearchPanel is the only entry in this social group that passes no
        // second value.
        get;
    } = new UIType("FishingSocialFriendSearchPanel");

    public static UIType FishingSocialInviteFriendsInfoPopupPanel
    {
        get;
    } = new UIType("FishingSocialInviteFriendsInfoPopupPanel", 20);

    //Club

    public static UIType SocialClubPlayerTips
    {
        // This entry maps to the lowercase player_tips string, in the same style as common_tips
        // and item_tips.
        get;
    } = new UIType("player_tips");

    public static UIType AquariumDetectPanel
    {
        // All entries from here to the end pass only the name string, so their second value comes
        // from the UIType constructor.
        get;
    } = new UIType("AquariumDetectPanel");

    public static UIType AquariumPanel
    {
        get;
    } = new UIType("AquariumPanel");

    public static UIType FishcardBenefitPopupPanel
    {
        get;
    } = new UIType("FishcardBenefitPopupPanel");

    public static UIType AquariumReportPopupPanel
    {
        get;
    } = new UIType("AquariumReportPopupPanel");

    public static UIType FishSellingPopupPanel
    {
        // FishSellingPopupPanel and SpeedupPopupPanel sit inside the Aquarium run but carry no
        // Aquarium prefix in either name.
        get;
    } = new UIType("FishSellingPopupPanel");

    public static UIType SpeedupPopupPanel
    {
        get;
    } = new UIType("SpeedupPopupPanel");

    public static UIType AquariumInfoPopupPanel
    {
        get;
    } = new UIType("AquariumInfoPopupPanel");

    public static UIType EventFishHuntingPanel
    {
        // EventFishHuntingPanel also sits among the Aquarium entries and follows their
        // single-argument form.
        get;
    } = new UIType("EventFishHuntingPanel");

    public static UIType AquariumCloudPanel
    {
        get;
    } = new UIType("AquariumCloudPanel");

    public static UIType AquariumUpdatePopupPanel
    {
        get;
    } = new UIType("AquariumUpdatePopupPanel");
}
