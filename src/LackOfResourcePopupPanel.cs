/*
 * Popup shown for low energy: it lists diamond shop slots, counts down to the next energy
 * recovery, and offers ways to leave. Every exit publishes LackOfResourceCloseEvent, with
 * resultToShop set to true when the player heads to the fishing shop. That happens either through
 * the diamond icon or through the confirm event from LackOfResourceConfirmPopupPanel. The recovery
 * timer and the event subscription are both released in OnDestroy.
 */
using System;
using System.Collections.Generic;
using cfg;
using GameCore;
using UniRx;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using asap.core;

public class LackOfResourceCloseEvent
{
    /// <summary>
    /// False when the popup is dismissed through the mask; true for either route to the shop.
    /// </summary>
    public bool resultToShop;
}

public class LackOfResourcePopupPanel : MonoBehaviour
{
    protected CompositeDisposable disposables = new CompositeDisposable();
    private Button btn_mask;
    private Button btn_diamond;
    private TMP_Text text_info;
    private GameObject info;

    private PlayerData _playerData;
    private Tables _tables;
    private Timer packTimer;

    [SerializeField]
    private EnergyShopSlot[] _diamondShopSlots;

    private void Awake()
    {
        _tables = GContext.container.Resolve<Tables>();
        _playerData = GContext.container.Resolve<PlayerData>();
        btn_mask = transform.Find("mask").GetComponent<Button>();
        text_info = transform.Find("root/bg_info/text_info").GetComponent<TMP_Text>();
        info = transform.Find("root/bg_info").gameObject;
        btn_diamond = transform.Find("top_area/resource/icon_diamond").GetComponent<Button>();
    }

    private void Start()
    {
        btn_mask.onClick.AddListener(OnClose);
        btn_diamond.onClick.AddListener(async () =>
        {
            // Disabled before the await so repeat taps can't publish the close event again.
            btn_diamond.enabled = false;
            GContext.Publish(new LackOfResourceCloseEvent()
            {
                resultToShop = true,
            });
            await UIManager.Instance.GetUIAsync(UITypes.FishingShopPanel);
            UIManager.Instance.DestroyUI(UITypes.LackOfResourcePopupPanel);
            GContext.Publish(new HideHomePanelEvent());

        });
        GContext.OnEvent<LackOfResourceConfirmEvent>().Subscribe(x => {
            GContext.Publish(new LackOfResourceCloseEvent()
            {
                resultToShop = true,
            });
            UIManager.Instance.DestroyUI(UITypes.LackOfResourcePopupPanel);
        }).AddTo(disposables);
        List<ResourceStore> energyShops = GContext.container.Resolve<Tables>().TbResourceStore.DataList;
        // The row for the player's energy magnification is picked by list index, and its ShopID
        // names the extra slot to show.
        EnergyDef energyDef = _tables.TbEnergyDef.DataList[GContext.container.Resolve<PlayerData>().magnification];
        // Slot 0 always shows the first resource-store row, and every other slot starts hidden.
        _diamondShopSlots[0].SetData(energyShops[0]);
        for (int i = 1; i < _diamondShopSlots.Length; i++)
        {
            _diamondShopSlots[i].gameObject.SetActive(false);
        }
        // ShopID is 1-based: with ShopID 3 and four slots, index 2 is shown with row 3; when
        // ShopID is 1, slot 0 is refilled with that row instead.
        if (_diamondShopSlots.Length >= energyDef.ShopID)
        {
            _diamondShopSlots[energyDef.ShopID - 1].gameObject.SetActive(true);
            _diamondShopSlots[energyDef.ShopID - 1].SetData(GContext.container.Resolve<Tables>().TbResourceStore.GetOrDefault(energyDef.ShopID));
        }
        info.SetActive(false);
        info.SetActive(true);
        TimeSpan timeSpan = _playerData.GetEnergyRecoveryTimeMAndS();
        // The timer length is the current recovery time; each update re-reads it along with the
        // energy state rather than counting down on its own.
        packTimer = this.AttachTimer((float)timeSpan.TotalSeconds, null, (elapsed) => {
            timeSpan = _playerData.GetEnergyRecoveryTimeMAndS();
            int energyRecover = _playerData.EnergyRecover;
            string time = ConvertTools.ConvertTime2(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            text_info.text = LocalizationMgr.GetFormatTextValue("UI_LackOfResourcePopupPanel_3", energyRecover, time);
            // Stops the timer and hides the info once recovery time runs out or energy is full.
            if (timeSpan.TotalMilliseconds <= 0 || _playerData.Energy >= _playerData.MaxEnergy)
            {
                packTimer?.Cancel();
                packTimer = null;
                info.SetActive(false);
            }
        }, false, true);
    }

    private void OnClose()
    {
        // Publishes the default event, with resultToShop false.
        GContext.Publish(new LackOfResourceCloseEvent());
        UIManager.Instance.DestroyUI(UITypes.LackOfResourcePopupPanel);
    }

    private void OnDestroy()
    {
        // Cancels the timer and drops the subscription so that neither callback runs on a
        // destroyed panel.
        packTimer?.Cancel();
        packTimer = null;
        disposables?.Dispose();
        disposables = null;
    }
}
