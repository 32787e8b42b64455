/*
 * Shows the progress of one gem-collection task in the break event and animates changes to it.
 * Start subscribes to block-break events, and a break whose item id matches the target spawns a
 * reward icon at the break position, flies it to rewardFlyTarget, then calls UpdateDisplay with
 * that task's info from the drill model. UpdateDisplay reads the shown count back out of the
 * "current/total" text and tweens the bar toward the new progress. If the task id has changed, it
 * first fills the bar, shows a reward popup and waits for it, then resets to the new task. Init
 * must run first, since it stores the target id, task id and timings.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DG.Tweening;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class EventBreakTaskView : MonoBehaviour
{
    #region Private Variables

    [SerializeField] private RewardItemNew reward;
    [SerializeField] private Image         barProgress;
    [SerializeField] private TMP_Text      textProgress;

    [SerializeField] private Transform    rewardFlyTarget;
    [SerializeField] private GameObject   fxGem;
    [SerializeField] private GameObject   fxBar;
    [SerializeField] private Animation    aniTask;

    /// <summary>
    /// Only break events whose item id equals this value advance the display.
    /// </summary>
    private int          _targetItemId;
    private int          _taskId;
    private float        _taskChangeDuration;
    private float        _barFlashDuration;
    private float        _rewardFlyDuration;
    private float        _rewardShowDuration;
    private GameObject   _rewardFly;
    private ItemData     _rewardItemData;
    /// <summary>
    /// Guards UpdateDisplay: set at its start and cleared at its end or on exception. A call that
    /// arrives while it is set returns at once.
    /// </summary>
    private bool         _isUpdatingTaskDisplay;

    #endregion



    #region Unity Methods

    private void Start()
    {
        // AddTo ties the subscription to this component, so UniRx disposes it when the component
        // is destroyed.
        EventBreakAct.EventAggregator
                     .GetEvent<EventBreakBlockBreak>()
                     .Subscribe(OnBlockBreak)
                     .AddTo(this);
    }

    #endregion



    #region Public Methods

    public void Init(EventBreakTaskInfo info,
                     float              taskChangeDuration,
                     float              barFlashDuration,
                     float              rewardFlyDuration,
                     GameObject         rewardFly,
                     float              rewardShowDuration)
    {
        reward.SetData(info.Reward);
        // The float cast avoids integer division: 3 of 10 gives 0.3 rather than 0.
        barProgress.fillAmount = info.CurrentGemProgress / (float)info.TotalGemRequired;
        // This text is later parsed by UpdateDisplay as the current state, so it must stay in the
        // "current/total" form.
        textProgress.text      = $"{info.CurrentGemProgress}/{info.TotalGemRequired}";

        _targetItemId       = info.TargetItemId;
        _taskId             = info.TaskId;
        _taskChangeDuration = taskChangeDuration;
        _barFlashDuration   = barFlashDuration;
        _rewardFly          = rewardFly;
        _rewardItemData     = info.Reward;
        _rewardFlyDuration  = rewardFlyDuration;
        _rewardShowDuration = rewardShowDuration;
    }

    public async void UpdateDisplay(EventBreakTaskInfo info)
    {
        try
        {
            if (_isUpdatingTaskDisplay) return;
            _isUpdatingTaskDisplay = true;

            PlayGemFx();

            // Starting from the displayed numbers makes the tween continue from what the player
            // sees. For example, "7/10" gives currentCount 7 and totalCount 10.
            var current = textProgress.text.Split("/");
            var currentCount = int.Parse(current[0]);
            var totalCount   = int.Parse(current[1]);

            // A different task id means the shown task was finished and replaced, so the old bar
            // is completed and rewarded before switching.
            if (this._taskId != info.TaskId)
            {
                // Completed by the popup's close callback below, which lets this method wait until
                // the player dismisses the reward.
                var t = new TaskCompletionSource<int>();

                // Fills the old task to its total, for example 7/10 up to 10/10.
                await DOTween.To(() => currentCount,
                                v => currentCount = v,
                                totalCount,
                                _taskChangeDuration)
                             .OnUpdate(() =>
                              {
                                  barProgress.fillAmount = currentCount / (float)totalCount;
                                  textProgress.text      = $"{currentCount}/{totalCount}";
                              })
                             .AsyncWaitForCompletion();

                await PlayProgressBarFx();

                var rewardPopup = await UIManager.Instance.ShowUINotLoading(UITypes.EventBreakRewardPopupPanel);
                var fsm         = rewardPopup.GetComponent<EventBreakTaskRewardPopupPanel>();
                fsm.Init(_rewardItemData, EventBreakAct.Ctx.GetGemIdx(_targetItemId), () => { t.SetResult(1); });

                await t.Task;

                // Published only after the popup is dismissed.
                EventBreakAct.EventAggregator
                             .Publish(new EventBreakBlockInput(EEventBreakBlockInputOepration.StrongUnblock));

                await Awaiters.NextFrame;

                // Resets the locals so the final tween runs over the new task. With a new total of
                // 15 and progress 2, the bar goes from 0/15 to 2/15.
                currentCount = 0;
                totalCount   = info.TotalGemRequired;
                aniTask.Play("reward_refresh");

                await Awaiters.NextFrame;

                reward.SetData(info.Reward);
                barProgress.fillAmount = 0f;
                textProgress.text      = $"0/{info.TotalGemRequired}";

                _taskId             = info.TaskId;
                _rewardItemData     = info.Reward;

                await Awaiters.NextFrame;
            }

            await DOTween.To(() => currentCount,
                            v => currentCount = v,
                            info.CurrentGemProgress,
                            _taskChangeDuration)
                         .OnUpdate(() =>
                          {
                              barProgress.fillAmount = currentCount / (float)totalCount;
                              textProgress.text      = $"{currentCount}/{totalCount}";
                          })
                         .AsyncWaitForCompletion();

            // The flag is cleared before Unblock is published, so an update triggered by that
            // event is not ignored.
            _isUpdatingTaskDisplay = false;

            EventBreakAct.EventAggregator
                         .Publish(new EventBreakBlockInput(EEventBreakBlockInputOepration.Unblock));
        }
        catch (Exception e)
        {
            Debug.Log($@"[EventBreak] TaskView: {e.Message}
{e.StackTrace}", this);

            // Clears the flag so that later updates are not skipped after an error.
            _isUpdatingTaskDisplay = false;
        }
    }

    #endregion



    #region Private Methods

    /// <summary>
    /// Handles every block-break event, but only breaks of the target item get past the filter.
    /// </summary>
    private async void OnBlockBreak(EventBreakBlockBreak e)
    {
        try
        {
            if (e.Item.id != _targetItemId) return;

            await MakeRewardFly(e);

            // First throws if no task has this target id. The catch below logs it.
            var taskInfo = EventBreakAct.DrillModel
                                        .TaskInfoList
                                        .First(i => i.TargetItemId == _targetItemId);

            // Not awaited; UpdateDisplay catches its own errors and guards against overlap.
            UpdateDisplay(taskInfo);
        }
        catch (Exception ex)
        {
            Debug.Log($@"[EventBreak] BreakBlockError: {ex.Message}
{ex.StackTrace}");
        }
    }

    /// <summary>
    /// Fly timeline: open animation, hold for _rewardShowDuration, close animation, a fixed 400 ms,
    /// one frame, then a move to rewardFlyTarget over _rewardFlyDuration.
    /// </summary>
    private async Task MakeRewardFly(EventBreakBlockBreak e)
    {
        try
        {
            var fly = Instantiate(_rewardFly, transform.parent)
                .GetComponent<RewardItemNew>();

            fly.SetRewardPopupData(e.Item);
            fly.transform.position = e.BreakPos;

            fly.gameObject.SetActive(true);

            // Both effect children are optional; a missing one is skipped.
            var showFx = fly.transform.Find("fx_eventbreakdrill_reward_show");
            if (showFx != null)
            {
                showFx.gameObject.SetActive(true);
            }
            
            var flyFx = fly.transform.Find("fx_eventbreakdrill_reward_fly");
            if (flyFx != null)
            {
                flyFx.gameObject.SetActive(true);
            }

            fly.GetComponent<Animation>().Play("reward_common_open");

            await Task.Delay(TimeSpan.FromSeconds(_rewardShowDuration));

            fly.GetComponent<Animation>().Play("reward_common_close");

            await Task.Delay(400);

            // Restores full opacity after the close animation and hides the count label, so only
            // the icon travels to the target.
            fly.GetComponent<CanvasGroup>().alpha = 1f;
            fly.text_num.gameObject.SetActive(false);

            await Awaiters.NextFrame;

            await fly.transform
                     .DOMove(rewardFlyTarget.position, _rewardFlyDuration)
                     .AsyncWaitForCompletion();

            Destroy(fly.gameObject);
        }
        catch (Exception ex)
        {
            Debug.Log($@"[EventBreak] BreakBlockError: {ex.Message}
{ex.StackTrace}");
        }
    }

    private void PlayGemFx()
    {
        // Turning the object off and on again restarts its effect even when it is already active.
        fxGem.SetActive(false);
        fxGem.SetActive(true);
    }

    /// <summary>
    /// The bar effect stays on for _taskChangeDuration, which is also the length of the fill tween.
    /// </summary>
    private async Task PlayProgressBarFx()
    {
        fxBar.SetActive(false);
        fxBar.SetActive(true);

        await Task.Delay(TimeSpan.FromSeconds(_taskChangeDuration));

        fxBar.SetActive(false);
    }

    #endregion
}

/// <summary>
/// Payload of a block-break event: BreakPos is where the reward icon starts, and Item is matched by
/// id against the task target.
/// </summary>
public class EventBreakBlockBreak
{
    public Vector2   BreakPos { get; set; }
    public ItemData  Item     { get; set; }
}
