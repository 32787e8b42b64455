/*
 * Full-screen task window with two tabs, daily and loop, held in a SliderToggleGroupEX whose
 * toggles carry system ids. Turning a tab on opens the matching TaskDailyView or TaskLoopView into
 * the container, and turning it off closes that view; curSubId records the page in use. A get-all
 * button on a pop panel slides up when the current page has claimable prizes and slides back when
 * it has none, driven by prize and task-change events. On show the tab locks are refreshed before
 * a tab is picked. On hide the toggles, child views, effect and tweens are all released.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using AOT;

namespace HotUpdate.Play
{

    internal class TaskMainWindow : DoWindow
    {
        private TaskMainComponent component;
        private SliderToggleGroupEX labelToggleGroup;
        /// <summary>
        /// Height, in anchored units, that the pop panel slides up to when the get-all button is
        /// shown.
        /// </summary>
        private const float POP_HEIGHT = 70f;

        /// <summary>
        /// Whether the get-all button is in its shown state. It guards Show and Hide so a tween
        /// starts only on a real state change.
        /// </summary>
        private bool showed;
        private Tweener showTween = null;
        private Tweener hideTween = null;
        private Effect effect = null;

        public TaskMainWindow() : base() { this.LoadViewPrefab("Task/TaskMain.prefab"); }

        protected override void OnInited()
        {
            base.OnInited();

            IsFullScreen = true;

            component = new TaskMainComponent(Transform);
            InitBtnEvents();
            InitCom();
        }
        protected override void OnRegister()
        {
            base.OnRegister();

            EventModule.Ins.WatchEvent(EventId.Target_LoopPrizeGet, RefreshBotPopState);
            EventModule.Ins.WatchEvent(EventId.Target_DailyPrizeGet, RefreshBotPopState);
            EventModule.Ins.WatchEvent(EventId.Target_ScorePrizeGet, RefreshBotPopState);
            // Each of the five prize or task-change events re-evaluates the get-all button for the
            // current page.
            EventModule.Ins.WatchEvent(EventId.Target_DailyTaskChange, RefreshBotPopState);
            EventModule.Ins.WatchEvent(EventId.Target_LoopTaskChange, RefreshBotPopState);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();

            EventModule.Ins.RemoveEvent(EventId.Target_LoopPrizeGet, RefreshBotPopState);
            EventModule.Ins.RemoveEvent(EventId.Target_ScorePrizeGet, RefreshBotPopState);
            EventModule.Ins.RemoveEvent(EventId.Target_DailyTaskChange, RefreshBotPopState);
            EventModule.Ins.RemoveEvent(EventId.Target_DailyPrizeGet, RefreshBotPopState);
            EventModule.Ins.RemoveEvent(EventId.Target_LoopTaskChange, RefreshBotPopState);
        }
        protected override void OnHide()
        {
            base.OnHide();
            // Turning the toggles off and resetting curSubId to -1 lets the tab chosen on the next
            // show pass the same-index check in OnChildSwitch.
            labelToggleGroup.childs[0].isOn = false;
            labelToggleGroup.SetAllToggleExOff();
            ViewManager.Ins.Close<TaskDailyView>();
            ViewManager.Ins.Close<TaskLoopView>();
            curSubId = -1;
            effect?.Release();
            effect = null;

            // Both tweens use SetAutoKill(false), so they stay alive until they are killed here or
            // by the opposite slide.
            if (showTween != null)
            {
                showTween.Kill();
                showTween = null;
            }
            if (hideTween != null)
            {
                hideTween.Kill();
                hideTween = null;
            }
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();

            // Binds the daily and loop red-dot ids to the two tab toggles.
            HDManager.Ins.RegisterHD(HDManager.GetHDID((long)HDID.Dailytask), component.ToggleEX1HDI.gameObject);
            HDManager.Ins.RegisterHD(HDManager.GetHDID((long)HDID.LoopTask), component.ToggleEX2HDI.gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();

            HDManager.Ins.ReleaseHD(HDManager.GetHDID((long)HDID.Dailytask));
            HDManager.Ins.ReleaseHD(HDManager.GetHDID((long)HDID.LoopTask));
        }

        private void InitBtnEvents()
        {
            component.goBack_Btn.OnClickEvent = Close;
            component.getAllBtn.OnClickEvent = OnBtnGetAll;
            component.help_Btn.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonRulePop(RuleDescribeId.TASK);
            };
        }

        protected override void OnShow()
        {
            base.OnShow();

            showed = false;
            // The button starts hidden with showed false. The first prize refresh after a tab is
            // chosen decides whether it slides in.
            component.getAllBtn.SetActive(false);
            RefreshSystemOpen();
            PriorSelectTab();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.ToggleEX1TxtT.text = Lang.Ins.Get("每日任务");
            component.ToggleEX2TxtT.text = Lang.Ins.Get("循环任务");
            component.txt.text = Lang.Ins.Get("一键领取");
        }

        private void InitCom()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            // Each toggle carries its system id, which RefreshSystemOpen reads back to check
            // whether that tab is unlocked.
            labelToggleGroup.childs[0].data = (int)SystemId.任务每日;
            labelToggleGroup.childs[1].data = (int)SystemId.任务循环;

            labelToggleGroup.onChildSwitch = OnChildSwitch;
        }

        private void PriorSelectTab()
        {
            // Picks the first tab with a red dot. Daily tasks, then score milestones, select the
            // daily tab, and loop tasks select the loop tab. With no red dot the daily tab is
            // used.
            foreach (var item in TaskDailyData.Ins.TargetDailyInfos)
            {
                if (HDManager.Ins.GetState(TaskDailyData.Ins.GetDailyHDKey(item.id)))
                {
                    labelToggleGroup.childs[0].isOn = true;
                    return;
                }
            }
            foreach (var item in TaskDailyData.Ins.TargetScoreInfos)
            {
                if (HDManager.Ins.GetState(TaskDailyData.Ins.GetScoreHDKey(item.id)))
                {
                    labelToggleGroup.childs[0].isOn = true;
                    return;
                }
            }
            foreach (var item in TaskDailyData.Ins.TargetLoopInfos)
            {
                if (HDManager.Ins.GetState(TaskDailyData.Ins.GetLoopHDKey(item.id)))
                {
                    labelToggleGroup.childs[1].isOn = true;
                    return;
                }
            }

            labelToggleGroup.childs[0].isOn = true;
        }

        int curSubId = -1;
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Re-selecting the active tab does nothing.
            if (index == curSubId && isOn)
            {
                return;
            }
            if (isOn)
            {
                curSubId = index;
            }

            // The page acted on is curSubId, which changes only when a tab turns on, so an off
            // event acts on the last page that turned on.
            switch ((Taskmainpage)curSubId)
            {
                case Taskmainpage.Daily:
                    OnOpenDailyView(isOn);
                    break;
                case Taskmainpage.Loop:
                    OnOpenLoopView(isOn);
                    break;
            }
            RefreshBotPopState();
        }

        private void OnOpenDailyView(bool succ)
        {
            if (succ)
            {
                component.group_Txt.text = Lang.Ins.Get("每日任务");
                ViewManager.Ins.Open<TaskDailyView>(RootType, component.container.transform);
            }
            else
            {
                ViewManager.Ins.Close<TaskDailyView>();
            }
        }

        private void OnOpenLoopView(bool succ)
        {
            if (succ)
            {
                component.group_Txt.text = Lang.Ins.Get("循环任务");
                ViewManager.Ins.Open<TaskLoopView>(RootType, component.container.transform);
            }
            else
            {
                ViewManager.Ins.Close<TaskLoopView>();
            }
        }

        private void RefreshBotPopState()
        {
            switch (curSubId)
            {
                // The daily page counts both task prizes and score milestone prizes.
                case (int)Taskmainpage.Daily:
                    {
                        if (TaskDailyData.Ins.HasDailyPrize() || TaskDailyData.Ins.HasScorePrize())
                        {
                            ShowGetAllBtn();
                        }
                        else
                        {
                            HideGetAllBtn();
                        }
                        break;
                    }
                // Covers the loop page, and also -1 before any tab has been chosen.
                default:
                    {
                        if (TaskDailyData.Ins.HasLoopPrize())
                        {
                            ShowGetAllBtn();
                        }
                        else
                        {
                            HideGetAllBtn();
                        }
                        break;
                    }
            }
        }

        private void RefreshSystemOpen()
        {
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                // A locked tab shows its Lock_Ima child, and the callback given to
                // ToggleStateChange shows the system's unlock tip.
                int systemId = (int)labelToggleGroup.childs[i].data;
                bool open = SystemOpener.Ins.IsOpened(systemId);
                Transform lockIma = labelToggleGroup.childs[i].transform.Find("Lock_Ima");
                if (lockIma != null)
                {
                    lockIma.gameObject.SetActive(!open);
                }
                labelToggleGroup.childs[i].ToggleStateChange(open, true, () =>
                {
                    TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip(systemId));
                });
            }
        }

        private void OnBtnGetAll()
        {
            // Asks the server to claim every prize of the current page. With curSubId -1 nothing
            // is sent.
            switch (curSubId)
            {
                case (int)Taskmainpage.Daily:
                    {
                        TargetDailyRequester.Ins.OnTargerDailyTaskPrizeAllGet();
                        break;
                    }
                case (int)Taskmainpage.Loop:
                    {
                        TargetDailyRequester.Ins.OnTargetLoopTaskPrizeAllGet();
                        break;
                    }
            }
        }

        private void ShowGetAllBtn()
        {
            if (showed)
            {
                return;
            }
            // Killing a running hide slide keeps its completion callback from deactivating the
            // button that is being shown.
            if (hideTween != null)
            {
                hideTween.Kill();
                hideTween = null;
            }

            showed = true;
            component.getAllBtn.enabled = true;
            // The effect is created once and kept until the button hides or the window closes.
            if (effect == null)
            {
                effect = EffectUtils.PlayEffecting(2100044, component.getAllBtn.transform, Vector2.zero);
            }
            component.getAllBtn.SetActive(true);
            component.getAllBtn.transform.Find("HD").gameObject.SetActive(true);
            RectTransform rect = component.pop.GetComponent<RectTransform>();
            // Slides the pop panel from wherever it is to height POP_HEIGHT over 0.3 seconds.
            showTween = DOTween.To(() => rect.anchoredPosition, (Vector2 v) => { rect.anchoredPosition = v; }, new Vector2(0, POP_HEIGHT), 0.3f).SetAutoKill(false);
        }
        private void HideGetAllBtn()
        {
            if (!showed)
            {
                return;
            }
            // A running show slide is killed so it cannot push the panel back up while it hides.
            if (showTween != null)
            {
                showTween.Kill();
                showTween = null;
            }
            showed = false;

            effect?.Release();
            effect = null;
            component.getAllBtn.enabled = false;

            RectTransform rect = component.pop.GetComponent<RectTransform>();
            component.getAllBtn.transform.Find("HD").gameObject.SetActive(false);
            // The button is deactivated only when the slide down completes, so it stays visible
            // while moving.
            hideTween = DOTween.To(() => rect.anchoredPosition, (Vector2 v) => { rect.anchoredPosition = v; }, new Vector2(0, 0), 0.3f)
                .SetAutoKill(false).OnComplete(() =>
                {
                    component.getAllBtn.SetActive(false);
                });
        }

        public override void OnInitArea(System.Collections.Generic.Dictionary<AreaType, RectTransform> areas)
        {
            // The whole window rectangle is registered as the main area.
            areas.Add(AreaType.MainArea, this.RectTransform);
        }

    }
}
