/*
 * Drives one row of the potion board inside an EnhancedScroller. It binds a PotionItemData to
 * seven PotionGridUI slots found under the cell, links each active slot to its source slot in the
 * display area, and runs the check and jump-down flows. SetData must run before the other methods,
 * because it caches the panel and data manager and builds the slot list on first use.
 * CheckGridListIsOk compares each filled slot with the level target, then starts staggered
 * coroutines on the panel that fire a callback on the last checked slot. HandleJumpDown sends a
 * slot's potion back to its source slot through an idle temporary slot.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace game
{
    public class PotionItem : EnhancedScrollerCellView
    {
        /// <summary>
        /// These three references are null until SetData runs; most methods return early or return
        /// a default while they are null.
        /// </summary>
        private EventPotionDataManager m_DataManager;
        private PotionItemData m_Data;
        private EventPotionPanel m_Panel;

        /// <summary>
        /// InitUI fills this list once with seven slots, indices 0 to 6, and the list then stays
        /// the same size for the cell's lifetime.
        /// </summary>
        private List<PotionGridUI> m_GridList = new List<PotionGridUI>();
        /// <summary>
        /// Guards InitUI so that a recycled cell does not look up and append its slots a second
        /// time.
        /// </summary>
        private bool m_IsInited; // 是否初始的了

        /// <summary>
        /// InitUI finds this from the "shadow" child; SetData sets its width from the potion
        /// block's ShadowLength.
        /// </summary>
        private Image shadow;
        private RectTransform shadowRectTransform;

        /// <summary>
        ///  设置 UI 数据
        /// </summary>
        public void SetData(EventPotionPanel potionPanel, EventPotionDataManager dataManager, PotionItemData data)
        {
            // These are cached before InitUI runs, because InitUI passes m_DataManager into each
            // slot's Init.
            m_Panel = potionPanel;
            m_DataManager = dataManager;
            m_Data = data;

            if (!m_IsInited) {
                InitUI();
            }

            // 针对非 UI 事件的情况
            if (data.DataType == EventPotionDataType.Data_None) {
                // A Data_None row hides the shadow, then clears and rebinds every slot with no
                // block and the flag set to false.
                shadow.gameObject.SetActive(false);

                for (int i = 0, len = m_GridList.Count; i < len; i++) {
                    m_GridList[i].Clear();
                    m_GridList[i].SetData(data, i, null, false);
                }

                return;
            }

            // 如果是物品或者物品加操作的话
            if (data.DataType == EventPotionDataType.Data_Item 
                || data.DataType == EventPotionDataType.Data_ItemAndOperation) {
                // Only Data_None and the two item types are handled, so any other type leaves the
                // slots and shadow as an earlier binding set them.
                int gridLen = m_GridList.Count;
                int gridInfoLen = data.ColorTypeList.Count;

                data.Log("111 " + gameObject.name);

                // 这里要从 data 数据里拿到 gridInfoLen 列表，然后给到 gridList 的颜色信息
                var potionBlock = m_DataManager.GetEventPotionBlock(gridInfoLen);

                // Slots below the row's color count are bound as active and linked to their
                // source; with 4 colors, slots 0 to 3 are active and slots 4 to 6 are bound
                // inactive.
                for (int i = 0; i < gridLen; i++) {
                    m_GridList[i].Clear();

                    if (i < gridInfoLen) {
                        m_GridList[i].SetData(data, i, potionBlock, true);
                        HandleFromPotionGridUI(m_GridList[i]);
                    } else {
                        m_GridList[i].SetData(data, i, potionBlock, false);
                    }


                }

                data.Log("222 " + gameObject.name);

                // Only the width changes; the shadow keeps its current height.
                shadowRectTransform.sizeDelta = new Vector2(potionBlock.ShadowLength, shadowRectTransform.sizeDelta.y);
                shadow.gameObject.SetActive(true);

                return;
            }
        }

        /// <summary>
        /// Null until the first SetData call.
        /// </summary>
        public PotionItemData Data { get { return m_Data; } }

        /// <summary>
        ///  获取有效长度
        /// </summary>
        public int GetVaildNum()
        {
            // With no data the valid count is 0, so GetLastValidIndex and the animation callers
            // get an empty range.
            if (m_Data == null) {
                return 0; // 这里返回 0 方便播放动画
            }

            return m_Data.ColorTypeList.Count;
        }

        /// <summary>
        ///  获取最后一个有效索引
        /// </summary>
        public int GetLastValidIndex()
        {
            // Scans from the last valid slot downwards and returns the first slot whose state is
            // not Over, whatever that state is. For example, states [Occupied, Empty, Over] give
            // 1, and a row that is entirely Over gives -1.
            int validNum = GetVaildNum() - 1;

            for(int i = validNum; i >= 0; i--) {
                var item = m_Data.GetGridState(i);
                if(item != EventPotionGridState.GridState_Over) {
                    if(item == EventPotionGridState.GridState_Occupied) {
                        m_Data.GetColorType(i);

                        return i;
                    } else {
                        return i;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        ///  处理来源药水区域 UI 显示
        /// </summary>
        public int HandleFromPotionGridUI(PotionGridUI gridUI)
        {
            // Returns 0 when the link can't be attempted or succeeds; otherwise it passes on
            // ClearFromPotionGridUI's result.
            if (gridUI == null) {
                return 0;
            }

            if (m_Panel == null) {
                return 0;
            }

            if (m_DataManager == null) 
            {
                return 0;
            }

            // The slot's display-area index must lie in [0, displayNum), or any existing link is
            // cleared.
            int displayNum = m_DataManager.PotionData.LevelDisplayData.ColorTypeList.Count; // 展示区域的数量
            int areaIndex = gridUI.GetFromDisplayAreaIndex();

            // 如果越界啥处理都不做了，直接返回
            if (areaIndex < 0 || areaIndex >= displayNum) {
                return gridUI.ClearFromPotionGridUI();
            }

            var displayGridUI = m_Panel.GetDisplayPotionGridUI(areaIndex);
            if (displayGridUI == null) {
                return gridUI.ClearFromPotionGridUI();
            }

            // Links this slot to the display slot it came from, which HandleJumpDown later uses as
            // the return target.
            gridUI.SetFromGridUI(displayGridUI);

            return 0;
        }

        /// <summary>
        ///   中间的操作区域是否全部上线
        /// </summary>
        /// <returns></returns>
        public bool CheckOperationAreaIsAllOnline()
        {
            // Returns true only if every slot in the row's range is Occupied or Over and holds a
            // color above 0; any other state returns false at once. An empty color list passes.
            if(m_Data == null) {
                return false;
            }

            for (int i = 0, len = m_Data.ColorTypeList.Count; i < len; i++) {
                var stateItem = m_Data.GridStateList[i];

                switch (stateItem) {
                    case EventPotionGridState.GridState_Occupied:
                    case EventPotionGridState.GridState_Over: {
                            var colorType = m_Data.ColorTypeList[i];

                            if (colorType <= 0) {
                                return false; // 只要有一个格子没上线，返回 false
                            }
                            break;
                        }
                    default:
                        return false;
                }
            }

            return true; // 全部通过了，放行
        }

        /// <summary>
        ///  格子列表是否全部上线
        /// </summary>
        public bool CheckGridListIsAllOnline() 
        {
            // Same test as CheckOperationAreaIsAllOnline on colors alone, ignoring slot states;
            // null data gives false and an empty list gives true.
            if(m_Data == null) {
                return false;
            }

            for (int i = 0, len = m_Data.ColorTypeList.Count; i < len; i++) {
                var colorType = m_Data.ColorTypeList[i];
                if(colorType <= 0) {
                    return false;
                }
            }

            return true; // 全部通过了，放行
        }

        /// <summary>
        ///  检查操作区域是否全部完成
        /// </summary>
        public bool CheckOperationIsOver()
        {
            // Null data counts as finished. The method returns true as soon as a slot in range is
            // not yet Over, Wrong or Ok, and returns false only when all are settled. It indexes
            // m_GridList by the color count, so that count must not exceed the seven slots.
            if(m_Data == null) {
                return true;
            }

            for(int i = 0, len = m_Data.ColorTypeList.Count; i < len; i++) {
                var stateType = m_GridList[i].GetGridState();

                if(stateType != EventPotionGridState.GridState_Over 
                    && stateType != EventPotionGridState.GridState_Wrong
                    && stateType != EventPotionGridState.GridState_Ok) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///   是否全部是占用状态
        /// </summary>
        /// <returns></returns>
        public bool CheckGridListIsAllOccupied()
        {
            // All seven slots are scanned, inactive ones included, and any Occupied slot makes the
            // result false.
            foreach(var gridUI in m_GridList) {
                var state = gridUI.GetGridState();
                if(state == EventPotionGridState.GridState_Occupied) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        ///   检查格子列表
        /// </summary>
        public bool CheckGridListIsOk(System.Action<int, PotionGridUI> successCallback 
                                    , System.Action<int, PotionGridUI> wrongCallback)
        {
            // Without data or a panel nothing is checked, the commit list is left untouched and
            // false is returned.
            if(m_Data == null || m_Panel == null) {
                return false;
            }

            // This stays true until the first mismatch; slots checked after a mismatch follow the
            // non-success path for their callbacks.
            bool allGesture = true;

            int maxCount = m_GridList.Count;
            int totalCount = m_Data.ColorTypeList.Count; // 该条目上所有的操作个数
            float baseTime = m_Panel.check_base_waiting_time;
            float gapTime = m_Panel.check_gap_time;

            int originalTotalCount = totalCount ;

            // Trailing Over slots are skipped so that the callback goes to the last slot actually
            // checked. For example, states [Occupied, Occupied, Over, Over] give 1, and a row that
            // is all Over gives -1, so no callback fires.
            int totalCountAtOver = totalCount - 1;
            for(int i = totalCount - 1; i >= 0; i--) {
                if(i != totalCountAtOver || m_Data.GridStateList[i] != EventPotionGridState.GridState_Over) {
                    break;
                }

                totalCountAtOver--;
            }

            // The commit list is rebuilt on each check, in slot order, from only the non-Over
            // slots.
            m_Panel.CommitColorTypeList.Clear();

            int validIdx = 0;
            for (int i = 0; i < maxCount; i++) 
            {
                if (i >= originalTotalCount) { // 超过有效的操作个数
                    break;
                }

                // The delay grows only with checked slots. With base 0.5 and gap 0.2, the third
                // checked slot waits 0.5 + 2 × 0.2 = 0.9 seconds.
                float curWaitTime = baseTime + validIdx * gapTime; // validIdx 种各自的等待时间
                

                var gridUI = m_GridList[i];
                var gridState = gridUI.GetGridState();

                if(gridState != EventPotionGridState.GridState_Over) {
                    // The modulo strips the +100 that a wrong mark adds, so a slot marked wrong
                    // earlier is compared by its base color; 103 compares as 3.
                    int curColorType = gridUI.GetColorType() % 100; // 已经操作过的格子状态;

                    m_Panel.CommitColorTypeList.Add(curColorType);

                    // 对的
                    if (curColorType == m_DataManager.PotionData.LevelTargetData.ColorTypeList[i]) {

                        // The target is indexed by slot position, so the target list needs at
                        // least as many entries as this row. CorrectNum rises once per correct
                        // slot on each call.
                        m_DataManager.PotionData.CorrectNum++;

                        gridUI.SetShelfTypeSuccess();
                        gridUI.SetGridState(EventPotionGridState.GridState_Ok);

                        // 成公共的状态
                        if(gridUI.fromPotionGridUI != null) {
                            // The source slot is marked Ok too; Reset_FromPotionGridUI_GridState
                            // later turns it into Over.
                            gridUI.fromPotionGridUI.SetGridState(EventPotionGridState.GridState_Ok);
                        }

                        if (allGesture) { // 这是对的
                            // The success callback fires only when every checked slot so far has
                            // matched and this is the last one; the row is then flagged as over.
                            if(i == totalCountAtOver) {
                                Data.isOver = true;
                                m_Panel.StartCoroutine(HandleCheckSucessStep(1, gridUI, curWaitTime, successCallback));   // 这个要等待回调
                            } else {
                                m_Panel.StartCoroutine(HandleCheckSucessStep(1, gridUI, curWaitTime));
                            }
                            
                        } else { // ok
                            // After an earlier mismatch, the last slot reports through
                            // wrongCallback even if its own color is correct.
                            m_Panel.StartCoroutine(HandleCheckSucessStep(1, gridUI, curWaitTime, i == totalCountAtOver ? wrongCallback : null));
                        }

                    } else { // wrong

                        allGesture = false; // 错了
                        gridUI.SetGridState(EventPotionGridState.GridState_Wrong);
                        int colorType = curColorType;
                        // Wrong slots store their color offset by 100, so 3 becomes 103, and the
                        // image sprite is reset to match.
                        colorType += 100;
                        gridUI.SetColorType(colorType);

                        gridUI.ResetImageSprite();

                        m_Panel.StartCoroutine(HandleCheckWrongStep(1, gridUI, curWaitTime, i == totalCountAtOver ? wrongCallback : null));

                    }


                    // Over slots don't advance the index, so they add no delay.
                    validIdx++;
                }

            }

            // True when nothing mismatched, which includes the case where no slot was checked at
            // all.
            return allGesture;
        }

        public IEnumerator HandleCheckSucessStep(int type, PotionGridUI gridUI, float waitTime, System.Action<int, PotionGridUI> callback = null)
        {
            // The shake1 loop runs through the staggered wait. Then come the success animation, a
            // pause, shake2 for its duration, a return to idle, and finally the callback with the
            // type passed through.
            gridUI.PlaySpinAnimation(0, m_Panel.check_spine_shake1_anim, true);

            yield return new WaitForSeconds(waitTime);

            gridUI.PlayAnimation("gild_success"); // "gild_success" 成功消去动画
            yield return new WaitForSeconds(m_Panel.check_waitfor_spine_shake2_time);

            gridUI.PlaySpinAnimation(0, m_Panel.check_spine_shake2_anim, true);
            yield return new WaitForSeconds(m_Panel.check_spine_shake2_duration_time);

            gridUI.PlaySpinAnimation(0, "potion_idle", true);

            callback?.Invoke(type, gridUI);
        }

        public IEnumerator HandleCheckWrongStep(int type, PotionGridUI gridUI, float waitTime, System.Action<int, PotionGridUI> callback = null)
        {
            // This uses the same timing as the success step but plays no second shake and no idle,
            // so the spine track stays as it was set at the start.
            gridUI.PlaySpinAnimation(0, m_Panel.check_spine_shake1_anim, true);
            
            yield return new WaitForSeconds(waitTime);
            gridUI.PlayAnimation("gild_wrong"); // "gild_wrong" 错误
            yield return new WaitForSeconds(m_Panel.check_waitfor_spine_shake2_time);


            yield return new WaitForSeconds(m_Panel.check_spine_shake2_duration_time);

            callback?.Invoke(type, gridUI);
        }

        /// <summary>
        ///   重置上部分状态
        /// </summary>
        public void Reset_FromPotionGridUI_GridState()
        {
            // Source slots are mapped Ok to Over, Wrong to Empty and Occupied to Empty; any other
            // state is left as it is.
            foreach (var gridUI in m_GridList) {
                if (gridUI.fromPotionGridUI != null) {
                    var fromGridState = gridUI.fromPotionGridUI.GetGridState();
                    if(fromGridState == EventPotionGridState.GridState_Ok) {
                        gridUI.fromPotionGridUI.SetGridState(EventPotionGridState.GridState_Over);
                    }
                    else if (fromGridState == EventPotionGridState.GridState_Wrong) {
                        gridUI.fromPotionGridUI.SetGridState(EventPotionGridState.GridState_Empty);
                    }
                    else if (fromGridState == EventPotionGridState.GridState_Occupied) {
                        gridUI.fromPotionGridUI.SetGridState(EventPotionGridState.GridState_Empty);
                    }
                    
                }
            }
        }

        public IEnumerator HandleJumpDownStep(int type, PotionGridUI src, PotionGridUI target, PotionGridUI temporary)
        {
            // After the delay the target slot shows its icon with a shake and the temporary slot
            // is parked as idle. Once the shake ends the click lock is released, while the scroll
            // lock stays in place.
            yield return new WaitForSeconds(m_Panel.jumpdown_waitfor_spine_shake_time);

            target.PlaySpinAnimation(0, m_Panel.jumpdown_spine_shake_anim, true);
            target.ShowIcon();
            target.gameObject.SetActive(true);
            temporary.IsIdle = true;
            temporary.gameObject.SetActive(false);

            yield return new WaitForSeconds(m_Panel.jumpdown_spine_shake_duration_time);
            m_Panel.StopLockClickOperation();

            target.PlaySpinAnimation(0, "potion_idle", true);
        }

        /// <summary>
        ///  执行跳下来
        /// </summary>
        public bool HandleJumpDown(PotionGridUI gridUI)
        {
            // Only linked slots can return. The source slot has already received the copy when a
            // missing idle temporary slot makes this return false.
            if (gridUI.fromPotionGridUI == null) {
                return false;
            }

            var fromGridUI = gridUI.fromPotionGridUI;
            fromGridUI.Copy(gridUI, false);
            fromGridUI.HideUpperUI();

            // 找到临时区域的 idle 集合
            var temporaryGridUI = m_Panel.GetIdleTemporaryGridUI();
            if (temporaryGridUI == null) {
                return false;
            }

            // 给到必要的临时 UI 数据
            temporaryGridUI.SetTemporaryData(gridUI);
            // Passes -1 to the panel's token count for each potion that jumps down.
            m_Panel.ConsumeTokens(-1); // 消耗一个药水

            // 开始锁住操作区域
            m_Panel.StartLockClickOperation();
            m_Panel.StartLockScrollView();

            // gridUI 表示制药区域
            gridUI.SetGridState(EventPotionGridState.GridState_Empty);
            gridUI.SetColorType(-1);
            gridUI.HideUpperUI();
            gridUI.ClearFromPotionGridUI();

            fromGridUI.SetGridState(EventPotionGridState.GridState_Empty);

            temporaryGridUI.PlaySpinAnimation(0, "potion_fly", true); // 先飞
            temporaryGridUI.PlayAnimation("gild_jump_down");

            var moveToV3 = fromGridUI.transform.position;
            // Tweens targeting the temporary slot component are killed first, then it moves with
            // OutQuad easing to the source slot's world position.
            temporaryGridUI.DOKill();
            temporaryGridUI.transform.DOMove(moveToV3, m_Panel.jumpdown_move_duration_time)
                .SetEase(Ease.OutQuad);

            // The coroutine runs on the panel, so its lifetime depends on the panel and not on
            // this recyclable cell.
            m_Panel.StartCoroutine(HandleJumpDownStep(1, gridUI, fromGridUI, temporaryGridUI));
            
            return true;
        }

        /// <summary>
        ///  从引导恢复
        /// </summary>
        public void ResumeFromGuide()
        {
            // Forwards the call to each slot; with no slots it does nothing.
            if(m_GridList == null || m_GridList.Count < 1) {
                return;
            }

            foreach(var gridUI in m_GridList) {
                gridUI.ResumeFromGuide();
            }
        }

        /// <summary>
        ///  回归所有未逾期的格子
        /// </summary>
        public bool ReturnAllUncertainGridUI()
        {
            // Every slot that is not Over is sent back, including inactive ones; unlinked slots
            // and any slots beyond the free temporary slots return false without effect. The
            // method always returns true.
            for(int i = 0, len = m_GridList.Count; i < len; i++) {
                var item = m_GridList[i];
                var state = item.GetGridState();
                if(state != EventPotionGridState.GridState_Over) {
                    HandleJumpDown(item);
                }
            }

            return true;
        }

        public List<PotionGridUI> GridList { get {  return m_GridList; } }

        /// <summary>
        ///  初始化 UI
        /// </summary>
        private void InitUI()
        {
            // Expects children named "shadow" and "gild_group/gild1" through "gild7"; the loop
            // runs from 1 to 7 and gives each slot index i - 1.
            shadow = transform.Find($"shadow").GetComponent<Image>();
            shadowRectTransform = shadow.GetComponent<RectTransform>();

            int maxOpertionNum = 8;

            for (int i = 1; i < maxOpertionNum; i++) {
                var gridUI = transform.Find($"gild_group/gild{i}").GetComponent<PotionGridUI>();
                gridUI.Init(i - 1, OnBtnClickCallback, this, m_DataManager);
                
                m_GridList.Add(gridUI);
            }

            m_IsInited = true;
        }

        /// <summary>
        ///  外部获取 gridUI
        /// </summary>
        public PotionGridUI GetGridUI(int index)
        {
            // Indices outside 0 to 6, or an empty list, give null.
            if (m_GridList == null || m_GridList.Count < 1) {
                return null;
            }

            if(index < 0 || index >= m_GridList.Count) {
                return null;
            }

            return m_GridList[index];
        }

        /// <summary>
        ///  按钮点击事件
        /// </summary>
        public void OnBtnClickCallback(PotionGridUI gridUI)
        {
            // Clicks are ignored while the panel holds the click lock. Otherwise the data is
            // synced after each jump-down attempt, even when it returned false.
            if(m_Panel.IsClickOperationLocked == true) {
                return;
            }

            HandleJumpDown(gridUI);

            if(m_DataManager != null) {
                m_DataManager.SyncData();
            }
        }
    }
}
