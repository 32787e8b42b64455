/*
 * Shows two fixed event packs side by side, taken from NormalPacks[0] and NormalPacks[1], with
 * their prices, item counts and a discount label, plus a countdown that closes the panel at zero.
 * Awake resolves each pack's IAP entry with PlayerItemData.ResolveIapId, passing it the matching
 * price text. A buy goes through PlayerShopData.OnBuy; on success it announces EventAmmoBought to
 * the shooting activity and closes the panel.
 */
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using game;
using GameCore;
using UniRx;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
public class ShootingNormalPackPanel : MonoBehaviour
{
    [SerializeField] private TMP_Text textTimer;
    [SerializeField] private TMP_Text textPriceLeft;
    [SerializeField] private TMP_Text textPriceRight;
    [SerializeField] private TMP_Text textCountLeft;
    [SerializeField] private TMP_Text textCountRight;
    [SerializeField] private TMP_Text textDiscount;
    [SerializeField] private Button btnClose;
    [SerializeField] private Button btnBuyLeft;
    [SerializeField] private Button btnBuyRight;
    private EventShootingRangeData _data;
    private IAPItemList _iapLeft;
    private IAPItemList _iapRight;
    private PlayerItemData _playerItemData;
    private void Awake()
    {
        btnClose.onClick.AddListener(OnClickClose);
        _data = GContext.container.Resolve<EventShootingRangeData>();
        _playerItemData = GContext.container.Resolve<PlayerItemData>();
        textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
        Observable.Interval(TimeSpan.FromSeconds(1))
            .Subscribe(_ =>
            {
                textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
                if (_data.RemainingTime.TotalSeconds <= 0)
                {
                    OnClickClose();
                }
            }).AddTo(this);
        // NormalPacks must hold at least two entries, since both indices are read directly.
        _playerItemData.ResolveIapId(_data.NormalPacks[0].IAPID, out _iapLeft, textPriceLeft);
        _playerItemData.ResolveIapId(_data.NormalPacks[1].IAPID, out _iapRight, textPriceRight);
        // The lambdas read _iapLeft and _iapRight when clicked, so they use the values that
        // ResolveIapId wrote.
        btnBuyLeft.onClick.AddListener(() => OnClickBuy(_data.NormalPacks[0], _iapLeft));
        btnBuyRight.onClick.AddListener(() => OnClickBuy(_data.NormalPacks[1], _iapRight));
        // Only the first item of each drop is counted, and its count is truncated to an int.
        textCountLeft.text = ((int)(_playerItemData.GetItemDataByDropId(_data.NormalPacks[0].DropID)[0].count))
            .ToString();
        textCountRight.text = ((int)(_playerItemData.GetItemDataByDropId(_data.NormalPacks[1].DropID)[0].count))
            .ToString();
        textDiscount.text =
            LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_2", GetDiscountNumber());
    }

    private int GetDiscountNumber()
    {
        // Only the right pack's Rebate feeds the label, truncated: 0.25 gives 25, and 0.333 gives
        // 33.
        return (int)(_data.NormalPacks[1].Rebate * 100);
    }

    private async Task OnClickBuy(Pack pack, IAPItemList iapItemList)
    {
        // Refuses once the event timer reaches zero, even if the panel has not closed yet.
        if(_data.RemainingTime.TotalSeconds <= 0) return; // prevent cheat
        var shopData = GContext.container.Resolve<PlayerShopData>();
        var res = await shopData.OnBuy(
            pack.DropID, new ShopBuyTypeData() { type = ShopBuyType.EventPack, ID = _data.EventId },
            iapItemList, _playerItemData.GetItemDataByDropId(pack.DropID), RewardType.NormalOne
        );
        if (res)
        {
            ShootingRangeAct.EventAggregator.Publish(new ShootingRangeAct.EventAmmoBought());
            OnClickClose();
        }
    }

    private void OnClickClose()
    {
        // Unlike the chain panel, closing here always clears the pack red point.
        RedPointManager.Instance.SetRedPointState("EventShooting.Pack", false);
        UIManager.Instance.DestroyUI(UITypes.ShootingNormalPackPanel);
    }
}
