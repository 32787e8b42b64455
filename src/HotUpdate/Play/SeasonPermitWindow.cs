/*
 * Runs a full-screen season pass screen with two tabs: a level-reward list and a task list. Each
 * tab is a LoopListView2 that builds rows on demand from SeasonPermitData through index callbacks.
 * OnInited wires the buttons and lists and records the original layout positions that the refresh
 * methods later restore. OnShow pulls current data and starts a one-second countdown, which OnHide
 * stops; the events watched in OnRegister re-run the matching Refresh methods when the data
 * changes. The selected tab stores 1005 or 1006 in curSystemId, which picks the visible view and
 * where its list scrolls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SeasonPermitWindow : DoWindow
    {
        public SeasonPermitComponent component;
        private SliderToggleGroupEX labelToggleGroup;
        private LoopListView2 loopListLevel;
        private LoopListView2 loopListTask;

        private int curSystemId;
        /// <summary>
        /// Sorted task order for the task list. A row's index in loopListTask equals its position
        /// here, so every lookup by index or by id goes through this list.
        /// </summary>
        private List<SeasonPermitTaskInfo> LstTaskInfo;

        private RectTransform midGroupRectTrans;
        private Vector2 midGroupOriginPos;
        private RectTransform bottomGroupRectTrans;
        private Vector2 bottomGroupOriginPos;
        private RectTransform buy1BtnRect;
        private Vector2 buy1BtnPos;
        private RectTransform buy2BtnRect;
        private Vector2 buy2BtnPos;
        /// <summary>
        /// Reused by every tick of RefreshSeasonTimer and cleared at its start, so no new builder
        /// is made each second.
        /// </summary>
        private StringBuilder timerStr = new();
        /// <summary>
        /// Highlight on the get-all button. Non-null only while RefreshGetAll sees at least one
        /// claimable level prize, so it is created at most once per such period.
        /// </summary>
        Effect effect;

        public SeasonPermitWindow()
        {
            IsFullScreen = true;
            LoadViewPrefab("SeasonPermit/SeasonPermit.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new SeasonPermitComponent(Transform);
            component.goBack_Btn.OnClickEvent = Close;
            component.getAll_Btn.OnClickEvent = OnClickGetAllLevelPrize;
            // The 0 and 1 passed to the buy buttons match the GetBuyInfo(0) and GetBuyInfo(1)
            // slots that RefreshBuyPrizeInfo shows on the same buttons.
            component.buy1_Btn.OnClickEvent = () => OnClickBuyPermit(0);
            component.buy2_Btn.OnClickEvent = () => OnClickBuyPermit(1);
            component.tip_Btn.OnClickEvent = () =>
            {
                // Reads the RuleDescribeDB row with id 14 at click time, so text edits to that row
                // are picked up without reopening the window.
                var db = DB.Get<RuleDescribeDB>(14);
                WindowManager.Ins.Open<ContentPopWindow>(UIRootType.PopUI, new ContentPopWindow.Data()
                {
                    title = Lang.Ins.DBGet(db.name),
                    content = Lang.Ins.DBGet(db.describe)
                });
            };

            loopListLevel = component.rewardScrollView.GetComponent<LoopListView2>();
            // Both lists start with zero items. RefreshLevelList and RefreshTaskList later set the
            // real counts through SetListItemCount.
            loopListLevel.InitListView(0, OnGetLevelItemByIndex);
            loopListTask = component.view2.GetComponent<LoopListView2>();
            loopListTask.InitListView(0, OnGetTaskItemByIndex);

            midGroupRectTrans = component.midGroup.GetComponent<RectTransform>();
            midGroupOriginPos = midGroupRectTrans.anchoredPosition;
            bottomGroupRectTrans = component.bottomGroup.GetComponent<RectTransform>();
            bottomGroupOriginPos = bottomGroupRectTrans.anchoredPosition;
            buy1BtnRect = component.buy1_Btn.GetComponent<RectTransform>();
            buy1BtnPos = buy1BtnRect.anchoredPosition;
            buy2BtnRect = component.buy2_Btn.GetComponent<RectTransform>();
            buy2BtnPos = buy2BtnRect.anchoredPosition;
            RewardFlyEffectMgr.Ins.SetTransform(FlyTargetType.Badge, component.leftLv_Txt.transform);
            
            // Loads and sorts the task list once here. Only RefreshTaskList(true) reloads and
            // re-sorts it afterwards.
            LstTaskInfo = ManagedSingleton<SeasonPermitData>.Ins.GetAllTaskInfo();
            SortTask();
            
            // labelToggleGroup is assigned only inside InitToggle. OnRegisterHD, OnUnRegisterHD,
            // OnFixedLanguage and SelectToggle all read it, so they need OnInited to have run.
            InitToggle();
        }

        protected override void OnShow()
        {
            base.OnShow();
            RefreshSeasonTimer();
            RefreshLevel();
            RefreshExp();
            // HasNew forces a reload and re-sort of the tasks. The flag is reset straight after,
            // so later shows reuse the cached order until new data arrives.
            RefreshTaskList(ManagedSingleton<SeasonPermitData>.Ins.HasNew);
            if (ManagedSingleton<SeasonPermitData>.Ins.HasNew)
            {
                ManagedSingleton<SeasonPermitData>.Ins.HasNew = false;
            }

            RefreshBuyPrizeInfo();
            // Runs after the refreshes so that the tab it turns on, through OnChildSwitch, scrolls
            // a list whose item count is already set.
            SelectToggle();
            component.smallTitle_Txt.text = Lang.Ins.Get("第{0}季节", ManagedSingleton<SeasonPermitData>.Ins.Season);
            // Passes the same method reference that OnHide hands to Timer.Clear, so the loop can
            // be stopped.
            Timer.Loop(1, RefreshSeasonTimer);
        }

        protected override void OnHide()
        {
            base.OnHide();
            Timer.Clear(RefreshSeasonTimer);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Each watched event has a matching RemoveEvent in OnUnRegister with the same handler,
            // so hiding the window detaches every handler registered here.
            EventModule.Ins.WatchEvent(EventId.Season_Task_Progress_Update, OnTaskProgressUpdate);
            EventModule.Ins.WatchEvent(EventId.Season_Task_Exp_Update, RefreshExp);
            EventModule.Ins.WatchEvent(EventId.Season_Task_Update, OnTaskUpdate);
            EventModule.Ins.WatchEvent(EventId.Season_Level_Update, RefreshLevel);
            EventModule.Ins.WatchEvent(EventId.Season_Get_Reward, OnTaskGetReward);
            EventModule.Ins.WatchEvent(EventId.Season_Task_PrizeStatus_Update, OnTaskPrizeStatusUpdate);
            EventModule.Ins.WatchEvent(EventId.Season_Level_PrizeStatus_Update, OnLevelPrizeStatusUpdate);
            EventModule.Ins.WatchEvent(EventId.Season_Buy_Success, OnBuyPermitSuccess);
            EventModule.Ins.WatchEvent(EventId.Season_Buy_Cfg_Update, OnBuyCfgUpdate);
            EventModule.Ins.WatchEvent(EventId.Season_Level_Cfg_Update, OnLevelCfgUpdate);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Season_Task_Progress_Update, OnTaskProgressUpdate);
            EventModule.Ins.RemoveEvent(EventId.Season_Task_Exp_Update, RefreshExp);
            EventModule.Ins.RemoveEvent(EventId.Season_Task_Update, OnTaskUpdate);
            EventModule.Ins.RemoveEvent(EventId.Season_Level_Update, RefreshLevel);
            EventModule.Ins.RemoveEvent(EventId.Season_Get_Reward, OnTaskGetReward);
            EventModule.Ins.RemoveEvent(EventId.Season_Task_PrizeStatus_Update, OnTaskPrizeStatusUpdate);
            EventModule.Ins.RemoveEvent(EventId.Season_Level_PrizeStatus_Update, OnLevelPrizeStatusUpdate);
            EventModule.Ins.RemoveEvent(EventId.Season_Buy_Success, OnBuyPermitSuccess);
            EventModule.Ins.RemoveEvent(EventId.Season_Buy_Cfg_Update, OnBuyCfgUpdate);
            EventModule.Ins.RemoveEvent(EventId.Season_Level_Cfg_Update, OnLevelCfgUpdate);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // For each tab, the child object named "HD" is bound to the HD id derived from that
            // tab's data value (1005 or 1006). OnUnRegisterHD releases the same pairs.
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                var hd_norm = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                HDManager.Ins.RegisterHD(HDManager.GetHDID((int)labelToggleGroup.childs[i].data), hd_norm);
            }
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                var hd_norm = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                HDManager.Ins.ReleaseHD(HDManager.GetHDID((int)labelToggleGroup.childs[i].data), hd_norm);
            }
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            var titleRectTrans = component.titleGroup.GetComponent<RectTransform>();
            var view1Rect = component.view1.GetComponent<RectTransform>();
            var view2Rect = component.view2.GetComponent<RectTransform>();

            // Height from view1's anchored y up to the title's top edge. Example: window height
            // 1920, title y -100 and height 100, view1 y -900 gives -100 + 960 + 900 + 50 = 1810.
            var diff = titleRectTrans.anchoredPosition.y + RectTransform.rect.height / 2 - view1Rect.anchoredPosition.y;
            diff += titleRectTrans.rect.height / 2;
            // Both views get the same height and keep their widths, so switching tabs does not
            // change the visible area.
            view1Rect.sizeDelta = new Vector2(view1Rect.sizeDelta.x, diff);
            view2Rect.sizeDelta = new Vector2(view2Rect.sizeDelta.x, diff);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.bigTitle_Txt.text = Lang.Ins.Get("赛季通行证");
            component.topBarTxt1.text = Lang.Ins.Get("等级");
            component.topBarTxt2.text = Lang.Ins.Get("免费奖励");
            component.topBarTxt3.text = Lang.Ins.Get("通行证奖励");
            component.getAll_Txt.text = Lang.Ins.Get("全部领取");
            // Tab 0 is the pass tab and tab 1 the task tab, matching data values 1005 and 1006 set
            // in InitToggle.
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("赛季通行证");
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("使命");
        }

        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            // These values serve both as curSystemId in OnChildSwitch and PrioritySelectInList and
            // as the source of the HD ids.
            labelToggleGroup.childs[0].data = 1005;
            labelToggleGroup.childs[1].data = 1006;
        }

        /// <summary>
        /// Turns on the first tab whose HD node State is true, and falls back to tab 0 when none
        /// is. Example: states [false, true] select tab 1, and [false, false] select tab 0.
        /// </summary>
        private void SelectToggle()
        {
            labelToggleGroup.SetAllTogglesOff();
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                if (HDManager.Ins.GetHDNode(HDManager.GetHDID((int)labelToggleGroup.childs[i].data), false).State)
                {
                    labelToggleGroup.childs[i].isOn = true;
                    break;
                }
                
                if (i == labelToggleGroup.childs.Count - 1)
                {
                    labelToggleGroup.childs[0].isOn = true;
                }
            }
        }
        
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Ignores switch-off callbacks and tabs without data. Re-selecting the current id is
            // also ignored, so the list is not scrolled again.
            if (d == null || !isOn) return;
            if ((int) d == curSystemId) return;
            // curSystemId starts at 0, so the first real selection always passes the check above.
            curSystemId = (int) d;

            component.view1.SetActive(curSystemId == 1005);
            component.view2.SetActive(curSystemId == 1006);
            PrioritySelectInList();
        }

        private void PrioritySelectInList()
        {
            if (curSystemId == 1006)
            {
                // The task tab always scrolls back to the top row.
                loopListTask.MovePanelToItemIndex(0, 0);
            }
            else if (curSystemId == 1005)
            {
                // Sets the item count to MaxLevel before MovePanelToItemIndex, so the target index
                // exists.
                RefreshLevelList();
                int levelIndex = ManagedSingleton<SeasonPermitData>.Ins.GetFirstLevelPrizeCanGet();
                // Jumps to the first claimable level, or to the current level when the result is
                // not positive. Levels are 1-based and rows 0-based: claimable level 5 gives row
                // 4; no claimable level at level 12 gives row 11.
                int toJumpInxex = levelIndex > 0 ? levelIndex : ManagedSingleton<SeasonPermitData>.Ins.Level;
                loopListLevel.MovePanelToItemIndex(toJumpInxex - 1, 0);
            }
        }

        private void RefreshSeasonTimer()
        {
            var remainTime = TimeUtil.GetDateMs(ManagedSingleton<SeasonPermitData>.Ins.EndTime);
            // Once the season end time has passed, the window closes itself instead of showing a
            // negative countdown.
            if (DateTime.Now >= remainTime)
            {
                Close();
                return;
            }

            var dt = remainTime.Subtract(DateTime.Now);
            timerStr.Clear();
            // The day part appears only when at least one day remains, followed by a tab and
            // zero-padded HH:MM:SS. Example: 2 days 3 h 5 min 9 s gives the localized day text,
            // then "\t03:05:09".
            if (dt.Days > 0)
            {
                timerStr.Append(Lang.Ins.Get("{0}天", dt.Days));
            }

            timerStr.Append('\t');
            if (dt.Hours is >= 0 and < 10)
            {
                timerStr.Append("0" + dt.Hours.ToString());
            }
            else
            {
                timerStr.Append(dt.Hours);
            }

            timerStr.Append(':');
            if (dt.Minutes is >= 0 and < 10)
            {
                timerStr.Append("0" + dt.Minutes.ToString());
            }
            else
            {
                timerStr.Append(dt.Minutes);
            }

            timerStr.Append(':');
            if (dt.Seconds is >= 0 and < 10)
            {
                timerStr.Append("0" + dt.Seconds.ToString());
            }
            else
            {
                timerStr.Append(dt.Seconds);
            }

            component.time_Txt.text = timerStr.ToString();
        }

        private void RefreshLevel()
        {
            component.leftLv_Txt.text = ManagedSingleton<SeasonPermitData>.Ins.Level.ToString();
            // The right-hand label shows the next level, capped at MaxLevel. Example: MaxLevel 50
            // and level 49 shows 50; level 48 shows 49.
            var next = ManagedSingleton<SeasonPermitData>.Ins.Level + 1;
            if (next >= ManagedSingleton<SeasonPermitData>.Ins.MaxLevel)
            {
                component.rightLv_Txt.text = ManagedSingleton<SeasonPermitData>.Ins.MaxLevel.ToString();
            }
            else
            {
                component.rightLv_Txt.text = next.ToString();
            }

            // A level change can change which level rows are claimable, so the rows and the
            // get-all counter are refreshed with it.
            RefreshLevelList();
            RefreshGetAll();
        }

        private void RefreshExp()
        {
            // At max level the bar is full, the text reads "MAX" and the next-level group is
            // hidden, because there is no next level to show progress towards.
            if (ManagedSingleton<SeasonPermitData>.Ins.Level == ManagedSingleton<SeasonPermitData>.Ins.MaxLevel)
            {
                component.upgradePro_Txt.text = "MAX";
                component.UpgradeProGroupImageI.GetComponent<ProcessBar>().SetProcess(1f);
            }
            else
            {
                component.upgradePro_Txt.text =
                    $"{ManagedSingleton<SeasonPermitData>.Ins.Exp}/{ManagedSingleton<SeasonPermitData>.Ins.GetNeedExp(ManagedSingleton<SeasonPermitData>.Ins.Level)}";
                // The float cast makes the fill fractional. Example: Exp 30 of 120 needed gives
                // "30/120" and a fill of 0.25.
                component.UpgradeProGroupImageI.GetComponent<ProcessBar>().
                    SetProcess((float)ManagedSingleton<SeasonPermitData>.Ins.Exp / ManagedSingleton<SeasonPermitData>.Ins.GetNeedExp(ManagedSingleton<SeasonPermitData>.Ins.Level));
            }

            component.rightLvGroup.SetActive(ManagedSingleton<SeasonPermitData>.Ins.Level != ManagedSingleton<SeasonPermitData>.Ins.MaxLevel);
        }

        private void RefreshTaskList(bool forceRefresh = false)
        {
            if (forceRefresh)
            {
                LstTaskInfo?.Clear();
                LstTaskInfo = ManagedSingleton<SeasonPermitData>.Ins.GetAllTaskInfo();
                SortTask();
            }
            // SetListItemCount is called only when the count differs. Otherwise only the rows on
            // screen are redrawn with the current LstTaskInfo order.
            if (loopListTask.ItemTotalCount != LstTaskInfo.Count)
            {
                loopListTask.SetListItemCount(LstTaskInfo.Count);
            }
            else
            {
                loopListTask.RefreshAllShownItem();
            }
        }

        private void RefreshLevelList()
        {
            // The level list always has one row per level, so row i shows level i + 1 (see
            // OnGetLevelItemByIndex).
            if (loopListLevel.ItemTotalCount != ManagedSingleton<SeasonPermitData>.Ins.MaxLevel)
            {
                loopListLevel.SetListItemCount(ManagedSingleton<SeasonPermitData>.Ins.MaxLevel);
            }
            else
            {
                loopListLevel.RefreshAllShownItem();
            }
        }

        private void RefreshGetAll()
        {
            var count = ManagedSingleton<SeasonPermitData>.Ins.GetLevelPrizeCanGetCount();
            component.getAllHD_Txt.text = count.ToString();
            // The get-all group is visible only while something is claimable, and the badge shows
            // how many items.
            component.midGroup.SetActive(count > 0);
            if (count > 0)
            {
                if (effect == null)
                {
                    effect = EffectUtils.PlayEffecting(2100044, component.getAll_Btn.transform);
                    effect.SetScale(new Vector3(1.095f,1,1));
                }
            }
            else
            {
                effect?.Release();
                effect = null;
            }
            // midGroup's position depends on whether bottomGroup is active, so it is recomputed
            // after every visibility change.
            RefreshGetAllGroupPos();
        }

        private void RefreshBuyPrizeInfo()
        {
            var buyInfo0 = ManagedSingleton<SeasonPermitData>.Ins.GetBuyInfo(0);
            var buyInfo1 = ManagedSingleton<SeasonPermitData>.Ins.GetBuyInfo(1);
            if (buyInfo0 != null)
            {
                component.buy1Des_Txt.text = buyInfo0.Name;
                // VIP exp is the price times GlobalModule.rmb2VipExp. Example: Rmb 30 at a rate of
                // 10 shows "+300" and "￥30".
                component.add1_Txt.text = "+" + (buyInfo0.Rmb * GlobalModule.rmb2VipExp).ToString();
                component.prize1_Txt.text = "￥" + (buyInfo0.Rmb.ToString());

                if (buyInfo1 == null)
                {
                    // When only one offer exists, its button is moved to x = 0 and keeps its y.
                    // With both offers, each button returns to its prefab position.
                    buy1BtnRect.anchoredPosition = new Vector2(0, buy1BtnPos.y);
                }
                else
                {
                    buy1BtnRect.anchoredPosition = buy1BtnPos;
                }
            }

            if (buyInfo1 != null)
            {
                component.buy2Des_Txt.text = buyInfo1.Name;
                component.add2_Txt.text = "+" + (buyInfo1.Rmb * GlobalModule.rmb2VipExp).ToString();
                component.prize2_Txt.text = "￥" + (buyInfo1.Rmb.ToString());

                if (buyInfo0 == null)
                {
                    buy2BtnRect.anchoredPosition = new Vector2(0, buy2BtnPos.y);
                }
                else
                {
                    buy2BtnRect.anchoredPosition = buy2BtnPos;
                }
            }

            // Hides the whole purchase bar when neither offer exists, which in turn lets
            // RefreshGetAllGroupPos move the get-all group into its place.
            component.bottomGroup.SetActive(buyInfo0 != null || buyInfo1 != null);
            component.buy1_Btn.SetActive(buyInfo0 != null);
            component.buy2_Btn.SetActive(buyInfo1 != null);
            RefreshGetAllGroupPos();
        }

        private void RefreshGetAllGroupPos()
        {
            if (bottomGroupRectTrans.gameObject.activeSelf)
            {
                // With the purchase bar shown, midGroup stays at its prefab spot. Otherwise it
                // takes bottomGroup's position.
                midGroupRectTrans.anchoredPosition = midGroupOriginPos;
            }
            else
            {
                midGroupRectTrans.anchoredPosition = bottomGroupRectTrans.anchoredPosition;
            }
        }

        LoopListViewItem2 OnGetTaskItemByIndex(LoopListView2 listView, int index)
        {
            if (listView == null)
                return null;
            if (index < 0)
                return null;

            // LstTaskInfo only supplies the order and the id. The shown state is fetched fresh
            // from SeasonPermitData by id, and a row is skipped when the data no longer has that
            // id.
            var info = ManagedSingleton<SeasonPermitData>.Ins.GetTaskInfo(LstTaskInfo[index].Id);
            if (info == null)
                return null;

            LoopListViewItem2 item = listView.NewListViewItem("SeasonTaskItem");
            // Pooled items keep their SeasonTaskItem, so a delegate is created only for an item
            // that has none yet.
            if (item.Delegater == null)
            {
                item.Delegater = new SeasonTaskItem(this);
            }

            item.Delegater.SetData(info);

            return item;
        }

        LoopListViewItem2 OnGetLevelItemByIndex(LoopListView2 listView, int index)
        {
            if (listView == null)
                return null;
            if (index < 0)
                return null;

            // Row index i shows level i + 1.
            var info = ManagedSingleton<SeasonPermitData>.Ins.GetLevelInfo(index + 1);
            if (info == null)
                return null;

            LoopListViewItem2 item = listView.NewListViewItem("SeasonRewardItem");
            if (item.Delegater == null)
            {
                item.Delegater = new SeasonRewardItem(this);
            }

            // ItemIndex marks the row's place: 1 for the first row, 3 for the last, 2 otherwise.
            // Example: with MaxLevel 50, row 0 gets 1, row 49 gets 3, and rows 1–48 get 2. With
            // MaxLevel 1, the single row gets 1.
            if (index == 0)
            {
                info.ItemIndex = 1;
            }
            else if (index == ManagedSingleton<SeasonPermitData>.Ins.MaxLevel - 1)
            {
                info.ItemIndex = 3;
            }
            else
            {
                info.ItemIndex = 2;
            }

            item.Delegater.SetData(info);
            return item;
        }

        private void OnTaskProgressUpdate(object d)
        {
            // The payload is a task id. Its row index is its position in LstTaskInfo, so only that
            // row is redrawn and the sort order stays unchanged.
            var id = (int) d;
            var index = LstTaskInfo.FindIndex(i => i.Id == id);
            loopListTask.RefreshItemByItemIndex(index);
        }

        private void OnTaskGetReward(object d)
        {
        }

        private void OnTaskPrizeStatusUpdate(object d)
        {
            // A prize status change can move a task between the unclaimed and claimed groups, so
            // the list is reloaded and re-sorted.
            RefreshTaskList(true);
        }

        private void OnTaskUpdate(object d)
        {
            RefreshTaskList(true);
        }
        
        private void OnLevelPrizeStatusUpdate(object d)
        {
            // A positive payload is a 1-based level whose row alone is redrawn. Any other value
            // redraws every shown row. The get-all counter is updated in both cases.
            var index = (int) d;
            if (index > 0)
            {
                loopListLevel.RefreshItemByItemIndex(index - 1);
            }
            else
            {
                loopListLevel.RefreshAllShownItem();
            }
            
            RefreshGetAll();
        }

        private void OnBuyPermitSuccess(object d)
        {
            // A purchase can affect levels, experience, tasks, claimable prizes and the offers
            // shown, so all of them are refreshed. Tasks keep their cached order.
            RefreshLevel();
            RefreshExp();
            RefreshTaskList();
            RefreshGetAll();
            RefreshBuyPrizeInfo();
        }

        private void OnBuyCfgUpdate(object d)
        {
            RefreshBuyPrizeInfo();
        }

        private void OnLevelCfgUpdate(object d)
        {
            RefreshLevel();
            RefreshExp();
        }

        private void OnClickGetAllLevelPrize()
        {
            // The window updates nothing directly here. Its rows change only through the events
            // watched in OnRegister.
            SeasonPermitRequester.Ins.LivenessLevelPrizeGetAll();
        }

        private void OnClickBuyPermit(int type)
        {
            // type is 0 or 1, the same offer slot the clicked button displays.
            ViewManager.Ins.Open<SeasonBuyView>(UIRootType.PopUI, type, true);
        }

        private void SortTask()
        {
            if (LstTaskInfo == null || LstTaskInfo.Count == 0)
            {
                return;
            }
            // Unclaimed tasks (PrizeStatus false) come before claimed ones, each group in
            // ascending Id. Example: {3 claimed, 1 unclaimed, 2 claimed, 5 unclaimed} sorts to 1,
            // 5, 2, 3.
            LstTaskInfo.Sort((a, b) =>
            {
                if (a.PrizeStatus && b.PrizeStatus)
                {
                    return a.Id - b.Id;
                }
                if (!a.PrizeStatus && !b.PrizeStatus)
                {
                    return a.Id - b.Id;
                }
                if (!a.PrizeStatus && b.PrizeStatus)
                {
                    return -1;
                }
                if (a.PrizeStatus && !b.PrizeStatus)
                {
                    return 1;
                }

                return 0;
            });
        }
    }
}
