/*
 * Shows a timed selection pack where the player fills each reward slot with one choice before
 * buying. Start lays out three or four slots from SelectionPackData and draws the saved
 * selections. It wires each slot to open GiftSelectionPackCustomizePanel, and shows the timer, the
 * remaining purchase count and the store price. The panel owns a private EventAggregator and hands
 * it to the customize panel, so confirm events come back only here. OnClickSlot remembers which
 * slot is being edited, and HandleItemConfirm writes the pick to that slot and to
 * SelectionPackData. Buying is allowed only when every slot has a selection.
 */
using asap.core;
using cfg;
using game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

public class GiftSelectionPackPanel : BasePanel
{
    private Button _btnBuy, _btnClose;
    private TMP_Text _textTimer, _textPrice, _textRemain;
    private GameObject _reward3, _reward4;

    private GameObject _rewards;
    private Tables _tables;
    /// <summary>
    /// Created per panel rather than resolved, so confirm events from one panel instance do not
    /// reach another.
    /// </summary>
    private IEventAggregator _eventAggregator = new EventAggregator();
    private SelectionPackData _data;
    private TbSpecialPack _spp;
    private PlayerItemData _playerItemData;
    /// <summary>
    /// Index of the slot whose customize panel is open, or -1 when none is. It is set by
    /// OnClickSlot and cleared by HandleItemConfirm.
    /// </summary>
    private int _currentSlotSelected = -1;
    private IAPItemList _iap;
    private int _rewardSlotsCount;

