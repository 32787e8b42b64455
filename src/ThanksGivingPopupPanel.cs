/*
 * Runs the chain pack popup. It owns a private event aggregator and six slots, and turns each
 * slot-claimed event into four coroutines, each started after its own serialized delay. Those
 * coroutines play the particles, pass the unlock on to the next slot, animate the token progress
 * bar and shift the slots. The bar shows _visualProgress, an absolute token count that is tweened
 * toward _data.TokenProgress. The data splits that count into score and target for the current
 * round. A one-second timer closes the panel when the remaining time runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using asap.core;
using DG.Tweening;
using game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ThanksGivingPopupPanel : MonoBehaviour
{
    [SerializeField] private TMP_Text textTimer;
    [SerializeField] private TMP_Text textProgress;
    [SerializeField] private TMP_Text textComplete;
    [SerializeField] private Image barProgress;
    [SerializeField] private RewardItemNew tokenIcon;
    [SerializeField] private RewardItemNew rewardProgress;
    [SerializeField] private ThanksGivingChainSlot[] slots;
    [SerializeField] private ThanksGivingChainSlot slot6;
    [SerializeField] private Button btnClose;
    [SerializeField] private Animation targetAnimation;
    [SerializeField] private Animation contentAnimation;
    [SerializeField] private float jiandaProgressBarIncreaseTime;

    private ThanksGivingPackData _data;
    private int _visualProgress;

    private const string RedPointKey = "home.thanks_giving";
    private const string ContentAnimationShiftKey = "item_change";
    private const string ContentAnimationIdleKey = "item_normal";
    private const string BubbleKey = "bubble_task";

    [SerializeField] private float jiandaParticleDelay;
    [SerializeField] private float jiandaButtonChangeDelay;
    [SerializeField] private float jiandaProgressBarDelay;
    [SerializeField] private float jiandaSlotShiftDelay;

    private readonly IEventAggregator _eventAggregator = new EventAggregator();

    /// <summary>
    /// Maps position i in slots to the data index that slot shows, so the third and fourth slots
    /// swap indices. The table is its own inverse, so slots[table[idx]] finds the slot showing data
    /// index idx. For example, idx 2 gives slots[3], which was set up with table[3] = 2.
    /// </summary>
    private static readonly int[] IndexFromToSlotIndex = { 0, 1, 3, 2, 4, 5 };

    private void Start()
    {
        btnClose.onClick.AddListener(OnClickClose);
        _data = GContext.container.Resolve<FishingEventData>().ThanksGivingPackData;

        for (int i = 0; i < IndexFromToSlotIndex.Length; i++)
        {
            slots[i].Init(IndexFromToSlotIndex[i], _data, _eventAggregator);
        }

        // Slot claims come through this panel's own aggregator, which is handed to every slot in
        // Init. AddTo ties the subscription to this component.
        _eventAggregator.GetEvent<EventThanksGivingSlotClaimed>()
            .Subscribe(OnClaim)
            .AddTo(this);

        textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);

        Observable.Interval(TimeSpan.FromSeconds(1))
            .Subscribe(_ =>
            {
                textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);

                if (_data.RemainingTime.TotalSeconds <= 0) OnClickClose();
            }).AddTo(this);

        _visualProgress = _data.TokenProgress;
        InitTargetProgress();
        contentAnimation.Play(ContentAnimationIdleKey);
    }

    private void OnClaim(EventThanksGivingSlotClaimed e)
    {
        // A new claim stops any coroutines from a previous claim that are still running, so two
        // sequences never overlap.
        StopAllCoroutines();
        StartCoroutine(PlayParticle(e));
        StartCoroutine(PlayButtonChange(e));
        StartCoroutine(PlayProgressBar(e));
        StartCoroutine(ShiftSlots());
    }

    private IEnumerator PlayParticle(EventThanksGivingSlotClaimed e)
    {
        yield return new WaitForSeconds(jiandaParticleDelay);

        var slot = slots[IndexFromToSlotIndex[e.SlotIdx]];
        slot.RewardPanelCallbackSubscription?.Dispose();
        slot.PlayParticle();
    }

    private IEnumerator PlayButtonChange(EventThanksGivingSlotClaimed e)
    {
        yield return new WaitForSeconds(jiandaButtonChangeDelay);

        var slot = slots[IndexFromToSlotIndex[e.SlotIdx]];
        slot.RewardPanelCallbackSubscription?.Dispose();
        slot.PlayButtonAnimation();
        slot.PlayCanvasGroupEffect(false);
        slot.SetToken(false);

        // Unlocks the next slot in chain order, if there is one.
        if (e.SlotIdx + 1 < IndexFromToSlotIndex.Length)
        {
            var nextSlot = slots[IndexFromToSlotIndex[e.SlotIdx + 1]];
            nextSlot.SetLock(false);
            nextSlot.PlayCanvasGroupEffect(true);
        }
    }

    private IEnumerator PlayProgressBar(EventThanksGivingSlotClaimed e)
    {
        int targetDisplay;
        int scoreDisplay;

        yield return new WaitForSeconds(jiandaProgressBarDelay);

        _data.GetTokenProgressTargetByProgress(_visualProgress, out targetDisplay, out scoreDisplay);
        // Progress value at which the current round fills. For example, visual progress 130 shown
        // as 30/50 gives 50 - 30 + 130 = 150.
        int roundEndProgress = targetDisplay - scoreDisplay + _visualProgress;

        // Once the chain is depleted, the bar fills to the round end and stays full.
        if (_data.IsChainPackDepleted)
        {
            yield return TweenVisualProgress(roundEndProgress).WaitForCompletion();

            targetAnimation.Play(BubbleKey);
            barProgress.fillAmount = 1f;
            textProgress.gameObject.SetActive(false);
            textComplete.gameObject.SetActive(true);
            rewardProgress.SetReceived(true);
            if (e.ProgressRewardGot.Count > 0)
            {
                ShowProgressReward(e.ProgressRewardGot[0]);
            }
            yield break;
        }

        // A progress reward was earned in this claim, so the bar first runs to the round end, then
        // resets to 0 of the next round's target and pauses before going on.
        if (e.ProgressRewardGot.Count > 0)
        {
            yield return TweenVisualProgress(roundEndProgress).WaitForCompletion();

            targetAnimation.Play(BubbleKey);
            barProgress.fillAmount = 0f;
            _data.GetTokenProgressTargetByProgress(_visualProgress, out targetDisplay, out scoreDisplay);
            textProgress.text = $"0/{targetDisplay}";
            yield return new WaitForSeconds(0.5833333f);
        }

        int dropId = _data.GetRewardDropByChainProgress(_visualProgress);
        // Updates the reward preview to the first item of the drop for the current visual
        // progress.
        rewardProgress.SetData(GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(dropId, -1)[0], true, false, false);

        // The final tween brings the bar up to the real token progress. The first progress reward
        // is shown only after the tween finishes.
        yield return TweenVisualProgress(_data.TokenProgress).WaitForCompletion();

        if (e.ProgressRewardGot.Count > 0)
        {
            ShowProgressReward(e.ProgressRewardGot[0]);
        }
    }

    private IEnumerator ShiftSlots()
    {
        yield return new WaitForSeconds(jiandaSlotShiftDelay);

        // When the game has not ended, slot6 is set up with data index 6 so that the shift
        // animation has an incoming slot to slide in. All six slots are then set up again with
        // their mapped indices.
        if (!_data.IsEndGame)
        {
            slot6.Init(6, _data, _eventAggregator);
            contentAnimation.Play(ContentAnimationShiftKey);
            yield return new WaitForSeconds(0.5833333f);
            contentAnimation.Play(ContentAnimationIdleKey);
        }

        for (int i = 0; i < IndexFromToSlotIndex.Length; i++)
        {
            slots[i].Init(IndexFromToSlotIndex[i], _data, _eventAggregator);
        }
    }

    private void OnClickClose()
    {
        // Refreshes the home red point with whether the current pack is free before the panel is
        // destroyed.
        RedPointManager.Instance.SetRedPointState(RedPointKey, _data.IsCurrentPackFree, 0);
        UIManager.Instance.DestroyUI(UITypes.ChainPackPanel, 0);
    }

    private void InitTargetProgress()
    {
        var playerItemData = GContext.container.Resolve<PlayerItemData>();

        if (_data.IsChainPackDepleted)
        {
            barProgress.fillAmount = 1f;
            textProgress.gameObject.SetActive(false);
            textComplete.gameObject.SetActive(true);
            int depletedDropId = _data.GetRewardDropByChainProgress(_visualProgress);
            rewardProgress.SetData(playerItemData.GetItemDataByDropId(depletedDropId, -1)[0], true, false, false);
            rewardProgress.SetReceived(true);
            return;
        }

        _data.GetTokenProgressTargetByProgress(_visualProgress, out int target, out int score);
        // The bar fill is the fraction of the current round, e.g. score 30 of target 50 gives 0.6.
        barProgress.fillAmount = (float)score / target;
        textProgress.text = $"{score}/{target}";
        textComplete.gameObject.SetActive(false);
        tokenIcon.SetIcon(_data.TokenIconUrl);

        int dropId = _data.GetRewardDropByChainProgress(_visualProgress);
        rewardProgress.SetData(playerItemData.GetItemDataByDropId(dropId, -1)[0], true, false, false);
    }

    private void UpdateTargetProgress(EventThanksGivingSlotClaimed e)
    {
        TweenVisualProgress(_data.TokenProgress);
    }

    private Tween TweenVisualProgress(int targetProgress)
    {
        // Tweens the integer _visualProgress over jiandaProgressBarIncreaseTime. On every update
        // the display is redrawn from the new value.
        return DOTween.To(() => _visualProgress, p => _visualProgress = p, targetProgress, jiandaProgressBarIncreaseTime)
            .OnUpdate(RefreshProgressDisplay);
    }

    private void RefreshProgressDisplay()
    {
        _data.GetTokenProgressTargetByProgress(_visualProgress, out int targetDisplay, out int scoreDisplay);
        textProgress.text = $"{scoreDisplay}/{targetDisplay}";
        barProgress.fillAmount = (float)scoreDisplay / targetDisplay;
    }

    private void ShowProgressReward(int dropId)
    {
        var items = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(dropId, -1);
        GContext.Publish(new ShowData(items, RewardType.Normal, 0));
        GContext.Publish(default(ShowData));
    }

    /// <summary>
    /// SlotIdx is a data index that is mapped through IndexFromToSlotIndex. ProgressRewardGot holds
    /// drop ids, and this panel uses only the first of them.
    /// </summary>
    public class EventThanksGivingSlotClaimed
    {
        public readonly int SlotIdx;
        public List<int> ProgressRewardGot;

        public EventThanksGivingSlotClaimed(int slotIdx, List<int> progressRewardGot)
        {
            SlotIdx = slotIdx;
            ProgressRewardGot = progressRewardGot;
        }
    }
}
