/*
 * Shows either a watch-advert button or a spend-ad-ticket button, depending on how many tickets
 * the player holds. When either path succeeds, it calls a success callback. SetData must run
 * before a click does anything, because both click handlers return early while OnBuySuccess is
 * null. OnEnable refreshes the buttons and listens for resource changes on id 1006 so the ticket
 * count stays current. OnDisable drops that listener and any pending advert-result listener.
 */
using System;
using asap.core;
using cfg;
using game;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AdvertButton : MonoBehaviour
{
    public Button advBtn;
    public Button adticketBtn;
    public TMP_Text adticket_text;
    public Button advBtnGray;
    public Button adticketBtnGray;
    public TMP_Text adticket_text_gray;
    /// <summary>
    /// Subscription to advert results, live only between a click on advBtn and the first AdsResult
    /// that arrives.
    /// </summary>
    private IDisposable ads;
    /// <summary>
    /// Tickets spent per use. With the default of 1, a count of 0 shows the advert button and the
    /// text reads "0/1".
    /// </summary>
    private int quantityRequired = 1;
    private AdvertPopupType curOpenAdType;
    private System.Action OnBuySuccess;
    private IDisposable disposable;

    private bool isGray = false;

    void Start()
    {
        advBtn.onClick.AddListener(OnClickAds);
        adticketBtn.onClick.AddListener(OnClickCoupon);
    }

    public void SetData(System.Action onBuySuccess, AdvertPopupType openAdType)
    {
        OnBuySuccess = onBuySuccess;
        curOpenAdType = openAdType;
    }
    void OnEnable()
    {
        // Dispose any earlier subscription first so repeated enable cycles never stack duplicate
        // listeners.
        disposable?.Dispose();
        OnAdticketChangeEvent();

        disposable = GContext.OnEvent<ResAddEvent>().Where(x => x.id == 1006)
        .Subscribe(x => { OnAdticketChangeEvent(); });
    }

    private void OnAdticketChangeEvent()
    {
        // While isGray is set, the normal buttons are left as SetGray arranged them.
        if(isGray)
        {
            return;
        }

        int count = GContext.container.Resolve<PlayerShopData>().GetAdticketCount();
        // Exactly one of the two buttons is active; for example, a count of 2 with 1 required
        // shows only the ticket button.
        advBtn.gameObject.SetActive(count < quantityRequired);
        adticketBtn.gameObject.SetActive(count >= quantityRequired);
        adticket_text.text = $"{count}/{quantityRequired}";
    }

    public void SetGray()
    {
        int count = GContext.container.Resolve<PlayerShopData>().GetAdticketCount();
        // Hides both normal buttons and shows the matching grey one. The grey objects are
        // optional, so each is null-checked.
        advBtn.gameObject.SetActive(false);
        adticketBtn.gameObject.SetActive(false);
        if(advBtnGray != null)
        {
            advBtnGray.gameObject.SetActive(count < quantityRequired);
        }
        if(adticketBtnGray != null)
        {
            adticketBtnGray.gameObject.SetActive(count >= quantityRequired);
            adticket_text_gray.text = $"{count}/{quantityRequired}";
        }
    }

    private void OnClickCoupon()
    {
        if (OnBuySuccess == null)
        {
            return;
        }

        GContext.container.Resolve<PlayerShopData>().AddAdticket(-quantityRequired);
        OnBuySuccess?.Invoke();
    }

    private void OnClickAds()
    {
        if (OnBuySuccess == null)
        {
            return;
        }

        // Disabling the button blocks a second request until SetResult re-enables it. The result
        // listener is attached before ShowRewarded so a result raised during that call is not
        // missed.
        advBtn.enabled = false;
        AdsDispose();
        ads = GContext.OnEvent<AdsResult>().Subscribe(SetResult);
        GContext.container.Resolve<IAdsService>().ShowRewarded(curOpenAdType);
    }

    private void SetResult(AdsResult adsResult)
    {
        AdsDispose();
        advBtn.enabled = true;
        // Any AdsResult ends the wait and re-enables the button, but only a Result of 0 for the
        // same popup type counts as success.
        if (adsResult.Result== 0 && adsResult.Type == curOpenAdType)
        {
            OnBuySuccess?.Invoke();
        }
    }

    private void AdsDispose()
    {
        ads?.Dispose();
        ads = null;
    }

    void OnDisable()
    {
        disposable?.Dispose();
        disposable = null;
        // Dropping the advert listener here stops a result that arrives while hidden from invoking
        // OnBuySuccess.
        AdsDispose();
    }
}
