/*
 * Hosts the reward popup and its sub-views, choosing one by the reward type it is asked to show.
 * Awake finds the sub-views and nine item slots, creates a RewardPopupData whose
 * TaskCompletionSource is completed with true in OnDestroy, and answers each published
 * RewardPopupData by filling in isShow and that same TaskCompletionSource, so a publisher can
 * learn whether the panel is enabled and await its destruction. ShowPanel hides every sub-view
 * through Init, splits items whose exchange chain holds several positive entries into one item per
 * entry, sets or hides the info text, runs the guide check and then starts the matching sub-view.
 */
using cfg;
using game;
using GameCore;
using System.Collections.Generic;
using System.Threading.Tasks;
using UniRx;
using UnityEngine;
using asap.core;
using UnityEngine.UI;
using System;
/// <summary>
/// 奖励弹窗
/// </summary>
public class RewardPopupData
{
    public string panelName;
    /// <summary>
    /// Filled by RewardPopupPanel with its enabled flag when this object is published.
    /// </summary>
    public bool isShow;
    /// <summary>
    /// Shared with every published RewardPopupData; it completes with true when the panel is
    /// destroyed.
    /// </summary>
    public TaskCompletionSource<bool> tcs;
}
public class RewardPopupPanel : MonoBehaviour
{
    private CanvasGroup canvasGroup;
    public RewardNormal reward;
    public RewardNormal1 reward1;
    public TMPro.TMP_Text txt_rewardInfo;
    public RewardFishBox rewardFishBox;
    public RewardFishBoxOpen rewardFishBoxOpen;
    public RewardBox rewardBox1;
    public RewardAlbumComplete rewardAlbumComplete;
    public RewardAlbumAllComplete rewardAlbumAllComplete;
    public FeaturesUnlock featuresUnlock;
    public BenefitUpgrade benefitUpgrade;
    public RewardFishCardUpgrade rewardFishCardUpgrade;

    /// <summary>
    /// The first nine children of reward_group, handed to the album-complete views.
    /// </summary>
    private List<RewardItemNew> rewardItems;
    private Transform reward_group;


    private RewardPopupData rewardPopupData;

    private IDisposable disposable;



    private void Awake()
    {
        reward_group = transform.Find("reward_group");
        rewardItems = new List<RewardItemNew>();
        // reward_group must have at least nine children, or GetChild throws.
        for (int i = 0; i < 9; i++)
        {
            rewardItems.Add(reward_group.GetChild(i).GetComponent<RewardItemNew>());
        }
        rewardPopupData = new RewardPopupData();
        rewardPopupData.tcs = new TaskCompletionSource<bool>();
        canvasGroup = GetComponent<CanvasGroup>();
        reward = transform.Find("reward").GetComponent<RewardNormal>();
        reward1 = transform.Find("reward_1").GetComponent<RewardNormal1>();
        txt_rewardInfo = transform.Find("reward/receive/text_info").GetComponent<TMPro.TMP_Text>();
        rewardBox1 = transform.Find("reward_box1").GetComponent<RewardBox>();
        rewardFishBox = transform.Find("reward_box").GetComponent<RewardFishBox>();
        rewardFishBoxOpen = transform.Find("reward_box_open").GetComponent<RewardFishBoxOpen>();
        rewardAlbumComplete = transform.Find("album_complete").GetComponent<RewardAlbumComplete>();
        rewardAlbumAllComplete = transform.Find("album_all_complete").GetComponent<RewardAlbumAllComplete>();
        featuresUnlock = transform.Find("features_unlock").GetComponent<FeaturesUnlock>();
        benefitUpgrade = transform.Find("Benefit_upgrade").GetComponent<BenefitUpgrade>();
        rewardFishCardUpgrade = transform.Find("reward_fishcard_upgrade").GetComponent<RewardFishCardUpgrade>();
        // Subscribed in Awake and disposed only in OnDestroy, so requests are answered while the
        // panel is disabled too, with isShow false.
        disposable = GContext.OnEvent<RewardPopupData>().Subscribe(OnRewardPopupData);

    }

    private void OnRewardPopupData(RewardPopupData data)
    {
        data.isShow = enabled;
        data.tcs = rewardPopupData.tcs;
    }


