/*
 * Home-screen entry button for the coupon. It hides itself when the coupon is missing or inactive;
 * otherwise it shows the coupon icon and a countdown refreshed every second, and opens the coupon
 * popup when tapped.
 */
using System;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using asap.core;

public class BlackFridayEntranceButton : MonoBehaviour
{
    [SerializeField]
    private TMP_Text textTimer;
    [SerializeField]
    private Button btn;
    [SerializeField] private Image icon;
    private BlackFridayCouponData _data;

    void Awake()
    {
        _data = GContext.container.Resolve<PlayerShopData>().CouponData;
        if (_data == null || !_data.IsActive)
        {
            gameObject.SetActive(false);
            return;
        }

        GContext.container.Resolve<IUIService>().SetImageSprite(icon, GContext.container.Resolve<cfg.Tables>().TbEventCoupon[_data.RedirectId].Icon, "");
        
        textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
        // After Awake, only RemainingTime reaching zero hides the button; the per-second tick does
        // not re-check IsActive.
        if (_data.RemainingTime.TotalSeconds <= 0)
        {
            gameObject.SetActive(false);
        }
        Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(_ =>
        {
            textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
            if (_data.RemainingTime.TotalSeconds <= 0)
            {
                gameObject.SetActive(false);
            }
        }).AddTo(this);


        btn.onClick.AddListener(()=>UIManager.Instance.ShowUILoad(UITypes.BlackFridayPopupPanel));
    }
}
