/*
 * Shows the daily task tab: a scrolling list of daily tasks, a row of score milestone slots and a
 * countdown to the next day. On show it starts a one-second countdown timer, fills the list sorted
 * by prize status and binds each milestone slot. On hide it removes the slots' event hooks, the
 * timer and the list. A prize-claimed event reruns the progress refresh, and a daily reset also
 * rebuilds the list and the slots.
 */
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using AOT;

namespace HotUpdate.Play
{
  class TaskDailyView : UIView
  {
    private TaskDailyComponent component;
    private LoopScrollCellList dailyTaskGrp;
    private List<TaskScoreItem> scoreItems = new List<TaskScoreItem>();
    public TaskDailyView() : base() { this.LoadViewPrefab("Task/TaskDaily.prefab"); }

    protected override void OnInited()
    {
      base.OnInited();

      component = new TaskDailyComponent(Transform);


      dailyTaskGrp = component.dailyTask_Grp.GetComponent<LoopScrollCellList>();
      dailyTaskGrp.SetItemLogicDelegate(() =>
      {
        return new TaskDailyItem();
      });
      // Makes one TaskScoreItem per child of the group object, in child order. SetScoreData pairs
      // them by index with TargetScoreInfos, which needs at least as many entries.
      foreach (Transform child in component.group.transform)
      {
        scoreItems.Add(new TaskScoreItem(child));
      }
    }

    protected override void OnRegister()
    {
      base.OnRegister();

      EventModule.Ins.WatchEvent(EventId.Target_DailyPrizeGet, RefreshScoreProgress);
      EventModule.Ins.WatchEvent(EventId.Target_DailyReset, OnDailyReset);
    }

    protected override void OnUnRegister()
    {
      base.OnUnRegister();

      EventModule.Ins.RemoveEvent(EventId.Target_DailyPrizeGet, RefreshScoreProgress);
      EventModule.Ins.RemoveEvent(EventId.Target_DailyReset, OnDailyReset);
    }

    protected override void OnHide()
    {
      base.OnHide();

      for (int i = 0; i < scoreItems.Count; i++)
      {
        scoreItems[i].OnClear();
      }

      Timer.Clear(Countdown);
      dailyTaskGrp.Clear();
    }

    protected override void OnRegisterHD()
    {
      base.OnRegisterHD();
    }

    protected override void OnUnRegisterHD()
    {
      base.OnUnRegisterHD();
    }

    protected override void OnShow()
    {
      base.OnShow();

      RectTransform.offsetMin = Vector2.zero;
      RectTransform.offsetMax = Vector2.zero;

      Timer.Loop(1, Countdown);

      RefreshDailyList();
      SetScoreData();
      RefreshScoreProgress();
    }

    private void RefreshDailyList()
    {
      List<TargetDailyInfo> infos = TaskDailyData.Ins.GetCurrentDailyInfos();
      // Sorts by ascending PrizeStatus. List.Sort is not stable, so tasks with equal status may
      // change order between refreshes.
      infos.Sort((x, y) =>
      {
        return x.proto.PrizeStatus.CompareTo(y.proto.PrizeStatus);
      });
      dailyTaskGrp.SetDataList(infos);
    }
    private void SetScoreData()
    {
      for (int i = 0; i < scoreItems.Count; i++)
      {
        scoreItems[i].SetData(TaskDailyData.Ins.TargetScoreInfos[i]);
      }
    }
    private void RefreshScoreProgress()
    {
      List<TargetScoreInfo> list = TaskDailyData.Ins.TargetScoreInfos;

      component.progressTxt.text = string.Format("{0}/{1}", TaskDailyData.Ins.Score, TaskDailyData.Ins.TotalScore);

      // The bar is split into three equal thirds at the first two milestones. Example: TotalScore
      // 100, milestones 30 and 60 and Score 45 give pro 0.45, pro1 0.3 and pro2 0.6, so the middle
      // branch yields 0.3333 + 0.15 / 0.3 * 0.3333 = 0.5.
      float pro = (float)TaskDailyData.Ins.Score / (float)TaskDailyData.Ins.TotalScore;
      float pro1 = (float)list[0].db.needScore / (float)TaskDailyData.Ins.TotalScore;
      float pro2 = (float)list[1].db.needScore / (float)TaskDailyData.Ins.TotalScore;
      if (pro <= pro1)
      {
        // Past the second milestone the last third is scaled over the remaining score. The list
        // needs at least two entries.
        pro = (float)pro / pro1 * 0.33333334f;
      }
      else if (pro <= pro2)
      {
        pro = 0.33333334f + (pro - pro1) / (pro2 - pro1) * 0.33333334f;
      }
      else
      {
        pro = 0.6666667f + (pro - pro2) / (1f - pro2) * 0.33333334f;
      }

      component.progressBar.GetComponent<UIExtern.ProcessBar>().SetProcess(pro);

      foreach (var item in scoreItems)
      {
        item.Refresh();
      }
    }
    private void OnDailyReset()
    {
      RefreshDailyList();
      SetScoreData();
      RefreshScoreProgress();
    }

    private void Countdown()
    {
      var now = TimeUtil.GetDateMs(ServerTime.Ins.Time);
      // Time left until the next midnight of server time, shown as hh:mm:ss. At 21:15:30 it reads
      // 02:44:30.
      TimeSpan span = now.Date.AddDays(1) - now;

      component.timerTxt.text = string.Format("{0:00}:{1:00}:{2:00}", Math.Abs(span.Hours), Math.Abs(span.Minutes), Math.Abs(span.Seconds));
    }



  }
}
