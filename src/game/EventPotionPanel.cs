/*
 * Runs a colour-matching potion mini-game panel. A click spends one token and flies a display-area
 * potion into the first empty slot of the current operation row. Each frame, Update mirrors the
 * wall scroller onto the main scroller, polls CheckForUpdate and counts down the scroll and click
 * lock timers. Once the operation row, display area and temporary pool all report ready,
 * CheckForUpdate grades the row. A correct row runs a coroutine chain (HandleDockStep,
 * HandleFinalStepByGridUI, HandleFountainStepByGridUI, OnFinalOperationComplete) that grants
 * rewards and advances the level; a wrong row appends a step through AddNewStepData. Start must
 * run ProcessAdaptation, whose InitUI looks up every widget, before OpenUI, because later code
 * uses those references and m_DataManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cfg;
using DG.Tweening;
using Newtonsoft.Json;
using asap.core;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using EnhancedUI.EnhancedScroller;

namespace game
{
    public class EventPotionPanel : BasePanel
    {
        public RawImage ScenePotionRawImage;
        /// <summary>
        /// Dock flights take only the y and z of this point; each flying copy keeps the x of the
        /// slot it left, so the row lifts straight up.
        /// </summary>
        public RectTransform m_DockPoint;
        /// <summary>
        /// Reward effect that is switched on after the last pour, held for
        /// final_ui_fx_duration_time, then switched off again once the reward logic has run.
        /// </summary>
        public GameObject fx_eventpoison_ui_reward;

        //池座位置数据相关
        [NonSerialized]
        public List<Vector3> operatingPointTransformList = new List<Vector3>();

        #region 结算等待时间
        //每个UI播放动画的起始时间
        public float show_base_waiting_time = 0.5f;
        //每个UI之间的间隔时间
        public float show_gap_time = 0.2f;
        //等待spine_shake_01的时间（spine动画的静态部分时间）
        public float show_waitfor_spine_shake_time = 0.6f;
        //spine动画的名称
        public string show_spine_shake_anim = "potion_shake_01_2";
        ////spine抖动的动画时间（spine动画持续时间）
        public float show_spine_shake_duration_time = 1.433f;

        #endregion

        #region 递推控制
        //跳动位移动画的时间
        public float jump_move_duration_time = 0.6f;
        //等待spine_shake_02的时间（ spine动画的静态部分时间）
        public float jump_waitfor_spine_shake_time = 0.6f;
        //spine动画的名称
        public string jump_spine_shake_anim = "potion_shake_01_1";
        ////spine抖动的动画时间（spine动画持续时间）
        public float jump_spine_shake_duration_time = 2.333f;
        #endregion

        #region 验算控制
        //跳动位移动画的时间
        public float jumpdown_move_duration_time = 0.6f;
        //等待spine_shake_02的时间（ spine动画的静态部分时间）
        public float jumpdown_waitfor_spine_shake_time = 0.6f;
        //spine动画的名称
        public string jumpdown_spine_shake_anim = "potion_shake_01_1";
        ////spine抖动的动画时间（spine动画持续时间）
        public float jumpdown_spine_shake_duration_time = 2.333f;
        #endregion

        #region 正确检查动画
        //等待正确检查的检查开始时间
        public float check_base_waiting_time = 0.8f;
        //逐步检查之间的间隔时间
        public float check_gap_time = 0.2f;
        // 开始播放第一阶段抖动动画
        public string check_spine_shake1_anim = "potion_shake_02";
        // 第一阶段抖动动画署名结束的等待第二阶段开始时间
        public float check_waitfor_spine_shake2_time = 0.2f;
        // 开始播放第二阶段抖动动画
        public string check_spine_shake2_anim = "potion_shake_03";
        // 第二阶段抖动持续时间
        public float check_spine_shake2_duration_time = 2.333f;
        #endregion

        #region 结算动画
        //前往Dock点等待第一个移动的时间
        public float dock_base_waiting_time = 0.6f;
        //前往Dock点的位移动画的时间
        public float dock_move_duration_time = 0.6f;
        //DockPoint处的物体缩放
        public float dock_scale = 1.8f;
        //等待Final的时间
        public float dock_waitfor_final_time = 0.1f;
        //播放完dock动画后，等待final的动画间隔
        public float dock_animation_gap_duration_time = 0.5f;
        //前往Final点的位移动画的时间
        public float final_move_duration_time = 0.5f;
        //Final点处的物体缩放
        public float final_scale = 0.7f;
        //Final点处的物体料入饮品的持续时间
        public float final_pour_duration_time = 1.467f;
        //Final点的UI特效的持续时间
        public float final_ui_fx_duration_time = 1.0f;
        #endregion

        #region 动画控制 - 恢复
        //恢复执行操作的时间，锁时间
        public float Lock_Time = 1.0f;
        //改变喷泉的等待时间
        public float Changing_Fountain_Effect_Waiting_Time = 0.5f;
        #endregion

        /// <summary>
        /// Both fountain pour methods compare a flying copy's localPosition.x against this x to
        /// pick the pour side, and IsLocatedLeftOfCenterPoint compares any point against it.
        /// </summary>
        [NonSerialized]
        public Vector3 centerPointPosition;
        /// <summary>
        /// Pouring sound objects, switched on and off as one group by OpenAudioPouring and
        /// CloseAudioPouring.
        /// </summary>
        public List<GameObject> m_AudioPouringList = new List<GameObject>();
        /// <summary>
        /// Pool of flying copies used by the jump, show, dock and final animations. IsIdle marks a
        /// free entry. Callers hand an entry back by setting IsIdle true and deactivating it.
        /// </summary>
        [SerializeField]
        private List<PotionGridUI> m_TemporaryItemList = new List<PotionGridUI>();

        /// <summary>
        /// Colours of the last graded submission, reduced modulo 100. CheckForAddNewStepData fills
        /// it, and AddDropStatisticalData serialises it as color_submit.
        /// </summary>
        private List<int> m_CommitColorTypeList = new List<int>();

        //数据
        private EventPotionDataManager m_DataManager;
        // 活动小中心
        private EventPotionController m_EventPotionController;

        public void CloseAudioPouring()
        {
            foreach (var item in m_AudioPouringList)
            {
                item.SetActive(false);
            }
        }

        public void OpenAudioPouring()
        {
            foreach (var item in m_AudioPouringList)
            {
                item.SetActive(true);
            }
        }

        /// <summary>
        /// ChangeFountain and InitFountain dereference the controller, so it must be assigned
        /// before either runs.
        /// </summary>
        public void SetEventPotionController(EventPotionController eventPotionController)
        {
            m_EventPotionController = eventPotionController;
        }

        /// <summary>
        /// Seconds left on the scroll lock. Any value above zero means the scroller is held locked;
        /// UpdateLockAction counts it down each frame.
        /// </summary>
        private float m_LockScrollViewCumulativeTime = 0.0f;
        /// <summary>
        /// Length of every scroll lock started by StartLockScrollView. A value of zero or less
        /// makes StartLockScrollView lock nothing.
        /// </summary>
        public float m_LockScrollViewMaxTime = 2.0f;
        /// <summary>
        /// Set in ProcessAdaptation to one less than the number of cells that fit in the view.
        /// UnlockScrollView keeps scrolling locked until the processed rows reach this count.
        /// </summary>
        private int m_ScrollViewMinimumQuantity;
        public int ScrollViewMinimumQuantity { get { return m_ScrollViewMinimumQuantity; } }
        // 是否锁定了ScrollView
        public bool IsScrollViewLocked { get { return m_LockScrollViewCumulativeTime > 0.0f; } }
        // 开始滑动加锁
        public void StartLockScrollView()
        {
            // Restarts the countdown at the full length rather than adding to it, so repeated
            // calls extend the lock to one full period from the latest call.
            m_LockScrollViewCumulativeTime = m_LockScrollViewMaxTime;
            if (m_LockScrollViewCumulativeTime > 0.0f)
            {
                LockScrollView();
            }
        }

        /// <summary>
        /// Only zeroes the timer; the scroller itself is unlocked on the next UpdateLockAction, and
        /// only if no colour check is running.
        /// </summary>
        public void StopLockScrollView()
        {
            m_LockScrollViewCumulativeTime = 0.0f;
        }
        // 锁定ScrollView
        public void LockScrollView()
        {
            // The controller is null until InitUI has run, so this is a no-op before that.
            if (m_PotionScrollViewController == null)
            {
                return;
            }
            m_PotionScrollViewController.LockScrollView();
        }
        // 解锁ScrollView
        public void UnlockScrollView()
        {
            if (m_PotionScrollViewController == null)
            {
                return;
            }
            if (m_DataManager == null || m_DataManager.PotionData == null)
            {
                return;
            }
            // Example: if 6 cells fit, the minimum is 5, so with 3 processed rows the scroller is
            // locked again instead of unlocked because there is not enough content to scroll.
            if (m_DataManager.PotionData.LevelProcessedList.Count >= m_ScrollViewMinimumQuantity)
            {
                m_PotionScrollViewController.UnlockScrollView();
            }
            else
            {
                m_PotionScrollViewController.LockScrollView();
            }
        }

        /// <summary>
        /// Seconds left on the click lock. OnGridItemBtnClickCallback ignores clicks while it is
        /// above zero.
        /// </summary>
        private float m_LockClickOperationCumulativeTime = 0.0f;
        /// <summary>
        /// The combined form also blocks while a colour check runs. The Pure form only reflects the
        /// timer, so the menu buttons stay usable during a check but not during a timed lock.
        /// </summary>
        public bool IsClickOperationLocked { get { return m_LockClickOperationCumulativeTime > 0.0f || m_IsCheckingColorType; } }
        public bool IsClickOperationLockedPure { get { return m_LockClickOperationCumulativeTime > 0.0f; } }

        // 开始控制点击操作锁，时间为Lock_Time
        public void StartLockClickOperation()
        {
            // Overwrites any remaining time with Lock_Time instead of adding to it.
            m_LockClickOperationCumulativeTime = Lock_Time;
        }
        // 停止控制点击操作锁
        public void StopLockClickOperation()
        {
            m_LockClickOperationCumulativeTime = 0.0f;
        }

        /// <summary>
        /// True from the moment a row is graded until ResetItemsDisplayArea or InitUIData clears
        /// it. While true, CheckForUpdate returns at once and UpdateLockAction never unlocks the
        /// scroller.
        /// </summary>
        private bool m_IsCheckingColorType = false;
        // 是否检查颜色过程中
        public bool IsCheckingColorType { get { return m_IsCheckingColorType; } set { m_IsCheckingColorType = value; } }

        // 更新加锁
        private void UpdateLockAction(float deltaTime)
        {
            // While time remains, LockScrollView is called again every frame, so the scroller is
            // re-locked each frame until the countdown ends.
            if (m_LockScrollViewCumulativeTime > 0.0f)
            {
                m_LockScrollViewCumulativeTime -= deltaTime;
                if (m_LockScrollViewCumulativeTime > 0.0f)
                {
                    LockScrollView();
                }
            }

            // After expiry the timer is clamped to zero so IsScrollViewLocked reads false. The
            // scroller is unlocked every frame from then on unless a colour check is running.
            if (m_LockScrollViewCumulativeTime <= 0.0f)
            {
                m_LockScrollViewCumulativeTime = 0.0f;
                if (!m_IsCheckingColorType)
                {
                    UnlockScrollView();
                }
            }

            // The click timer only needs counting down and clamping, because every reader goes
            // through IsClickOperationLocked or IsClickOperationLockedPure.
            if (m_LockClickOperationCumulativeTime > 0.0f)
            {
                m_LockClickOperationCumulativeTime -= deltaTime;
            }
            if (m_LockClickOperationCumulativeTime < 0.0f)
            {
                m_LockClickOperationCumulativeTime = 0.0f;
            }
        }

        // 改变喷泉
        public void ChangeFountain()
        {
            // Compares the fountain level of the previous level ID with that of the current level.
            // The controller is told to change, with its transition and waiting delay, only when
            // the two differ.
            cfg.EventPotionStage preLevel = m_DataManager.GetEventPotionStage(m_DataManager.PotionData.PreLevelID);
            cfg.EventPotionStage curLevel = m_DataManager.GetCurrentPotionLevel();

            if (preLevel.FountainLevel != curLevel.FountainLevel)
            {
                // 改变喷泉，等待时间Changing_Fountain_Effect_Waiting_Time
                m_EventPotionController.ChangeFountain(curLevel.FountainLevel, true, Changing_Fountain_Effect_Waiting_Time);
            }

        }

        // 初始化喷泉
        public void InitFountain()
        {
            // Applies the current level's fountain directly, with no transition and a zero delay.
            cfg.EventPotionStage curLevel = m_DataManager.GetCurrentPotionLevel();
            m_EventPotionController.ChangeFountain(curLevel.FountainLevel, false, 0);
        }

        // 当前点处于中心点的左侧
        public bool IsLocatedLeftOfCenterPoint(Vector3 point)
        {
            // A point exactly on the centre x counts as left.
            if (point.x > centerPointPosition.x)
            {
                return false;
            }
            return true;
        }

        // 停止池的波纹效果
        public void StopFountainRippleEffect()
        {
            foreach (var item in m_FountainRippleEffectList)
            {
                item.SetActive(false);
            }
        }

        // 启动池的波纹效果
        public float fountain_ripple_effect_waiting_time = 0.3f;
        /// <summary>
        /// Ripple objects that StartFountainRippleEffect switches on after
        /// fountain_ripple_effect_waiting_time and StopFountainRippleEffect switches off at once.
        /// </summary>
        public List<GameObject> m_FountainRippleEffectList = new List<GameObject>();
        public IEnumerator StartFountainRippleEffect()
        {
            yield return new WaitForSeconds(fountain_ripple_effect_waiting_time);

            foreach (var item in m_FountainRippleEffectList)
            {
                item.SetActive(true);
            }
        }

        // 可使用的临时队列容器
        public PotionGridUI GetIdleTemporaryGridUI()
        {
            // Returns the first idle entry in list order, or null when every entry is busy. It
            // does not clear IsIdle itself.
            foreach (var item in m_TemporaryItemList)
            {
                if(item.IsIdle)
                {
                    return item;
                }
            }
            return null;
        }

        // 将所有的临时队列元素改为可使用IsIdle-True
        public void ClearTemporaryGridUIToIdle()
        {
            // Only flips the flags; the objects keep their current active state and position.
            foreach (var item in m_TemporaryItemList)
            {
                item.IsIdle = true;
            }
        }

        // 检查所有的临时队列元素是否IsIdle-True
        public bool IsAllTemporaryIdle()
        {
            // An empty pool counts as all idle. CheckForUpdate waits on this, so grading never
            // starts while a flying copy is still in use.
            foreach (var item in m_TemporaryItemList)
            {
                if(!item.IsIdle)
                {
                    return false;
                }
            }
            return true;
        }

        // 遗留：上一关等计算处理
        private void CheckForPreLevelOperation()
        {
            // Run once from OpenUI to settle state saved by an earlier session. An unfinished
            // level has its operation row re-derived; a finished one goes straight to the level
            // reward.
            if (m_DataManager == null || m_DataManager.PotionData == null)
            {
                return;
            }
            if (!m_DataManager.PotionData.IsOver)
            {
                CheckForAddNewStepData();
                return;
            }

            CheckForLevelReward();
        }

        // 遗留：关卡未完成，还是点击后产生
        private void CheckForAddNewStepData()
        {
            // Works on saved data rather than UI, because the scrollers have not been initialised
            // yet when OpenUI calls this.
            PotionItemData potionItem = m_DataManager.GetOperationItemData();
            if (potionItem == null)
            {
                return;
            }

            // Every display slot that was not consumed by a correct answer goes back to Empty
            // before the row's slots re-mark the ones they took.
            int maxIndex = m_DataManager.PotionData.LevelDisplayData.GridStateList.Count;
            for (int i = 0; i < maxIndex; ++i)
            {
                if (m_DataManager.PotionData.LevelDisplayData.GridStateList[i] == EventPotionGridState.GridState_Over)
                {
                    continue;
                }
                m_DataManager.PotionData.LevelDisplayData.GridStateList[i] = EventPotionGridState.GridState_Empty;
            }

            // Kept as the display slot count so that source indices read from the row can be
            // range-checked below.
            int displayCount = maxIndex;
            maxIndex = potionItem.ColorTypeList.Count;
            int validNum = potionItem.GetValidColorTypeNum();

            // When every slot of the row holds a valid colour, it was a full submission and is
            // graded again; otherwise the partly filled row is restored without grading.
            if(validNum == maxIndex)
            {
                bool isAllOk = true;
                m_CommitColorTypeList.Clear();
                for (int i = 0; i < maxIndex; ++i)
                {
                    if(potionItem.GetGridState(i) == EventPotionGridState.GridState_Over)
                    {
                        continue;
                    }
                    // Values above 100 mark a colour that was graded wrong, so modulo 100 recovers
                    // the plain colour, e.g. 105 gives 5 and 5 stays 5.
                    int curColor = potionItem.GetColorType(i) % 100;
                    int kDestColorType = m_DataManager.PotionData.LevelTargetData.GetColorType(i);
                    // Maps the row slot to the display slot its potion came from. Out-of-range
                    // values such as -1 skip the display update.
                    int index = potionItem.FromDisplayAreaIndexList[i];
                    m_CommitColorTypeList.Add(curColor);
                    // A match marks the slot Ok and the source display slot Over so it is not
                    // offered again. A mismatch marks the slot Wrong, stores the colour plus 100
                    // (5 becomes 105) and frees the source display slot.
                    if (curColor == kDestColorType)
                    {
                        potionItem.SetGridState(i, EventPotionGridState.GridState_Ok);
                        if (index >= 0 && index < displayCount)
                        {
                            m_DataManager.PotionData.LevelDisplayData.SetGridState(index, EventPotionGridState.GridState_Over);
                        }
                    }
                    else
                    {
                        isAllOk = false;
                        potionItem.SetGridState(i, EventPotionGridState.GridState_Wrong);
                        potionItem.SetColorType(i, curColor + 100);
                        if (index >= 0 && index < displayCount)
                        {
                            m_DataManager.PotionData.LevelDisplayData.SetGridState(index, EventPotionGridState.GridState_Empty);
                        }
                    }
                }
                // All slots matching grants the level reward. Otherwise a new step is appended
                // without a UI reset, because ShowUI rebuilds the views later in OpenUI.
                if(isAllOk)
                {
                    CheckForLevelReward();
                }
                else
                {
                    AddNewStepData(false);
                }
            }
            else
            {
                // Partial row: a slot with no colour (zero or less) becomes Empty along with its
                // source. A filled slot drops any wrong marker (107 becomes 7) and is marked
                // Occupied together with its source.
                for (int i = 0; i < maxIndex; ++i)
                {
                    if (potionItem.GetGridState(i) == EventPotionGridState.GridState_Over)
                    {
                        continue;
                    }
                    int index = potionItem.FromDisplayAreaIndexList[i];
                    int curColor = potionItem.GetColorType(i);
                    if(curColor <= 0)
                    {
                        potionItem.SetGridState(i, EventPotionGridState.GridState_Empty);
                        if (index >= 0 && index < displayCount)
                        {
                            m_DataManager.PotionData.LevelDisplayData.SetGridState(index, EventPotionGridState.GridState_Empty);
                        }
                    }
                    else
                    {
                        if(curColor > 100)
                        {
                            potionItem.SetColorType(i, curColor%100);
                        }
                        potionItem.SetGridState(i, EventPotionGridState.GridState_Occupied);
                        if (index >= 0 && index < displayCount)
                        {
                            m_DataManager.PotionData.LevelDisplayData.SetGridState(index, EventPotionGridState.GridState_Occupied);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Locks scrolling and flags a check. On the last level of the round, granting returns the
        /// round's final stage reward, shown in a reward popup. Otherwise the current stage reward
        /// is granted with RewardType.NormalOne and a ShowData event is published. Both paths then
        /// move the data to the next level and clear the click lock.
        /// </summary>
        private async void CheckForLevelReward()
        {
            m_IsCheckingColorType = true;
            StartLockScrollView();

            // Example: with 5 prior levels counted in the round, only LevelIndex 4 takes the
            // final-reward path.
            int preLevelCount = m_DataManager.GetPreLevelCountInCurRound();
            if (m_DataManager.PotionData.LevelIndex == preLevelCount - 1)
            {
                cfg.EventPotionStage lastEvent = m_DataManager.GetLastStageInCurRound();

                // The null-conditional call yields null if PlayerItemData cannot be resolved, and
                // the method returns on a null or empty list.
                List<ItemData> rewardList = GContext.container.Resolve<PlayerItemData>()?.AddItemByDrop(lastEvent.Reward, false, RewardType.Normal);
                if (rewardList == null || rewardList.Count < 1)
                {
                    return;
                }

                // GetNextPotionLevel runs only after the popup has been created and initialised. A
                // null popup returns before the level advances.
                GameObject uiObj = await UIManager.Instance.ShowUI(UITypes.EventPotionRewardPopupPanel);
                if (uiObj == null)
                {
                    return;
                }

                EventPotionRewardPopupPanel eventPotionRewardPopupPanel = uiObj.GetComponent<EventPotionRewardPopupPanel>();
                eventPotionRewardPopupPanel.Init(rewardList);

                m_DataManager.GetNextPotionLevel();
            }
            else
            {
                cfg.EventPotionStage curEvent = m_DataManager.GetCurrentPotionLevel();

                List<ItemData> rewardList = GContext.container.Resolve<PlayerItemData>().AddItemByDrop(curEvent.Reward, true, RewardType.NormalOne);
                GContext.Publish(new ShowData());

                m_DataManager.GetNextPotionLevel();
            }

            StopLockClickOperation();
        }

        /// <summary>
        /// Reached at the end of the settle animation. It logs a successful submission first and
        /// then follows the same reward branching as CheckForLevelReward, but counts levels with
        /// GetLevelCountInCurRound.
        /// </summary>
        private async void OnFinalOperationComplete()
        {
            //记录游戏统计数据资料
            AddDropStatisticalData(true);

            int preLevelCount = m_DataManager.GetLevelCountInCurRound();
            if (m_DataManager.PotionData.LevelIndex == preLevelCount - 1)
            {
                cfg.EventPotionStage lastEvent = m_DataManager.GetLastStageInCurRound();

                List<ItemData> rewardList = GContext.container.Resolve<PlayerItemData>()?.AddItemByDrop(lastEvent.Reward, false, RewardType.Normal);
                if (rewardList == null || rewardList.Count < 1)
                {
                    return;
                }

                GameObject uiObj = await UIManager.Instance.ShowUI(UITypes.EventPotionRewardPopupPanel);
                if (uiObj == null)
                {
                    return;
                }

                EventPotionRewardPopupPanel eventPotionRewardPopupPanel = uiObj.GetComponent<EventPotionRewardPopupPanel>();
                eventPotionRewardPopupPanel.Init(rewardList);

                m_DataManager.GetNextPotionLevel();
            }
            else
            {
                cfg.EventPotionStage curEvent = m_DataManager.GetCurrentPotionLevel();

                List<ItemData> rewardList = GContext.container.Resolve<PlayerItemData>().AddItemByDrop(curEvent.Reward, true, RewardType.NormalOne);
                GContext.Publish(new ShowData());

                m_DataManager.GetNextPotionLevel();
            }

            StopLockClickOperation();
        }

        /// <summary>
        /// Run when a reward panel closes. It rebuilds the scroller data, reloads both scrollers
        /// from position zero and jumps straight to the newest row. It then rebuilds the display
        /// area, reward icons, progress bar and fountain for the new level.
        /// </summary>
        private void GoToNextLevel()
        {
            m_DataManager.InitScrollerDataList();
            float newScrollPosition = 0.0f;
            m_PotionScrollViewController.ReloadData(0.0f);
            m_PotionWallScrollViewController.ReloadData(0.0f);
            m_PotionScrollViewController.ScrollPosition = newScrollPosition;
            m_PotionWallScrollViewController.ScrollPosition = newScrollPosition;
            // Data index of the newest row, counting the wall padding rows first: e.g. 3 wall rows
            // and 2 processed rows give index 5.
            int lastDataIndex = m_DataManager.WallBeforeCount + m_DataManager.PotionData.LevelProcessedList.Count;
            m_PotionScrollViewController.JumpToDataIndex(lastDataIndex, 0.0f, 0.0f, true, EnhancedScroller.TweenType.immediate, 0.0f, null, EnhancedScroller.LoopJumpDirectionEnum.Closest, false);

            ResetItemsDisplayArea();
            UpdateReward();
            UpdateProgress();
            ChangeFountain();
        }

        /// <summary>
        /// Closes the current row as a finished item and appends a fresh operation row. The new row
        /// keeps each correct colour in place and empties every wrong or unfilled slot.
        /// </summary>
        private void AddNewStepData(bool isResetUI = true)
        {
            m_IsCheckingColorType = true;
            StartLockScrollView();
            // Every existing row becomes a plain read-only item whose slot-to-source links are
            // reset with -1.
            foreach (var item in m_DataManager.PotionData.LevelProcessedList)
            {
                item.isOver = true;
                item.DataType = EventPotionDataType.Data_Item;
                item.ResetFromDisplayAreaIndexList(-1);
            }

            PotionItemData newData = new PotionItemData();
            // Uses a tick-based name, and index is the row's position in LevelProcessedList before
            // it is added.
            newData.name = "AddNewStepData_" + DateTime.Now.Ticks.ToString();
            newData.index = m_DataManager.PotionData.LevelProcessedList.Count;
            newData.Clear();
            newData.isOver = false;
            newData.DataType = EventPotionDataType.Data_ItemAndOperation;

            // Requires at least one existing row, because the previous row's colours seed the new
            // one.
            int maxIndex = m_DataManager.PotionData.LevelProcessedList.Count;
            PotionItemData preData = m_DataManager.PotionData.LevelProcessedList[maxIndex - 1];
            // Slot count comes from the level's ResourceList, so the previous row's ColorTypeList
            // must be at least that long.
            maxIndex = m_DataManager.GetCurrentPotionLevel().ResourceList.Count;

            for (int i = 0; i < maxIndex; ++i)
            {
                int color = preData.ColorTypeList[i];
                int index = preData.FromDisplayAreaIndexList[i];
                // Only colours from 1 to 99 count as kept, since wrong ones were stored plus 100.
                // Example: previous [2, 104, -1] gives [2, -1, -1], with slot 0 carried over as
                // Over and Shelf_Success. The source index is copied as the previous row holds it
                // after the loop above.
                if (color > 0 && color < 100)
                {
                    newData.ColorTypeList.Add(color);
                    newData.ShelfTypeList.Add(EventPotionShelfType.Shelf_Success);
                    newData.GridStateList.Add(EventPotionGridState.GridState_Over);
                    newData.FromDisplayAreaIndexList.Add(index);
                }
                else
                {
                    newData.ColorTypeList.Add(-1);
                    newData.ShelfTypeList.Add(EventPotionShelfType.Shelf_Default);
                    newData.GridStateList.Add(EventPotionGridState.GridState_Empty);
                    newData.FromDisplayAreaIndexList.Add(-1);
                }
            }

            // The scroller data list must be rebuilt after the append, or the scrollers would not
            // show the new row.
            m_DataManager.PotionData.LevelProcessedList.Add(newData);
            m_DataManager.InitScrollerDataList();

            AddDropStatisticalData(false);
            
            // When resetting the UI, both views are reloaded at the current scroll position so the
            // content does not jump. They then tween linearly over 0.3 seconds to the new row.
            // ResetItemsDisplayArea then clears the check flag.
            if (isResetUI)
            {
                float newScrollPosition = m_PotionScrollViewController.ScrollPosition;
                m_PotionScrollViewController.ReloadData(0.0f);
                m_PotionWallScrollViewController.ReloadData(0.0f);
                m_PotionScrollViewController.ScrollPosition = newScrollPosition;
                m_PotionWallScrollViewController.ScrollPosition = newScrollPosition;

                int lastDataIndex = m_DataManager.WallBeforeCount + m_DataManager.PotionData.LevelProcessedList.Count;
                m_PotionScrollViewController.JumpToDataIndex(lastDataIndex, 0.0f, 0.0f, true, EnhancedScroller.TweenType.linear, 0.3f, null, EnhancedScroller.LoopJumpDirectionEnum.Closest, false);

                ResetItemsDisplayArea();
            }
        }

        // 玩家点击了操作按钮开始跳转位置控制
        private void OnGridItemBtnClickCallback(PotionGridUI gridUI)
        {
            // Ignored while locked or checking. Otherwise it starts both locks and jumps
            // immediately to the newest row, and the move itself runs as a coroutine once the jump
            // completes.
            if (IsClickOperationLocked)
            {
                return;
            }
            StartLockClickOperation();
            StartLockScrollView();
            int lastDataIndex = m_DataManager.WallBeforeCount + m_DataManager.PotionData.LevelProcessedList.Count;
            m_PotionScrollViewController.JumpToDataIndex(lastDataIndex, 0.0f, 0.0f, true, EnhancedScroller.TweenType.immediate, 0.0f, () =>
            {
                StartCoroutine(OnScrollViewJumpCompleteCallback(gridUI));
            }, EnhancedScroller.LoopJumpDirectionEnum.Closest, false);
        }

        /// <summary>
        /// Waits one frame after the jump, then finds the operation row, its first empty slot and
        /// an idle flying copy. It returns with no change if any of the three is missing. The
        /// target slot takes the source's colour and stays hidden until the flight lands; the
        /// source display slot is hidden and marked Occupied.
        /// </summary>
        public IEnumerator OnScrollViewJumpCompleteCallback(PotionGridUI gridUI)
        {
            // 跳转加锁后，一定会释放，无论逻辑好坏
            yield return null;

            PotionItem operationItem = GetOperationItem();
            if (operationItem == null)
            {
                yield break;
            }

            PotionGridUI targetGridUI = FindFirstEmptyPotionGridUI();
            if (targetGridUI == null)
            {
                yield break;
            }

            // The target slot takes the source's look once the token is spent. The flying copy
            // comes from the temporary pool.
            PotionGridUI tempGridUI = GetIdleTemporaryGridUI();
            if (tempGridUI == null)
            {
                yield break;
            }

            // The flying copy is prepared before the token is spent, so a failed payment must hand
            // it back to the pool and hide it, as done below.
            tempGridUI.SetTemporaryData(gridUI);

            // ConsumeTokens shows the ticket tips when the player cannot pay.
            if (!ConsumeTokens(1))
            {
                tempGridUI.IsIdle = true;
                tempGridUI.gameObject.SetActive(false);
                yield break;
            }

            targetGridUI.Copy(gridUI, false, false);
            targetGridUI.HideUpperUI();
            targetGridUI.SetColorType(gridUI.GetColorType());
            targetGridUI.SetGridState(EventPotionGridState.GridState_Occupied);
            targetGridUI.PlaySpinAnimation(0, "potion_idle", true);
            targetGridUI.SetFromGridUI(gridUI);
            gridUI.SetGridState(EventPotionGridState.GridState_Occupied);
            gridUI.gameObject.SetActive(false);
            tempGridUI.PlaySpinAnimation(0, "potion_fly", true); //播放移动动画
            tempGridUI.PlayAnimation("gild_jump");//播放闪光移动动画

            Vector3 destPosition = targetGridUI.transform.position;
            tempGridUI.DOKill();

            // Runs after the target has its new colour, because the guide compares that colour
            // with the previous row.
            CheckFirstWrongGuide(targetGridUI);

            // Filling the row's last valid slot gets a plain flight that reveals the target on
            // landing. Any other slot gets the same flight plus HandleJumpStep, which reveals the
            // target with a shake.
            int index = targetGridUI.Index;
            int lastIndex = operationItem.GetLastValidIndex();

            if (index == lastIndex)
            {
                tempGridUI.transform.DOMove(destPosition, jump_move_duration_time).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                    targetGridUI.ShowIcon();
                    targetGridUI.PlaySpinAnimation(0, "potion_idle", true);
                    tempGridUI.IsIdle = true;
                    tempGridUI.gameObject.SetActive(false);
                });
            }
            else
            {
                tempGridUI.transform.DOMove(destPosition, jump_move_duration_time).SetEase(Ease.OutQuad);
                StartCoroutine(HandleJumpStep(1, gridUI, targetGridUI, tempGridUI));
            }

            // Saves the new state after each move, whichever branch was taken.
            if (m_DataManager != null)
            {
                m_DataManager.SyncData();
            }
            
        }

        /// <summary>
        /// Reveals the target and frees the flying copy after jump_waitfor_spine_shake_time, then
        /// plays the shake loop and returns to idle. With the defaults the target is revealed at
        /// 0.6 s and settles at 0.6 + 2.333 = 2.933 s.
        /// </summary>
        public IEnumerator HandleJumpStep(int type, PotionGridUI src, PotionGridUI target, PotionGridUI temporary)
        {
            yield return new WaitForSeconds(jump_waitfor_spine_shake_time);
            target.ShowIcon();
            target.PlaySpinAnimation(0, jump_spine_shake_anim, true);
            temporary.IsIdle = true;
            temporary.gameObject.SetActive(false);

            yield return new WaitForSeconds(jump_spine_shake_duration_time);

            target.PlaySpinAnimation(0, "potion_idle", true);
        }

        // 检查正确和结算逻辑
        // 所有小游戏玩家跳转完成后的逻辑检查，当操作完成期间，会有一个锁去锁滑动。
        // 所以，我这里在操作完成后，有检查的变量m_IsCheckingColorType不解锁即可
        public void CheckForUpdate()
        {
            // Polled every frame. It grades only when no check is running, the operation row and
            // display area report online and no flying copy is in use.
            if (m_IsCheckingColorType)
            {
                return;
            }

            PotionItem operationItem = GetOperationItem();
            if (operationItem == null)
            {
                return;
            }

            // 操作检查
            if (!operationItem.CheckOperationAreaIsAllOnline())
            {
                return;
            }

            // 操作检查
            if (!CheckAllDisplayAreaIsOnline())
            {
                return;
            }

            // 操作检查
            if (!IsAllTemporaryIdle())
            {
                return;
            }

            // 锁住不让滑动
            StartLockScrollView();

            // 前置检查
            if (CheckForWrongAsPreviously(operationItem))
            {
                return;
            }

            // The check flag is raised before grading because CheckGridListIsOk invokes
            // PrepareGoToNextLevel or PrepareAddNewStepData. Those callbacks start coroutines and
            // calls that rely on it.
            m_IsCheckingColorType = true;
            m_DataManager.PotionData.CorrectNum = 0;
            // 检查逻辑
            if (operationItem.CheckGridListIsOk(PrepareGoToNextLevel, PrepareAddNewStepData))
            {
                // 结算动画
                m_DataManager.PotionData.IsOver = true;

            }
            else
            {
                // 水还没装满状态
                m_DataManager.PotionData.IsOver = false;
            }
            
            // Runs after IsOver is set, whichever way grading went.
            operationItem.Reset_FromPotionGridUI_GridState();
        }

        // 获取目前操作区域
        public PotionItem GetOperationItem()
        {
            // Returns null before InitUI has found the scroller.
            if (m_PotionScrollViewController == null)
            {
                return null;
            }
            return m_PotionScrollViewController.GetOperationPotionItem();
        }

        public List<int> CommitColorTypeList { get { return m_CommitColorTypeList; } }
        /// <summary>
        /// Sends one event_color_potion analytics event describing the current level and the last
        /// submitted colours. SubmitNum is incremented before sending, so submit_count includes
        /// this submission.
        /// </summary>
        public void AddDropStatisticalData(bool isAllOk)
        {
            if (m_DataManager == null || m_DataManager.PotionData == null)
            {
                return;
            }
            PotionItemData curData = m_DataManager.GetOperationItemData();
            if(curData == null)
            {
                return;
            }

            // This is the list captured by CheckForAddNewStepData; it is sent as it stands at the
            // moment of the call.
            string colorListJson = JsonConvert.SerializeObject(m_CommitColorTypeList);
            int combine_id = m_DataManager.PotionData.Round * 100 + m_DataManager.PotionData.LevelIndex + 1;
            var lastLevel = m_DataManager.GetCurrentPotionLevel();
            if (lastLevel == null)
            {
                return;
            }
            int is_correct = isAllOk == true ? 1 : 0;
            m_DataManager.PotionData.SubmitNum++;
            using GEvent gEvent = GEvent.GameEvent("event_color_potion");
            gEvent.AddContent("round", m_DataManager.PotionData.StageID)
                .AddContent("stage", m_DataManager.PotionData.LevelIndex) // 关卡
                .AddContent("color_count", m_DataManager.PotionData.LevelDisplayData.ColorTypeList.Count) //当前关卡颜色的总数
                .AddContent("correct_color", JsonConvert.SerializeObject(m_DataManager.PotionData.LevelTargetData.ColorTypeList)) //当前关卡的正解颜色列表
                .AddContent("color_show", JsonConvert.SerializeObject(m_DataManager.PotionData.LevelDisplayData.ColorTypeList)) //当前关卡展示的颜色列表
                .AddContent("color_submit", colorListJson) //当前关卡提交的颜色列表
                .AddContent("is_correct", is_correct) //本次结算是否正确
                .AddContent("item_count", m_DataManager.PotionData.ConsumedToken) //当前所有关卡使用道具的数量统计
                .AddContent("rule", m_DataManager.PotionData.Rule) //当前游戏的活动规则
                .AddContent("submit_count", m_DataManager.PotionData.SubmitNum) //提交总次数，包含已完成关卡的次数。仅分阶段掉落；
                .AddContent("drop_list", lastLevel.Reward) //当前关卡结算掉落的道具字段；直接输入活动表对应道具字段即可
                .AddContent("combine_id", combine_id); //轮次关卡组合ID：规则，轮次*100+关卡+1，示例：0关卡=0*100+0+1=1，13关卡=1*100+3+1=104

            // Looks up the current level's drop, not the items actually granted. A reward_hook
            // entry is added for each drop entry whose id is 1001.
            var rewardList = GContext.container.Resolve<PlayerItemData>()?.GetItemDataByDropId(lastLevel.Reward);
            if (rewardList != null)
            {
                for (int i = 0; i < rewardList.Count; i++)
                {
                    if (rewardList[i].id == 1001)
                    {
                        gEvent.AddContent("reward_hook", rewardList[i].count);
                    }
                }
            }
        }

        #region 结算动画
        /// <summary>
        /// Success callback from CheckGridListIsOk; it starts the settle animation for the row
        /// owning gridUI.
        /// </summary>
        public void PrepareGoToNextLevel(int type, PotionGridUI gridUI)
        {
            StartCoroutine(HandleDockStep(gridUI));
        }

        // 处理Dock动画逻辑
        public float dock_gap_time;
        /// <summary>
        /// After dock_base_waiting_time, launches one flying copy per valid slot in shuffled order,
        /// e.g. count 3 shuffled to [2, 0, 1]. Each copy rises to dock height while scaling to
        /// dock_scale. On landing it continues through HandleFinalStepByGridUI with its own slot
        /// index.
        /// </summary>
        public IEnumerator HandleDockStep(PotionGridUI gridUI)
        {
            yield return new WaitForSeconds(dock_base_waiting_time);

            Vector3 dockPoint = m_DockPoint.position;
            PotionItem potionItem = gridUI.PotionItem;
            int count = potionItem.GetVaildNum();

            List<int> tmpIndexList = new List<int>();
            for (int i = 0; i < count; ++i)
            {
                tmpIndexList.Add(i);
            }
            m_DataManager.ShuffleList(tmpIndexList);

            List<PotionGridUI> temporaryList = new List<PotionGridUI>();

            float scale = dock_scale;
            float duration = dock_move_duration_time;
            // dock_gap_time has no initialiser, so unless set in the inspector it is 0 and all
            // copies launch in the same frame.
            float gapTime = dock_gap_time;
            int lastIndex = count - 1;

            for (int i = 0; i < count; ++i)
            {
                int index = tmpIndexList[i];
                PotionGridUI item = potionItem.GetGridUI(index);
                item.HideUpperUI();
                // Assumes the pool holds at least as many idle entries as the row has valid slots.
                PotionGridUI temporary = GetIdleTemporaryGridUI();
                temporary.SetTemporaryData(item);
                temporary.PlaySpinAnimation(0, "potion_idle", true);
                temporaryList.Add(temporary);
                Vector3 dockDestPosition = new Vector3(item.transform.position.x, dockPoint.y, dockPoint.z);

                temporary.transform.DOKill();
                // The slot index and the last-launched flag are copied into locals so that each
                // completion callback keeps its own values.
                int id = index;
                bool isLast = i == lastIndex;

                // 播放飞向dpcPoint动画
                temporary.OpenAudioFly();
                temporary.transform.DOMove(dockDestPosition, duration).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                    temporary.CloseAudioFly();
                    StartCoroutine(HandleFinalStepByGridUI(temporary, id, count, isLast));
                });
                temporary.transform.DOScale(scale, duration).SetEase(Ease.Linear);

                if (gapTime > 0.0f && !isLast)
                {
                    // 间隔时间
                    yield return new WaitForSeconds(gapTime);
                }
            }
        }

        public float final_gap_time;
        /// <summary>
        /// List-based variant of the final step. It moves each copy to its final local position,
        /// and only the last copy's arrival starts HandleFountainStep for the whole list.
        /// </summary>
        public IEnumerator HandleFinalStep(List<PotionGridUI> temporaryList)
        {
            // 设置等待时间
            yield return new WaitForSeconds(dock_waitfor_final_time);

            int count = temporaryList.Count;
            // The bottle configuration must yield at least count positions, since positions are
            // read by list index.
            List<Vector3> finalPositionList = GetFinalPositionList(count);

            float scale = final_scale;
            float duration = final_move_duration_time;
            float gapTime = final_gap_time;
            int lastIndex = count - 1;
            for (int i = 0; i < count; ++i)
            {
                PotionGridUI temporary = temporaryList[i];
                Vector3 finalPosition = finalPositionList[i];

                temporary.transform.DOKill();

                if (i == lastIndex)
                {
                    temporary.transform.DOLocalMove(finalPosition, duration).SetEase(Ease.OutQuad).OnComplete(() =>
                    {
                        StartCoroutine(HandleFountainStep(temporaryList));
                    });
                }
                else
                {
                    temporary.transform.DOLocalMove(finalPosition, duration).SetEase(Ease.OutQuad);
                }
                temporary.transform.DOScale(scale, duration).SetEase(Ease.Linear);

                if (gapTime > 0.0f)
                {
                    // 间隔时间
                    yield return new WaitForSeconds(gapTime);
                }
            }
        }

        /// <summary>
        /// Plays the pour on every copy with final_gap_time between them, waits
        /// final_pour_duration_time, and then frees them all. The reward effect is shown, the level
        /// reward logic runs, and the pool is reset 0.2 s later.
        /// </summary>
        public IEnumerator HandleFountainStep(List<PotionGridUI> temporaryList)
        {
            // 算账动画
            int count = temporaryList.Count;
            float gapTime = final_gap_time;

            for (int i = 0; i < count; i++)
            {
                PotionGridUI temporary = temporaryList[i];
                // 播放喷泉动画
                temporary.PlayAnimation("gild_settlement");
                // A copy left of centre pours to the right and one on the right pours left, so
                // both sides pour toward the middle.
                if (temporary.transform.localPosition.x < centerPointPosition.x)
                {
                    temporary.PlaySpinAnimation(0, "potion_pour_R", false);
                    temporary.SetPourWaterRight();

                }
                else
                {
                    temporary.PlaySpinAnimation(0, "potion_pour_L", false);
                    temporary.SetPourWaterLeft();
                }

                if (gapTime > 0.0f)
                {
                    // 间隔时间
                    yield return new WaitForSeconds(gapTime);
                }
            }

            // 等待final_pour_duration_time时间
            yield return new WaitForSeconds(final_pour_duration_time);

            for (int i = 0; i < count; i++)
            {
                PotionGridUI temporary = temporaryList[i];
                temporary.IsIdle = true;
                temporary.gameObject.SetActive(false);
            }
            if (fx_eventpoison_ui_reward != null)
            {
                fx_eventpoison_ui_reward.SetActive(true);
            }


            yield return new WaitForSeconds(final_ui_fx_duration_time);

            OnFinalOperationComplete();
            if (fx_eventpoison_ui_reward != null)
            {
                fx_eventpoison_ui_reward.SetActive(false);
            }
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(ResetTemporary());
        }

        /// <summary>
        /// Per-copy final step. It flashes the copy, waits dock_animation_gap_duration_time, and
        /// then moves and scales it to the final position chosen by its slot index. On arrival the
        /// copy starts pouring.
        /// </summary>
        public IEnumerator HandleFinalStepByGridUI(PotionGridUI temporary, int index, int count, bool isLast)
        {
            // 算账动画
            //播放闪光动画
            temporary.PlayAnimation("gild_gap");

            yield return new WaitForSeconds(dock_animation_gap_duration_time);
            // Rebuilt on each call from the slot count, so every copy reads the same table,
            // indexed by its original slot rather than by launch order.
            List<Vector3> finalPositionList = GetFinalPositionList(count);

            float scale = final_scale;
            float duration = final_move_duration_time;
            float gapTime = final_gap_time;

            Vector3 finalPosition = finalPositionList[index];
            temporary.transform.DOKill();
            temporary.transform.DOLocalMove(finalPosition, duration).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                StartCoroutine(HandleFountainStepByGridUI(temporary, index, count, isLast));
            });
            temporary.transform.DOScale(scale, duration).SetEase(Ease.Linear);

        }

        /// <summary>
        /// Pours one copy and starts the ripple only for slot 0, then frees the copy after
        /// final_pour_duration_time. Every copy runs the same fixed durations, so the copy launched
        /// last finishes last, and only that copy ends the sequence.
        /// </summary>
        public IEnumerator HandleFountainStepByGridUI(PotionGridUI temporary, int index, int count, bool isLast)
        {
            // 算账动画
            float gapTime = final_gap_time;

            // 播放喷泉动画
            temporary.PlayAnimation("gild_settlement");
            OpenAudioPouring();
            if (temporary.transform.localPosition.x < centerPointPosition.x)
            {
                temporary.PlaySpinAnimation(0, "potion_pour_R", false);
                temporary.SetPourWaterRight();
            }
            else
            {
                temporary.PlaySpinAnimation(0, "potion_pour_L", false);
                temporary.SetPourWaterLeft();
            }

            if(index == 0)
            {
                StartCoroutine(StartFountainRippleEffect());
            }

            // 等待final_pour_duration_time时间
            yield return new WaitForSeconds(final_pour_duration_time);

            temporary.IsIdle = true;
            temporary.gameObject.SetActive(false);

            // Only the last copy closes the sound and ripple, shows the reward effect and runs
            // OnFinalOperationComplete. It then resets the pool after 0.1 s.
            if(isLast)
            {
                CloseAudioPouring();
                StopFountainRippleEffect();
                if (fx_eventpoison_ui_reward != null)
                {
                    fx_eventpoison_ui_reward.SetActive(true);
                }

                yield return new WaitForSeconds(final_ui_fx_duration_time);

                OnFinalOperationComplete();

                if (fx_eventpoison_ui_reward != null)
                {
                    fx_eventpoison_ui_reward.SetActive(false);
                }

                yield return new WaitForSeconds(0.1f);
                StartCoroutine(ResetTemporary());
            }
            
        }

        #endregion
             
        /// <summary>
        /// Failure callback from CheckGridListIsOk; it appends a new step and resets the UI.
        /// </summary>
        public void PrepareAddNewStepData(int type, PotionGridUI gridUI)
        {
            AddNewStepData();
        }

        /// <summary>
        /// After delayTime, overlays a flying copy on the display slot with a flash and plays a
        /// shake after show_waitfor_spine_shake_time. After show_spine_shake_duration_time it frees
        /// the copy and activates the real slot, which ResetItemsDisplayArea had hidden.
        /// </summary>
        public IEnumerator HandleShowStep(PotionGridUI gridUI,int index, float delayTime, EventPotionGridState gridState)
        {
            yield return new WaitForSeconds(delayTime);

            PotionGridUI tempGridUI = GetIdleTemporaryGridUI();
            if (tempGridUI != null)
            {
                tempGridUI.SetTemporaryData(gridUI);
                tempGridUI.PlayAnimation("gild_show");
                tempGridUI.PlaySpinAnimation(0, "potion_idle", true);

                gridUI.PlaySpinAnimation(0, "potion_idle", true);

                yield return new WaitForSeconds(show_waitfor_spine_shake_time);
                tempGridUI.PlaySpinAnimation(0, show_spine_shake_anim, true);
                yield return new WaitForSeconds(show_spine_shake_duration_time);
                tempGridUI.IsIdle = true;
                tempGridUI.gameObject.SetActive(false);
                gridUI.PlaySpinAnimation(0, "potion_idle", true);
                gridUI.gameObject.SetActive(true);
            }
        }

        // 定时重置临时队列中的GridUI
        private IEnumerator ResetTemporary()
        {
            // Parks every pool entry far below the view at local y -2000, activates it and plays
            // one non-looping idle pass. After 0.2 s it hides them all again; IsIdle flags are
            // left unchanged.
            foreach (var item in m_TemporaryItemList)
            {
                Vector3 position = item.transform.localPosition;
                position.y = -2000.0f;
                item.gameObject.SetActive(true);
                item.transform.localPosition = position;
                item.PlaySpinAnimation(0, "potion_idle", false);
                
            }
            yield return new WaitForSeconds(0.2f);
            foreach (var item in m_TemporaryItemList)
            {
                item.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Scans the operation row's valid slots in order and returns the first Empty one, or null
        /// when the row is full or missing.
        /// </summary>
        public PotionGridUI FindFirstEmptyPotionGridUI()
        {
            PotionItem potionItem = GetOperationItem();
            if (potionItem == null)
            {
                return null;
            }
            int maxIndex = potionItem.GetVaildNum();
            for (int i = 0; i < maxIndex; ++i)
            {
                PotionGridUI gridUI = potionItem.GetGridUI(i);
                if (gridUI.GetGridState() == EventPotionGridState.GridState_Empty)
                {
                    return gridUI;
                }
            }
            return null;
        }

        /// <summary>
        /// Next is captured before the current node may be removed, so removal does not break the
        /// walk. Each action is updated and, once it reports invalid, runs Action once and leaves
        /// the chain.
        /// </summary>
        void UpdateActionChain()
        {
            float deltaTime = Time.deltaTime;
            LinkedListNode<PotionAction> potionActionNode = m_ActionChain.First;
            while(potionActionNode!=null)
            {
                LinkedListNode<PotionAction> tmpNode = potionActionNode.Next;
                potionActionNode.Value.Update(deltaTime);
                if(!potionActionNode.Value.IsValid())
                {
                    potionActionNode.Value.Action();
                    m_ActionChain.Remove(potionActionNode);
                }
                potionActionNode = tmpNode;
            }
        }

        public void AddAction(PotionAction action)
        {
            m_ActionChain.AddLast(action);
        }

        LinkedList<PotionAction> m_ActionChain = new LinkedList<PotionAction>();

        /// <summary>
        /// Slot held by the first-wrong guide until the mask is clicked.
        /// </summary>
        private PotionGridUI m_FirstWrongGridUI;

        // 第一次进入界面，需要引导，并且需要等待待时间
        public IEnumerator InitGuidance(float waitTime)
        {
            // Waits for the display area's show animation and then asks the guide centre to
            // inspect guides for this panel.
            yield return new WaitForSeconds(waitTime);

            m_FirstWrongGridUI = null;
            GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide(nameof(EventPotionPanel), "", gameObject.name);
        }

        // 小游戏进入界面，检查第一个错误加锁需要
        public void CheckFirstWrongGuide(PotionGridUI gridUI)
        {
            // Shows a one-time guide when a potion is placed in a slot whose same slot in the
            // previous row was graded wrong with that very colour. Example: the previous slot 2
            // held 105, and colour 5 is now placed in slot 2.
            if (gridUI == null)
            {
                return;
            }

            if (gridUI.GetGridState() == EventPotionGridState.GridState_Over)
            {
                return;
            }

            if (m_DataManager.PotionData.LevelProcessedList.Count < 0)
            {
                return;
            }

            PotionItem potionItem = gridUI.PotionItem;
            if (potionItem == null)
            {
                return;
            }
            PotionItemData curData = potionItem.Data;
            int index = m_DataManager.PotionData.LevelProcessedList.IndexOf(curData);
            // An index below 1 means the row is the first one or is not in the list, so there is
            // no previous row to compare.
            if (index < 1)
            {
                return;
            }
            int preIndex = index - 1;
            PotionItemData preData = m_DataManager.PotionData.LevelProcessedList[preIndex];
            if (preData == null)
            {
                return;
            }
            int index2 = gridUI.Index;
            int curColor2 = gridUI.GetColorType();

            int preColor2 = preData.GetColorType(index2);
            // Values under 100 mean the previous slot was not graded wrong.
            if (preColor2 < 100)
            {
                return;
            }

            int preColor3 = preColor2 % 100;
            if (curColor2 != preColor3)
            {
                return;
            }

            // Once this key has been saved by the mask handler, the guide never shows again.
            bool hasItem = m_DataManager.HasPotionIDSaveKey("potion_kfcw");
            if(hasItem)
            {
                return;
            }

            // Both locks start before the guide coroutine so nothing else can be clicked or
            // scrolled while it appears.
            StartLockClickOperation();
            StartLockScrollView();
            StartCoroutine(ShowFirstWrongGuide(gridUI));
        }

        /// <summary>
        /// Seconds during which the guide mask ignores clicks.
        /// </summary>
        public float lock_mask_operation_time = 1.0f;
        // 小游戏进入界面，检查第一个错误加锁需要
        public IEnumerator ShowFirstWrongGuide(PotionGridUI gridUI)
        {
            // Waits one flight duration so the potion has landed, then shows the mask and tip. The
            // tip keeps its own x and sits 50 units above the slot.
            yield return new WaitForSeconds(jump_move_duration_time);
             
            isLockMask = true;

            // 等待跳转加锁之后，才能进行提示；
            mask.gameObject.SetActive(true);
            PotionFirstWrongGuideTips.SetActive(true);

            Vector3 position = gridUI.transform.position;
            position.x = PotionFirstWrongGuideTips.transform.position.x;
            position.y = position.y + 50;
            PotionFirstWrongGuideTips.transform.position = position;

            gridUI.FirstWrongGuide();
            m_FirstWrongGridUI = gridUI;

            yield return new WaitForSeconds(lock_mask_operation_time);

            // After the hold time the mask becomes clickable and the click lock is cleared, while
            // the mask itself stays up.
            isLockMask = false;
            StopLockClickOperation();
        }

        // 检查进行游戏的时候，是否有第一次结算的时候，一样的答案，需要提示玩家
        public bool CheckForWrongAsPreviously(PotionItem potionItem)
        {
            // Returns true when every non-Over slot of the row holds the same colour, modulo 100,
            // as the previous row, e.g. previous [3, 104] and current [3, 4]. In that case it
            // shows a toast and returns the uncertain potions. The key is saved after any full
            // comparison, so later calls return false.
            if (potionItem == null || potionItem.Data == null)
            {
                return false;
            }

            int maxIndex = m_DataManager.PotionData.LevelProcessedList.Count;
            if (maxIndex < 0)
            {
                return false;
            }
            PotionItemData curData = potionItem.Data;
            int index = m_DataManager.PotionData.LevelProcessedList.IndexOf(curData);
            if (index < 1)
            {
                return false;
            }
            int preIndex = index - 1;
            PotionItemData preData = m_DataManager.PotionData.LevelProcessedList[preIndex];
            if (preData == null)
            {
                return false;
            }

            bool hasItem = m_DataManager.HasPotionIDSaveKey("potion_kfccw");
            if (hasItem)
            {
                return false;
            }

            // Starts true, so a row whose slots are all Over also counts as a repeat.
            bool isWrongAsPreviously = true;
            maxIndex = curData.ColorTypeList.Count;
            for (int i = 0; i < maxIndex; ++i)
            {
                  if (curData.GetGridState(i) != EventPotionGridState.GridState_Over)
                {
                    int curColor = curData.GetColorType(i) % 100;
                    int preColor = preData.GetColorType(i) % 100;
                    if (curColor != preColor)
                    {
                        isWrongAsPreviously = false;
                    }
                }
            }

            if (isWrongAsPreviously)
            {
                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_96"));
                potionItem.ReturnAllUncertainGridUI();
            }
            m_DataManager.SavePotionIDData("potion_kfccw", "ok");
            return isWrongAsPreviously;
        }

        #region 页面数据初始化
        /// <summary>
        /// Order matters: sound off, event subscriptions, UI state reset, then the saved-state
        /// settlement before ShowUI builds the views from the settled data.
        /// </summary>
        public void OpenUI()
        {
            CloseAudioPouring();
            InitEvent();
            InitUIData();
            CheckForPreLevelOperation();
            ShowUI();
            FishingPotionAct.IsInitPanelComplete = true;
        }

        /// <summary>
        /// Sizes the wall to the view. Example: a 1000-unit-high view with 220-unit cells gives
        /// ceil(4.55) = 5 walls and a minimum scroll quantity of 4.
        /// </summary>
        private void ProcessAdaptation()
        {
            InitUI();
            float wallheight = m_PotionScrollViewController.transform.GetComponent<RectTransform>().rect.height;
            float cellSize = m_PotionScrollViewController.GetCellViewSize(null, 0);
            int maxCount = (int)Mathf.Ceil(wallheight / cellSize);
            m_ScrollViewMinimumQuantity = maxCount - 1;
            m_DataManager.InitWalls(maxCount);
            m_DataManager.InitScrollerDataList();
        }

        /// <summary>
        /// The data manager must be resolved before ProcessAdaptation, which passes it to every
        /// grid in InitUI.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            m_DataManager = GContext.container.Resolve<EventPotionDataManager>();
            ProcessAdaptation();
            OpenUI();
            UnlockScrollView();
        }

        // Update is called once per frame
        void Update()
        {
            // The wall scroller copies the main scroller's position each frame, so the two always
            // scroll together.
            if (m_PotionScrollViewController != null && m_PotionWallScrollViewController != null)
            {
                m_PotionWallScrollViewController.ScrollPosition = m_PotionScrollViewController.ScrollPosition;
            }

            // 检查进去界面之前，关卡结算处理
            CheckForUpdate();
            UpdateLockAction(Time.deltaTime);

        }

        // 初始化界面数据 
        private void InitUIData()
        {
            // Clears every lock and flag and frees the whole pool before the token, reward and
            // progress displays are refreshed.
            isLockMask = false;
            m_IsCheckingColorType = false;
            StopLockClickOperation();
            ClearTemporaryGridUIToIdle();
            UpdateToken(null);
            UpdateReward();
            UpdateProgress();
        }

        /// <summary>
        /// Parallel lists filled by InitUI, one root and one reward widget for each of the three
        /// reward slots.
        /// </summary>
        private List<GameObject> m_RewardRootList = new List<GameObject>();
        private List<RewardItemNew> m_RewardItemNewList = new List<RewardItemNew>();

        // 更新奖励
        private void UpdateReward()
        {
            // Shows as many reward slots as the drop has items, up to the number of roots found,
            // and hides the rest.
            var curEvent = m_DataManager.GetCurrentPotionLevel();
            if (curEvent == null)
            {
                return;
            }
            List<ItemData> rewardList = GContext.container.Resolve<PlayerItemData>()?.GetItemDataByDropId(curEvent.Reward);
            if (rewardList == null || rewardList.Count < 1)
            {
                return;
            }

            int maxIndex = m_RewardRootList.Count;
            int maxCount = rewardList.Count;
            for (int i = 0; i < maxIndex; ++i)
            {
                if (i < maxCount)
                {
                    m_RewardRootList[i].SetActive(true);
                    m_RewardItemNewList[i].SetData(rewardList[i], true, false, false);
                }
                else
                {
                    m_RewardRootList[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Divider images of the progress bar; InitUI seeds it with the template line, and
        /// UpdateProgress adds copies as needed.
        /// </summary>
        private List<Image> img_progress_line_list = new List<Image>();

        /// <summary>
        /// Splits the bar into as many segments as the stage has levels and draws one divider
        /// between each pair. Example: width 600 and 5 levels give a 120 step with dividers at
        /// -180, -60, 60 and 180. A finished level counts toward the shown progress.
        /// </summary>
        private void UpdateProgress()
        {
            if (m_DataManager == null || m_DataManager.PotionData == null)
            {
                return;
            }

            int totalProgress = 0;
            if (m_DataManager.PotionData.StageID == 1)
            {
                totalProgress = m_DataManager.PotionData.Stage1TotalLevel;
            }
            else
            {
                totalProgress = m_DataManager.PotionData.Stage2TotalLevel;
            }

            Vector2 vector2 = layout_line.GetComponent<RectTransform>().sizeDelta;
            float width = layout_line.GetComponent<RectTransform>().sizeDelta.x;
            float lineWidth = width / totalProgress;
            float left_position_x = -width / 2 + lineWidth;

            float position_y = img_progress_line.transform.localPosition.y;
            float position_z = img_progress_line.transform.localPosition.z;

            int maxIndex = img_progress_line_list.Count;
            Vector2 lineSizeDelta = img_progress_line.GetComponent<RectTransform>().sizeDelta;
            int maxCount = totalProgress - 1;
            // New dividers are only ever added, never destroyed, and surplus ones are hidden
            // below.
            for (int i = maxIndex; i < maxCount; ++i)
            {
                GameObject go = new GameObject("line_" + i.ToString());
                go.transform.SetParent(layout_line);
                Image image = go.AddComponent<Image>();
                image.sprite = img_progress_line.sprite;
                go.transform.GetComponent<RectTransform>().sizeDelta = lineSizeDelta;
                go.transform.localScale = img_progress_line.transform.localScale;
                go.transform.localPosition = img_progress_line.transform.localPosition;
                img_progress_line_list.Add(image);
            }

            maxIndex = img_progress_line_list.Count;
            for (int i = 0; i < maxIndex; ++i)
            {
                Image image = img_progress_line_list[i];
                if (i < maxCount)
                {
                    image.gameObject.SetActive(true);
                    image.transform.localPosition = new Vector3(left_position_x + i * lineWidth, position_y, position_z);
                }
                else
                {
                    image.gameObject.SetActive(false);
                }
            }

            int curProgress = 0;
            if (m_DataManager.PotionData.IsOver)
            {
                curProgress = m_DataManager.PotionData.LevelIndex + 1;
            }
            else
            {
                curProgress = m_DataManager.PotionData.LevelIndex;
            }

            bar.fillAmount = (float)curProgress / totalProgress;
            text_progress.text = curProgress.ToString() + "/" + totalProgress.ToString();
        }

        // 根据颜色数量显示到整体区域的位置
        private List<Vector3> GetFinalPositionList(int num)
        {
            // Reads the bottle layout configured for this count, whose entries index into
            // operatingPointTransformList. The result's length follows the configuration, not num.
            cfg.EventPotionBottle curStage = m_DataManager.GetEventPotionBottle(num);
            int maxCount = curStage.BottleLsit.Count;
            List<Vector3> finalList = new List<Vector3>();
            for (int i = 0; i < maxCount; ++i)
            {
                int num2 = curStage.BottleLsit[i];
                finalList.Add(operatingPointTransformList[num2]);
            }
            return finalList;
        }


        // 获取所有的没有成功展示区域的对象索引，索引为展示的区域的索引
        public List<int> FindValidDisplayGridUIRefList()
        {
            // Collects indices of display slots that are Empty yet still hold a positive colour,
            // which are the ones still available to play.
            List<int> validGridUIIndexList = new List<int>();
            int maxCount = m_DisplayGridItemList.Count;
            for (int i = 0; i < maxCount; ++i)
            {
                PotionGridUI displayItem = m_DisplayGridItemList[i];
                if(displayItem.GetGridState() == EventPotionGridState.GridState_Empty && displayItem.ItemData.GetColorType(displayItem.Index) > 0)
                {
                    validGridUIIndexList.Add(i);
                }
            }
            return validGridUIIndexList;
        }
        // 检查当前展示区域数据是否都在线显示
        public bool CheckAllDisplayAreaIsOnline()
        {
            // Returns false while any display slot reports active. Among slots backed by data, any
            // slot with data must be Occupied or Over. Slots beyond the data count are only tested
            // for activity.
            int maxCount = m_DisplayGridItemList.Count;
            int dataCount = m_DataManager.PotionData.LevelDisplayData.ColorTypeList.Count;

            for (int i = 0; i < maxCount; ++i)
            {
                PotionGridUI displayItem = m_DisplayGridItemList[i];
                if(displayItem.IsActive())
                {
                    return false;
                }

                if (i < dataCount)
                {
                    if(displayItem.ItemData == null)
                    {
                        continue;
                    }
                    switch (displayItem.GetGridState())
                    {
                        case EventPotionGridState.GridState_Occupied:
                            break;
                        case EventPotionGridState.GridState_Over:
                            break;
                        default:
                            return false;
                    }
                }
            }
            return true;
        }

        // 重置展示区域的数据
        private float ResetItemsDisplayArea()
        {
            // 解除颜色检查
            m_IsCheckingColorType = false;
            // 解除锁住
            UnlockScrollView();

            // Clears the check flag and unlocks first. It then lays out the display slots that are
            // not Over, centred on the first slot's row and spaced by its width, and staggers a
            // show animation over each Empty one.
            int maxCount = m_DataManager.GetValidDisplayDataList().Count;
            // Requires at least one display slot, since the first slot supplies size, pivot and
            // row height.
            RectTransform gridURect = m_DisplayGridItemList[0].GetComponent<RectTransform>();
            Vector2 pivot = gridURect.pivot;
            float height = gridURect.sizeDelta.x;
            // Centring example: 4 visible slots 100 wide with pivot 0.5 give startX = -200 + 50 =
            // -150, placing them at -150, -50, 50 and 150.
            float startX = maxCount * height / 2;
            startX = -startX + height * pivot.x;

            float position_y = gridURect.localPosition.y;
            float position_z = gridURect.localPosition.z;

            int validIndex = 0;
            int animeCount = 0;
            int maxIndex = m_DisplayGridItemList.Count;
            float base_waiting_time = show_base_waiting_time;
            float gap_time = show_gap_time;
            float last_time = 0.0f;
            {
                // The loop runs over every display colour, while centring used only the count of
                // valid slots, so Over slots are skipped without leaving gaps.
                maxCount = m_DataManager.PotionData.LevelDisplayData.ColorTypeList.Count;
            }
            for (int i = 0; i < maxIndex; ++i)
            {
                PotionGridUI item = m_DisplayGridItemList[i];

                if (i < maxCount)
                {
                    EventPotionGridState gridState = m_DataManager.PotionData.LevelDisplayData.GridStateList[i];
                    if (gridState == EventPotionGridState.GridState_Over)
                    {
                        item.SetData(m_DataManager.PotionData.LevelDisplayData, i, null, false);
                        continue;
                    }

                    item.SetRootPosition(new Vector3(startX + validIndex * height, position_y, position_z));
                    item.SetData(m_DataManager.PotionData.LevelDisplayData, i, null, true);
                    item.gameObject.SetActive(false);
                    validIndex++;

                    // Occupied slots are positioned but stay hidden, because only Empty ones get a
                    // show step that reactivates them.
                    if (gridState != EventPotionGridState.GridState_Empty)
                    {
                        continue;
                    }

                    int id = i;
                    float delayTime = base_waiting_time + animeCount * gap_time;
                    StartCoroutine(HandleShowStep(item, id, delayTime, gridState));

                    animeCount++;
                    last_time = delayTime;
                }
                else
                {
                    item.SetData(null, -1, null, false);
                }

            }

            StopLockClickOperation();

            // Returns when the last show animation starts shaking. Example: three empty slots get
            // delays 0.5, 0.7 and 0.9, so it returns 0.9 + 0.6 = 1.5. With none empty it returns
            // 0.6.
            last_time += show_waitfor_spine_shake_time;
            return last_time;

        }

        private List<PotionGridUI> m_DisplayGridItemList = new List<PotionGridUI>();
        /// <summary>
        /// Returns null for an empty list or an index at or past its end.
        /// </summary>
        public PotionGridUI GetDisplayPotionGridUI(int index)
        {
            if (m_DisplayGridItemList == null || m_DisplayGridItemList.Count < 1 || index >= m_DisplayGridItemList.Count)
            {
                return null;
            }
            return m_DisplayGridItemList[index];
        }

        // ui控制器-问号监听
        private async void OnBtnQuestionmarkClickListener()
        {
            if (IsClickOperationLockedPure)
            {
                return;
            }
            await UIManager.Instance.ShowUI(m_DataManager.GetInfoPanel());
        }

        // ui控制器-奖励监听
        private async void OnBtnRewardClickListener()
        {
            if (IsClickOperationLockedPure)
            {
                return;
            }
            // The tips show the reward of the round's last stage, anchored to the reward button.
            GameObject uiObj = await UIManager.Instance.ShowUI(UITypes.EventPotionRewardTips);
            if (uiObj == null)
            {
                return;
            }
            EventPotionRewardTips eventPotionRewardTips = uiObj.GetComponent<EventPotionRewardTips>();

            List<ItemData> rewardList = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(m_DataManager.GetLastStageInCurRound().Reward);
            eventPotionRewardTips.Init(rewardList, btn_reward.transform);
        }

        // ui控制器-购买体力点击监听
        private void OnBtnIconTicketClickListener()
        {
            if (IsClickOperationLockedPure)
            {
                return;
            }
            ticket_tips.gameObject.SetActive(true);
        }

        // 防止玩家点击到中间
        bool isLockMask = false;
        // ui控制器-mask点击监听
        private void OnBtnMaskClickListener()
        {
            // Ignored during the guide's hold time. A click hides the mask and tip; if a guided
            // slot is pending, it resumes that slot and replays its row click. The key is then
            // saved so the guide is not shown again.
            if (isLockMask)
            {
                return;
            }

            mask.gameObject.SetActive(false);
            PotionFirstWrongGuideTips.SetActive(false);

            if (m_FirstWrongGridUI == null)
            {
                return;
            }
            m_FirstWrongGridUI.ResumeFromGuide();
            m_FirstWrongGridUI.PotionItem.OnBtnClickCallback(m_FirstWrongGridUI);
            m_FirstWrongGridUI = null;
            m_DataManager.SavePotionIDData("potion_kfcw", "ok");
        }

        private Button btn_questionmark;
        private Image bar;
        private TMP_Text text_progress;
        private Transform layout_line;
        private Image img_progress_line;
        private Button btn_reward;
        private TMP_Text text_num;
        private TicketTips ticket_tips;
        private Button icon_ticket;
        private Button mask;
        private GameObject PotionFirstWrongGuideTips;
        private PotionScrollViewController m_PotionScrollViewController;
        private PotionWallScrollViewController m_PotionWallScrollViewController;
        private Button btn_close;

        // ui控制器-Init
        private void InitUI()
        {
            // Finds every widget by fixed hierarchy path and wires the buttons. Listeners are
            // removed before being added, so repeated calls do not stack handlers.
            int maxCount = 0;
            btn_questionmark = transform.Find("root_main/title/btn_questionmark").GetComponent<Button>();
            btn_questionmark.onClick.RemoveAllListeners();
            btn_questionmark.onClick.AddListener(OnBtnQuestionmarkClickListener);

            maxCount = 4;
            // Starting at 1 and stopping before 4 finds reward_1 to reward_3.
            for (int i = 1; i < maxCount; ++i)
            {
                GameObject rewardRoot = transform.Find(string.Format("root_main/reward_group/reward_{0}", i)).gameObject;
                m_RewardRootList.Add(rewardRoot);

                RewardItemNew rewardItem = rewardRoot.transform.Find("reward").GetComponent<RewardItemNew>();
                m_RewardItemNewList.Add(rewardItem);
            }

            bar = transform.Find("root_main/btn_bubble_task/bg_bar/bar").GetComponent<Image>();
            text_progress = transform.Find("root_main/btn_bubble_task/text_progress").GetComponent<TMP_Text>();
            layout_line = transform.Find("root_main/btn_bubble_task/bg_bar/layout_line");
            img_progress_line = transform.Find("root_main/btn_bubble_task/bg_bar/layout_line/line").GetComponent<Image>();

            btn_reward = transform.Find("root_main/btn_bubble_task/btn_reward").GetComponent<Button>();
            btn_reward.onClick.RemoveAllListeners();
            btn_reward.onClick.AddListener(OnBtnRewardClickListener);

            // The template line becomes divider 0, so UpdateProgress only creates the rest.
            img_progress_line_list.Clear();
            img_progress_line_list.Add(img_progress_line);

            maxCount = 8;
            // Finds displayItem1 to displayItem7 and gives them zero-based indices 0 to 6, with
            // clicks routed to OnGridItemBtnClickCallback.
            for (int i = 1; i < maxCount; ++i)
            {
                PotionGridUI gridUI = transform.Find(string.Format("root_main/item_group/displayItem{0}", i)).GetComponent<PotionGridUI>();
                gridUI.Init(i - 1, OnGridItemBtnClickCallback, null, m_DataManager);
                m_DisplayGridItemList.Add(gridUI);
            }

            text_num = transform.Find("root_main/icon_ticket/text_num").GetComponent<TMP_Text>();
            ticket_tips = transform.Find("root_main/ticket_tips").GetComponent<TicketTips>();
            icon_ticket = transform.Find("root_main/icon_ticket").GetComponent<Button>();
            icon_ticket.onClick.RemoveAllListeners();
            icon_ticket.onClick.AddListener(OnBtnIconTicketClickListener);

            mask = transform.Find("mask").GetComponent<Button>();
            mask.onClick.RemoveAllListeners();
            mask.onClick.AddListener(OnBtnMaskClickListener);
            mask.gameObject.SetActive(false);

            PotionFirstWrongGuideTips = transform.Find("PotionFirstWrongGuideTips").gameObject;
            PotionFirstWrongGuideTips.SetActive(false);
            
            m_PotionWallScrollViewController = transform.Find("root_main/PotionWallScrollView").GetComponent<PotionWallScrollViewController>();
            m_PotionScrollViewController = transform.Find("root_main/PotionScrollView").GetComponent<PotionScrollViewController>();
            btn_close = transform.Find("btn_close").GetComponent<Button>();
            btn_close.onClick.RemoveAllListeners();
            btn_close.onClick.AddListener(OnBtnCloseClickListener);

            // Pool entries get index 0 and no click callback, since they only serve as flying
            // copies.
            foreach (var item in m_TemporaryItemList)
            {
                item.Init(0, null, null, m_DataManager);

            }

        }

        // ui控制器-ShowUI
        void ShowUI()
        {
            // 表现层：停止池的波纹效果
            StopFountainRippleEffect();
            // Stops here if there is no saved potion data, leaving the scrollers uninitialised.
            if (m_DataManager.PotionData == null)
            {
                return;
            }
            
            // Both scrollers are initialised before jumping, and the jump lands immediately on the
            // newest row.
            m_PotionWallScrollViewController.Init(m_PotionWallScrollViewController, m_DataManager);
            m_PotionScrollViewController.Init(m_PotionScrollViewController, this, m_DataManager);

            int lastDataIndex = m_DataManager.WallBeforeCount + m_DataManager.PotionData.LevelProcessedList.Count;
            m_PotionScrollViewController.JumpToDataIndex(lastDataIndex, 0.0f, 0.0f, true, EnhancedScroller.TweenType.immediate, 0.0f, null, EnhancedScroller.LoopJumpDirectionEnum.Closest, false);
            // 如果是一轮完成状态，那么直接改headitem
            PotionItem potionItem = GetOperationItem();

            // If the row was already fully placed on opening, it is graded at once. The display
            // area is then reset to Empty and hidden before ResetItemsDisplayArea rebuilds it.
            if (potionItem != null && potionItem.CheckOperationAreaIsAllOnline())
            {
                // 检查逻辑
                if (potionItem.CheckGridListIsOk(PrepareGoToNextLevel, PrepareAddNewStepData))
                {
                    // 结算动画
                    m_DataManager.PotionData.IsOver = true;
                }
                else
                {

                    m_DataManager.PotionData.IsOver = false;
                }
                if (m_DataManager != null)
                {
                    m_DataManager.ResetDisplayAreaGridState(EventPotionGridState.GridState_Empty);
                }
                var maxCount = m_DisplayGridItemList.Count;
                for (int i = 0; i < maxCount; ++i)
                {
                    m_DisplayGridItemList[i].gameObject.SetActive(false);
                }
            }

            // Guidance waits until the display slots have shown, using the time
            // ResetItemsDisplayArea returns.
            float last_time = ResetItemsDisplayArea();
            // 如果玩家没有完成过这个关卡，需要引导
            StartCoroutine(InitGuidance(last_time));

        }

        // ui控制器-InitEvent
        private void InitEvent()
        {
            // The reward-close subscription is tied to FishingPotionAct.Disposables, so its
            // lifetime follows that disposable set.
            FishingPotionAct.Subscribe<EventPotionTokenUpdateData>(UpdateToken);
            
            GContext.OnEvent<RewardPanelClose>().Subscribe(OnRewardPanelClose).AddTo(FishingPotionAct.Disposables);
        }

        /// <summary>
        /// The token count turns red at zero or below.
        /// </summary>
        private void UpdateToken(EventPotionTokenUpdateData data)
        {
            if (m_DataManager == null || text_num == null)
            {
                return;
            }
            int curCount = m_DataManager.GetToken();
            
            text_num.text = m_DataManager.GetToken().ToString() ;

            if (curCount > 0)
            {
                text_num.color = Color.white;
            }
            else
            {
                text_num.color = Color.red;
            }
        }

        /// <summary>
        /// Each reward panel close moves the view to the next level.
        /// </summary>
        private void OnRewardPanelClose(RewardPanelClose data)
        {
            GoToNextLevel();
        }

        /// <summary>
        /// Returns false without a data manager. When payment fails, the ticket tips open so the
        /// player can get more tokens.
        /// </summary>
        public bool ConsumeTokens(int count)
        {
            if (m_DataManager == null)
            {
                return false;
            }

            bool isOk = m_DataManager.ConsumeTokens(count);
            if (!isOk)
            {
                ticket_tips.gameObject.SetActive(true);
            }
            return isOk;
        }

        /// <summary>
        /// Blocked by a timed lock. It asks the act to close the potion camera and unloads to the
        /// fishing act with a 0.5 second delay.
        /// </summary>
        public void OnBtnCloseClickListener()
        {
            if (IsClickOperationLockedPure)
            {
                return;
            }

            FishingPotionAct.Publish(new EventPotionCloseCameraData());
            GContext.Publish(new UnloadActToNextAct(nameof(FishingAct), null, 0.5f));
        }

        #endregion
    }
}
