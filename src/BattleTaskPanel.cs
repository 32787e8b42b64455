/*
 * Lists the battle-pass daily and weekly tasks with a countdown to each reset. Start asks the data
 * provider to refresh any tasks that are due and then builds the view. RefreshView restarts both
 * countdowns and rebuilds the task slots from the daily and weekly templates. When a countdown
 * runs out, the matching task set is refreshed through the provider's data and RefreshView runs
 * again, which starts new countdowns for both.
 */
using System;
using System.Collections.Generic;
using asap.core;
using TMPro;
using UnityEngine;
using UniRx;


public class BattleTaskPanel : BasePanel
{
    [SerializeField] private TMP_Text txt_weeklyTaskTiemr;
    [SerializeField]  private TMP_Text txt_dailyTaskTimer;
    [SerializeField]  private GameObject go_WTslot;
    [SerializeField]  private GameObject go_DTslot;
    [SerializeField]  private Transform tran_WTbanner;
    [SerializeField]  private Transform tran_slotParent;
    private BattlePassDataProvider _dataProviver;
    private IDisposable _dtTimer;
    private IDisposable _wtTimer;
    
    private void Awake()
    {
        _dataProviver = GContext.container.Resolve<BattlePassDataProvider>();
    }


    protected override void Start()
    {
        go_DTslot.SetActive(false);
        go_WTslot.SetActive(false);
        // The refresh checks run before the first RefreshView so the slots are built from the
        // current tasks.
        _dataProviver.CheckIfRefreshDailyTask();
        _dataProviver.CheckIfRefreshWeekTask();
        RefreshView();
        
    }


    private void SetDTTimer(TimeSpan duration)
    {
        txt_dailyTaskTimer.text = ConvertTools.ConvertTime2(duration);
        // Dropping the previous countdown keeps one timer per label; without it each RefreshView
        // would add another timer writing to the same text.
        _dtTimer?.Dispose();
        _dtTimer = Observable
            .Interval(TimeSpan.FromSeconds(1))
            .TakeWhile(seconds =>
                seconds <= duration.TotalSeconds)
            .Subscribe(seconds =>
                {
                    txt_dailyTaskTimer.text =
                        ConvertTools.ConvertTime2(duration.Subtract(TimeSpan.FromSeconds(seconds)));
                },
                () =>
                {
                    // Completion refreshes the daily tasks and rebuilds the whole view, which also
                    // restarts the weekly countdown.
                    _dataProviver.Data.RefreshDaiyTask();
                    RefreshView();
                }).AddTo(disposables);
    }


    private void SetWTTimer(TimeSpan duration)
    {
        txt_weeklyTaskTiemr.text = ConvertTools.ConvertTime2(duration);
        _wtTimer?.Dispose();
        _wtTimer = Observable
            .Interval(TimeSpan.FromSeconds(1))
            .TakeWhile(seconds =>
                seconds <= duration.TotalSeconds)
            .Subscribe(seconds =>
                {
                    txt_weeklyTaskTiemr.text =
                        ConvertTools.ConvertTime2(duration.Subtract(TimeSpan.FromSeconds(seconds)));
                },
                () =>
                {
                    _dataProviver.Data.RefreshWeeklyTask();
                    RefreshView();
                }).AddTo(disposables);
    }


    private void RefreshView()
    {
        SetDTTimer(_dataProviver.GetDailyTaskDuration());


        SetWTTimer(_dataProviver.GetWeeklyTaskDuration());


        // Removes the slots from the previous build but keeps the two templates they are cloned
        // from.
        foreach (var slot in tran_slotParent.GetComponentsInChildren<BPTaskSlot>())
            if (slot.gameObject != go_DTslot && slot.gameObject != go_WTslot)
                Destroy(slot.gameObject);

        var weeklyTask = _dataProviver.Data.BattleTask.dic_weeklyTasks;
        var dailyTasks = _dataProviver.Data.BattleTask.dic_dailyTasks;

        var temp = new List<BPTaskSlot>();
        foreach (var keyValuePair in dailyTasks)
        {
            var slot = Instantiate(go_DTslot, tran_slotParent).GetComponent<BPTaskSlot>();
            // The second argument is true for daily tasks and false for weekly ones.
            slot.SetData(keyValuePair.Key,true);
            temp.Add(slot);
        }

        // Sorting with the slots' own ordering and then moving each one to the end lays them out
        // in that order; for example, daily slots A and B come first, then the weekly banner, then
        // weekly slot C.
        temp.Sort();
        foreach (var bpTaskSlot in temp) bpTaskSlot.transform.SetAsLastSibling();

        tran_WTbanner.SetAsLastSibling();

        temp.Clear();
        foreach (var keyValuePair in weeklyTask)
        {
            var slot = Instantiate(go_WTslot, tran_slotParent).GetComponent<BPTaskSlot>();
            slot.SetData(keyValuePair.Key, false);
            temp.Add(slot);
        }

        temp.Sort();
        foreach (var bpTaskSlot in temp) bpTaskSlot.transform.SetAsLastSibling();
    }


    public void Open()
    {
        gameObject.SetActive(true);
    }


    public void Close()
    {
        gameObject.SetActive(false);
    }
}
