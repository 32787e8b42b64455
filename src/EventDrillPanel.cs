/*
 * Drives the drill event screen: the countdown timer, ticket count, tunnel and task views, pack
 * and info buttons, and an input mask. Start pairs each tunnel view, drill job and task view by
 * index, and requires all three counts to match. The mask works as a counter: each block break
 * raises the counter and shows the mask, Unblock lowers it, and StrongUnblock zeroes it. A
 * 5-second coroutine, restarted on every block, hides the mask on its own.
 */
using System;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GameCore;
using Newtonsoft.Json;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using asap.core;
using game;

public class EventDrillPanel : MonoBehaviour
{
    [SerializeField] TMP_Text textTimer;
    [SerializeField] TMP_Text textTicketCount;
    [SerializeField] Button btnClose;
    [SerializeField] Button btnPack;
    [SerializeField] Button btnInfo;
    [SerializeField] EventBreakTunnelView[] tunnels;
    [SerializeField] EventBreakTaskView[] tasks;
    [SerializeField] GameObject rewardFly;
    [SerializeField] GameObject clickMask;
    /// <summary>
    /// These _jianda tuning values are handed to the tunnel and task views in Start; this panel
    /// itself reads only _jiandaButtonPressedDuration, as seconds.
    /// </summary>
    [SerializeField] float _jiandaBlockSpawnInterval = 0.1f;
    [SerializeField] float _jiandaBlockDropTime = 0.5f;
    [SerializeField] float _jiandaDrillReadyDuration = 0.5f;
    [SerializeField] float _jiandaDrillDuration = 0.8f;
    [SerializeField] float _jiandaTaskChangeDuration = 0.5f;
    [SerializeField] float _jiandaBarFlashDuration = 1f;
    [SerializeField] float _jiandaBlockDropHeight = 1680f;
    [SerializeField] float _jiandaRewardFlyDuration = 2f;
    [SerializeField] float _jiandaResetTunnelDelay = 3f;
    [SerializeField] float _jiandaButtonPressedDuration = 0.3f;
    [SerializeField] float _jiandaDrillDetectionRange = 50f;
    [SerializeField] float _jiandaBlockDropSfxDelay = 0.3f;
    [SerializeField] float _jiandaRewardShowDuration = 2f;
    [SerializeField] AnimationCurve _jiandaBlockEaseCurve;

    private EventBreakEntranceData _btnData;
    Coroutine _unblockCoroutine;
    /// <summary>
    /// Number of outstanding Block requests; the mask stays visible while it is above zero, unless
    /// the countdown hides it.
    /// </summary>
    int _blockCounter;

    void Awake()
    {
        btnClose.onClick.AddListener(OnClose);
        _btnData = EventBreakAct.EntranceButtonData;
        UpdateTimer();
        // Interval emits a tick count of type long, which is why UpdateTimer takes a long; it
        // refreshes once per second for as long as this object lives.
        Observable.Interval(TimeSpan.FromSeconds(1))
            .Subscribe(UpdateTimer).AddTo(this);
        // Called with no event to show the count and tunnel availability before any update
        // arrives.
        OnTicketCountChange();
        btnPack.onClick.AddListener(OnClickPack);
        btnInfo.onClick.AddListener(OnClickInfo);
        _blockCounter = 0;
    }

    void Start()
    {
        GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide(gameObject.name, "", "");
        // On a mismatch it returns before subscribing, so the panel then reacts to no ticket,
        // block or input events.
        if (tunnels.Length != EventBreakAct.DrillModel.DrillJobList.Length ||
            tunnels.Length != tasks.Length)
        {
            Debug.LogError($"[EventBreak]Tunnel count not match!");
            return;
        }

        for (int i = 0; i < tunnels.Length; i++)
        {
            //init tunnel view
            EventBreakTunnelViewInitInfo tunnelViewInitInfo = new()
            {
                Job = EventBreakAct.DrillModel.DrillJobList[i],
                SpawnInterval = _jiandaBlockSpawnInterval,
                DropDuration = _jiandaBlockDropTime,
                DrillDuration = _jiandaDrillDuration,
                DropHeight = _jiandaBlockDropHeight,
                Idx = i,
                EaseCurve = _jiandaBlockEaseCurve,
                DrillReadyDuration = _jiandaDrillReadyDuration,
                ResetTunnelDelay = _jiandaResetTunnelDelay,
                ButtonPressedDuration = _jiandaButtonPressedDuration,
                DrillDetectionRange = _jiandaDrillDetectionRange,
                BlockDropSfxDelay = _jiandaBlockDropSfxDelay
            };
            tunnels[i].Init(tunnelViewInitInfo);
            //init task view
            EventBreakTaskInfo task = EventBreakAct.DrillModel.TaskInfoList[i];
            tasks[i].Init(task, _jiandaTaskChangeDuration, _jiandaBarFlashDuration,
                _jiandaRewardFlyDuration, rewardFly, _jiandaRewardShowDuration);
        }

        EventBreakAct.EventAggregator.GetEvent<EventBreakTicketUpdate>()
            .Subscribe(OnTicketCountChange)
            .AddTo(this);

        // An insufficient-ticket event opens the pack panel exactly as a button click would,
        // including the pressed animation.
        EventBreakAct.EventAggregator.GetEvent<EventBreakInsufficientTicket>()
            .Subscribe(((_) => { OnClickPack(); }))
            .AddTo(this);

        EventBreakAct.EventAggregator.GetEvent<EventBreakBlockInput>()
            .Subscribe(HandleBlockEvent)
            .AddTo(this);

        // Every block break blocks input; the matching Unblock comes from other listeners
        // publishing EventBreakBlockInput.
        EventBreakAct.EventAggregator.GetEvent<EventBreakBlockBreak>()
            .Subscribe((_) => { HandleBlockEvent(new EventBreakBlockInput(EEventBreakBlockInputOepration.Block)); })
            .AddTo(this);

        RedPointManager.Instance.SetRedPointState(EventBreakAct.ChainPackData.RedPointKey,
            EventBreakAct.ChainPackData.DoNeedPackRedPoint, 0);
    }

