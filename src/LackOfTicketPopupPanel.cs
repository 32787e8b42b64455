/*
 * Popup that sells an amount of item 1004, set by the current wheel level, in exchange for item
 * 1005. The price is discounted by how many times this offer has been bought. The purchase count
 * lives in the fishing event data, so the discount tier carries across openings. Start resolves
 * the data and price once, and OnClickBuy spends that price, grants the reward and closes the
 * panel.
 */
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using asap.core;

public class LackOfTicketPopupPanel : MonoBehaviour
{
    [SerializeField]
    private RewardItemNew _rewardShown;
    [SerializeField]
    private Button btnBuy;
    [SerializeField]
    private Button btnMask;
    [SerializeField]
    private Button btnDiscount;
    [SerializeField]
    private TMP_Text textPrice;
    [SerializeField]
    private TMP_Text textPriceOrigin;
    [SerializeField]
    private TMP_Text textPriceDiscount;
    [SerializeField]
    private TMP_Text textDiscount;

    [SerializeField]
    private GameObject discountTag;

    /// <summary>
    /// Key in WheelLevelCount that holds this offer's purchase count.
    /// </summary>
    private const int LackOfTicketPurchaseCount = -2;

    private Tables _tables;
    private TbWheelLevel _tableWheelLevel;
    private TbWheelInit _tableWheelInit;
    private FishingEventData _fishingEventData;
    private PlayerItemData _playerItemData;
    private int _wheelLvl;
    private int _diamondCost;

    // 界面展示品
    private ItemData _reward;

    /// <summary>
    /// Reads and writes go straight to the fishing event data, so incrementing this updates the
    /// shared data directly.
    /// </summary>
    private int PurchaseCount
    {
        get => _fishingEventData.WheelLevelCount[LackOfTicketPurchaseCount];
        set => _fishingEventData.WheelLevelCount[LackOfTicketPurchaseCount] = value;
    }

    private void Start()
    {
        btnMask.onClick.AddListener(OnClickContinue);
        _tables = GContext.container.Resolve<Tables>();
        _tableWheelLevel = _tables.TbWheelLevel;
        _tableWheelInit = _tables.TbWheelInit;
        _fishingEventData = GContext.container.Resolve<FishingEventData>();
        _wheelLvl = _fishingEventData.wheelLevel.Level;
        // The amount of item 1004 comes from the current wheel level's BuyCount.
        _reward = new ItemData(1004,_tableWheelLevel[_wheelLvl].BuyCount);
        // Must come after the table and level lookups above, since the price and tier read them;
        // _playerItemData is needed only by OnClickBuy.
        SetupPurchaseConfig();
        _playerItemData = GContext.container.Resolve<PlayerItemData>();
        _rewardShown.SetData(_reward, true);
        btnBuy.onClick.AddListener(OnClickBuy);
        btnDiscount.onClick.AddListener(OnClickBuy);
    }

    private void SetupPurchaseConfig()
    {
        _diamondCost = _tableWheelLevel[_wheelLvl].Price;

        var discountConfigs = _tableWheelInit.DataList[0].Discount;
        // Discounts apply to the first purchases only: once the count reaches the length of the
        // first WheelInit row's Discount list, the full price is shown.
        if (PurchaseCount >= discountConfigs.Count)
        {
            btnBuy.gameObject.SetActive(true);
            btnDiscount.gameObject.SetActive(false);
            discountTag.SetActive(false);
            textPrice.text = ConvertTools.GetNumberString(_diamondCost);
        }
        else
        {
            btnBuy.gameObject.SetActive(false);
            btnDiscount.gameObject.SetActive(true);
            discountTag.SetActive(true);
            textDiscount.text = ConvertTools.GetNumberString3(discountConfigs[PurchaseCount]);
            textPriceOrigin.text = ConvertTools.GetNumberString(_diamondCost);
            // The entry for this purchase count multiplies the price, which is then truncated and
            // rounded to the nearest 5, with a remainder of 3 or more going up. A price of 100 at
            // 0.63 gives 63, remainder 3, so 65; at 0.62 it gives 62, so 60.
            _diamondCost = (int)(_diamondCost * discountConfigs[PurchaseCount]);
            int remainder = _diamondCost % 5;
            _diamondCost -= remainder;
            if (remainder >= 3)
            {
                _diamondCost += 5;
            }
            textPriceDiscount.text = ConvertTools.GetNumberString(_diamondCost);
        }
    }
    
    private void OnClickBuy()
    {
        // Short on item 1005: opens the confirm popup that leads to the shop and leaves this panel
        // open.
        if (_playerItemData.GetItemCount(1005) < _diamondCost)
        {
            UIManager.Instance.ShowUI(UITypes.LackOfResourceConfirmPopupPanel);
            return;
        }
        _playerItemData.AddItem(_reward);
        _playerItemData.AddItemCount(1005, -_diamondCost);
        // Publishes the reward for display, followed by an empty ShowData.
        GContext.Publish(new game.ShowData(_reward));
        GContext.Publish(new game.ShowData());
        // Moves to the next discount tier, which Start reads the next time this popup opens.
        PurchaseCount++;
        _fishingEventData.UpdateTurnTableData();
        using GEvent gEvent = GEvent.GameEvent("resource_shop");
        gEvent.AddContent("cost_diamond_count", _diamondCost)
            .AddContent("change_type", 5)
            .AddContent("change_num", _reward.count)
            .AddContent("item_id", "1004")
            .AddContent("change_count", 1);
        UIManager.Instance.DestroyUI(UITypes.LackOfTicketPopupPanel);
    }

    private void OnClickContinue()
    {
        UIManager.Instance.DestroyUI(UITypes.LackOfTicketPopupPanel);
    }
}
