/*
 * Popup offering the first trigger pack of list type 2. RefreshView picks that pack and resolves
 * its pack row through the trigger-pack manager for the player's VIP level. It then fills the
 * rewards, rebate, texts and store price, and restarts a one-second countdown; an empty list
 * closes the panel. Buying goes through PlayerShopData.OnBuy. On success, the next pack in the
 * list is queued as a face UI after a one-second wait.
 */
using GameCore;
using cfg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections;
using System.Collections.Generic;

using asap.core;
public class CommerceNoviceGiftPopupPanel : MonoBehaviour
{
    // 克隆UI
    private RewardItemNew[] rewardItems;

    [SerializeField] TMP_Text txt_detail;
    [SerializeField] TMP_Text txt_title;

    [SerializeField] TMP_Text txt_buy;//购买金额

    // 剩余次数
    [SerializeField] TMP_Text txt_remainder;

    // 返利比例
    [SerializeField] TMP_Text txt_rebate;

    // 限时礼包倒计时
    [SerializeField] TMP_Text txt_timer;

    // 关闭 按钮
    [SerializeField] Button btn_close;
    // 购买 按钮
    [SerializeField] Button btn_buy;

    TriggerPackBuyData _noticeGift;

    IAPItemList _iapItem;
    Pack _pack;
    List<ItemData> _itemDatas;

    protected void Start()
    {
        // Reward slots come from the prefab under root/reward. RefreshView hides any slots beyond
        // the pack's item count; for example, four slots and two items leave the last two hidden.
        rewardItems = transform.Find("root/reward").GetComponentsInChildren<RewardItemNew>();
        // 刷新UI
        btn_buy.onClick.AddListener(OnBuy);
        btn_close.onClick.AddListener(Close);
        RefreshView();
    }

    private void RefreshView()
    {
        var data = GContext.container.Resolve<TriggerPackData>();
        var l = data.GetTriggerPackList(2);
        if (null == l || l.Count == 0) {
            Close();
            return;
        }
        _noticeGift = l[0];
        // VIPPackList is indexed first by the VIP level for list type 2, then by the trigger
        // pack's index, giving the TbPack id.
        var packid = GContext.container.Resolve<cfg.Tables>().TbTriggerPackManager.GetOrDefault(_noticeGift.ID).VIPPackList[data.GetVIPLevel(2)][_noticeGift.index];
        _pack = GContext.container.Resolve<cfg.Tables>().TbPack.DataMap[packid];
        // Rebate is a fraction shown as a percent; for example, 0.25 becomes 25.
        txt_rebate.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_2", _pack.Rebate * 100f);
        _iapItem = GContext.container.Resolve<cfg.Tables>().TbIAPItemList.GetOrDefault(_pack.IAPID);

        _itemDatas = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(_pack.DropID);
        txt_remainder.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_1", 1, 1);
        for (int i = 0; i < rewardItems.Length; i++)
        {
            if (i < _itemDatas.Count)
                rewardItems[i].SetData(_itemDatas[i]);
            else
                rewardItems[i].gameObject.SetActive(false);
        }
        txt_title.text = LocalizationMgr.GetFormatTextValue(_pack.Title_l10n_key);
        txt_detail.text = LocalizationMgr.GetFormatTextValue(_pack.Desc_l10n_key);

        // The price is read from the event object right after it is published, so it comes from
        // whatever the handlers filled in.
        SKUDetailDataEvent skuDetail = new SKUDetailDataEvent(_iapItem);
        GContext.Publish(skuDetail);
        txt_buy.text = skuDetail.price;
        // Stopping first keeps a single countdown running when SetTimer calls RefreshView again.
        StopAllCoroutines();
        StartCoroutine(SetTimer());
    }


    private async void OnBuy()
    {
        // Removing the listener blocks repeat purchases while OnBuy is awaited. It is added back
        // once the purchase call returns.
        btn_buy.onClick.RemoveAllListeners();
        ShopBuyTypeData data = new ShopBuyTypeData() { type = ShopBuyType.TriggerPack, ID = _noticeGift.ID};
        if (await GContext.container.Resolve<PlayerShopData>().OnBuy(_pack.DropID, data, _iapItem, _itemDatas, game.RewardType.NormalOne))
        {
            OnBuySuccess();
            Close();
        }
        btn_buy.onClick.AddListener(OnBuy);
    }

    async void OnBuySuccess()
    {
        var l = GContext.container.Resolve<TriggerPackData>().GetTriggerPackList(2);
        if (null == l || l.Count == 0)
        {
            return;
        }
        _noticeGift = l[0];
        var triggerPackManager = GContext.container.Resolve<cfg.Tables>().TbTriggerPackManager.GetOrDefault(_noticeGift.ID);
        await new WaitForSeconds(1f);
        GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(triggerPackManager.ID, UITypes.CommerceNoviceGiftPopupPanel, triggerPackManager.PackType, true);
        GContext.Publish(new TriggerPackEvent());
    }

    private void Close()
    {
        UIManager.Instance.DestroyUI(UITypes.CommerceNoviceGiftPopupPanel);
    }


    // 礼包倒计时 
    IEnumerator SetTimer()
    {
        while (true)
        {
            var d = GContext.container.Resolve<TriggerPackData>().GetCurTriggerPackEndTime(_noticeGift);
            // An expired pack makes RefreshView pick the list again, which either closes the panel
            // or starts a fresh timer, so this loop ends here.
            if (d.TotalSeconds < 0)
            {
                RefreshView();
                yield break;
            }
            txt_timer.text = ConvertTools.ConvertTime2(d.Days, d.Hours, d.Minutes, d.Seconds);
            // 一秒刷新一次
            yield return new WaitForSeconds(1);
        }
    }
}