    void OnClose()
    {
        GContext.Publish(new UnloadActToNextAct(nameof(FishingAct), null, 0.5f));
    }

    void OnTicketCountChange(EventBreakTicketUpdate _ = null)
    {
        int ticketCount = EventBreakAct.DrillModel.TicketCount;
        textTicketCount.text = ticketCount.ToString();
        // One flag per tunnel, indexed like tunnels. The count turns red only when no tunnel is
        // affordable: [false, true] stays white, and [false, false] turns red.
        var isAvailable = EventBreakAct.Ctx.IsTicketEnough(ticketCount);
        for (var idx = 0; idx < tunnels.Length; idx++)
            tunnels[idx].SetAvailabilityDisplay(isAvailable[idx]);
        textTicketCount.color = isAvailable.All(r => !r) ? Color.red : Color.white;
    }

    void UpdateTimer(long _ = 0)
    {
        textTimer.text = ConvertTools.ConvertTime2(_btnData.RemainingTime);
    }

    async void OnClickPack()
    {
        try
        {
            PlayBtnPressedAnimation();
            // The chain pack is shown while chain progress is below the chain length; otherwise
            // the normal pack is shown.
            if (EventBreakAct.ChainPackData.ChainProgress < EventBreakAct.ChainPackData.ChainListCount)
            {
                GameObject panel = await UIManager.Instance.ShowUINotLoading(UITypes.EventBreakChainPackPanel);
                panel.GetComponent<ChainPackPanel>().Init(EventBreakAct.ChainPackData);
            }
            else
            {
                GameObject panel = await UIManager.Instance.ShowUINotLoading(UITypes.EventBreakNormalPackPanel);
                panel.GetComponent<EventBreakNormalPackPanel>().Init(EventBreakAct.Ctx.GetNormalPackInfo());
            }
        }
        catch (Exception e)
        {
            Debug.Log($"[EventBreak]Pack Error: {e.Message}\n{e.StackTrace}");
        }
    }

    /// <summary>
    /// Not awaited by OnClickPack; it returns the button to Normal after
    /// _jiandaButtonPressedDuration seconds.
    /// </summary>
    async void PlayBtnPressedAnimation()
    {
        btnPack.GetComponent<Animator>().Play("Pressed");
        await Task.Delay(TimeSpan.FromSeconds(_jiandaButtonPressedDuration));
        btnPack.GetComponent<Animator>().Play("Normal");
    }

    async void OnClickInfo()
    {
        try
        {
            await UIManager.Instance.ShowUINotLoading(UITypes.EventBreakInfoPanel);
        }
        catch (Exception e)
        {
            Debug.Log($"[EventBreak]{e.Message}\n{e.StackTrace}");
        }
    }

    void HandleBlockEvent(EventBreakBlockInput e)
    {
        switch (e.BlockOperation)
        {
            case EEventBreakBlockInputOepration.Block:
                BlockInput();
                break;
            case EEventBreakBlockInputOepration.Unblock:
                UnblockInput();
                break;
            case EEventBreakBlockInputOepration.StrongUnblock:
                UnblockInputStrong();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Increment counter (>=1) and block input
    /// </summary>
    void BlockInput()
    {
        _blockCounter++;
        clickMask.SetActive(true);
        StartUnblockCountDown();
        Debug.Log($"[EventBreak]Block: {_blockCounter}");
    }

    /// <summary>
    /// Decrement counter and unblock input if counter <= 0
    /// </summary>
    void UnblockInput()
    {
        _blockCounter--;
        Debug.Log($"[EventBreak]Unblock: {_blockCounter}");
        // Clamping keeps surplus Unblocks from going negative: a counter of 1 followed by two
        // Unblocks ends at 0, with the mask hidden.
        if (_blockCounter <= 0)
        {
            clickMask.SetActive(false);
            _blockCounter = 0;
        }
    }

    void UnblockInputStrong()
    {
        // Drops all outstanding blocks at once, whatever the counter was.
        _blockCounter = 0;
        clickMask.SetActive(false);
        Debug.Log($"[EventBreak]Strong Unblock: {_blockCounter}");
    }

    void StartUnblockCountDown()
    {
        // StopAllCoroutines stops every coroutine on this component, not only the previous
        // countdown, before a new 5-second countdown starts.
        if (_unblockCoroutine != null)
            StopAllCoroutines();
        _unblockCoroutine = StartCoroutine(UnBlockCoroutine());
    }

    IEnumerator UnBlockCoroutine()
    {
        yield return new WaitForSeconds(5);
        // Hides the mask after 5 seconds but leaves _blockCounter unchanged.
        clickMask.SetActive(false);
    }
}
