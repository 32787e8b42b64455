/*
 * Runs a long-press cleaning minigame in which the player presses one of the configured items, the
 * tool moves to that item's operation area, and the item then uses up its consume time while
 * energy or one token is spent. Update polls the mouse every frame and raycasts to choose a
 * target; releasing the button or pressing anything else cancels the action and sets the state
 * back to Invalid. Progress is the sum of the items' cumulative times divided by the sum of their
 * consume times, and reading it also writes each item's fraction into WashingData.StepItems, which
 * SyncGameData uses to restore items. Finishing every item saves the data and publishes a
 * conclusion event, whose handler starts the panel's conclusion. EnterGame has to await the panel
 * before InitPanel and InitEvent run, because both use it.
 */
using cfg;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using asap.core;
using GameCore;
using UniRx;

namespace game
{
    /// <summary>
    /// 顾客游戏，包括卸载刷子、冲洗和清理藤壶
    /// </summary>
    public class WashingGameRemove : WashingGameBase
    {
        /// <summary>
        /// Stays null until the awaited ShowUI in EnterGame finishes, so the helpers that can run
        /// earlier check it before use.
        /// </summary>
        private EventWashingPanel panel;

        /// <summary>
        /// 弹跳距离。如：清理藤壶游戏中，清理藤壶后，藤壶向上方弹跳的距离，然后消失。安装座椅游戏中，新座椅从上方弹跳距离移动到椅子的位置。
        /// </summary>
        [Tooltip("弹跳距离。如：清理藤壶游戏中，清理藤壶后，藤壶向上方弹跳的距离，然后消失。安装座椅游戏中，新座椅从上方弹跳距离移动到椅子的位置。")]
        public float m_BouncingDistance = 0.2f;

        /// <summary>
        /// 弹跳时间。
        /// </summary>
        [Tooltip("弹跳时间。")]
        public float m_BouncingTime = 0.1f;

        /// <summary>
        /// 被操作的物品。如：清理藤壶游戏中的藤壶等。
        /// </summary>
        [Tooltip("被操作的物品。如：清理藤壶游戏中的藤壶等。")]
        public List<LongPressStuffBase> m_OperatedItems = new List<LongPressStuffBase>();

        /// <summary>
        /// 操作区。如：清理藤壶游戏，铲子铲藤壶时，需要移动到的位置。
        /// </summary>
        [Tooltip("操作区。如：清理藤壶游戏，铲子铲藤壶时，需要移动到的位置。")]
        public List<Transform> m_OperationAreas = new List<Transform>();

        /// <summary>
        /// The item the current press targets, found by matching the raycast hit in Update; null
        /// means there is no target, and it is cleared when the button is released.
        /// </summary>
        protected LongPressStuffBase m_CurOperatedItem;

        /// <summary>
        /// 标识电量信息是否需要更新
        /// </summary>
        private bool m_IsUpdateBatteryInfo = true;

        /// <summary>
        /// 饰演面板
        /// </summary>
        private void InitPanel()
        {
            // Needs both panel and m_DataManager to be non-null, because m_DataManager is
            // dereferenced here without a check.
            panel.SetDataManager(m_DataManager);
            if (m_DataManager.WashingData.IsAllGameOver) // 全部游戏结束期间
            {
                panel.ShowForAllGameOver();

                panel.SetBtnCloseClickListener(OnBtnCloseClickListener);
            }
            else // 游戏进行期间
            {
                panel.ShowForRemove();

                panel.SetBtnPreviewClickListener(null);
                panel.SetBtnCloseClickListener(OnBtnCloseClickListener);

                panel.ResetBrushChannelCounterFillAndInverse(false, false);
                // Replaces the true set by InitGame; while it stays true, Update returns before
                // any input is handled, until GuideListener clears it.
                m_IsGuiding = panel.InitGuidance();
            }
        }

        /// <summary>
        /// 隐藏电量消耗动画
        /// </summary>
        private void HideElectricityConsumption()
        {
            if (panel == null)
            {
                return;
            }

            panel.SetElectricityConsumptionVisible(false);
        }

        /// <summary>
        /// 显示电量消耗动画
        /// </summary>
        private void ShowElectricityConsumption()
        {
            if (panel == null)
            {
                return;
            }
            panel.SetElectricityConsumptionVisible(true);
        }

        /// <summary>
        /// 按下关闭按钮的回调
        /// </summary>
        private void OnBtnCloseClickListener()
        {
            // Leaves this act and loads FishingAct, passing 0.5f.
            GContext.Publish(new UnloadActToNextAct("FishingAct", null, 0.5f));
        }

