/*
 * Drives a home-screen bubble that shows progress toward a collecting target with a fill bar, a
 * count label, a reward icon and a time label. CollectingTargetNext sets this display directly
 * from FishingEventData, while PlayEventTargetAdd tweens it from one count to another. When that
 * tween ends and FishingEventData still holds queued earlier targets, TargetUp drains the queue
 * one target per step, filling the bar completely each time and calling itself again from each
 * tween's completion. Once the queue is empty it tweens toward the current target's count.
 * Clicking the bubble opens the target popup, going through a cloud transition panel when
 * IsDownLoadPkg returns false.
 */
using System;
using DG.Tweening;
using game;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ITimer = GameCore.ITimer;

public class HomeBubbleTask : MonoBehaviour
{
    private Button btn_bubble_task;
    [HideInInspector]public Image bar;
    private RewardItemNew rewardItemBubble;
    [HideInInspector]public TMP_Text text_progress;
    private TMP_Text text_time;
    
    /// <summary>
    /// The target whose TokenRequired is the denominator for both the bar and the label; it is
    /// replaced as targets advance.
    /// </summary>
    private cfg.CollectingTargetReward collectingTarget;

    private GameCore.FishingEventData _fishingEventData;

    private cfg.Tables _tables;
    
    private BubbleTaskInfo bubbleTaskInfo;
    
    void Awake()
    {
        // The children bg_bar/bar, btn_reward, text_progress and text_time must exist, because
        // GetComponent is called directly on each Find result.
        bubbleTaskInfo = GetComponent<BubbleTaskInfo>();
        _fishingEventData = GContext.container.Resolve<GameCore.FishingEventData>();
        _tables = GContext.container.Resolve<cfg.Tables>();
        
        btn_bubble_task = transform.GetComponent<Button>();
        bar = transform.Find("bg_bar/bar").GetComponent<Image>();
        rewardItemBubble = transform.Find("btn_reward").GetComponent<RewardItemNew>();
        text_progress = transform.Find("text_progress").GetComponent<TMP_Text>(); 
        text_time = transform.Find("text_time").GetComponent<TMP_Text>();

    }

    void Start()
    {
        btn_bubble_task.onClick.AddListener(OnClickTarget);
    }

    private async void OnClickTarget()
    {
        // Clicks do nothing until the event's initial target data exists.
        if (_fishingEventData.collectingTargetInit != null)
        {
            // The button stays disabled while the awaits run, so further clicks are ignored until
            // the popup or transition panel has been shown.
            btn_bubble_task.enabled = false;
            if ( await _fishingEventData.IsDownLoadPkg())
            {
                await GameCore.UIManager.Instance.ShowUI(UITypes.FishingTargetPopupPanel);
            }
            else
            {
                // Without the package, the target popup opens only from the transition panel's
                // callback, and the button is re-enabled right after SetBtn rather than after that
                // callback.
                GameObject tmpObj = await GameCore.UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
                CloudTransitionPanel panel = tmpObj.GetComponent<CloudTransitionPanel>();
                panel.SetBtn(false, ()=>
                {
                    GameCore.UIManager.Instance.ShowUI(UITypes.FishingTargetPopupPanel);
                } );
            }
            btn_bubble_task.enabled = true;
        }
    }

    public void SetCollectingTargetTime(string timeStr)
    {
        text_time.text = timeStr;
    }
    

    /// <summary>
    /// Animates the bar from its current fill to endCount over TokenRequired; for example, endCount
    /// 30 of 50 fills the bar to 0.6. At the same time, curValue is tweened as an int from curCount
    /// to endCount and written into the label on every update.
    /// </summary>
    public void PlayEventTargetAdd(cfg.CollectingTargetReward collecting, int curCount, int endCount, float timer)
    {
        collectingTarget = collecting;

        int curValue = curCount;
        bar.DOFillAmount((float)endCount  / collectingTarget.TokenRequired, timer);
        DOTween.To(() => curValue, x => curValue = x, endCount, timer)
            .OnUpdate(() =>
            {
                text_progress.text = string.Format("{0}/{1}",curValue , collectingTarget.TokenRequired);
            })
            .OnComplete(() =>
            {
                // The bubble animation and the TargetUp chain start only when queued earlier
                // targets exist; otherwise the display stays at endCount.
                if (_fishingEventData.preCollectingTarget != null)
                {
                    btn_bubble_task.GetComponent<Animation>().Play("bubble_task");
                    TargetUp();
                }
            });

        
    }


