/*
 * Shows a two-pack offer for the event. Init fills in the prices, item counts and discount for the
 * left and right packs. It also runs a one-second countdown that closes the panel at expiry and
 * wires both buy buttons to a shop purchase. A successful purchase publishes an ammo-bought event
 * and closes the panel by destroying the UI type named after this object.
 */
using asap.core;
using cfg;
using GameCore;
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class EventBreakNormalPackPanel : MonoBehaviour
{
    [SerializeField]
    private TMP_Text textTimer;
    [SerializeField]
    private TMP_Text textPriceLeft;
    [SerializeField]
    private TMP_Text textPriceRight;
    [SerializeField]
    private TMP_Text textCountLeft;
    [SerializeField]
    private TMP_Text textCountRight;
    [SerializeField]
    private TMP_Text textDiscount;
    [SerializeField]
    private Button btnClose;
    [SerializeField]
    private Button btnBuyLeft;
    [SerializeField]
    private Button btnBuyRight;

    private IAPItemList _iapLeft;
    private IAPItemList _iapRight;
    private PlayerItemData _playerItemData;
    private DateTime _expireTime;
    private int _eventId;
    private Pack _packLeft;
    private Pack _packRight;

    private TimeSpan RemainingTime => _expireTime - ZZTimeHelper.UtcNow();

    public void Init(EventBreakNormalPackInfo info)
    {
        btnClose.onClick.AddListener(OnClickClose);
        _eventId = info.EventId;
        _packLeft = info.PackLeft;
        _packRight = info.PackRight;
        _expireTime = info.ExpireTime;
        _playerItemData = asap.core.GContext.container.Resolve<PlayerItemData>();
        textTimer.text = ConvertTools.ConvertTime2(RemainingTime);
        Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(_ =>
        {
            textTimer.text = ConvertTools.ConvertTime2(RemainingTime);
            // Because this check runs on each tick, a panel opened after the offer ended closes on
            // the first tick.
            if (RemainingTime.TotalSeconds <= 0)
            {
                OnClickClose();
            }
        }).AddTo(this);

        //刷新IAP
        _playerItemData.ResolveIapId(_packLeft.IAPID, out _iapLeft, textPriceLeft);
        _playerItemData.ResolveIapId(_packRight.IAPID, out _iapRight, textPriceRight);

        // Each button buys its own pack's drop with the IAP entry resolved above; the returned
        // task is not awaited.
        btnBuyLeft.onClick.AddListener(() => OnClickBuy(_packLeft.DropID, _iapLeft));
        btnBuyRight.onClick.AddListener(() => OnClickBuy(_packRight.DropID, _iapRight));

        // Only the first item of each drop is shown, with its count truncated to an int.
        textCountLeft.text = ((int)_playerItemData.GetItemDataByDropId(_packLeft.DropID, -1)[0].count).ToString();
        textCountRight.text = ((int)_playerItemData.GetItemDataByDropId(_packRight.DropID, -1)[0].count).ToString();
        textDiscount.text = LocalizationMgr.GetFormatTextValue("UI_FishingShopPanel_2", GetDiscountNumber());

    }

    /// <summary>
    /// Uses only the right pack's rebate, and the cast truncates, so 0.333 gives 33.
    /// </summary>
    private int GetDiscountNumber()
    {
        // 返回折扣数字，如50表示5折
        return (int)(_packRight.Rebate * 100);
    }

    private async Task OnClickBuy(int dropId, IAPItemList iapItemList)
    {
        // Purchases are refused once the offer has expired, even if a tick has not closed the
        // panel yet.
        if(RemainingTime.TotalSeconds <= 0)
        {
            return;
        }
        var isSuccess = await asap.core.GContext.container.Resolve<PlayerShopData>()
            .OnBuy(dropId, new ShopBuyTypeData { @type = ShopBuyType.EventPack, ID = _eventId },
                iapItemList, _playerItemData.GetItemDataByDropId(dropId),
                game.RewardType.NormalOne);
        if (isSuccess)
        {
            ShootingRangeAct.EventAggregator.Publish(new ShootingRangeAct.EventAmmoBought());
            OnClickClose();
        }
    }

    private void OnClickClose()
    {
        // The UI type is found from this object's name rather than stored on the panel.
        GameCore.UIManager.Instance.DestroyUI((UITypes.GetUIType(this.gameObject.name)));
    }
}

public class EventBreakNormalPackInfo
{
    public int EventId;
    public Pack PackLeft;
    public Pack PackRight;
    public DateTime ExpireTime;
}