        public List<LongPressStuffBase> OperatedItems
        {
            get { return m_OperatedItems; }
        }

        public List<Transform> OperationAreas
        {
            get { return m_OperationAreas; }
        }

        /// <summary>
        /// 刷新游戏进度面板
        /// </summary>
        private void UpdatePanelProgress()
        {
            if (panel != null)
            {
                // Reading this property also rewrites every StepItems entry as a side effect.
                var progress = OperatedItemProgress;

                // 如果是第一次游戏，不保可清洗度（）
                if (progress == 0)
                {
                    // At exactly 0 only the panel is refreshed, so WashingData.Percent keeps its
                    // previous value, such as one loaded from saved data.
                    panel.UpdateSingleProgress(progress);

                    return;
                }

                /// 游戏依赖底图数据，不能去掉
                if(m_DataManager != null)
                {
                    // This runs every frame through Update, so Percent always follows the live
                    // progress once it is above zero.
                    m_DataManager.WashingData.Percent = progress;
                }

                panel.UpdateSingleProgress(progress);
            }
        }

        private void SetGestureFollowPosition(Vector2 position)
        {
            if (panel == null)
            {
                return;
            }
            // Each time a gesture position is forwarded, the consumption animation is shown again.
            ShowElectricityConsumption();
            panel.SetGestureFollowPosition(position);
        }

