using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using asap.core;
using cfg;
using GameCore;

/// <summary>
/// Picks the map whose fish cards the shop sells: one FishCardMapSelectSlot a map; confirming
/// publishes the picked map with IsConfirm, which the shop listens for.
/// </summary>
public class FishingShopSelectMapPopupPanel : MonoBehaviour
{
    private Button btn_close;
    private Button btn_confirm;
    private GameObject go_slot;
    private Transform tran_slotParent;

    private MapData _selectedMap;
    private IDisposable disposable;

    private void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_confirm = transform.Find("root/btn_confirm").GetComponent<Button>();
        tran_slotParent = transform.Find("root/ScrollView/Viewport/Content");
        go_slot = transform.Find("root/ScrollView/Viewport/Content/slot").gameObject;
        go_slot.SetActive(false);
    }

    private void Start()
    {
        btn_close.onClick.AddListener(Close);
        btn_confirm.onClick.AddListener(OnConfirm);
    }

    public void Init(int mapID)
    {
        var tables = GContext.container.Resolve<Tables>();
        disposable = GContext.OnEvent<FishCardShopSlot.SChangeFishCardMapEvent>().Where(x => !x.IsConfirm).Subscribe(x =>
        {
            _selectedMap = x.MapData;
        });

        var list = tables.TbMapData.DataList;
        for (int i = 0; i < list.Count; i++)
        {
            // As on the map panel, a map unlocks at the previous map's LevelRequired; the first at 0.
            int requiredLevel = i == 0 ? 0 : list[i - 1].LevelRequired;
            GameObject slot = Instantiate(go_slot, tran_slotParent);
            slot.GetComponent<FishCardMapSelectSlot>().SetData(list[i], requiredLevel);
        }

        // Marks the shop's current map as the selected one.
        GContext.Publish(new FishCardShopSlot.SChangeFishCardMapEvent() { MapData = tables.GetMapData(mapID) });
    }

    private void OnConfirm()
    {
        if (_selectedMap != null)
        {
            GContext.Publish(new FishCardShopSlot.SChangeFishCardMapEvent() { IsConfirm = true, MapData = _selectedMap });
        }
        Close();
    }

    private void Close()
    {
        UIManager.Instance.DestroyUI(UITypes.FishingShopSelectMapPopupPanel);
    }

    private void OnDestroy()
    {
        disposable?.Dispose();
        disposable = null;
    }
}