    private void Awake()
    {
        _btnClose = transform.Find("root/btn_close").GetComponent<Button>();
        _btnBuy = transform.Find("root/btn_buy/btn_green").GetComponent<Button>();
        _reward4 = transform.Find("root/reward_4").gameObject;
        _reward3 = transform.Find("root/reward_3").gameObject;

        _textTimer = transform.Find("root/text_time").GetComponent<TMP_Text>();
        _textPrice = transform.Find("root/btn_buy/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
        _textRemain = transform.Find("root/text_remaining").GetComponent<TMP_Text>();

        _tables = GContext.Resolve<Tables>();
        _data = GContext.Resolve<SelectionPackData>();
        _playerItemData = GContext.Resolve<PlayerItemData>();
        _spp = GContext.Resolve<Tables>().TbSpecialPack;
    }

    protected override void Start()
    {
        _btnClose.onClick.AddListener(()=>GameCore.UIManager.Instance.DestroyUI(UITypes.GiftSelectionPanel));
        _textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
        // Refreshes the countdown every second. AddTo(this) ends the timer and the event
        // subscription below when this GameObject is destroyed.
        Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(_ =>
        {
            _textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
        }).AddTo(this);
        _eventAggregator.GetEvent<EventSelectionPackItemConfirm>().Subscribe(HandleItemConfirm).AddTo(this);

        _rewardSlotsCount = _data.DropIDList.Count;
        _reward4.SetActive(_rewardSlotsCount == 4);
        _reward3.SetActive(_rewardSlotsCount == 3);
        // Any slot count other than 4 uses the three-slot layout.
        _rewards = (_rewardSlotsCount == 4) ? _reward4 : _reward3;

        for (int i = 0; i < _rewardSlotsCount; ++i)
        {
            var slot = _rewards.transform.Find($"gift{i + 1}").GetComponent<GiftSelectionPackSlot>();
            // A saved selection of -1 means nothing has been chosen for that slot yet.
            if (_data.Selections[i] == -1)
            {
                slot.SetState();
            }
            else
            {
                slot.SetState(GetItemData(i, _data.Selections[i]));
            }
            // Copies the loop variable so each closure keeps its own slot index.
            var idx = i;
            _rewards.transform.Find($"gift{i + 1}/empty").GetComponent<Button>().onClick.AddListener(async () => await OnClickSlot(idx));
            _rewards.transform.Find($"gift{i + 1}/reward_1/btn_selection").GetComponent<Button>().onClick.AddListener(async () => await OnClickSlot(idx));
        }

        // With a max of 3 and 1 bought, the text is formatted with 2 and 3.
        _textRemain.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_1", _data.MaxPurchaseCount - _data.PurchaseCount, _data.MaxPurchaseCount);
        _iap = _tables.TbIAPItemList.GetOrDefault(_data.IAPID);
        SKUDetailDataEvent callBackEvent = new SKUDetailDataEvent(_iap);
        // The price is read right after Publish, so it only has a value if a handler set it during
        // that call.
        GContext.Publish(callBackEvent);

        _textPrice.text = callBackEvent.price;
        _btnBuy.onClick.AddListener(async () => await OnClickBuy());

        // Stores the panel name before base.Start runs.
        oldPanelName = BasePanel.panelName;
        base.Start();
    }


    private async Task OnClickSlot(int idx)
    {
        GameObject go = await GameCore.UIManager.Instance.ShowUI(UITypes.GiftSelectPackCustomizePanel);
        GiftSelectionPackCustomizePanel panel = go.GetComponent<GiftSelectionPackCustomizePanel>();
        DropPackageList dpl = _tables.TbDrop[_data.DropIDList[idx]].DropList;
        int itemCount = dpl.DropIDList.Count;
        // Only logs; the panel still opens with whatever count the drop table has.
        if (itemCount != 3 && itemCount != 4) Debug.LogWarning($"Item count {itemCount} on slot {idx} is probably not an expected number.");
        ItemData[] items = new ItemData[itemCount];
        for (int i = 0; i < itemCount; ++i) {
            if (dpl.DropIDList[i] == 1002)
            {
                // Item 1002 has its count passed through GetExtraCoinMag, the same as in
                // GetItemData, so the choices match what the slot later shows.
                items[i] = new ItemData(dpl.DropIDList[i], _playerItemData.GetExtraCoinMag(dpl.DropCountList[i]));
            }
            else
            {
                items[i] = new ItemData(dpl.DropIDList[i], dpl.DropCountList[i]);
            }
        }

        panel.Init(items, _data.Selections[idx], _eventAggregator);

        // Set only after the panel has opened and been initialised; HandleItemConfirm depends on
        // it to know which slot to update.
        _currentSlotSelected = idx;
    }

    private async Task OnClickBuy()
    {
        // Checked again here, although the buy button is always enabled.
        if (!_data.IsFullySelected)
        {
            ToastPanel.Show(LocalizationMgr.GetFormatTextValue("UI_ToastPanel_79"));
            return;
        }

        ShopBuyTypeData type = new ShopBuyTypeData();
        type.type = ShopBuyType.EventPack;
        type.ID = _data.CurrentEventID;
        int currency = 0;

        // Sends the saved selections with the purchase and waits for the purchase result. The
        // panel closes only when that result is true.
        var purchaseInfo = await GContext.Resolve<PlayerShopData>().OnBuy(currency, type, _iap, _data.RewardSelected, RewardType.NormalOne);
        if (purchaseInfo)
        {
            GContext.Publish(new EventHomeBuffPanelRefresh());
            GameCore.UIManager.Instance.DestroyUI(UITypes.GiftSelectionPanel);
        }
    }

    /// <summary>
    /// receive item confirm content from GiftSelectionPackCustomizePanel
    /// </summary>
    private void HandleItemConfirm(EventSelectionPackItemConfirm e)
    {
        if (_currentSlotSelected == -1)
        {
            Debug.LogWarning("ConfirmButton pressed when no slot is selected.");
            return;
        }

        var slot = _rewards.transform.Find($"gift{_currentSlotSelected + 1}").GetComponent<GiftSelectionPackSlot>();
        
        // The slot visual and the stored selection are both updated before the index is reset.
        // Resetting to -1 makes a later confirm with no open slot log a warning instead.
        slot.SetState(GetItemData(_currentSlotSelected, e.SelectedRewardIdx));
        _data.UpdateSelection(_currentSlotSelected, e.SelectedRewardIdx);
        _currentSlotSelected = -1;
    }

    /// <param name="slotIdx">Which slot in ui, indexed from zero.</param>
    private ItemData GetItemData(int slotIdx, int rewardIdx)
    {
        // Bounds come from the pack's TbSpecialPack drop IDs. For a pack with 3 drop IDs, slotIdx
        // 3 logs an error and returns null.
        if (slotIdx < 0 || slotIdx >= _spp[_data.PackID].DropID.Count)
        {
            Debug.LogError($"SlotIndex {slotIdx} is out of expected range" +
                $"(0, {_spp[_data.PackID].DropID.Count}).");
            return null;
        }
        DropPackageList dpl = _tables.TbDrop[_spp[_data.PackID].DropID[slotIdx]].DropList;
        if (rewardIdx < 0 || rewardIdx >= dpl.DropIDList.Count)
        {
            Debug.LogError($"PickIndex {rewardIdx} is out of expected range (0, {dpl.DropIDList.Count}).");
            return null;
        }

        int id = dpl.DropIDList[rewardIdx];
        int count = dpl.DropCountList[rewardIdx];
        // The same count adjustment as in OnClickSlot, so the slot shows the count that was
        // offered.
        if (id == 1002)
        {
            count = _playerItemData.GetExtraCoinMag(count);
        }
        return new ItemData(id, count);
    }
}

/// <summary>
/// Carries the index chosen in GiftSelectionPackCustomizePanel, which is a position in that slot's
/// drop list.
/// </summary>
public class EventSelectionPackItemConfirm
{
    public int SelectedRewardIdx;

    public EventSelectionPackItemConfirm(int selectedRewardIdx)
    {
        this.SelectedRewardIdx = selectedRewardIdx;
    }
}