    void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        // Alpha is 1 only when DeBugPanel.isShow is true, else 0, while raycasts stay blocked in
        // both cases.
        canvasGroup.alpha = DeBugPanel.isShow ? 1 : 0;
        canvasGroup.blocksRaycasts = true;
        reward.gameObject.SetActive(false);
        reward1.gameObject.SetActive(false);
        rewardFishBox.gameObject.SetActive(false);
        rewardFishBoxOpen.gameObject.SetActive(false);
        rewardBox1.gameObject.SetActive(false);
        rewardAlbumComplete.gameObject.SetActive(false);
        rewardAlbumAllComplete.gameObject.SetActive(false);
        featuresUnlock.gameObject.SetActive(false);
        benefitUpgrade.gameObject.SetActive(false);
        rewardFishCardUpgrade.gameObject.SetActive(false);
    }

    /// <summary>
    /// Follows nextExchangeItemData links and returns the first entry with exchangeCount above 0,
    /// or null at the end: with exchangeCount in brackets, A(0) then B(2) then C(0) then D(1)
    /// returns B.
    /// </summary>
    private GameCore.ExchangeItemData GetExchangeItemData(GameCore.ExchangeItemData exchangeItemData)
    {
        if (exchangeItemData == null)
        {
            return null;
        }
        if (exchangeItemData.exchangeCount > 0)
        {
            return exchangeItemData;
        }
        return GetExchangeItemData(exchangeItemData.nextExchangeItemData);
    }


    public void ShowPanel(ShowData showData,string textKey)
    {
        Init();

        List<ItemData> lstItemData = null;
        if (showData.itemDatas != null)
        {
            // Copied so inserting split items does not change the list held by showData.
            lstItemData = new List<ItemData>(showData.itemDatas);
            for (int i = 0; i < lstItemData.Count; i++)
            {
                var data = lstItemData[i];
                var exchangeItemData = GetExchangeItemData(data.exchangeItemData);
                data.exchangeItemData = exchangeItemData;
                // The chain is cut after the first positive entry; a later positive entry goes
                // onto a new copy of the item inserted right after it, which the loop visits next
                // and splits again. A chain B(2) then C(0) then D(1) thus becomes one item with B
                // and one with D.
                if (exchangeItemData!=null)
                {
                    var itemData = GetExchangeItemData(exchangeItemData.nextExchangeItemData);
                    exchangeItemData.nextExchangeItemData = null;
                    if (itemData != null)
                    {
                        ItemData newItemData = new ItemData();
                        newItemData.id = data.id;
                        newItemData.curCount = data.curCount;
                        newItemData.count = data.count;
                        newItemData.exchangeItemData = itemData;
                        lstItemData.Insert(i + 1, newItemData);
                    }
                }

            }
        }


        // An empty or null key hides the info text.
        if (!string.IsNullOrEmpty(textKey))
        {
            txt_rewardInfo.gameObject.SetActive(true);
            txt_rewardInfo.text = LocalizationMgr.GetFormatTextValue(textKey);
        }
        else
        {
            txt_rewardInfo.gameObject.SetActive(false);
        }



        GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide("RewardPopupPanel");

        // Any rewardType not listed leaves every sub-view hidden, as Init left them.
        switch (showData.rewardType)
        {
            case RewardType.NormalOneRestore:
                reward1.gameObject.SetActive(true);
                reward1.InitRestore(lstItemData);
                break;
            case RewardType.NormalOne:
                reward1.gameObject.SetActive(true);
                reward1.InitAsync(lstItemData);
                break;
            case RewardType.NormalRestore:
                reward.gameObject.SetActive(true);
                reward.InitRestore(lstItemData);
                break;
            case RewardType.Normal:
                reward.gameObject.SetActive(true);
                reward.InitAsync(lstItemData);
                break;
            case RewardType.FishBox:
                rewardFishBox.gameObject.SetActive(true);
                rewardFishBox.InitAsync(lstItemData);
                break;
            case RewardType.FishBoxOpen:
                rewardFishBoxOpen.gameObject.SetActive(true);
                rewardFishBoxOpen.Init();
                break;
            case RewardType.NewRod:
                ShowFishingReviewPanel(lstItemData);
                break;
            case RewardType.CardHolder:
                // Uses showData.itemDataGifts rather than the flattened list.
                rewardBox1.itemDataGifts = showData.itemDataGifts;

                rewardBox1.Show();
                break;
            case RewardType.CollectionAlbum:
                // An id of 0 selects the all-complete view; any other id is passed to the single
                // album view.
                if (showData.id == 0)
                {
                    rewardAlbumAllComplete.gameObject.SetActive(true);
                    rewardAlbumAllComplete.itemDatas = lstItemData;
                    rewardAlbumAllComplete.Show(rewardItems);
                }
                else
                {
                    rewardAlbumComplete.gameObject.SetActive(true);
                    rewardAlbumComplete.itemDatas = lstItemData;
                    rewardAlbumComplete.Show(showData.id, rewardItems);
                }
                break;
            case RewardType.FeaturesUnlock:
                featuresUnlock.id = showData.id;
                featuresUnlock.gameObject.SetActive(true);
                break;
            case RewardType.BenefitUpgrade:
                // Takes the first element of the original showData.itemDatas, not of the flattened
                // copy.
                benefitUpgrade.itemData = showData.itemDatas[0];
                benefitUpgrade.gameObject.SetActive(true);
                break;
            case RewardType.FishCardUpgrade:
                rewardFishCardUpgrade.InitAsync(showData.id);
                break;
        }

    }

    /// <summary>
    /// Loads FishingReviewPanel through UIManager and passes it the list; ShowPanel does not wait
    /// for this.
    /// </summary>
    private async void ShowFishingReviewPanel(List<ItemData> itemDatas)
    {
        var fishRodPanel = await UIManager.Instance.ShowUILoad(UITypes.FishingReviewPanel);
        fishRodPanel.GetComponent<FishingReviewPanel>().ShowNewRod(itemDatas);

    }

    /// <summary>
    /// Completing tcs here releases anyone awaiting it through a published RewardPopupData.
    /// </summary>
    private void OnDestroy()
    {
        GContext.Publish(new FishingTurnTableContinueMultiDraw());
        disposable?.Dispose();
        disposable = null;
        rewardPopupData.tcs.SetResult(true);
    }

}