        protected virtual void SyncGameData()
        {
            if (m_DataManager == null)
            {
                return;
            }

            // A fresh game (no step entries, Percent 0, not over) only gets one zero entry
            // appended per item and leaves the items as they are; otherwise the saved entries are
            // applied to the items one by one.
            var washingData = m_DataManager.WashingData;
            var haveJoker = false;
            var length = m_OperatedItems.Count;
            if (washingData.StepItems.Count == 0 && washingData.Percent == 0 && !washingData.IsOver)
            {
                for (int i = 0; i < length; i++)
                {
                    washingData.StepItems.Add(0);
                }

                haveJoker = true;
            }
            else
            {
                for (int i = 0; i < length; i++)
                {
                    // Entries are appended in order, so Count == i means this index had no saved
                    // entry; the item is reset, shown, and a 0 entry is added. Saved entries
                    // beyond the item count are ignored.
                    if (washingData.StepItems.Count == i)
                    {
                        washingData.StepItems.Add(0);
                        m_OperatedItems[i].SetHaveExecutedTime(0);
                        m_OperatedItems[i].gameObject.SetActive(true);
                        haveJoker = true;
                    }
                    else if (washingData.StepItems[i] >= 1)
                    {
                        // A saved fraction of 1 or more means the item is finished: its full
                        // consume time is applied and it is hidden.
                        m_OperatedItems[i].SetHaveExecutedTime(m_OperatedItems[i].ConsumeTime);
                        m_OperatedItems[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        // A partial fraction becomes elapsed time, so 0.5 on an item with
                        // ConsumeTime 4 sets 2 as already executed.
                        m_OperatedItems[i].SetHaveExecutedTime(washingData.StepItems[i] * m_OperatedItems[i].ConsumeTime);
                        m_OperatedItems[i].gameObject.SetActive(true);
                    }
                }
            }

            // Saves only when new entries were appended.
            if (haveJoker)
            {
                m_DataManager.SyncData();
            }
        }

        protected override void SetEnergyEnough()
        {
            base.SetEnergyEnough();
            if(panel != null)
            {
                panel.SetEnergyEnough();
            }
        }
        protected override void SetEnergyShortage()
        {
            base.SetEnergyShortage();
            if(panel != null)
            {
                panel.SetEnergyShortage();
            }
        }

        /// <summary>
        /// 检查清洗是否全部完成
        /// </summary>
        protected void CheckIsOver()
        {
            // The 0.999 threshold allows for float rounding in the tp / p ratio. With no items the
            // ratio is 0/0, which is NaN, and the comparison fails.
            if (OperatedItemProgress >= 0.999f)
            {
                if(m_DataManager != null)
                {
                    m_DataManager.WashingData.Percent = 1;
                    m_DataManager.WashingData.IsOver = true;

                    m_DataManager.SyncData();
                }

                FishingYachtAct.Publish(new EventWashingConclusionData(), null);
            }
        }

        /// <summary>
        /// 操作工具移动到点击点之后，与之对应的物品的回调
        /// </summary>
        protected void OperatingToolsReadyAction(OperatingToolsBase operatingToolsBase)
        {
            // Update passes this to m_Tool.PrepareAction as the callback for when the tool reaches
            // the operation area.
            if (m_Tool == null || m_CurOperatedItem == null)
            {
                return;
            }

            if (operatingToolsBase.Status == EventWashingActionStatus.Preparing && !IsGameOver())
            {
                // Energy is checked first, and ConsumeTokens(1) runs only when there is none; if
                // both fail nothing starts and the status stays Preparing.
                if (HaveEnergy() || ConsumeTokens(1))
                {
                    m_Tool.StartExecuting();
                    // Passes the completion callback, so the item reports back through
                    // OperatedItemExecuteOverAction.
                    m_CurOperatedItem.StartAction(OperatedItemExecuteOverAction);

                    m_Status = EventWashingActionStatus.Executing;
                }
            }
        }

        /// <summary>
        /// 具体，比如清理藤壶游戏中，一个藤壶“被铲子清理完成”的回调
        /// </summary>
        /// <param name="stuffBase"></param>
        protected virtual void OperatedItemExecuteOverAction(LongPressStuffBase stuffBase)
        {
            // Expects m_DataManager to be non-null, because StepItems is indexed and saved without
            // a check.
            m_Tool.MoveToExhibition();
            m_CurOperatedItem.StopAction();

            var length = m_OperatedItems.Count;
            for (int i = 0; i < length; i++)
            {
                if (stuffBase == m_OperatedItems[i])
                {
                    // Marks the finished item's entry as fully done and saves it before the bounce
                    // animation starts.
                    m_DataManager.WashingData.StepItems[i] = 1;
                    break;
                }
            }
            m_DataManager.SyncData();

            // The local copy lets the tween's callback hide the finished item even if
            // m_CurOperatedItem is changed by a new press during the bounce.
            var tmp = m_CurOperatedItem;
            // Moves the item up by m_BouncingDistance over m_BouncingTime, for example 0.2 units
            // in 0.1 seconds with an OutQuad ease, and then hides it.
            tmp.transform.DOMoveY(tmp.transform.position.y + m_BouncingDistance, m_BouncingTime)
                .SetEase(Ease.OutQuad)
                .OnComplete(() =>
                {
                    tmp.gameObject.SetActive(false);
                    tmp = null;
                    // The state becomes Ending only after the bounce, and then the same completion
                    // check as in CheckIsOver runs.
                    m_Status = EventWashingActionStatus.Ending;

                    if (OperatedItemProgress >= 0.999f)
                    {

                        if(m_DataManager != null)
                        {
                            m_DataManager.WashingData.Percent = 1;
                            m_DataManager.WashingData.IsOver = true;

                            m_DataManager.SyncData();
                        }

                        FishingYachtAct.Publish(new EventWashingConclusionData(), null);
                    }
                });
        }

        /// <summary>
        /// Stops the tool, sends it back to its exhibition position, stops the current item if
        /// there is one, and sets the state to Invalid.
        /// </summary>
        protected void ChangeState2InvalidFromExecuting()
        {
            m_Tool.StopExecuting();
            m_Tool.MoveToExhibition();
            if (m_CurOperatedItem != null)
            {
                m_CurOperatedItem.StopAction();
            }

            m_Status = EventWashingActionStatus.Invalid;
        }

        protected void ChangeState2InvalidFromPreparing()
        {
            m_Tool.StopExecuting();
            m_Tool.MoveToExhibition();
            if (m_CurOperatedItem != null)
            {
                m_CurOperatedItem.StopAction();
            }

            m_Status = EventWashingActionStatus.Invalid;
        }

        protected void ChangeState2Invalid()
        {
            // Unlike the two methods above, this touches the tool only when it exists and is not
            // already Invalid, because Update calls it on every frame in which no button is held.
            if (m_Tool != null && m_Tool.Status != EventWashingActionStatus.Invalid)
            {
                m_Tool.StopExecuting();
                m_Tool.MoveToExhibition();
            }
            if (m_CurOperatedItem != null)
            {
                m_CurOperatedItem.StopAction();
            }

            m_Status = EventWashingActionStatus.Invalid;
        }

        /// <summary>
        /// 跳转到第几个物体操作状态，如清理藤壶，跳转到清理第几个藤壶
        /// </summary>
        /// <param name="index">第几个藤壶</param>
        /// <param name="time">跳转后，被清理几分之几</param>
        public void SetOperatedItemHaveExecutedTime(int index, float time)
        {
            var length = m_OperatedItems.Count;
            // An index outside the item list makes this a no-op.
            if (index < 0 || index >= length)
            {
                return;
            }

            // 表示，之前的藤壶都清理完成
            for (int i = 0; i < index; i++)
            {
                m_OperatedItems[i].SetOver();
            }
            // The fraction is scaled by the item's consume time to give seconds executed.
            m_OperatedItems[index].SetHaveExecutedTime(time * m_OperatedItems[index].ConsumeTime);

            for (int i = index + 1; i < length; i++)
            {
                m_OperatedItems[i].SetHaveExecutedTime(0);
            }
        }

        /// <summary>
        /// 被操作物体清理的进度，如清理藤壶，被清理的藤壶占总共待清理的藤壶的进度。
        /// </summary>
        public float OperatedItemProgress
        {
            get
            {
                // p is the total consume time and tp the total cumulative time; items with times 4
                // and 2 and cumulative times 4 and 1 give 5/6, about 0.83.
                float p = 0;
                float tp = 0;
                var length = m_OperatedItems.Count;
                EventWashingData washingData = null;
                if (m_DataManager != null)
                {
                    washingData = m_DataManager.WashingData;
                }

                for (int i = 0; i < length; i++)
                {
                    var item = m_OperatedItems[i];
                    p += item.ConsumeTime;
                    tp += item.CumulativeConsumeTime;
                    if (washingData != null)
                    {
                        // Needs one StepItems entry per item, which SyncGameData appends; the
                        // example above writes 1 and 0.5.
                        washingData.StepItems[i] = item.CumulativeConsumeTime / item.ConsumeTime;
                    }
                }

                return tp / p;
            }
        }

        /// <summary>
        /// PauseGame calls this so that no item keeps consuming time while the game is paused.
        /// </summary>
        protected void StopAllItemAction()
        {
            var length = m_OperatedItems.Count;
            for (int i = 0; i < length; i++)
            {
                m_OperatedItems[i].StopAction();
            }
        }

        private void InitEvent()
        {
            // Called from EnterGame after the panel exists, since these handlers use it. The
            // GContext subscription is added to disposables.
            this.Subscribe<EventWashingConclusionData>(StartConclusion);
            this.Subscribe<EventWashingStepOverData>(StepOver);
            this.Subscribe<EventWashingAllGameOverData>(AllGameOver);

            this.Subscribe<EventWashingTokenUpdateData>(UpdateBatteryInfo);
            this.Subscribe<EventWashingToolEnter1stStageData>(ToolEnter1stStage);
            this.Subscribe<EventWashingToolExit1stStageData>(ToolExit1stStage);

            this.Subscribe<EventWashingToolEnter2ndStageData>(ToolEnter2ndStage);
            this.Subscribe<EventWashingToolExit2ndStageData>(ToolExit2ndStage);

            GContext.OnEvent<AddIndexEvent>().Subscribe(GuideListener).AddTo(disposables);
        }

        private void GuideListener(AddIndexEvent addIndexEvent)
        {
            // Once the guide reports completion, input handling in Update is allowed again.
            if (addIndexEvent.CompleteGuide && panel != null)
            {
                panel.CompleteGuidance();
                m_IsGuiding = false;
            }
        }

        private void ToolEnter1stStage(EventWashingToolEnter1stStageData data)
        {
            if (m_Tool == null)
            {
                return;
            }
            m_Tool.Enter1stStage();
        }

        private void ToolExit1stStage(EventWashingToolExit1stStageData data)
        {
            if (m_Tool == null)
            {
                return;
            }
            m_Tool.Exit1stStage();
        }

        private void ToolEnter2ndStage(EventWashingToolEnter2ndStageData data)
        {
            if (m_Tool == null)
            {
                return;
            }
            m_Tool.Enter2ndStage();
        }

        private void ToolExit2ndStage(EventWashingToolExit2ndStageData data)
        {
            if (m_Tool == null)
            {
                return;
            }
            m_Tool.Exit2ndStage();
        }

        private void UpdateBatteryInfo(EventWashingTokenUpdateData data)
        {
            if (panel != null && m_IsUpdateBatteryInfo)
            {
                panel.SetBatteryInfo();
            }
        }

        /// <summary>
        /// 某一步游戏开始结算的回调
        /// </summary>
        protected virtual void StartConclusion(EventWashingConclusionData data)
        {
            // Uses panel without a null check, so this event must arrive after EnterGame has set
            // the panel.
            panel.StartConclusion();
        }

        /// <summary>
        /// 某一步游戏结束的回调
        /// </summary>
        private void StepOver(EventWashingStepOverData data)
        {
            // Stops battery refreshes first, then ends the game and publishes the game-over event.
            m_IsUpdateBatteryInfo = false;
            GameOver();
            FishingYachtAct.Publish(new EventWashingGameOverData(), null);
        }
        
        private void AllGameOver(EventWashingAllGameOverData data)
        {
            if (panel != null)
            {
                panel.ShowForAllGameOver();
            }
        }

        public override void InitGame(string name)
        {
            base.InitGame(name);
            // Every item is initialised, and input stays blocked as guiding until InitPanel asks
            // the panel.
            var length = m_OperatedItems.Count;
            for (int i = 0; i < length; i++)
            {
                m_OperatedItems[i].InitStuff();
            }
            m_IsGuiding = true;
        }

        /// <summary>
        /// 进入游戏
        /// </summary>
        public override async void EnterGame()
        {
            base.EnterGame();
            m_IsUpdateBatteryInfo = true;

            // Everything after this await runs once the panel has loaded, and the order matters:
            // the panel first, then InitPanel, then the event subscriptions, and CheckIsOver last.
            var ui = await UIManager.Instance.ShowUI(UITypes.EventWashingPanel);
            panel = ui.transform.GetComponent<EventWashingPanel>();
            InitPanel();
            InitEvent();
            AfterEnterGame();
            // A game restored as fully done goes straight to the conclusion, whose handler needs
            // the panel assigned above.
            CheckIsOver();
        }

        protected override void Update()
        {
            base.Update();

            // Progress is refreshed before the guiding check, so it keeps updating during
            // guidance.
            UpdatePanelProgress();
            // 以下是通用的操作逻辑
            if (m_IsGuiding)
            {
                return;
            }

            Vector2 position = Vector2.zero;
            if (m_OperatedItems == null || m_Tool == null)
            {
                return;
            }

            // Both the first frame of a press and every held frame raycast again, so dragging onto
            // another item switches the target.
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
            {
                position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                RaycastHit hit2D;
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit2D))
                {
                    // Pressing the current target again leaves the running action alone, and a ray
                    // that hits nothing leaves the state unchanged.
                    var isClickOnOtherPos = false;

                    // 判断点击到其它地方
                    if (m_CurOperatedItem != null)
                    {
                        if (hit2D.transform != m_CurOperatedItem.transform)
                        {
                            isClickOnOtherPos = true;
                        }
                    }
                    else
                    {
                        isClickOnOtherPos = true;
                    }
                    
                    if(isClickOnOtherPos)
                    {
                        // 修改为挪走工具架，但是还没有执行时，改为点击空白处
                        if (m_Status == EventWashingActionStatus.Executing)
                        {
                            // Any other hit cancels a running or preparing action before a new
                            // target is searched for.
                            ChangeState2InvalidFromExecuting();
                        }
                        else if (m_Status == EventWashingActionStatus.Preparing)
                        {
                            ChangeState2InvalidFromPreparing();
                        }

                        // If the hit object is not one of the items, the target stays null and the
                        // state stays Invalid.
                        m_CurOperatedItem = null;
                        var length = m_OperatedItems.Count;
                        for (int i = 0; i < length; i++)
                        {
                            if (hit2D.transform == m_OperatedItems[i].transform)
                            {
                                m_CurOperatedItem = m_OperatedItems[i];
                                // A finished item is selected, but no preparation starts for it.
                                if (!m_CurOperatedItem.IsOver())
                                {
                                    // m_OperationAreas is index-aligned with m_OperatedItems and
                                    // needs at least as many entries.
                                    m_Tool.PrepareAction(m_OperationAreas[i].transform, OperatingToolsReadyAction);
                                    m_Status = EventWashingActionStatus.Preparing;
                                }
                            }
                        }

                        return;
                    }

                    
                }
            }
            else
            {
                // When the button is released, any action is cancelled and the target is cleared.
                if (m_Status == EventWashingActionStatus.Executing)
                {
                    ChangeState2InvalidFromExecuting();
                }
                else if (m_Status == EventWashingActionStatus.Preparing)
                {
                    ChangeState2InvalidFromPreparing();
                }
                else
                {
                    ChangeState2Invalid();
                }

                m_CurOperatedItem = null;
            }
        }

        protected override void PauseGame()
        {
            base.PauseGame();
            StopAllItemAction();
        }

        public override void SyncData()
        {
            // The item data is reconciled into StepItems before base.SyncData runs.
            SyncGameData();
            base.SyncData();
        }
    }
}
