/*
 * Shows the main piggy-bank purchase popup. Awake caches widgets and resolves the config tables
 * and the shared PiggyBankPackData. Start clears DoNeedUpdate, runs a one-second countdown and
 * wires four buttons. It then switches between the not-yet-full and full visuals and looks up the
 * IAP item through a chain of config tables to get a displayed price. Buying passes the banked
 * Progress to PlayerShopData.OnBuy as the reward count, and the popup closes only when that call
 * reports success.
 */
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameCore;
using asap.core;
using UniRx;
using System;
using cfg;
using Newtonsoft.Json;

public class GiftPiggyBankPopupPanel : BasePanel
{
    private TMP_Text _textTimer;
    private TMP_Text _textPrice;
    private TMP_Text _textPriceGray;
    private TMP_Text _textBubbleFull;
    private TMP_Text _textBubbleNormal;

    private TMP_Text _textBarEnd;
    private TMP_Text _textBarMid;

    private Image _progressBar;

    private Tables _tables;
    private Button _btnBuy;
    private Button _btnClose;
    private Button _btnInfo;
    private Button _btnBuyGray;

    private GameObject _bubbleNormal;
    private GameObject _bubbleFull;

    private GameObject _textContentNormal;
    private GameObject _textContentFull;

    private GameObject _tagFull;
    private GameObject text_info;

    private PiggyBankPackData _pbpd;
    private IAPItemList _iap;



    private void Awake()
    {
        _textTimer = transform.Find("root/text_time").GetComponent<TMP_Text>();
        _progressBar = transform.Find("root/bg_bar/bar").GetComponent<Image>();
        _btnBuy = transform.Find("root/btn_buy/btn_green").GetComponent<Button>();
        _btnBuyGray = transform.Find("root/btn_buy_gray/btn_green").GetComponent<Button>();
        _textPrice = transform.Find("root/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
        _textPriceGray = transform.Find("root/btn_buy_gray/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
        _btnClose = transform.Find("root/btn_close").GetComponent<Button>();
        _btnInfo = transform.Find("root/btn_questionmark").GetComponent<Button>();

        _tagFull = transform.Find("root/tag_full").gameObject;
        text_info = transform.Find("root/text_info").gameObject;

        _bubbleNormal = transform.Find("root/bubble_normal").gameObject;
        _bubbleFull = transform.Find("root/bubble_full").gameObject;
        _textBubbleNormal = transform.Find("root/bubble_normal/resin1/text_num").GetComponent<TMP_Text>();
        _textBubbleFull = transform.Find("root/bubble_full/resin1/text_num").GetComponent<TMP_Text>();

        _textContentNormal = transform.Find("root/text_content1").gameObject;
        _textContentFull = transform.Find("root/text_content2").gameObject;

        _textBarMid = transform.Find("root/bg_bar/reward2/text_num").GetComponent<TMP_Text>();
        _textBarEnd = transform.Find("root/bg_bar/reward3/text_num").GetComponent<TMP_Text>();

        _tables = GContext.container.Resolve<Tables>();
        _pbpd = GContext.container.Resolve<PiggyBankPackData>();
    }

    protected override void Start()
    {
        // This flag is cleared every time the panel opens.
        _pbpd.DoNeedUpdate = false;

        _textTimer.text = ConvertTools.ConvertTime2(_pbpd.RemainingTime);
        // Each tick re-reads RemainingTime instead of counting down locally, so the label follows
        // the data. AddTo(this) disposes the subscription when this GameObject is destroyed.
        var timer = Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(_ =>
        {
            _textTimer.text = ConvertTools.ConvertTime2(_pbpd.RemainingTime);
        });
        timer.AddTo(this);

        _btnClose.onClick.AddListener(() =>
        {
            GameCore.UIManager.Instance.DestroyUI(UITypes.GiftPiggyBankPopupPanel);
        });

        _btnInfo.onClick.AddListener(async () =>
        {
            await GameCore.UIManager.Instance.ShowUI(UITypes.GiftPiggyBankInfoPopupPanel);
        });

        _btnBuy.onClick.AddListener(async () =>
        {
            await OnClickBuy();
        });

        // The gray button is the one shown while the threshold is not reached. Tapping it only
        // shows a toast formatted with CanBuyCount.
        _btnBuyGray.onClick.AddListener(() =>
        {
            ToastPanel.Show(LocalizationMgr.GetFormatTextValue("UI_ToastPanel_72", _pbpd.CanBuyCount));
        });

        _textBubbleNormal.text = _pbpd.Progress.ToString();
        _textBubbleFull.text = _pbpd.Progress.ToString();

        // The bubbles, the info text and which buy button appears all follow this comparison. For
        // example, Progress 120 with CanBuyCount 100 counts as full and shows the green button.
        // The tag and the content texts below follow the data's own IsFull flag instead.
        var isFull = _pbpd.Progress >= _pbpd.CanBuyCount;

        _bubbleNormal.SetActive(!isFull);
        _bubbleFull.SetActive(isFull);

        _tagFull.SetActive(_pbpd.IsFull);
        _textContentNormal.SetActive(!_pbpd.IsFull);
        _textContentFull.SetActive(_pbpd.IsFull);

        text_info.SetActive(isFull);

        _btnBuy.gameObject.SetActive(isFull);
        _btnBuyGray.gameObject.SetActive(!isFull);

        // RedirectID picks an event pack manager row. VIPLvlWhenEventActivated then indexes its
        // VIPPackList. The first pack id in that list selects a special pack, and that pack's
        // first IAPID is the key into TbIAPItemList.
        var spID = _tables.TbSpecialPack[_tables.TbEventPackManager[_pbpd.RedirectID].VIPPackList[_pbpd.VIPLvlWhenEventActivated][0]].IAPID[0];
        _iap = _tables.TbIAPItemList.GetOrDefault(spID);

        var skuDetailDataEvent = new SKUDetailDataEvent(_iap);
        GContext.Publish(skuDetailDataEvent);

        // Both price labels show whatever the event's price field holds once Publish has returned.
        _textPrice.text = skuDetailDataEvent.price;
        _textPriceGray.text = skuDetailDataEvent.price;

        _textBarMid.text = _pbpd.CanBuyCount.ToString();
        _textBarEnd.text = _pbpd.Target.ToString();

        // The casts avoid integer division. For example, Progress 60 and Target 200 give 0.3,
        // where integer division would give 0.
        _progressBar.fillAmount = (float)_pbpd.Progress / (float)_pbpd.Target;

        // This is assigned before base.Start runs.
        oldPanelName = panelName;

        base.Start();
    }

    /// <summary>
    /// Builds the reward from the pack's drop, overwrites the first entry's count with Progress,
    /// and buys it as an EventPack tagged with CurrentEventID. For example, with Progress 350 the
    /// first reward is granted as 350. If OnBuy returns false, the panel stays open.
    /// </summary>
    private async Task OnClickBuy()
    {
        var rD = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(_pbpd.RewardDropID);

        rD[0].count = _pbpd.Progress;

        var data1 = new ShopBuyTypeData();

        data1.type = ShopBuyType.EventPack;
        data1.ID = _pbpd.CurrentEventID;

        if (await GContext.container.Resolve<PlayerShopData>().OnBuy(_pbpd.RewardDropID, data1, _iap, rD, game.RewardType.NormalOne))
        {
            GameCore.UIManager.Instance.DestroyUI(UITypes.GiftPiggyBankPopupPanel);
        }
    }
}
