/*
 * Rod selection pack panel. It shows a per-second countdown, the remaining purchase count and the
 * store price, and offers buttons to buy the pack or open the rod picker. The reward row is
 * redrawn from the pack data on every GiftRodSelectEvent. The picker's confirm step publishes that
 * event, so a new choice shows here at once. A successful purchase destroys the panel.
 */
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

using TMPro;

using UniRx;

using UnityEngine;
using UnityEngine.UI;

using asap.core;

using cfg;

using GameCore;
using System;

using game;

public class GiftRodSelectionPopupPanel : BasePanel
{
    private Button _btnBuy;
    private Button _btnClose;
    private Button _btnSelect;

    private TMP_Text _textTimer;
    private TMP_Text _textPrice;
    private TMP_Text _textRemain;

    private GiftRewardAttached _rewards;

    private Tables _tables;
    private RodSelectionPackData _rspd;
    private IAPItemList _iap;

    private void Awake()
    {
        _btnBuy = transform.Find("root/btn_buy/btn_green").GetComponent<Button>();
        _btnClose = transform.Find("root/btn_close").GetComponent<Button>();
        _btnSelect = transform.Find("root/reward_4/gift1/btn_selection").GetComponent<Button>();

        _textTimer = transform.Find("root/text_time").GetComponent<TMP_Text>();
        _textPrice = transform.Find("root/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();

        _rewards = transform.Find("root/reward_4").GetComponent<GiftRewardAttached>();

        _textRemain = transform.Find("root/text_remaining").GetComponent<TMP_Text>();

        _tables = ContainerExtensions.Resolve<Tables>(GContext.container);
        _rspd = ContainerExtensions.Resolve<RodSelectionPackData>(GContext.container);
    }

    protected override void Start()
    {
        _btnClose.onClick.AddListener(() => UIManager.Instance.DestroyUI(UITypes.GiftRodSelectionPopupPanel));

        _textTimer.text = ConvertTools.ConvertTime2(_rspd.RemainingTime);

        // AddTo(this) ties the subscription to this component, so the per-second update stops when
        // the panel is destroyed.
        Observable.Interval(TimeSpan.FromSeconds(1))
            .Subscribe(_ => _textTimer.text = ConvertTools.ConvertTime2(_rspd.RemainingTime))
            .AddTo(this);

        GContext.OnEvent<GiftRodSelectEvent>()
            .Subscribe(e => { _rewards.SetData(_rspd.RewardList); })
            .AddTo(this);

        // Published after subscribing so the handler above draws the initial rewards for the saved
        // rod.
        GContext.Publish(new GiftRodSelectEvent(_rspd.RodID));

        // Shows purchases left out of the maximum, e.g. a maximum of 3 with 1 bought passes 2 and
        // 3.
        _textRemain.text = LocalizationMgr.GetFormatTextValue
        (
            "UI_FishingShopPanel_1",
            _rspd.MaxPurchaseCount - _rspd.PurchaseCount,
            _rspd.MaxPurchaseCount
        );

        _iap = _tables.TbIAPItemList.GetOrDefault(_rspd.IAPID);
        
        // The price is read back from the same event object right after Publish.
        SKUDetailDataEvent e = new SKUDetailDataEvent(_iap);
        GContext.Publish(e);
        _textPrice.text = e.price;

        _btnBuy.onClick.AddListener(async () => { await OnClickBuy(); });
        _btnSelect.onClick.AddListener(async () => { await OpenSelectPanel(); });
    }

    private async Task OnClickBuy()
    {
        ShopBuyTypeData shopBuyTypeData = new ShopBuyTypeData { type = ShopBuyType.EventPack, ID = _rspd.CurrentEventID };

        bool success = await ContainerExtensions.Resolve<PlayerShopData>(GContext.container)
            .OnBuy(_rspd.DropID, shopBuyTypeData, _iap, _rspd.RewardList, RewardType.NormalOne);

        // The panel stays open when the purchase does not succeed.
        if (success)
            UIManager.Instance.DestroyUI(UITypes.GiftRodSelectionPopupPanel);
    }

    private async Task OpenSelectPanel()
    {
        await UIManager.Instance.ShowUI(UITypes.GiftRodSelectePopupPanel);
    }
}
