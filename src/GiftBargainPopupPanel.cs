using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using UnityEngine.UI;
using TMPro;
using GameCore;
using asap.core;
using UniRx;
using System;
using cfg;

/// <summary>
/// Bargain popup (HomeBtnBargain, the pop-up that its fish's catch brings): the pack's rewards at the price of the
/// discount level that the caught fish's tokens reached, the bar toward the next discount and the time left.
/// </summary>
public class GiftBargainPopupPanel : BasePanel
{
    private TMP_Text _textTimer;
    private TMP_Text _textPrice;
    private TMP_Text _textProgress;
    private TMP_Text _textDiscount;
    private Image _progressBar;
    private Button _btnBuy;
    private Button _btnClose;
    private GiftRewardAttached _rewards;

    private BargainPackData _bpd;
    private IAPItemList _iap;
    private List<ItemData> _itemDatas;

    private void Awake()
    {
        _textTimer = transform.Find("root/text_time").GetComponent<TMP_Text>();
        _progressBar = transform.Find("root/bg_bar/bar").GetComponent<Image>();
        _textProgress = transform.Find("root/bg_bar/text_progress").GetComponent<TMP_Text>();
        _textDiscount = transform.Find("root/bg_bar/text_discount").GetComponent<TMP_Text>();
        _btnBuy = transform.Find("root/btn_buy/btn_green").GetComponent<Button>();
        _textPrice = transform.Find("root/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
        _btnClose = transform.Find("root/btn_close").GetComponent<Button>();
        _rewards = transform.Find("root/reward").GetComponent<GiftRewardAttached>();

        _bpd = GContext.container.Resolve<BargainPackData>();
    }

    protected override void Start()
    {
        _textTimer.text = ConvertTools.ConvertTime2(_bpd.RemainingTime);
        Observable.Interval(TimeSpan.FromSeconds(1))
            .Subscribe(_ => _textTimer.text = ConvertTools.ConvertTime2(_bpd.RemainingTime))
            .AddTo(this);

        _btnClose.onClick.AddListener(() => UIManager.Instance.DestroyUI(UITypes.GiftBargainPopupPanel));
        _btnBuy.onClick.AddListener(async () => await OnClickBuy());

        _itemDatas = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(_bpd.RewardDropID);
        _rewards.SetData(_itemDatas);

        // The price is the IAP of the discount level reached.
        _iap = GContext.container.Resolve<Tables>().TbIAPItemList.GetOrDefault(_bpd.IAPID);
        var skuDetailDataEvent = new SKUDetailDataEvent(_iap);
        GContext.Publish(skuDetailDataEvent);
        _textPrice.text = skuDetailDataEvent.price;

        // At the top level the progress is pinned to its target, so the bar stays full.
        _textProgress.text = $"{_bpd.Progress}/{_bpd.NextTarget}";
        _textDiscount.text = $"{_bpd.NextDiscount}%";
        _progressBar.fillAmount = (float)_bpd.Progress / (float)_bpd.NextTarget;

        oldPanelName = panelName;

        base.Start();
    }

    private async Task OnClickBuy()
    {
        var data = new ShopBuyTypeData { type = ShopBuyType.EventPack, ID = _bpd.CurrentEventID };

        // The panel closes only on a successful purchase; on failure it stays open.
        if (await GContext.container.Resolve<PlayerShopData>().OnBuy(_bpd.RewardDropID, data, _iap, _itemDatas, game.RewardType.NormalOne))
        {
            UIManager.Instance.DestroyUI(UITypes.GiftBargainPopupPanel);
        }
    }
}
