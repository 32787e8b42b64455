/*
 * Runs the chained-pack popup. On Start it resolves the shared EventShootingRangeData, initialises
 * six slots through a display-order mapping, and refreshes a countdown every second, closing the
 * popup when it reaches zero. Slots report a finished purchase through a private event aggregator
 * that the panel passes to each of them. On that event the panel starts three delayed coroutines:
 * one releases the claimed slot's reward subscription, one swaps its button and unlocks the next
 * slot, and one shifts the row and re-initialises every slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using asap.core;
using DG.Tweening;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ShootingChainPackPanel : MonoBehaviour
{
    [SerializeField] private TMP_Text textTimer;
    [SerializeField] private ShootingChainSlot[] slots;
    [SerializeField] private ShootingChainSlot slot6;
    [SerializeField] private Button btnClose;
    [SerializeField] private Animation contentAnimation;

    private EventShootingRangeData _data;
    private readonly IEventAggregator _eventAggregator = new EventAggregator();
    private const string ContentAnimationShiftKey = "item_change";
    private const string ContentAnimationIdleKey = "item_normal";

    [SerializeField] private float jiandaParticleDelay;
    [SerializeField] private float jiandaButtonChangeDelay;
    [SerializeField] private float jiandaSlotShiftDelay;

    /// <summary>
    /// Maps array position to logical slot, swapping 2 and 3, so slots[2] shows logical slot 3. The
    /// swap is its own inverse, so indexing slots by a logical SlotIdx through the same table also
    /// finds the right object.
    /// </summary>
    private static readonly int[] IndexFromToSlotIndex=new[]{0,1,3,2,4,5};
    
    void Start()
    {
        
        btnClose.onClick.AddListener(OnClickClose);
        _data = GContext.container.Resolve<EventShootingRangeData>();

        for (var i = 0; i < IndexFromToSlotIndex.Length; i++)
        {
            slots[i].Init(IndexFromToSlotIndex[i],_data,_eventAggregator);
        }

        _eventAggregator.GetEvent<EventChainPackClaimed>().Subscribe(OnClaim).AddTo(this);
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

        contentAnimation.Play(ContentAnimationIdleKey);
    }


    private void OnClaim(EventChainPackClaimed e)
    {

        // Cancels any sequence still pending from an earlier claim, so two shift sequences never
        // re-initialise the slots at once.
        StopAllCoroutines();

        StartCoroutine(PlayParticle(e));
        StartCoroutine(PlayButtonChange(e));
        StartCoroutine(ShiftSlots());
    }

    IEnumerator PlayParticle(EventChainPackClaimed e)
    {
        yield return new WaitForSeconds(jiandaParticleDelay);
        slots[IndexFromToSlotIndex[e.SlotIdx]].RewardPanelCallbackSubscription?.Dispose();
    }

    IEnumerator PlayButtonChange(EventChainPackClaimed e)
    {
        yield return new WaitForSeconds(jiandaButtonChangeDelay);
        var selectedSlot = slots[IndexFromToSlotIndex[e.SlotIdx]];
        selectedSlot.RewardPanelCallbackSubscription?.Dispose();
        selectedSlot.PlayButtonAnimation();
        selectedSlot.PlayCanvasGroupEffect(false);
        // Logical slot 5 has no successor: SlotIdx 5 gives 6, which is not below 6, so nothing is
        // unlocked.
        if (e.SlotIdx + 1 < IndexFromToSlotIndex.Length)
        {
            slots[IndexFromToSlotIndex[e.SlotIdx + 1]].SetLock(false);
            slots[IndexFromToSlotIndex[e.SlotIdx + 1]].PlayCanvasGroupEffect(true);
        }

    }

    IEnumerator ShiftSlots()
    {
        yield return new WaitForSeconds(jiandaSlotShiftDelay);

        // The extra slot6 is filled only while the game continues, then the shift clip plays for a
        // fixed time before idle resumes.
        if (!_data.IsEndGame)
        {
            slot6.Init(6,_data,_eventAggregator);
            contentAnimation.Play(ContentAnimationShiftKey);
            yield return new WaitForSeconds(0.5833333f);
            contentAnimation.Play(ContentAnimationIdleKey);
        }

        // Re-initialising after the shift makes every slot re-read ChainProgress, which the
        // purchase has already advanced.
        for (var i = 0; i < IndexFromToSlotIndex.Length; i++)
        {
            slots[i].Init(IndexFromToSlotIndex[i],_data,_eventAggregator);
        }

    }




    /// <summary>
    /// Both the close button and the expired timer come here; the red point follows
    /// DoNeedPackRedPoint rather than being cleared.
    /// </summary>
    private void OnClickClose()
    {
        RedPointManager.Instance.SetRedPointState("EventShooting.Pack", _data.DoNeedPackRedPoint);
        UIManager.Instance.DestroyUI(UITypes.ShootingChainPackPanel);
    }


}
