using System;
using asap.core;
using cfg;
using GameCore;
using UniRx;

/// <summary>
/// The collecting target's pack popup (its row's GiftPrefab, opened by the home panel's gift button): the pack of the
/// player's pay level that the purchases reach (FishingEventData.IsShowCTGift), its price and the event's time left;
/// bought as the collecting target event's pack, whose purchase the event counts.
/// </summary>
public class GiftPopupPanel_7 : GiftPopupPanel
{
    private FishingEventData _fed;

    protected override void Start()
    {
        _fed = GContext.container.Resolve<FishingEventData>();
        pack = _fed.IsShowCTGift();
        // Every pack bought closes the popup.
        if (pack == null)
        {
            OnClickClose();
            return;
        }
        iAPItemList = _tables.TbIAPItemList.GetOrDefault(pack.IAPID);
        itemDatas = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(pack.DropID);
        SetShowData();

        var dataSKU = new SKUDetailDataEvent(iAPItemList);
        GContext.Publish(dataSKU);
        text_buy.text = dataSKU.price;
        tag_more.SetActive(pack.Rebate > 0.01);
        text_best.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_2", (pack.Rebate * 100).ToString("F0"));
        text_time.text = ConvertTools.ConvertTime2(RemainingTime);
        Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(_ => text_time.text = ConvertTools.ConvertTime2(RemainingTime)).AddTo(this);

        base.Start();
        btn_close.onClick.AddListener(OnClickClose);
    }

    private TimeSpan RemainingTime => _fed.GetCollectingTargetEndTime() - ZZTimeHelper.UtcNow().UtcNowOffset();

    protected override ShopBuyTypeData GetShopBuyTypeData()
    {
        return new ShopBuyTypeData() { type = ShopBuyType.EventPack, ID = _fed.GetEvent((int)TriggerEvent.EventType.Activity, (int)TriggerEvent.ActivitySubStype.CollectingTarget) };
    }

    /// <summary>A free pack is claimed here; a paid one the store's confirmation counts (FishingEventData.OnBuyEventPack).</summary>
    protected override void OnSuccess()
    {
        _fed.AddCollectingTargetCount();
        OnClickClose();
    }

    protected override void OnBuySuccess()
    {
        OnClickClose();
    }

    private void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.GiftPopupPanel_7);
    }
}
