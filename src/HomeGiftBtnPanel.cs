/*
 * Drives the home-screen gift buttons, deciding from shared game data which gift buttons are
 * visible and playing the reveal of newly added piggy-bank and bargain buttons. Init finds each
 * button by child name, resolves FishingEventData and Tables from GContext.container, and sets the
 * first visibility. A TargetEvent subscription made in Awake then re-runs the 1A1 and 1A2 checks
 * when matching events arrive. Init must run before the other public methods, because they use the
 * buttons it looks up. The piggy-bank and bargain reveals each publish a GetGiftBtnPosEvent, which
 * HomeGiftButtonPopupPanel uses to fly its icon onto the button.
 */
using System;
using asap.core;
using cfg;
using DG.Tweening;
using GameCore;
using UnityEngine;
using UniRx;

public class HomeGiftBtnPanel : MonoBehaviour
{
    GiftButton ct_giftButton;
    GameObject btn_gift_piggybank;
    GameObject btn_gift_bargain;
    GameObject btn_gift_ads;
    GameObject btn_gift9;
    GameObject btn_gift10;
    GameObject btn_gift11;
    
    private Tables _tables;
    private bool CollectingTarget = false;

    FishingEventData fishingEventData;
    private IDisposable disposable;

    void Awake()
    {
        // Diamond events pass only with the Diamonds subtype, while unlock-rod events pass with
        // any subtype; FishingEvent narrows those to UnlockNewRod.
        disposable = GContext.OnEvent<TargetEvent>()
            .Where((a) => (a.type == (int)EventType.Diamonds && a.subType == (int)CurrencyType.Diamonds) ||
                          a.type == (int)EventType.UnlockRod)
            .Subscribe(FishingEvent);
    }


    public void Init()
    {
        fishingEventData = GContext.container.Resolve<FishingEventData>();
        btn_gift9 = transform.Find("btn_gift9").gameObject;
        btn_gift10 = transform.Find("btn_gift10").gameObject;
        btn_gift11 = transform.Find("btn_gift11").gameObject;
        btn_gift_piggybank = transform.Find("btn_gift_piggybank").gameObject;
        btn_gift_bargain = transform.Find("btn_gift_bargain").gameObject;
        btn_gift_ads = transform.Find("btn_gift_ads").gameObject;
        _tables = GContext.container.Resolve<Tables>();

        // btn_gift7 is the collecting-target button; it stays hidden until InitCollectingTarget
        // finds a pack.
        ct_giftButton = transform.Find("btn_gift7").GetComponent<GiftButton>();
        ct_giftButton.gameObject.SetActive(false);

        var eventid = fishingEventData.GetEvent((int)EventPackTimerTypes.BuyDiamond, (int)CurrencyType.Diamonds);
        Show1A1(eventid);
        var eventid1 = fishingEventData.GetEvent((int)EventPackTimerTypes.Fishingrod,
            (int)fishingRodRecord.UnlockNewRod);
        Show1A2(eventid1);
        // Both reveal methods are async void and not awaited, so Init returns as soon as each one
        // hides its button or exits early.
        SetPiggyBankShow();
        SetBarginPackShow();
    }

    //收集目标
    public void InitCollectingTarget()
    {
        // A null pack hides the button; otherwise its Icon goes to the button together with the
        // GiftPopupPanel_7 popup type.
        var packCT = GContext.container.Resolve<FishingEventData>().IsShowCTGift();
        CollectingTarget = packCT != null;
        if (CollectingTarget)
        {
            ct_giftButton.gameObject.SetActive(true);
            ct_giftButton.Init(UITypes.GiftPopupPanel_7, packCT.Icon);
        }
        else
        {
            ct_giftButton.gameObject.SetActive(false);
        }
    }

    public void SetCollectingTargetTime(string timeStr)
    {
        // Time text is ignored while no collecting-target pack was found.
        if (!CollectingTarget) return;
        if (ct_giftButton != null)
        {
            ct_giftButton.SetTime(timeStr);
        }
    }


    //收集目标
    public void SetCollectingTargetActive(bool value)
    {
        if (ct_giftButton != null)
        {
            ct_giftButton.gameObject.SetActive(value);
        }
    }


