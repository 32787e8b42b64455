using System;
using System.Collections.Generic;
using asap.core;
using cfg;
using GameCore;
using UniRx;

/// <summary>
/// The "choose one of three" event pack's popup (HomeBtnEventPack, and the face pop-up of its event): the pack of the
/// round's pay level that the purchases reach, its price, the purchases left and the round's time left; bought as its
/// event's pack, whose purchase the event counts.
/// </summary>
public class GiftPopupPanel_9 : GiftPopupPanel
{
    private EventPackData _epd;

    protected override void Start()
    {
        _epd = GContext.container.Resolve<EventPackData>();
        // An ended or sold-out round closes the popup.
        if (!_epd.IsPackActivated)
        {
            OnClickClose();
            return;
        }
        // Bought through the list, the last pack keeps showing.
        List<int> packList = _tables.TbEventPackManager[_epd.RedirectID].VIPPackList[_epd.VIPLevel];
        pack = _tables.TbPack.GetOrDefault(packList[Math.Min(_epd.PurchaseCount, packList.Count - 1)]);
        iAPItemList = _tables.TbIAPItemList.GetOrDefault(pack.IAPID);
        itemDatas = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(pack.DropID);
        SetShowData();
        Remaining.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_1", _epd.MaxPurchaseCount - _epd.PurchaseCount, _epd.MaxPurchaseCount);

        var dataSKU = new SKUDetailDataEvent(iAPItemList);
        GContext.Publish(dataSKU);
        text_buy.text = dataSKU.price;
        tag_more.SetActive(pack.Rebate > 0.01);
        text_best.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_2", (pack.Rebate * 100).ToString("F0"));
        text_time.text = ConvertTools.ConvertTime2(_epd.RemainingTime);
        Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(_ => text_time.text = ConvertTools.ConvertTime2(_epd.RemainingTime)).AddTo(this);

        base.Start();
        btn_close.onClick.AddListener(OnClickClose);
    }

    protected override ShopBuyTypeData GetShopBuyTypeData()
    {
        return new ShopBuyTypeData() { type = ShopBuyType.EventPack, ID = _epd.CurrentEventID };
    }

    /// <summary>A free pack is claimed here; a paid one the store's confirmation counts (FishingEventData.OnBuyEventPack).</summary>
    protected override void OnSuccess()
    {
        _epd.AddPurchaceCount();
        OnClickClose();
    }

    protected override void OnBuySuccess()
    {
        OnClickClose();
    }

    private void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.GiftPopupPanel_9);
    }
}
