/*
 * Shows the first trigger pack of type 6 as a gift popup and counts down to the pack's stored end
 * time. The items shown come from a drop lookup that also takes the pack state's map id. Start
 * fills the panel via SetData, runs the base start logic and hooks the close button. It starts the
 * Countdown coroutine only when SetData picked a pack. The chosen state and its TriggerPackManager
 * row stay in fields for the purchase type and the purchase count update. Every exit goes through
 * OnClickClose, which destroys the AquariumGiftPopupPanel UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cfg;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using GameCore;

/// <summary>
/// 禮包繼承這個-> 水族館
/// </summary>
public class AquariumGiftPopupPanel : GiftPopupPanel
{
    protected TriggerPackManager packManager;
    protected TriggerPackBuyData curTriggerPackState;

    protected int Type = 6;

    protected override void Start()
    {
        SetData();

        base.Start();
        btn_close.onClick.AddListener(OnClickClose);

        if (curTriggerPackState != null)
            StartCoroutine(Countdown());
    }

    public void SetData()
    {
        List<TriggerPackBuyData> triggerPackList = GContext.container.Resolve<TriggerPackData>().GetTriggerPackList(Type);
        if (triggerPackList.Count <= 0)
        {
            OnClickClose();
            return;
        }
        curTriggerPackState = triggerPackList[0];

        TimeSpan time = GContext.container.Resolve<TriggerPackData>().GetCurTriggerPackEndTime(curTriggerPackState);
        if (time.TotalSeconds < 0)
        {
            OnClickClose();
            return;
        }

        int packId = curTriggerPackState.ID;
        packManager = _tables.TbTriggerPackManager.GetOrDefault(packId);

        int vipLevel = curTriggerPackState.vipLevel;
        List<int> packList = packManager.VIPPackList[vipLevel];
        pack = _tables.TbPack.GetOrDefault(packList[0]);
        iAPItemList = _tables.TbIAPItemList.GetOrDefault(pack.IAPID);

        itemDatas = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(pack.DropID, curTriggerPackState.mapID);
        SetShowData();

        var dataSKU = new SKUDetailDataEvent(iAPItemList);
        GContext.Publish(dataSKU);
        text_buy.text = dataSKU.price;
        tag_more.SetActive(pack.Rebate > 0.01);
        text_best.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_2", (pack.Rebate * 100).ToString("F0"));
        text_time.text = ConvertTools.ConvertTime2(time.Days, time.Hours, time.Minutes, time.Seconds);
    }

    protected override ShopBuyTypeData GetShopBuyTypeData()
    {
        return new ShopBuyTypeData() { type = ShopBuyType.TriggerPack, ID = packManager.ID };
    }

    /// <summary>
    /// Records the bought pack against packManager.ID before closing; OnBuySuccess closes without
    /// recording anything.
    /// </summary>
    protected override void OnSuccess()
    {
        GContext.container.Resolve<TriggerPackData>().AddTriggerPackCount(packManager.ID);

        OnClickClose();
    }

    protected override void OnBuySuccess()
    {
        OnClickClose();
    }

    IEnumerator Countdown()
    {
        DateTime now = DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());
        // If the parsed end time is not after now, the loop body never runs and the panel closes
        // right away.
        DateTime endTime = GlobalUtils.TryParseDateTime(curTriggerPackState.time, now);
        TimeSpan time = endTime - now;
        text_time.text = ConvertTools.ConvertTime2(time.Days, time.Hours, time.Minutes, time.Seconds);
        while (endTime.Ticks > now.Ticks)
        {
            yield return new WaitForSeconds(1);
            // A positive index on the pack state closes the panel early; it is checked once per
            // second, after each wait.
            if (curTriggerPackState.index > 0)
            {
                OnClickClose();
                yield break;
            }
            // The clock is reread on every tick, so slow frames do not make the label drift from
            // the real remaining time.
            now = DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());
            time = endTime - now;
            text_time.text = ConvertTools.ConvertTime2(time.Days, time.Hours, time.Minutes, time.Seconds);
        }
        OnClickClose();
    }

    protected void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.AquariumGiftPopupPanel);
    }
}