    //*******************************新礼包设置开始********************************
    async void SetPiggyBankShow()
    {
        var fishingData = GContext.container.Resolve<FishingData>();
        // The reveal plays only once per isAddPiggyBank flag, because the flag is cleared below.
        if (fishingData.isAddPiggyBank == false)
        {
            return;
        }

        var canvasGroup = btn_gift_piggybank.GetComponent<CanvasGroup>();
        // Alpha 0 hides the button but keeps it in the layout, so its icon position can still be
        // read for the fly-in.
        canvasGroup.alpha = 0;
        // Waits for isShowTargetPanel, then clears it at once, so the signal is consumed by the
        // first flow that sees it.
        await Awaiters.Until(() => fishingData.isShowTargetPanel == true);
        fishingData.isShowTargetPanel = false;
        fishingData.isAddPiggyBank = false;


        var pack = GContext.container.Resolve<PiggyBankPackData>();
        // If the pack is not activated, no event is published and the alpha is left at 0.
        if (pack.IsPackActivated)
        {
            //VFX
            var icon = btn_gift_piggybank.transform.Find("icon");
            GetGiftBtnPosEvent getGiftBtnPosEvent = new GetGiftBtnPosEvent();
            getGiftBtnPosEvent.Pos = icon.position;
            getGiftBtnPosEvent.width = icon.GetComponent<RectTransform>().rect.width;
            // Timeline: 2 s wait, publish, then 0.66 s, which is the length of the popup's move
            // tween, so the button appears as the icon lands, 2.66 s after the signal.
            await Awaiters.Seconds(2);
            GContext.Publish(getGiftBtnPosEvent);
            await Awaiters.Seconds(0.66f);
            canvasGroup.alpha = 1;
            getGiftBtnPosEvent = null;
        }

        canvasGroup = null;
    }

    public async void SetBarginPackShow()
    {
        var fishingData = GContext.container.Resolve<FishingData>();
        if (fishingData.isAddBarginPack == false)
        {
            return;
        }

        var canvasGroup = btn_gift_bargain.GetComponent<CanvasGroup>();
        // The bargain reveal matches the piggy-bank reveal but has no activation check, so it
        // always publishes once its flag and the signal are set.
        canvasGroup.alpha = 0;
        await Awaiters.Until(() => fishingData.isShowTargetPanel == true);
        fishingData.isShowTargetPanel = false;
        fishingData.isAddBarginPack = false;

        //VFX
        var icon = btn_gift_bargain.transform.Find("icon");
        GetGiftBtnPosEvent getGiftBtnPosEvent = new GetGiftBtnPosEvent();
        getGiftBtnPosEvent.Pos = icon.position;
        getGiftBtnPosEvent.width = icon.GetComponent<RectTransform>().rect.width;

        await Awaiters.Seconds(2);
        GContext.Publish(getGiftBtnPosEvent);
        await Awaiters.Seconds(0.66f);
        canvasGroup.alpha = 1;
        getGiftBtnPosEvent = null;
        canvasGroup = null;
    }

    //*******************************新礼包设置结束********************************

    //*******************************原有礼包设置开始********************************
    private void FishingEvent(TargetEvent targetEvent)
    {
        // Diamond events need no subtype check here, because Awake's filter already required the
        // Diamonds subtype.
        if (targetEvent.type == (int)EventType.Diamonds)
        {
            Show1A1(targetEvent.id);
        }
        else if (targetEvent.type == (int)EventType.UnlockRod && targetEvent.subType == (int)fishingRodRecord.UnlockNewRod)
        {
            Show1A2(targetEvent.id);
        }
    }

    private void Show1A1(int eventid)
    {
        //优先展现
        if (fishingEventData.Pack1A1Data != null && fishingEventData.Pack1A1Data.lastID == eventid &&
            fishingEventData.Pack1A1Data.index < 2)
        {
            btn_gift10.SetActive(true);
        }
        else
        {
            btn_gift10.SetActive(false);
            var packData = GContext.container.Resolve<EventPackData>();
            if (packData != null && packData.CurrentEventID == eventid)
            {
                btn_gift9.SetActive(true);
            }
            else
            {
                btn_gift9.SetActive(false);
            }
        }
    }

    private void Show1A2(int eventid)
    {
        var packData = fishingEventData.Pack1A2Data;
        // Hidden when there is no 1A2 data or it belongs to a different event.
        if (fishingEventData.Pack1A2Data == null || packData.lastID != eventid)
        {
            btn_gift11.SetActive(false);
        }
        else
        {
            var eventPackManager = fishingEventData.Get1A2EventPackManager();
            // Shown while index is below the number of packs for the player's VIP level, e.g. 3
            // packs with index 3 hides it.
            if (eventPackManager.VIPPackList[packData.vipLevel].Count <= packData.index)
            {
                btn_gift11.SetActive(false);
            }
            else
            {
                btn_gift11.SetActive(true);
            }
        }
    }

    //*******************************原有礼包设置结束********************************

    private void OnDestroy()
    {
        // Ends the TargetEvent subscription so events no longer reach this destroyed object.
        disposable?.Dispose();
        disposable = null;
    }
}
