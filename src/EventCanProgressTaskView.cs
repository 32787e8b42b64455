/*
 * Shows the progress task as a fill bar and a "current/total" label, and animates both whenever a
 * can is opened. Init draws the starting state and keeps a copy of the task as a baseline. It also
 * subscribes to EventCanOpenEvent, which re-reads EventCanAct.Model.ProgressTaskInfo.
 * UpdateProgressTask takes the displayed current value from the label text, so the label must stay
 * in "a/b" form. When the task index differs from the baseline, it first completes the old task
 * and claims its reward, then animates to the new progress.
 */
using System;
using System.Threading.Tasks;
using asap.core;
using DG.Tweening;
using UniRx;

using UnityEngine;
using UnityEngine.UI;

public class EventCanProgressTaskView : MonoBehaviour
{
    [SerializeField] private Image progressBar;
    [SerializeField] private TMPro.TMP_Text textProgress;
    [SerializeField] private RewardItemNew reward;

    private EventCanProgressTaskInfo _info;
    private IEventAggregator _eventAggregator;
    
    public void Init(EventCanProgressTaskInfo info, IEventAggregator ea)
    {
        // Casting before dividing keeps the fraction: 3 of 10 gives 0.3 rather than integer 0.
        float newProgress = (float)info.CurrentProgress / info.TotalProgressRequired;
        progressBar.fillAmount = newProgress;
        textProgress.text = $"{info.CurrentProgress}/{info.TotalProgressRequired}";
        reward.SetData(info.Reward, true, false, false);
        
        // Stored as the baseline whose TaskIdx later updates compare against.
        _info = info.DeepCopy();
        _eventAggregator = ea;
        _eventAggregator.GetEvent<EventCanOpenEvent>().Subscribe(_ => UpdateProgressTask(EventCanAct.Model.ProgressTaskInfo)).AddTo(this);
    }

    public async void UpdateProgressTask(EventCanProgressTaskInfo newInfo)
    {
        try
        {
            int currentProgress = 0;
            int totalProgressRequired = 0;
            // Upper Progress Bar Increase.
            if (_info.TaskIdx != newInfo.TaskIdx)
            {
                // The old total comes from the label rather than _info, so the fill animates from
                // what is on screen.
                string[] splitString = textProgress.text.Split('/');
                currentProgress = int.Parse(splitString[0]);
                totalProgressRequired = int.Parse(splitString[1]);
                
                // The text count-up and the bar fill run in parallel over 0.5 s, and the await
                // waits for both.
                Tween t1 = DOTween.To(() => currentProgress, 
                    v => currentProgress = v, 
                    totalProgressRequired,
                    0.5f)
                    .OnUpdate(() => {
                        textProgress.text = $"{currentProgress}/{totalProgressRequired}";
                });
                
                Tween t2 = progressBar.DOFillAmount(1f, 0.5f);
                
                Sequence s = DOTween.Sequence();
                s.Join(t1).Join(t2);
                
                await s.AsyncWaitForCompletion();
                
                // claim reward
                reward.SetReceived(true);
                // Publishing with the reward icon's world position lets the stash FX fly the item
                // from there.
                _eventAggregator.Publish(new EventCanTaskRewardClaimEvent(_info.Reward, reward.gameObject.transform.position));
                
                await Task.Delay(TimeSpan.FromSeconds(1));
                
                // update progress bar to zero
                progressBar.fillAmount = 0f;
                // _info is replaced only on a task change; within one task only its TaskIdx is
                // ever compared.
                _info = newInfo.DeepCopy();
                
                // update reward
                reward.SetData(newInfo.Reward, true, false, false);
                
                // set progress text to zero
                textProgress.text = $"0/{newInfo.TotalProgressRequired}";
            }
            
            // Current Progress Update
            string[] splitStringCurrent = textProgress.text.Split('/');
            // Example: label "7/10" and a new task at 3/20 first runs to 10/10, claims, resets to
            // "0/20", then counts to 3/20 with the bar at 0.15. Without a task change the count
            // starts from the shown value.
            currentProgress = int.Parse(splitStringCurrent[0]);
            totalProgressRequired = newInfo.TotalProgressRequired;
                
            var t3 = DOTween.To(() => currentProgress, 
                    v => currentProgress = v, 
                    newInfo.CurrentProgress,
                    0.5f)
                    .OnUpdate(() => {
                        textProgress.text = $"{currentProgress}/{totalProgressRequired}";
                    });
                
            var t4 = progressBar.DOFillAmount((float)newInfo.CurrentProgress / newInfo.TotalProgressRequired, 0.5f);
                
            var s2 = DOTween.Sequence();
            s2.Join(t3).Join(t4);
            await s2.AsyncWaitForCompletion();
        }
        catch (Exception ex)
        {
            Debug.LogError($"[EventCan] {ex.Message}\n{ex.StackTrace}");
        }
    }
}
