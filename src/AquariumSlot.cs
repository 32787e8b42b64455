using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using GameCore;
using cfg;
using asap.core;

public class AquariumSlot : MonoBehaviour
{
    public Button btn_click;
    public Image icon_egg;
    public GameObject mask_fish;
    public Image icon_fish;
    public Image icon_rate;
    public GameObject selected;
    public GameObject done;
    public GameObject icon_hurt;
    public GameObject  icon_killed;
    public GameObject icon_sold;
    public GameObject redpoint;
    public AquariumSlotData slotData;
    public Image bar;
    public Image bar_hurt;
    /// <summary>
    /// Raised by the button with this slot as the argument.
    /// </summary>
    private Action<AquariumSlot> onClick;
    /// <summary>
    /// Raised by UpdateTime once the wait computed in SetState has elapsed.
    /// </summary>
    private Action onFishStateChange;
    public int index;
    /// <summary>
    /// 1 is egg, 2 is hatched and growing or injured, 3 is fully grown, 4 is the slot's own result
    /// (sold icon), and 5 is the matching entry in aquariumResultDatas (killed icon).
    /// </summary>
    [HideInInspector]
    public int slotState;
    private AquariumManager AM;
    private void Awake()
    {
        redpoint.SetActive(false);
        btn_click.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        onClick?.Invoke(this);
    }

    public void InitSlot(int index, AquariumSlotData slotData, Action<AquariumSlot> onClick, Action onFishStateChange)
    {
        // AM is resolved here rather than in Awake, so SetState depends on InitSlot having run
        // first.
        AM = GContext.container.Resolve<AquariumManager>();
        this.index = index;
        this.slotData = slotData;
        this.onClick = onClick;
        this.onFishStateChange = onFishStateChange;
        // SetState has to run first because InitBar branches on the slotState it sets.
        SetState();
        InitBar();
    }

    public void SetState()
    {
        var time = ZZTimeHelper.UtcNow();
        var hatchTime = slotData.FishHatchTime();
        var growthTime = slotData.FishGrowthTime();
        bool isBirth = hatchTime < time;
        TimeSpan waitTime = new TimeSpan();
        bool start = false;

        // Every overlay is reset on each call so that the icons from an earlier state do not stay
        // visible.
        done.gameObject.SetActive(false);
        icon_hurt.gameObject.SetActive(false);
        bar_hurt.gameObject.SetActive(false);
        icon_killed.gameObject.SetActive(false);
        icon_sold.gameObject.SetActive(false);
        
        bar.gameObject.SetActive(true);
        redpoint.SetActive(false);
        if (isBirth)
        {
            slotState = 2;
            icon_egg.gameObject.SetActive(false);
            mask_fish.gameObject.SetActive(true);
            bool success = growthTime < time;
            var results = AM.data.aquariumResultDatas;
            // The slot's own result is checked before results[slotData.index], so sold takes
            // precedence over killed.
            if (slotData.IsResult())
            {
                slotState = 4;
                done.gameObject.SetActive(true);
                icon_sold.gameObject.SetActive(true);
                bar.gameObject.SetActive(false);
            }
            else if (results[slotData.index].IsResult())
            {
                slotState = 5;
                icon_killed.gameObject.SetActive(true);
                done.gameObject.SetActive(true);
                bar.gameObject.SetActive(false);
            }
            else
            {
                // Growth progress in hours is the time since hatching plus accelerationGrowth
                // minus allRecoveryTime. For example, 3 h since hatching with 1 h of acceleration
                // and 0.5 h of recovery gives 3.5.
                var totalTimeSpan = (float)(time - hatchTime).TotalHours + slotData.accelerationGrowth - slotData.allRecoveryTime;
                float injurTotalTime = slotData.injuryGrowthTime;
                start = true;
                // Injury is checked before success, so an injured fish stays injured even past its
                // growth time. With injury 5 and progress 3.5, the wait is 1.5 hours.
                if (injurTotalTime > totalTimeSpan)
                {
                    bar.gameObject.SetActive(false);
                    bar_hurt.gameObject.SetActive(true);
                    icon_hurt.gameObject.SetActive(true);
                    waitTime = time.AddHours(injurTotalTime - totalTimeSpan) - time;
                }
                else if (success)
                {
                    // Fully grown: no coroutine is needed, and the red point is shown.
                    slotState = 3;
                    start = false;
                    redpoint.SetActive(true);
                }
                else
                {
                    bar_hurt.gameObject.SetActive(false);
                    icon_hurt.gameObject.SetActive(false);
                    waitTime = growthTime - time;
                }
            }
        }
        else
        {
            start = true;
            waitTime = hatchTime - time;
            slotState = 1;
            icon_egg.gameObject.SetActive(true);
            mask_fish.gameObject.SetActive(false);
            done.gameObject.SetActive(false);
        }
        if (start)
        {
            // The wait is in seconds; WaitForSeconds uses scaled time.
            StartCoroutine(UpdateTime((float)waitTime.TotalSeconds));
        }
    }