    /// <summary>
    /// bubbleTaskInfo always receives the init data, but the icon, label and bar are left unchanged
    /// while earlier targets are still queued.
    /// </summary>
    public void CollectingTargetNext()
    {
        collectingTarget = _fishingEventData.collectingTarget;

        if (collectingTarget != null)
        {
            var init = _fishingEventData.collectingTargetInit;
            bubbleTaskInfo.SetInfo(init);
            
            if (_fishingEventData.preCollectingTarget != null)
                return;
            
            var items = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(collectingTarget.DropID);
            if ( items != null && items.Count>0)
            {
                SetCollectingTargetRewardIcon(items[0]);
            }

            // A count at or above TokenRequired is clamped, so 60 of 50 gives a fill of 1, and the
            // label then shows localized text instead of a count.
            int count = _fishingEventData.GetCurCollectingTarget();
            if (count >= collectingTarget.TokenRequired)
            {
                count = collectingTarget.TokenRequired;
                text_progress.text = LocalizationMgr.GetText("UI_EventRankPopupPanel_15");
            }else
            {
                text_progress.text = String.Format("{0}/{1}", count, collectingTarget.TokenRequired);
            }
            bar.fillAmount = (float) count / collectingTarget.TokenRequired;
        }
    }

    /// <summary>
    /// Waits 0.24 s and resets the bar to empty. It then either takes the next queued target or,
    /// when the queue is null or empty, shows the current one.
    /// </summary>
    private async void TargetUp()
    {
        await Awaiters.Seconds(0.24f);

        float time = 0.38f;
        int curValue = 0;
        // If bar reads as null after the delay, this step and the icon update are skipped.
        if (bar != null)
        {
            bar.fillAmount = 0;
            if (_fishingEventData.preCollectingTarget == null || _fishingEventData.preCollectingTarget.Count == 0)
            {   
                collectingTarget = _fishingEventData.collectingTarget;
                // This is the final step. The bar tweens from 0 to the current fraction, the label
                // counts up only if the target is not yet reached, and ShowData is published once.
                int count = _fishingEventData.GetCurCollectingTarget();
                bar.DOFillAmount((float) count / collectingTarget.TokenRequired, time);
                curValue = 0;
                if (count >= collectingTarget.TokenRequired)
                {
                    text_progress.text = LocalizationMgr.GetText("UI_EventRankPopupPanel_15");
                }
                else
                {   
                    DOTween.To(() => curValue, x => curValue = x, count, time).OnUpdate(() =>
                    {
                        text_progress.text = String.Format("{0}/{1}", curValue, collectingTarget.TokenRequired);
                    });
                }
                GContext.Publish(new ShowData());
            }
            else
            {   
                // Each queued target is shown as completed, with the bar filled to 1 and the label
                // counting from 0 to its TokenRequired. Each completion replays the animation and
                // recurses, so n queued targets give n full fills before the final step.
                collectingTarget = _fishingEventData.preCollectingTarget.Dequeue();
                int count = collectingTarget.TokenRequired;
                bar.DOFillAmount(1, time);
                curValue = 0;
                DOTween.To(() => curValue, x => curValue = x, count, time).OnUpdate(() =>
                {
                    text_progress.text = String.Format("{0}/{1}", curValue, collectingTarget.TokenRequired);
                }).OnComplete(()=>
                {
                    btn_bubble_task.GetComponent<Animation>().Play("bubble_task");
                    TargetUp();
                });
            }
            
            // The reward icon follows the target chosen in this step and is set 0.1 s after the
            // tweens start.
            var items = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(collectingTarget.DropID);
            if ( items != null && items.Count>0)
            {
                await Awaiters.Seconds(0.1f);
                SetCollectingTargetRewardIcon(items[0]);
            }
        } 
    }

    /// <summary>
    /// A null item is ignored, so the previous icon stays in place.
    /// </summary>
    public void SetCollectingTargetRewardIcon(ItemData itemData)
    {
        if (itemData != null)
        {
            rewardItemBubble.SetData(itemData);
        }
        
    }
}
