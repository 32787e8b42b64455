/*
 * Runs the shop panel's three sections: fixed energy slots filled from resource-store rows, item
 * slots rebuilt from the player's shop data, and fish-card slots tied to a selected map. It also
 * drives the paid or free refresh button and an auto-refresh countdown. Awake reads the tables and
 * subscribes to confirmed map-change events, and Start wires the buttons and builds everything
 * through RefreshView. Refresh actions go through RefreshItemBars, which rebuilds only the item
 * slots and refresh info and restarts the countdown coroutine. When that countdown ends it
 * triggers the shop's auto-refresh and the same rebuild, so the timer keeps restarting itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using cfg;
using GameCore;
using UniRx;
using System.Linq;
using asap.core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemsShopPanel : MonoBehaviour
{
    /// <summary>
    /// Scene-placed energy slots, filled in order; RefreshEnergySlots needs at least as many of
    /// them as there are shown energy rows.
    /// </summary>
    [SerializeField]
    private List<EnergyShopSlot> _energyShopSlots = new List<EnergyShopSlot>();

    [SerializeField]
    private GameObject go_refreshFree;
    [SerializeField]
    private GameObject go_refreshDiamonIcon;


    [SerializeField]
    private GameObject go_fishCardSlot;
    [SerializeField]
    private GameObject go_itemSlot;


    [SerializeField]
    private Transform tran_fishCardParent;
    [SerializeField]
    private Transform tran_itemSlotParent;

    [SerializeField]
    private TMP_Text txt_curMap;

    [SerializeField]
    private TMP_Text txt_itemShopTimer;
    [SerializeField]
    private TMP_Text txt_refreshCost;

    [SerializeField]
    private Button btn_chagneMap;
    [SerializeField]
    private Button btn_refreshGray;
    [SerializeField]
    private Button btn_refresh;

    /// <summary>
    /// Clones made from go_itemSlot, kept so that each rebuild can destroy the previous set before
    /// adding new ones.
    /// </summary>
    private List<ItemShopSlot> _itemShopSlots = new List<ItemShopSlot>();
    private List<ItemStore> _itemStores;
    private List<ResourceStore> _energySlotDatas;
    private List<ResourceStore> _fishCardSlotDatas;
    private PlayerShopData _shopData;


    /// <summary>
    /// Map whose fish cards are shown; it is passed to the map-selection popup so the popup opens
    /// on the current choice.
    /// </summary>
    private int curSlelectingMapID;

    private TimeSpan _autoRefreshTimer;

    private IDisposable disposable;
    private void Awake()
    {
        // These objects are only templates for Instantiate, so the originals are hidden to keep
        // them out of the visible lists.
        go_itemSlot.SetActive(false);
        go_fishCardSlot.SetActive(false);
        var tbs = GContext.container.Resolve<Tables>();
        _itemStores = tbs.TbItemStore.DataList;
        _shopData = GContext.container.Resolve<PlayerShopData>();
        // Energy rows must be Type 1 with IsShow 1, while fish-card rows are every Type 2 row
        // regardless of IsShow.
        _energySlotDatas = tbs.TbResourceStore.DataList.Where(x => x.Type == 1 && x.IsShow==1).ToList();
        _fishCardSlotDatas = tbs.TbResourceStore.DataList.Where(x => x.Type == 2).ToList();
        // Only confirmed map changes update the label and the stored map ID; the subscription is
        // disposed in OnDestroy.
        disposable = GContext.OnEvent<FishCardShopSlot.SChangeFishCardMapEvent>().Where(x=>x.IsConfirm).Subscribe(x =>
        {
            OnChangeMapID(x);
        });
    } 

    protected void Start()
    {
        btn_refresh.onClick.AddListener(OnRefresh);
        btn_refreshGray.onClick.AddListener(OnCannotRefersh);
        btn_chagneMap.onClick.AddListener(OnChagneFishCardMap);
        // Awake has already loaded the tables and shop data that every refresh step reads.
        RefreshView();
    }

    protected void OnDestroy()
    {
        disposable?.Dispose();
        disposable = null;
        btn_refresh.onClick.RemoveAllListeners();
    }

    private void OnEnable()
    {
        // OnEnable runs before Start and again on every re-enable; stopping first keeps a single
        // countdown running, freshly read from the shop's current refresh time.
        StopAllCoroutines();
        StartCoroutine(IE_SetTimer());
    }

    private void RefreshView()
    {
        RefreshEnergySlots();
        RefreshItemSlots();
        RefreshRefreshInfo();
        RefreshFishCardSlots();
        StopAllCoroutines();
        StartCoroutine(IE_SetTimer());
    }

    private void RefreshItemBars()
    {
        RefreshItemSlots();
        RefreshRefreshInfo();
        StopAllCoroutines();
        StartCoroutine(IE_SetTimer());
    }

    private void RefreshFishCardSlots()
    {
        ObscuredInt mapId = GContext.container.Resolve<PlayerData>().currentMapId;
        var mapData = GContext.container.Resolve<Tables>().GetMapData(mapId);
        // Sets the starting label to the player's current map by passing it through the same
        // handler the change event uses.
        OnChangeMapID(new FishCardShopSlot.SChangeFishCardMapEvent(){MapData = mapData});
        for (int i = 0; i < _fishCardSlotDatas.Count; i++)
        {
            GameObject slot = Instantiate(go_fishCardSlot, tran_fishCardParent);
            // Each slot is given the player's current map, not curSlelectingMapID.
            slot.GetComponent<FishCardShopSlot>().SetData(_fishCardSlotDatas[i],mapId);
        }
    }
    void OnChangeMapID(FishCardShopSlot.SChangeFishCardMapEvent data)
    {
        curSlelectingMapID = data.MapData.ID;
        txt_curMap.text = LocalizationMgr.GetText(data.MapData.Name_l10n_key);
    }

    private void RefreshEnergySlots()
    {
        for (int i = 0; i < _energySlotDatas.Count; i++)
        {
            // If table rows outnumber the serialized slots, the error is logged and the remaining
            // rows are skipped; any extra slots are left untouched.
            if (i >= _energyShopSlots.Count)
            {
                Debug.LogError("EnergySLot Not Enough!");
                return;
            }
            _energyShopSlots[i].SetData(_energySlotDatas[i]);
        }
    }
    
    private void RefreshItemSlots()
    {
        // Destroy takes effect at the end of the frame, but the list is cleared at once so new
        // slots are never mixed with old ones.
        foreach (var itemShopSlot in _itemShopSlots)
        {
            Destroy(itemShopSlot.gameObject);
        }
        _itemShopSlots.Clear();

        var shopData = _shopData.GetItemShopData();
        foreach (PlayerShopData.ItemShopData data in shopData)
        {
            ItemShopSlot slot = Instantiate(go_itemSlot, tran_itemSlotParent).GetComponent<ItemShopSlot>();
            slot.SetData(data);
            _itemShopSlots.Add(slot);
        }
    }

    private void RefreshRefreshInfo()
    {
        int refreshCost = _shopData.GetDiamondShopRefreshCost();
        // A cost of 0 shows the free marker instead of the diamond icon and price.
        if (refreshCost == 0)
        {
            go_refreshFree.SetActive(true);
            go_refreshDiamonIcon.SetActive(false);
            txt_refreshCost.gameObject.SetActive(false);
        }
        else
        {
            go_refreshFree.SetActive(false);
            go_refreshDiamonIcon.SetActive(true);
            txt_refreshCost.gameObject.SetActive(true);
            txt_refreshCost.text = refreshCost.ToString();
        }

        var refreshInfo = _shopData.GetDiamondShopRefreshInfo();
        // Item1 is used as the count of refreshes left: at 0 or below, the grey button's parent
        // replaces the active one, so a click only shows a toast.
        if (refreshInfo.Item1 <= 0)
        {
            btn_refreshGray.transform.parent.gameObject.SetActive(true);
            btn_refresh.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            btn_refreshGray.transform.parent.gameObject.SetActive(false);
            btn_refresh.transform.parent.gameObject.SetActive(true);
        }
    }

    void OnRefresh()
    {
        var playerData = GContext.container.Resolve<PlayerData>();
        ObscuredInt cost = playerData.diamond;
        int refreshCost= _shopData.GetDiamondShopRefreshCost();
        // Compares the diamond balance with the current refresh cost; when the refresh is free the
        // cost is 0, so this check always passes.
        if(cost>=refreshCost)
        {
            playerData.AddDiamond(-refreshCost);
            _shopData.RefreshDiamondShop();
            // Rebuilds before logging, so the refresh info read below already reflects the count
            // after this refresh.
            RefreshItemBars();
            using GEvent gEvent = GEvent.GameEvent("click_free_button");
            (int, int) info = _shopData.GetDiamondShopRefreshInfo();
            gEvent.AddContent("cost_diamond_count", refreshCost)
                .AddContent("click_free_count", info.Item1);
        }
        else
        {

            // Not enough diamonds: nothing is spent and only a toast is shown.
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_59"));
        }
    }

    void OnCannotRefersh()
    {
        ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_64"));
    }

    async void OnChagneFishCardMap()
    {
        // ShowUI is awaited so the popup's component exists before Init receives the current map.
        var o = await UIManager.Instance.ShowUI(UITypes.FishingShopSelectMapPopupPanel);
        o.GetComponent<FishingShopSelectMapPopupPanel>().Init(curSlelectingMapID);
    }

    void OnTimerEnd()
    {
        // The auto refresh goes through the shop data; RefreshItemBars then rebuilds the slots and
        // starts a new countdown, stopping this finished coroutine.
        GContext.container.Resolve<PlayerShopData>().AutoRefreshDiamonShop();
        RefreshItemBars();
    }

    IEnumerator IE_SetTimer()
    {
      
            
        _autoRefreshTimer = _shopData.GetDiamondShopRefreshTime();
        // Waits only the sub-second remainder first so that later ticks land on whole seconds: for
        // 2:05.300 it waits 0.3 s, shows 2:05, then ticks down 125 times before OnTimerEnd.
        int miliSeconds = _autoRefreshTimer.Milliseconds;
        txt_itemShopTimer.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_refresh",ConvertTools.ConvertTime2(_autoRefreshTimer));
        yield return new WaitForSeconds(miliSeconds / 1000f);
        _autoRefreshTimer = _autoRefreshTimer.Subtract(TimeSpan.FromMilliseconds(miliSeconds));
        txt_itemShopTimer.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_refresh",ConvertTools.ConvertTime2(_autoRefreshTimer));
        // If the first step already leaves zero or less, the loop is skipped and OnTimerEnd runs
        // straight away.
        while (_autoRefreshTimer.TotalSeconds > 0)
        {
            yield return new WaitForSeconds(1);
            _autoRefreshTimer = _autoRefreshTimer.Subtract(TimeSpan.FromSeconds(1));
            txt_itemShopTimer.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_refresh",ConvertTools.ConvertTime2(_autoRefreshTimer));
        }
        OnTimerEnd();
    }
}
