/*
 * Runs a six-slot pack panel. Init gives each slot the shared data and a private event aggregator,
 * shows a countdown that refreshes every second and closes the panel at zero, then plays the idle
 * animation. When a slot publishes a claim through the aggregator, OnClaim restarts three delayed
 * coroutines. One disposes the claimed slot's reward callback, one plays its button change and
 * unlocks the next slot, and one may shift content in before re-initialising every slot. Init must
 * run before any claim, because the handlers read _data.
 */
using asap.core;
using GameCore;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ChainPackPanel : MonoBehaviour
{
    [SerializeField] private TMP_Text textTimer;

    [SerializeField] private ShootingChainSlot[] slots;
    [SerializeField] private ShootingChainSlot slot6;

    [SerializeField] private Button btnClose;

    [SerializeField] private Animation contentAnimation;

    /// <summary>
    /// Each panel owns its own aggregator, so only this panel's slots and handlers see its claim
    /// events.
    /// </summary>
    private readonly IEventAggregator _eventAggregator = new EventAggregator();

    private IChainPackData _data;

    /// <summary>
    /// Maps a slot position to a data index, and the claim handlers use it in the other direction.
    /// It swaps entries 2 and 3, so position 2 shows index 3, and a claim on index 3 targets
    /// slots[2]. Both directions only work while the table stays its own inverse.
    /// </summary>
    private static readonly int[] IndexFromToSlotIndex = new int[]
    {
        0,1,3,2,4,5
    };

    private const string ContentAnimationShiftKey = "item_change";
    private const string ContentAnimationIdleKey = "item_normal";

    [SerializeField] private float jiandaParticleDelay;
    [SerializeField] private float jiandaButtonChangeDelay;
    [SerializeField] private float jiandaSlotShiftDelay;

    public void Init(IChainPackData data)
    {
        // Init.
        btnClose.onClick.AddListener(OnClickClose);

        _data = data;

        for (int i = 0; i < IndexFromToSlotIndex.Length; i++)
        {
            slots[i].Init(IndexFromToSlotIndex[i], _data, _eventAggregator);
        }

        _eventAggregator.GetEvent<EventChainPackClaimed>()
            .Subscribe(OnClaim)
            .AddTo(this);

        textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
        // AddTo ties the timer to this component, so the timer stops when the panel is destroyed.
        Observable.Interval(TimeSpan.FromSeconds(1))
            .Subscribe(_ =>
            {
                textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
                if (_data.RemainingTime.TotalSeconds <= 0)
                    OnClickClose();
            })
            .AddTo(this);

        contentAnimation.Play(ContentAnimationIdleKey);
    }

    private void OnClaim(EventChainPackClaimed e)
    {
        // Stopping first means a second claim made before the delays end cancels the earlier
        // sequence rather than overlapping it.
        StopAllCoroutines();
        StartCoroutine(PlayParticle(e));
        StartCoroutine(PlayButtonChange(e));
        StartCoroutine(ShiftSlots());
        RedPointManager.Instance.SetRedPointState(_data.RedPointKey, _data.DoNeedPackRedPoint);
    }

    IEnumerator PlayParticle(EventChainPackClaimed e)
    {
        yield return new WaitForSeconds(jiandaParticleDelay);
        slots[IndexFromToSlotIndex[e.SlotIdx]].RewardPanelCallbackSubscription?.Dispose();
    }

    IEnumerator PlayButtonChange(EventChainPackClaimed e)
    {
        yield return new WaitForSeconds(jiandaButtonChangeDelay);
        var currentSlot = slots[IndexFromToSlotIndex[e.SlotIdx]];
        currentSlot.RewardPanelCallbackSubscription?.Dispose();
        currentSlot.PlayButtonAnimation();
        currentSlot.PlayCanvasGroupEffect(false);
        // Index 5 is the last slot, so no slot follows it to unlock.
        if (e.SlotIdx + 1 < IndexFromToSlotIndex.Length)
        {
            slots[IndexFromToSlotIndex[e.SlotIdx + 1]].SetLock(false);
            slots[IndexFromToSlotIndex[e.SlotIdx + 1]].PlayCanvasGroupEffect(true);
        }
    }

    IEnumerator ShiftSlots()
    {
        yield return new WaitForSeconds(jiandaSlotShiftDelay);
        if (!_data.IsEndGame)
        {
            // slot6 takes index 6 as the item that slides in during the shift animation. The panel
            // waits a fixed time before it returns to idle.
            slot6.Init(6, _data, _eventAggregator);
            contentAnimation.Play(ContentAnimationShiftKey);
            yield return new WaitForSeconds(0.5833333f);
            contentAnimation.Play(ContentAnimationIdleKey);
        }
        // Re-initialises every slot so each one shows the data as it stands after the claim.
        for (int i = 0; i < IndexFromToSlotIndex.Length; i++)
        {
            slots[i].Init(IndexFromToSlotIndex[i], _data, _eventAggregator);
        }
    }

    private void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.GetUIType(gameObject.name));
    }
}

public class EventChainPackClaimed
{
    /// <summary>
    /// Holds the claimed data index, not the slot position.
    /// </summary>
    public readonly int SlotIdx;

    public List<int> ProgressRewardGot;

    public EventChainPackClaimed(int slotIdx)
    {
        SlotIdx = slotIdx;
    }
}
