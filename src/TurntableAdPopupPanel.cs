/*
 * Runs the turntable ad popup: it shows the current ad step's reward, a countdown while the next
 * ad is on cooldown, and a watch or VIP free-claim button once it is ready. Init loads the config
 * and reward, then SetTimer picks the refresh or watch view through ResetPanel. A claim goes
 * through OnClickWatch, the ads service and SetResult, or straight to OnAdWatchedSuccess for VIP
 * players; success grants the reward, advances the shop data, and either reloads the panel or
 * closes it once every step is used.
 */
using System;
using asap.core;
using cfg;
using GameCore;
using game;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class TurntableAdPopupPanel : MonoBehaviour
{
    [SerializeField] Button _btnWatch;
    [SerializeField] Button _btnClose;
    [SerializeField] TMP_Text _textWatchAd;
    [SerializeField] TMP_Text _textRefreshTimer;
    [SerializeField] TMP_Text _textVip;
    [SerializeField] TMP_Text _textInfo;
    [SerializeField] TMP_Text _textFree;
    [SerializeField] GameObject _goWatch;
    [SerializeField] GameObject _goRefresh;
    [SerializeField] RewardItemNew _reward;

    private Tables _tables;
    
    //Data
    private PlayerData _playerData;
    private WheelAd _adConfig;
    private PlayerItemData _playerItemData;
    private PlayerShopData _playerShopData;

    private IDisposable _ads;
    private IDisposable _timer;

    private AdvertPopupType _adType;
    private FishingEventData _fishingEventData;
    
    /// <summary>
    /// Raised from OnPanelClose just before the UI is destroyed; the ad button subscribes here to
    /// refresh itself.
    /// </summary>
    public Action OnClosePanel;

    private void Awake()
    {
        _tables = GContext.container.Resolve<Tables>();
        _playerData = GContext.container.Resolve<PlayerData>();
        _playerItemData = GContext.container.Resolve<PlayerItemData>();
        _playerShopData = GContext.container.Resolve<PlayerShopData>();
        _fishingEventData = GContext.container.Resolve<FishingEventData>();
    }

    private void Start()
    {
        _btnClose.onClick.AddListener(OnPanelClose);
        _btnWatch.onClick.AddListener(OnClickWatch);
        Init();
    }

    void Init()
    {
        _adConfig = _playerShopData.GetTurntableAdCofig();

        ItemDropPackage item = _tables.TbItemDropPackage[_adConfig.Reward];
        _reward.SetIcon(item.Icon);
        _reward.text_num.text = item.CountDisplay[0];
        SetTimer();
    }

    public void ResetPanel(bool doesShowWatch)
    {
        _goWatch.SetActive(doesShowWatch);
        _goRefresh.SetActive(!doesShowWatch);
        
        if (doesShowWatch)
        {
            _adConfig = _playerShopData.GetTurntableAdCofig();
            int maxIndex = _tables.TbWheelAd.DataList.Count;
            // Worked example: with 5 TbWheelAd rows and a stored index of 1 the label reads 5/5;
            // with index 3 it reads 3/5.
            int curIndex = maxIndex - _playerShopData.TurntableAdData.index+1;
            string numText = LocalizationMgr.GetFormatTextValue("UI_EventAdvertPopupPanel_4", string.Format("{0}/{1}",curIndex,maxIndex));
            _textWatchAd.text = numText;
            _textFree.text = numText;
            _textVip.text = LocalizationMgr.GetText("UI_EventAdvertPopupPanel_5");
            // Players at or above the config's VipFree level see the free-claim texts instead of
            // the watch-ad and info texts.
            bool canBuy = _playerData.vip >= _adConfig.VipFree;
            _textVip.gameObject.SetActive(canBuy);
            _textFree.gameObject.SetActive(canBuy);
            _textWatchAd.gameObject.SetActive(!canBuy);
            _textInfo.gameObject.SetActive(!canBuy);
        }
    }

    void OnClickWatch()
    {
        if(_playerData.vip >= _adConfig.VipFree)
        {
            OnAdWatchedSuccess();
            return;
        }
        // The button stays disabled until SetResult runs, which blocks a second request while an
        // ad is pending.
        _btnWatch.enabled = false;
        DisposeAds();
        // Subscribing before ShowRewarded means a result raised during that call is still
        // received.
        _ads = GContext.OnEvent<AdsResult>().Subscribe(SetResult);
        _adType = AdvertPopupType.Turntable;
        GContext.container.Resolve<IAdsService>().ShowRewarded(AdvertPopupType.Turntable);
    }

    void DisposeAds()
    {
        if (_ads != null)
        {
            // The type is cleared only when a subscription was live, so a later AdsResult can no
            // longer match it.
            _adType = AdvertPopupType.None;
            _ads.Dispose();
            _ads = null;
        }
    }

    void OnAdWatchedSuccess()
    {
        var items = _playerItemData.AddItemByDrop(_adConfig.Reward, false, RewardType.Normal);
        _playerShopData.UpdateTurntableAd();
        // Once the index passes the number of TbWheelAd rows no steps remain, so the panel closes
        // after publishing the reward.
        if (_playerShopData.TurntableAdData.index > _tables.TbWheelAd.DataList.Count)
        {
            GContext.Publish(new ShowData(items, RewardType.Normal));
            GContext.Publish(new ShowData());
            OnPanelClose();
        }
        else
        {
            Init();
            ResetPanel(false);
            GContext.Publish(new ShowData(items, RewardType.Normal));
            GContext.Publish(new ShowData());
        }
    }

    private void SetResult(AdsResult adsResult)
    {
        // Only a zero result for the Turntable type counts as watched; any other result still
        // falls through to re-enable the button.
        if (adsResult.Result == 0 && adsResult.Type == _adType)
        {
            GContext.container.Resolve<PlayerShopData>().AddAdvertCount(_fishingEventData.wheelInit.ID);
            OnAdWatchedSuccess();
        }
        DisposeAds();
        _btnWatch.enabled = true;
    }

    #region Timer
    void SetTimer()
    {
        _timer?.Dispose();
        ResetPanel(false);
        
        DateTime nextAdTime = _playerShopData.GetTurnTableNextAdTime();
        // The 1.5-second window is wider than the 1-second tick check, so a call made from a
        // finishing tick lands here.
        if ((nextAdTime - ZZTimeHelper.UtcNow().UtcNowOffset()).TotalSeconds <= 1.5f)
        {
            ResetPanel(true);
            return;
        }
        
        var time = nextAdTime - ZZTimeHelper.UtcNow().UtcNowOffset();
        string strTime = ConvertTools.ConvertTime2(time);
        _textRefreshTimer.text = LocalizationMgr.GetFormatTextValue("UI_EventAdvertPopupPanel_3",strTime);
        _timer = Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe((_) =>
        {
            TimeSpan remainingTime = nextAdTime - ZZTimeHelper.UtcNow().UtcNowOffset();
            strTime = ConvertTools.ConvertTime2(remainingTime);
            _textRefreshTimer.text = LocalizationMgr.GetFormatTextValue("UI_EventAdvertPopupPanel_3",strTime);
            // Init calls SetTimer, which disposes this subscription; with, say, 0.8 s left it
            // takes the early branch there and shows the watch view without starting a new timer.
            if (remainingTime.TotalSeconds <= 1)
            {
                Init();
                ResetPanel(true);
            }
        });
    }
    #endregion

    private void OnPanelClose()
    {
        _timer?.Dispose();
        _ads?.Dispose();
        // Listeners run before DestroyUI, while this panel still exists.
        OnClosePanel?.Invoke();
        UIManager.Instance.DestroyUI(UITypes.TurntableAdPopupPanel);
    }
}
