/*
 * Shows progress for one gem colour of the can event. Init fills the bar from the given task info
 * and subscribes to can-open events for as long as this object lives. Each matching event plays a
 * gem flying from the can to the bar, then reads the colour's current task from EventCanAct.Model
 * and animates the bar. When the task id changes or the last task finishes, the bar first fills
 * completely and the reward popup is awaited until its callback fires; for a next task the bar
 * then restarts at 0.
 */
using System;
using System.Threading.Tasks;
using asap.core;
using DG.Tweening;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one gem colour's task: gems from opened cans fly to the bar, and a finished task shows the
/// reward popup before the next task of the chain is shown.
/// </summary>
public class EventCanGemTaskView : MonoBehaviour
{
    [SerializeField] private RewardItemNew reward;
    [SerializeField] private Image progressBar;
    [SerializeField] private TMP_Text textProgress;
    [SerializeField] private Transform rewardFlyTarget;
    [SerializeField] private float rewardFlyDuration = 0.5f;
    [SerializeField] private float taskChangeDuration = 0.5f;

    private EEventCanRewardType _gemType;
    private int _taskId;
    private bool _isFinished;
    private ItemData _rewardItemData;
    private IEventAggregator _eventAggregator;
    private GameObject _rewardFly;

    public void Init(EventCanGemTaskInfo info, IEventAggregator ea, GameObject rewardFly)
    {
        _gemType = info.GemType;
        _taskId = info.TaskId;
        _isFinished = info.IsFinished;
        _rewardItemData = info.Reward;
        _eventAggregator = ea;
        _rewardFly = rewardFly;

        reward.SetData(info.Reward, true, false, false);
        reward.SetReceived(info.IsFinished);
        // The float cast keeps the fraction, so 3 of 10 gives 0.3 instead of 0.
        progressBar.fillAmount = (float)info.CurrentGemProgress / info.TotalGemRequired;
        textProgress.text = $"{info.CurrentGemProgress}/{info.TotalGemRequired}";

        // AddTo ties the subscription to this object, ending it when the object is destroyed.
        _eventAggregator.GetEvent<EventCanOpenEvent>().Subscribe(OnCanOpen).AddTo(this);
    }

    private async void OnCanOpen(EventCanOpenEvent e)
    {
        try
        {
            // Only gems of this view's colour count here.
            if (e.RewardInfo.RewardType != _gemType)
            {
                return;
            }
            await MakeGemFly(e);
            await UpdateDisplay(EventCanAct.Model.GemTasks[_gemType]);
        }
        catch (Exception ex)
        {
            // Errors are logged rather than rethrown, since nothing awaits this async void
            // handler.
            Debug.Log($"[EventCan] GemTaskView: {ex.Message}\n{ex.StackTrace}");
        }
    }

    private async Task MakeGemFly(EventCanOpenEvent e)
    {
        if (_rewardFly == null || rewardFlyTarget == null)
        {
            return;
        }
        // The flying copy is parented beside this view so it moves on the same canvas, and it is
        // destroyed once the tween completes.
        var fly = Instantiate(_rewardFly, transform.parent).GetComponent<RewardItemNew>();
        fly.SetRewardPopupData(e.RewardInfo.ToItemData());
        fly.transform.position = e.CanPosition;
        fly.gameObject.SetActive(true);
        await fly.transform.DOMove(rewardFlyTarget.position, rewardFlyDuration).AsyncWaitForCompletion();
        Destroy(fly.gameObject);
    }

    private async Task UpdateDisplay(EventCanGemTaskInfo info)
    {
        // The starting count is parsed from the displayed text, so the bar animates from what is
        // shown rather than from stored state; for example, "7/10" gives 7 and 10.
        var current = textProgress.text.Split('/');
        int currentCount = int.Parse(current[0]);
        int totalCount = int.Parse(current[1]);

        // A new task id, or the chain's last task just finished: fill the bar and show the reward.
        if (_taskId != info.TaskId || (info.IsFinished && !_isFinished))
        {
            await DOTween.To(() => currentCount, v => currentCount = v, totalCount, taskChangeDuration)
                .OnUpdate(() =>
                {
                    progressBar.fillAmount = (float)currentCount / totalCount;
                    textProgress.text = $"{currentCount}/{totalCount}";
                })
                .AsyncWaitForCompletion();

            var claimed = new TaskCompletionSource<bool>();
            var popup = await UIManager.Instance.ShowUINotLoading(UITypes.EventCanRewardPopupPanel);
            popup.GetComponent<EventCanRewardPanel>().Init(_rewardItemData, (int)_gemType - 1, _eventAggregator,
                () => claimed.TrySetResult(true));
            // Waits until the popup calls back, so the next task is not shown while the popup is
            // open.
            await claimed.Task;

            _isFinished = info.IsFinished;
            if (_isFinished)
            {
                reward.SetReceived(true);
                return;
            }
            _taskId = info.TaskId;
            _rewardItemData = info.Reward;
            reward.SetData(info.Reward, true, false, false);
            // The bar restarts at 0 of the new total, and the tween below then climbs to the new
            // task's progress.
            currentCount = 0;
            totalCount = info.TotalGemRequired;
            progressBar.fillAmount = 0f;
            textProgress.text = $"0/{totalCount}";
        }

        await DOTween.To(() => currentCount, v => currentCount = v, info.CurrentGemProgress, taskChangeDuration)
            .OnUpdate(() =>
            {
                progressBar.fillAmount = (float)currentCount / totalCount;
                textProgress.text = $"{currentCount}/{totalCount}";
            })
            .AsyncWaitForCompletion();
    }
}
