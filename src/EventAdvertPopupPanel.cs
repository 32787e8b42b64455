/*
 * Popup for the VIP advert pack. It shows the pack's reward items and either a refresh countdown
 * or a claim button. It grants the drop reward after a finished rewarded ad, or straight away when
 * the player's VIP ID reaches the config's VipFree. Init runs on Start and again on each
 * VIPAdPackDataEvent: it closes the panel when the pack is not open, fills the reward slots, and
 * calls StartTimer, which chooses the countdown or claim state through SetState. The ad flow holds
 * at most one AdsResult subscription in ads, with _curOpenAdType naming the ad being awaited.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using GameCore;
using cfg;
using Random = UnityEngine.Random;
using asap;
using asap.core;
using DG.Tweening;
using UniRx;
using DG.Tweening.Plugins.Core.PathCore;
using game;

public class EventAdvertPopupPanel : BasePanel
{
    private Tables _tables;
    private PlayerShopData shopData;
    private PlayerData playerData;
    private Button btn_close;
    private Button btn_watch;
    private AdConfig adConfig;
    private tips_reward_item rewardItem1;
    private tips_reward_item rewardItem2;
    private GameObject text_info;
    private TMP_Text text_vip;
    private TMP_Text p_text;
    private TMP_Text text_free;
    private TMP_Text text_time;
    private GameObject refresh;

    private Timer timer;

    private void Awake()
    {
        _tables = GContext.container.Resolve<Tables>();
        shopData = GContext.container.Resolve<PlayerShopData>();
        playerData = GContext.container.Resolve<PlayerData>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_watch = transform.Find("root/btn_watch/btn_green").GetComponent<Button>();
        rewardItem1 = transform.Find("root/reward_1").GetComponent<tips_reward_item>();
        rewardItem2 = transform.Find("root/reward_2").GetComponent<tips_reward_item>();
        text_info = transform.Find("root/text_info").gameObject;
        text_vip = transform.Find("root/text_vip").GetComponent<TMP_Text>();
        p_text = transform.Find("root/btn_watch/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
        text_free = transform.Find("root/btn_watch/btn_green/Ani_Container/text_free").GetComponent<TMP_Text>();
        refresh = transform.Find("root/refresh").gameObject;
        text_time = transform.Find("root/refresh/text_time").GetComponent<TMP_Text>();
    }

    protected override void Start()
    {
        oldPanelName = panelName;
        base.Start();
        // Each VIPAdPackDataEvent rebuilds the whole panel through Init, timer included.
        GContext.OnEvent<VIPAdPackDataEvent>().Subscribe(_ => { Init(); }).AddTo(disposables);
        btn_close.onClick.AddListener(OnClickClose);
        btn_watch.onClick.AddListener(OnClickGet);
        Init();
    }

    private void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.EventAdvertPopupPanel);
    }

    private void Init()
    {
        if (shopData.IsOpenAdPack())
        {
            adConfig = shopData.GetVIPAdPackConfig();
            // Only the first entry of the drop's DropIDList is used to fill the displayed rewards.
            var dropData = _tables.TbDrop.GetOrDefault(adConfig.Reward);
            itemDropPackage = _tables.TbItemDropPackage.GetOrDefault(dropData.DropList.DropIDList[0]);
            // The first reward slot reads index 0, and the second index 1 only when the package
            // has a second display entry.
            if (itemDropPackage.ItemDisplay.Count > 0)
            {
                var itemNumber = GContext.container.Resolve<PlayerItemData>().ShowItemDropPackage(itemDropPackage);
                rewardItem1.SetData(itemDropPackage.ItemDisplay[0], itemNumber[0]);
                if (itemDropPackage.ItemDisplay.Count > 1)
                    rewardItem2.SetData(itemDropPackage.ItemDisplay[1], itemNumber[1]);
            }

            StartTimer();
        }
        else
            UIManager.Instance.DestroyUI(UITypes.EventAdvertPopupPanel);
    }

    /// <summary>
    /// A value of true shows the claim button and hides the refresh countdown; false does the
    /// reverse.
    /// </summary>
    private void SetState(bool value)
    {
        refresh.SetActive(!value);
        btn_watch.gameObject.SetActive(value);
        if (value)
        {
            var list = _tables.TbAdConfig.DataList;
            // Players whose VIP ID is at or above VipFree see the free label and the VIP text.
            // Everyone else sees the info text and the ad button label.
            var isFree = playerData.curVipData.ID >= adConfig.VipFree;
            var count = shopData.VIPAdPackData.index;
            // The remaining count is the number of TbAdConfig rows minus the pack index. For
            // example, 5 rows and index 2 read "3/5".
            count = list.Count - count;
            var textValue =
                LocalizationMgr.GetFormatTextValue("UI_EventAdvertPopupPanel_4", $"{count}/{list.Count}");
            text_vip.gameObject.SetActive(isFree);
            text_free.gameObject.SetActive(isFree);
            text_info.SetActive(!isFree);
            p_text.gameObject.SetActive(!isFree);
            if (isFree)
            {
                text_free.text = textValue;
                text_vip.text = LocalizationMgr.GetText("UI_EventAdvertPopupPanel_5");
            }
            else
                p_text.text = textValue;
        }
        else
        {
            text_vip.gameObject.SetActive(false);
            text_info.SetActive(true);
        }
    }

    private void StartTimer()
    {
        // Any running timer is cancelled first, so repeated Init calls do not stack timers that
        // update text_time.
        if (timer != null)
        {
            timer.Cancel();
            timer = null;
        }

        var countDown = (shopData.GetVIPAdPackTime() - ZZTimeHelper.UtcNow().UtcNowOffset()).TotalSeconds;
        // More than 1.5 seconds left shows the countdown; otherwise the claim state appears at
        // once. For example, 90.2 s left gives the countdown, and 1.2 s gives the claim button.
        if (countDown > 1.5)
        {
            SetState(false);
            timer = this.AttachTimer((float)countDown, null, elapsed =>
            {
                var countDown1 = shopData.GetVIPAdPackTime() - ZZTimeHelper.UtcNow().UtcNowOffset();
                text_time.text = LocalizationMgr.GetFormatTextValue("UI_EventAdvertPopupPanel_3",
                    ConvertTools.ConvertTime2(countDown1.Days, countDown1.Hours, countDown1.Minutes,
                        countDown1.Seconds));
                // At one second or less, Init runs again. That re-enters StartTimer, which now
                // finds 1.5 s or less left and shows the claim state if the pack is still open.
                if (countDown1.TotalSeconds <= 1)
                    Init();
            }, false, true);
        }
        else
            SetState(true);
    }

    private void OnClickGet()
    {
        // Players at or above VipFree skip the advert and are rewarded directly.
        if (playerData.curVipData.ID >= adConfig.VipFree)
        {
            OnBuySuccess();
            return;
        }
            // The button stays disabled until SetResult handles a result. AdsDispose must run
            // before _curOpenAdType is set, because it resets the type to None when an old
            // subscription exists.
            btn_watch.enabled = false;
            AdsDispose();
            ads = GContext.OnEvent<AdsResult>().Subscribe(SetResult);
            _curOpenAdType = AdvertPopupType.Shop;
            GContext.container.Resolve<IAdsService>().ShowRewarded(AdvertPopupType.Shop);
    }

    private void SetResult(AdsResult adsResult)
    {
        // Only a finished ad of the awaited type grants the reward. Any other result just ends the
        // wait: it disposes the subscription and re-enables the button.
        if (adsResult.Result == AdsResultType.On_Finish && adsResult.Type == _curOpenAdType)
        {
            GContext.container.Resolve<PlayerShopData>().AddAdvertCount(adConfig.Reward);
            OnBuySuccess();
        }

        AdsDispose();
        btn_watch.enabled = true;
    }

    private IDisposable ads;
    private AdvertPopupType _curOpenAdType;

    private void AdsDispose()
    {
        if (ads != null)
        {
            _curOpenAdType = AdvertPopupType.None;
            ads.Dispose();
            ads = null;
        }
    }

    private ItemDropPackage itemDropPackage = null;
    private void OnBuySuccess()
    {
        // The drop reward is granted before SetVIPPackNext advances the pack, and ShowData is
        // published last.
        GContext.container.Resolve<PlayerItemData>().AddItemByDrop(adConfig.Reward, false);

        shopData.SetVIPPackNext();
        GContext.Publish(new ShowData());
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Cancelling the countdown stops its callback from writing to this panel's texts or
        // calling Init after destruction.
        if (timer != null)
        {
            timer.Cancel();
        }
    }
}
