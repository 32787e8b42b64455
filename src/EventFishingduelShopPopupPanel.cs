/*
 * Builds the duel token shop list from the PvpStore table and rebuilds it when the shop refresh
 * time passes. Awake caches the templates and builds the list once. SetData destroys earlier
 * cells, asks FishingEventData for the next refresh time, clones one template per row and starts a
 * countdown. When the countdown ends, Refresh cancels it and calls SetData again, which gets a new
 * end time and a new timer, so the list and timer renew together until the panel is destroyed.
 */
using System;
using System.Collections.Generic;
using asap.core;
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventFishingduelShopPopupPanel : MonoBehaviour
{
    Button btn_close;
    Button btn_mask;

    TMP_Text text_time;
    GameObject item;
    GameObject item_special_bait1;
    GameObject item_special_bait2;
    GameObject item_special_money1;
    GameObject item_special_money2;
    GameObject item_special_skin;
    Tables tables;
    FishingEventData fishingEventData;
    /// <summary>
    /// Cells cloned by SetData, kept so that the next rebuild can destroy them first.
    /// </summary>
    List<GameObject> pvpStoreItems = new List<GameObject>();   


    Timer timer;
    DateTime endTime;
    void Awake()
    {
        tables = GContext.container.Resolve<Tables>();
        fishingEventData = GContext.container.Resolve<FishingEventData>();
        btn_mask = transform.Find("mask").GetComponent<Button>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        text_time = transform.Find("root/text_time").GetComponent<TMP_Text>();
        item = transform.Find("root/ScrollView/Viewport/Content/Item").gameObject;
        item_special_bait1 = transform.Find("root/ScrollView/Viewport/Content/item_special_bait1").gameObject;
        item_special_bait2 = transform.Find("root/ScrollView/Viewport/Content/item_special_bait2").gameObject;
        item_special_money1 = transform.Find("root/ScrollView/Viewport/Content/item_special_money1").gameObject;
        item_special_money2 = transform.Find("root/ScrollView/Viewport/Content/item_special_money2").gameObject;
        item_special_skin = transform.Find("root/ScrollView/Viewport/Content/item_special_skin").gameObject;
        // Only the generic template is hidden here; each clone is activated explicitly after
        // Instantiate.
        item.SetActive(false);
        SetData();
    }
    void SetData()
    {
        for (int i = 0; i < pvpStoreItems.Count; i++)
        {
            Destroy(pvpStoreItems[i]);
        }
        pvpStoreItems.Clear();

        endTime = fishingEventData.SetPVPShopTime();

        
        var trans = transform.Find("root/ScrollView/Viewport/Content");
        var datas = tables.TbPvpStore.DataList;
        // Sorting by CellId fixes the display order regardless of the table's own order.
        datas.Sort((a, b) => a.CellId.CompareTo(b.CellId));
        for (int i = 0; i < datas.Count; i++)
        {
            var data = datas[i];
            GameObject obj;
            // SpecialRoot names which styled template to clone; any other value uses the generic
            // item.
            switch (data.SpecialRoot)
            {
                case "item_special_bait1":
                    obj = Instantiate(item_special_bait1, trans);
                    break;
                case "item_special_bait2":
                    obj = Instantiate(item_special_bait2, trans);
                    break;
                case "item_special_money1":
                    obj = Instantiate(item_special_money1, trans);
                    break;
                case "item_special_money2":
                    obj = Instantiate(item_special_money2, trans);
                    break;
                case "item_special_skin":
                    obj = Instantiate(item_special_skin, trans);
                    break;
                default:
                    obj = Instantiate(item, trans);
                    break;
            }
            
            obj.SetActive(true);

            pvpStoreItems.Add(obj);
            // The purchased flag from FishingEventData decides whether the cell starts as sold
            // out.
            obj.GetComponent<PvpStoreItem>().Init(data, fishingEventData.IsBuyPVPItem(data.Id));
        }
        SetTimer();
    }

    void Start()
    {
        btn_mask.onClick.AddListener(OnClickClose);
        btn_close.onClick.AddListener(OnClickClose);
    }

    void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.EventFishingduelShopPopupPanel);
    }

    void SetTimer()
    {
        // The remaining time is shown once right away; the timer callback that receives elapsed
        // then recomputes it from the current time instead of using elapsed.
        var endTimeSpan = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
        text_time.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_refresh", 
            ConvertTools.ConvertTime2(endTimeSpan.Days, endTimeSpan.Hours, endTimeSpan.Minutes, endTimeSpan.Seconds));


        var left = endTimeSpan.TotalSeconds;

        // The timer runs for the remaining seconds and calls Refresh when it finishes.
        timer = this.AttachTimer((float)left, Refresh, (elapsed) =>
        {
            endTimeSpan = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
            text_time.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_refresh",
                ConvertTools.ConvertTime2(endTimeSpan.Days, endTimeSpan.Hours, endTimeSpan.Minutes, endTimeSpan.Seconds));

        });

    }

    void Refresh()
    {

        // The old timer is cancelled before SetData attaches a new one, so only one countdown
        // runs.
        timer?.Cancel();
        timer = null;
        SetData();
    }

    private void OnDestroy()
    {
        // Cancelling here stops the timer from calling Refresh or writing to text_time after the
        // panel is gone.
        timer?.Cancel();
        timer = null;
    }
}