    private void InitBar()
    {
        // Sold and killed slots both show an empty bar.
        if (slotState == 5)
        {
            bar.fillAmount = 0f;
            return;
        }
        else if (slotState == 4)
        {
            bar.fillAmount = 0f;
            return;
        }
        var time = ZZTimeHelper.UtcNow();
        if (slotState == 1)
        {
            // Egg fill is the hours since startTime plus accelerationHatch, divided by hatchTime.
            // For example, (2 + 1) / 6 gives 0.5; the value is not clamped here.
            var totalTimeSpan = (float)(time - slotData.startTime).TotalHours + slotData.accelerationHatch;
            bar.fillAmount = totalTimeSpan / slotData.hatchTime;
            return;
        }
        var hatchTime = slotData.FishHatchTime();
        var totalTimeSpanGrow = (float)(time - hatchTime).TotalHours + slotData.accelerationGrowth - slotData.allRecoveryTime;
        float injurTotalTime = slotData.injuryGrowthTime;
        var fillAmount = 1f;
        // While injured, bar_hurt shows the remaining injury as a fraction of growthTime and the
        // main bar is empty. Once progress reaches growthTime, the fill stays at 1.
        if(injurTotalTime > totalTimeSpanGrow)
        {
            bar_hurt.fillAmount = (injurTotalTime - totalTimeSpanGrow) / slotData.growthTime;
            fillAmount = 0f;
        }
        else if(totalTimeSpanGrow < slotData.growthTime)
        {
            fillAmount = totalTimeSpanGrow / slotData.growthTime;
        }
        bar.fillAmount = fillAmount;
    }

    /// <summary>
    /// UpdateBar reuses the slotState from the last SetState and computes against dateTime rather
    /// than now, tweening each fill over 0.9 s.
    /// </summary>
    public void UpdateBar(DateTime dateTime)
    {
        if (slotState == 5)
        {
            bar.fillAmount = 0f;
            return;
        }
        else if (slotState == 4)
        {
            bar.fillAmount = 0f;
            return;
        }
        if (slotState == 1)
        {
            var totalTimeSpan = (float)(dateTime - slotData.startTime).TotalHours + slotData.accelerationHatch;
            var fillAmount = totalTimeSpan / slotData.hatchTime;
            bar.DOFillAmount(fillAmount, 0.9f);
            return;
        }
        var hatchTime = slotData.FishHatchTime();
        var totalTimeSpanGrow = (float)(dateTime - hatchTime).TotalHours + slotData.accelerationGrowth - slotData.allRecoveryTime;
        float injurTotalTime = slotData.injuryGrowthTime;
        var growthFillAmount = 1f;
        if (injurTotalTime > totalTimeSpanGrow)
        {
            // Here the remaining injury is divided by recoveryTime, whereas InitBar divides it by
            // growthTime.
            var injuryFillAmount = (injurTotalTime - totalTimeSpanGrow) / slotData.recoveryTime;
            bar_hurt.DOFillAmount(injuryFillAmount, 0.9f);
            bar.fillAmount = 0f;
        }
        else if (totalTimeSpanGrow < slotData.growthTime)
        {
            growthFillAmount = totalTimeSpanGrow / slotData.growthTime;
            bar.DOFillAmount(growthFillAmount, 0.9f);
        }
        else
        {
            bar.DOFillAmount(growthFillAmount, 0.9f);
        }
    }

    IEnumerator UpdateTime(float s)
    {
        yield return new WaitForSeconds(s);
        onFishStateChange?.Invoke();
    }
}
