/*
 * Popup that advertises the active coupon and sends the player to the fishing shop. Start closes
 * the panel at once if the coupon is missing or inactive. Otherwise it fills the title,
 * background, info and timer from the coupon's TbEventCoupon row, refreshes the timer each second,
 * and closes the panel when the coupon stops being active.
 */
using System;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using asap.core;
using UniRx;

public class BlackFridayCouponPopupPanel : MonoBehaviour
{
    [SerializeField] private Button btnClose;
    [SerializeField] private Button btnClaim;
    [SerializeField] private TMP_Text textTimer;
    [SerializeField] private TMP_Text textInfo;
    [SerializeField] private TMP_Text textTitle;
    [SerializeField] private Image bg;
    private BlackFridayCouponData _data;

    private void Start()
    {
        btnClose.onClick.AddListener(OnClickClose);
        _data = GContext.container.Resolve<PlayerShopData>().CouponData;
        if (_data == null || !_data.IsActive)
        {
            UIManager.Instance.DestroyUI(UITypes.BlackFridayPopupPanel);
            return;
        }

        var coupon = GContext.container.Resolve<cfg.Tables>().TbEventCoupon[_data.RedirectId];
        textTitle.text = LocalizationMgr.GetText(coupon.Title_l10n_key);
        GContext.container.Resolve<IUIService>().SetImageSprite(bg, coupon.BgBanner, "");
        textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
        Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(_ =>
        {
            textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
            if (!_data.IsActive)
            {
                UIManager.Instance.DestroyUI(UITypes.BlackFridayPopupPanel);
            }
        }).AddTo(this);
        textInfo.text = LocalizationMgr.GetFormatTextValue("UI_GiftPopupPanel_13_3", _data.Multiplier + "%");
        // Clears any listeners set up in the inspector, so a click runs only OnClickBuy.
        btnClaim.onClick.RemoveAllListeners();
        btnClaim.onClick.AddListener(OnClickBuy);
    }

    private void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.BlackFridayPopupPanel);
    }

    /// <summary>
    /// The shop panel is awaited first, so the confirm and hide-home events are published only
    /// after ShowUI completes.
    /// </summary>
    private async void OnClickBuy()
    {
        GContext.container.Resolve<IFaceUIService>().StopFaceUI();
        await UIManager.Instance.ShowUI(UITypes.FishingShopPanel);
        GContext.Publish(new LackOfResourceConfirmEvent() { state = 1 });
        UIManager.Instance.DestroyUI(UITypes.BlackFridayPopupPanel);
        
        GContext.Publish(new HideHomePanelEvent());
    }
}
