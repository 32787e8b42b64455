/*
 * Drives the can-opening event screen. On Start it binds the buttons and gives each gem task view,
 * the progress view and each can view its part of EventCanAct.Model. It also subscribes to
 * EventCanOpenEvent for as long as the component lives. Every open event refreshes the ticket
 * label. A Supply reward also plays the basket sequence, rebuilds the can views from the model and
 * saves player preference data. That sequence is a set of independent fire-and-forget timers
 * started together, with delays from EventCanAct.ParamsCtrl.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using asap.core;
using game;
using GameCore;
using UniRx;

using UnityEngine;
using UnityEngine.UI;

#pragma warning disable

public class EventCanPanel : MonoBehaviour
{
    [SerializeField] private Button btnClose;
    [SerializeField] private Button btnInfo;
    
    [SerializeField] private TMPro.TMP_Text textTimer;
    [SerializeField] private TMPro.TMP_Text textTicketCount;

    [SerializeField] private EventCanGemTaskView[] gemTaskViews;
    [SerializeField] private EventCanProgressTaskView progressTaskView;

    [SerializeField] private EventCanCan[] canList;

    [SerializeField] private RewardItemNew rewardFly;
    [SerializeField] private EventCanRewardStashFxCtrl rewardStashButton;
    
    [SerializeField] private Animation basketAside;
    [SerializeField] private Animation basketPopup;
    [SerializeField] private GameObject goBasketIcon;

    private const string BASKET_IDLE = "basket_idle";
    private const string BASKET_IN = "basket_in";
    private const string BASKET_OUT = "basket_out";
    private const string BASKET_FLY_IN = "basket_fly_in";
    private const string BASKET_FLY_OUT = "basket_fly_out";
    private const string BASKET_FLY_LOOP = "basket_fly_loop";
    private const string BASKET_SHOW = "basket_show";

    private void Start()
    {
        btnClose.onClick.AddListener(OnClickClose);
        btnInfo.onClick.AddListener(OnClickInfo);
        
        rewardStashButton.Init(EventCanAct.EventAggregator, rewardFly.gameObject);
        
        for (int i = 0; i != gemTaskViews.Length; ++i)
        {
            // Gem view i is bound to the task keyed by reward type value i + 1, so the views'
            // inspector order must match the enum's order from value 1 onward; a missing key
            // throws here.
            gemTaskViews[i].Init(EventCanAct.Model.GemTasks[(EEventCanRewardType)(i + 1)], EventCanAct.EventAggregator, rewardFly.gameObject);
        }
        progressTaskView.Init(EventCanAct.Model.ProgressTaskInfo, EventCanAct.EventAggregator);
        
        for (int i = 0; i != canList.Length; ++i)
        {
            // Can view i reads model can i, so the model list must hold at least as many entries
            // as canList.
            canList[i].Init(i, EventCanAct.Model.CanList[i]);
        }
        
        // AddTo ties the subscription to this component, so it is disposed when the panel is
        // destroyed.
        EventCanAct.EventAggregator.GetEvent<EventCanOpenEvent>().Subscribe(OnCanOpen).AddTo(this);

        textTicketCount.text = EventCanAct.Model.TicketCount.ToString();
        
        // The aside basket starts visible and idle while the popup basket's parent is hidden;
        // PlayAnimationWithDelay re-activates that parent when it plays.
        basketAside.transform.parent.gameObject.SetActive(true);
        basketAside.Play(BASKET_IDLE);
        basketPopup.transform.parent.gameObject.SetActive(false);
    }
    
    private void OnCanOpen(EventCanOpenEvent e)
    {
        // The ticket label is refreshed for every reward type, before the Supply-only branch.
        textTicketCount.text = EventCanAct.Model.TicketCount.ToString();
        if (e.RewardInfo.RewardType != EEventCanRewardType.Supply)
        {
            return;
        }

        PlayBasketAppear(e.CanPosition);
        // Rebuilds every can view from the model's current list, so any change to that list, such
        // as a refill, is shown.
        for (int i = 0; i != canList.Length; ++i)
        {
            canList[i].Init(i, EventCanAct.Model.CanList[i]);
        }
        
        EventCanAct.Model.ToPlayerPreferenceData().Save();
    }

    private void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.EventCanPanel);
        GContext.Publish(new UnloadActToNextAct("FishingAct", null, 0.5f));
    }

    private async void OnClickInfo()
    {
        try
        {
            await UIManager.Instance.ShowUINotLoading(UITypes.EventCanInfoPannel);
        }
        catch (Exception e)
        {
            Debug.Log($"[EventCan]{e.Message}\n{e.StackTrace}");
        }
    }

    public void PlayBasketAppear(Vector3 pos)
    {
        try
        {
            // Each helper starts its own timer and returns at once, so every delay is measured
            // from this call, not from the previous step.
            ShowBasketIcoWithDelay(pos, EventCanAct.ParamsCtrl.BasketShowDelay);
            PlayAnimationWithDelay(basketAside, BASKET_OUT, EventCanAct.ParamsCtrl.BasketSlideOutDelay);
            PlayAnimationWithDelay(basketPopup, BASKET_FLY_IN, EventCanAct.ParamsCtrl.BasketFlyInDelay);
            PlayAnimationWithDelay(basketPopup, BASKET_FLY_LOOP, EventCanAct.ParamsCtrl.BasketFlyLoopDelay);
            // The fly-out and slide-in wait one popup interval per empty can slot, counted now.
            // With the default 2 s loop delay, a 0.3 s interval and 4 empty slots, both start at 2
            // + 1.2 = 3.2 s.
            int emptySlotCount = GetEmptyCanSlotCount();
            float popupDuration = EventCanAct.ParamsCtrl.CanPopupInterval * emptySlotCount;
            PlayAnimationWithDelay(basketPopup, BASKET_FLY_OUT, EventCanAct.ParamsCtrl.BasketFlyLoopDelay + popupDuration);
            PlayAnimationWithDelay(basketAside, BASKET_IN, EventCanAct.ParamsCtrl.BasketFlyLoopDelay + popupDuration);
        }
        catch (Exception e)
        {
            // This only catches errors raised while scheduling; each async helper catches and logs
            // its own.
            Debug.Log($"[EventCan]{e.Message}\n{e.StackTrace}");
        }
    }

    public void PlayBasketDisappear()
    {
    }

    private async void PlayAnimationWithDelay(Animation anim, string animName, float delay = 0f)
    {
        try
        {
            await Task.Delay(TimeSpan.FromSeconds(delay));
            // Activating the parent first is needed because Start hides the popup basket's parent.
            anim.transform.parent.gameObject.SetActive(true);
            anim.Play(animName);
        }
        catch (Exception e)
        {
            Debug.Log($"[EventCan]{e.Message}\n{e.StackTrace}");
        }
    }

    private async void ShowBasketIcoWithDelay(Vector3 pos, float delay = 0f)
    {
        try
        {
            goBasketIcon.transform.position = pos;
            await Task.Delay(TimeSpan.FromSeconds(delay));
            // Turning the icon off and then on restarts it, even if it is still showing from an
            // earlier open.
            goBasketIcon.SetActive(false);
            goBasketIcon.SetActive(true);
            // The icon then hides after a fixed 0.41666666 s, which doesn't come from the params
            // asset.
            await Task.Delay(TimeSpan.FromSeconds(0.41666666f));
            goBasketIcon.SetActive(false);
        }
        catch (Exception e)
        {
            Debug.Log($"[EventCan]{e.Message}\n{e.StackTrace}");
        }
    }

    private int GetEmptyCanSlotCount()
    {
        // Counts can views that are not active and enabled; the panel treats these as empty slots
        // for timing.
        return canList.Where(x => !x.isActiveAndEnabled).Count();
    }
}
