/*
 * Shows a coupon banner above the diamond shop slots while the player's coupon is active, and
 * switches every slot in slots between normal and coupon display. Awake reads the coupon from
 * PlayerShopData. When the coupon is missing or inactive, Awake resets the slots and the banner
 * destroys itself. Otherwise it fills the bonus text, timer colour and background from the
 * coupon's TbEventCoupon row, ticks the timer each second, and tears everything down once the
 * coupon stops being active.
 */
using System;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

using asap.core;

public class BlackFridayCouponBanner : MonoBehaviour
{
    /// <summary>
    /// This aggregator belongs to the banner and is shared only with its slots. It carries
    /// EventTerminateBlackFriday from a slot's OnBuy back here, so a purchase makes the banner
    /// re-check IsActive.
    /// </summary>
    private readonly IEventAggregator _eventAggregator = new EventAggregator();
    private BlackFridayCouponData _data;
    [SerializeField]
    private TMP_Text textBanner;    
    [SerializeField]
    private TMP_Text textTimer;
    [SerializeField]
    private DiamondShopSlot[] slots;
    [SerializeField]
    private Image bgBanner;

    public void Awake()
    {
        _data = GContext.container.Resolve<PlayerShopData>().CouponData;
        if (_data == null || !_data.IsActive)
        {
            SetupBlackFriday(false,_eventAggregator);
            return;
        }
        SetupBlackFriday(true, _eventAggregator);

        textBanner.text = LocalizationMgr.GetFormatTextValue("UI_GiftPopupPanel_13_5", _data.Multiplier + "%");
        textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
        ColorUtility.TryParseHtmlString(GContext.container.Resolve<cfg.Tables>().TbEventCoupon[_data.RedirectId].FontColorTime, out var color);
        textTimer.color = color;
        Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(_ =>
        {
            textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
            if (!_data.IsActive)
            {
                SetupBlackFriday(false, _eventAggregator);
            }
        }).AddTo(this);

        _eventAggregator.GetEvent<EventTerminateBlackFriday>().Subscribe(_ =>
        {
            SetupBlackFriday(_data.IsActive, _eventAggregator);
        }).AddTo(this);

        GContext.container.Resolve<IUIService>().SetImageSprite(bgBanner, GContext.container.Resolve<cfg.Tables>().TbEventCoupon[_data.RedirectId].LabelShop1, "");
    }

    /// <summary>
    /// Slots must already have had SetData called, because SetUpBlackFriday reads their shop token
    /// and the child views set up by Init.
    /// </summary>
    private void SetupBlackFriday(bool isOpen, IEventAggregator ea)
    {
        if (isOpen)
        {
            gameObject.SetActive(true);
            foreach (var slot in slots)
            {
                slot.SetUpBlackFriday(true, ea);
            }
        }
        else
        {
            foreach (var slot in slots)
            {
                slot.SetUpBlackFriday(false,ea);
            }
            Destroy(gameObject);
        }
    }

    public class EventTerminateBlackFriday {}
}
