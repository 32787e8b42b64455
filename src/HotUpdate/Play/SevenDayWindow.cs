/*
 * Drives the full-screen seven-day task window: it shows one tab per day, the pooled task list for
 * the selected day, a score bar split into reward tiers with a claim button per tier, and a
 * countdown to the end of the event. Task, score and reward state is read from the SevenDayData
 * singleton, and the window redraws when its watched events fire, such as task prize changes,
 * progress changes, score prize claims and the daily reset. OnInited must run before OnShow,
 * because it creates the component wrapper, the list view and labelToggleGroup that every later
 * method uses. OnHide clears the per-second timer that OnShow starts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AOT;
using SuperScrollView;
using Proto;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    /// <summary>
    /// Window class; its members are listed with the overview above.
    /// </summary>
    public class SevenDayWindow : DoWindow
    {
        /// <summary>
        /// Wrapper around the loaded prefab's transform. Every UI node lookup in this class goes
        /// through it.
        /// </summary>
        private SevenDayComponent component;
        private SliderToggleGroupEX labelToggleGroup;
        private LoopListView2 loopListTask;
        /// <summary>
        /// Calendar date seen at the last timer tick, used by RefreshTimer to notice when the day
        /// changes.
        /// </summary>
        private DateTime lastDate;

        /// <summary>
        /// Zero-based day index, matching both the tab index and the day argument passed to the
        /// SevenDayData task queries.
        /// </summary>
        private int selectedDay = 0;  //当前选择哪天

        public SevenDayWindow()
        {
            IsFullScreen = true;
            LoadViewPrefab("SevenDay/SevenDay.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new SevenDayComponent(Transform);

            component.goBack_Btn.OnClickEvent = Close;

            // The list starts with zero items. Rows are built on demand by OnGetTaskItemByIndex
            // and sized later by RefreshTaskList.
            loopListTask = component.taskList.GetComponent<LoopListView2>();
            loopListTask.InitListView(0, OnGetTaskItemByIndex);

            // Bubble child i shows the needScore of GrowingUpScoreAwardDB entry i, so the bubble
            // order must match the config order.
            for (int i = 0; i < component.bubbldGroup.transform.childCount; i++)
            {
                GrowingUpScoreAwardDB config = DB.Get<GrowingUpScoreAwardDB>(i);
                component.bubbldGroup.transform.GetChild(i).GetChild(0).GetComponent<Text>().text = config.needScore.ToString();
            }

            InitToggle();
            // InitToggle runs first so that labelToggleGroup exists before OnShow indexes it with
            // ProrityDay.
            ManagedSingleton<SevenDayData>.Ins.GetProrityDay();
        }

        protected override void Close()
        {
            // Data can be null here; the view is only deregistered from the entrance module when
            // it is set.
            if (ManagedSingleton<EntranceModule>.Ins.Data != null)
            {
                ManagedSingleton<EntranceModule>.Ins.Data.RemoveOpenView(5);
            }

            base.Close();
        }

        protected override void OnShow()
        {
            base.OnShow();
            ManagedSingleton<SevenDayData>.Ins.GetProrityDay();
            ManagedSingleton<SevenDayData>.Ins.RefreshTask();

            // ProrityDay is used directly as a tab index, so it must lie within
            // labelToggleGroup.childs. selectedDay is assigned right after, so RefreshTaskList
            // below always lists tasks for ProrityDay.
            labelToggleGroup.childs[ManagedSingleton<SevenDayData>.Ins.ProrityDay].isOn = true;
            selectedDay = ManagedSingleton<SevenDayData>.Ins.ProrityDay;

            InitScoreRewardGroup();
            RefreshTaskList();
            RefreshScoreProgress();

            // 计时器
            if (ManagedSingleton<SevenDayData>.Ins.OpenDate.Date.AddDays(ManagedSingleton<SevenDayData>.Ins.DAYCOUNT) > DateTime.Now.Date)
            {
                // Reached only while today is before OpenDate plus DAYCOUNT days. With DAYCOUNT 7
                // and an open date D, the countdown shows on D through D+6 and is hidden from D+7.
                // RefreshTimer runs once immediately so the text is filled before the first loop
                // tick.
                lastDate = DateTime.Now.Date;
                RefreshTimer();
                Timer.Loop(1, RefreshTimer);
            }
            else
            {
                // Once the event window has passed, no timer is started and the countdown group
                // stays hidden.
                GameObjectUtil.SetActive(component.timeGroup, false);
            }
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Every tab is turned off on hide, so the next OnShow starts from a neutral toggle
            // state before it selects ProrityDay.
            labelToggleGroup.SetAllTogglesOff();

            Timer.Clear(RefreshTimer);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.MainAreaTopTitle_TxtT.text = Lang.Ins.Get("7天任务");
            component.topTitle_Txt.text = Lang.Ins.Get("使命");
            component.taskTitle_Txt.text = Lang.Ins.Get("阶段任务");
        }

        protected override void OnRegister()
        {
            base.OnRegister();

            EventModule.Ins.WatchEvent(EventId.SevenDay_Task_Prize_Status_Update, OnTaskPrizeStatusUpdate);
            EventModule.Ins.WatchEvent(EventId.SevenDay_Task_Progress_Update, OnTaskProgressUpdate);
            EventModule.Ins.WatchEvent(EventId.SevenDay_Score_Prize_Status_Update, OnScoreProgressUpdate);
            EventModule.Ins.WatchEvent(EventId.DailyReset_Hero, TaskRefash);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();

            EventModule.Ins.RemoveEvent(EventId.SevenDay_Task_Prize_Status_Update, OnTaskPrizeStatusUpdate);
            EventModule.Ins.RemoveEvent(EventId.SevenDay_Task_Progress_Update, OnTaskProgressUpdate);
            EventModule.Ins.RemoveEvent(EventId.SevenDay_Score_Prize_Status_Update, OnScoreProgressUpdate);
            EventModule.Ins.RemoveEvent(EventId.DailyReset_Hero, TaskRefash);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();

            //积分奖励HD
            GameObject scoreGo;
            for (int i = 0; i < component.rewardGroup.transform.childCount; i++)
            {
                scoreGo = component.rewardGroup.transform.GetChild(i).Find("HD").gameObject;
                // Reward tier i uses the second key i + 100, while tab i below uses i, so tier and
                // tab red dots cannot collide as long as there are fewer than 100 tabs.
                // OnUnRegisterHD must release with the same keys.
                HDManager.Ins.RegisterHD(HDManager.GetHDID(5, i + 100), scoreGo);
            }
            //标签HD
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                scoreGo = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                HDManager.Ins.RegisterHD(HDManager.GetHDID(5, i), scoreGo);
            }
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            //反注册积分奖励红点
            GameObject scoreGo;
            for (int i = 0; i < component.rewardGroup.transform.childCount; i++)
            {
                scoreGo = component.rewardGroup.transform.GetChild(i).Find("HD").gameObject;
                HDManager.Ins.ReleaseHD(HDManager.GetHDID(5, i + 100), scoreGo);
            }
            //反注册标签红点
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                scoreGo = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                HDManager.Ins.ReleaseHD(HDManager.GetHDID(5, i), scoreGo);
            }
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        /// <summary>
        /// toggle标签
        /// </summary>
        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;

            // Tab labels are numbered from 1 (1天, 2天, …) while the indexes stay zero-based.
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                labelToggleGroup.childs[i].transform.Find("Txt").GetComponent<Text>().text = (i + 1).ToString() + "天";
            }
        }

        /// <summary>
        /// 标签点击
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isOn"></param>
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Switching a tab off, or picking the day that is already selected, does nothing. This
            // avoids a second list refresh when a tab fires for the current day.
            if (!isOn) return;
            if (selectedDay == index) return;
            selectedDay = index;
            ManagedSingleton<SevenDayData>.Ins.RefreshTask();
            RefreshTaskList();
        }

        /// <summary>
        /// 初始积分奖励
        /// </summary>
        private void InitScoreRewardGroup()
        {
            // Tier i uses reward node i, and i is also passed to the score prize queries as the
            // tier index.
            for (int i = 0; i < component.rewardGroup.transform.childCount; i++)
            {
                int id = 0;
                int day = i;
                BigInt count;

                Transform scoreRewardNode = component.rewardGroup.transform.GetChild(day);
                //商品icon
                S3Button s3Btn = scoreRewardNode.Find("Bg_Btn").GetComponent<S3Button>();
                // The handlers are attached once; on later shows a bound button only has its
                // state refreshed, so icons and counts below are not loaded again.
                if (s3Btn.OnClickEvent != null)
                {
                    RefreshScoreRewardStatus(day);
                    continue;
                }
                // The lambda captures the local variables day and id rather than their current
                // values. The out assignment on the next line is therefore what the click handler
                // sees: each click sends the tier's own day and reward item id.
                s3Btn.OnClickEvent = () => OnClickGetScoreReward(day, id);
                // The reward id and count are fetched only on the first binding. The item text,
                // icon and quality frame below are then loaded once for each node.
                ManagedSingleton<SevenDayData>.Ins.GetScorePrizeIdAndCount(i, out id, out count);
                ItemBaseDB itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(id);
                scoreRewardNode.Find("Num_Txt").GetComponent<Text>().text = ManagedSingleton<BagData>.Ins.GetItemValueStr(id, count);
                LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, scoreRewardNode.Find("Icon").GetComponent<Image>());
                LoadTex2d("AtLoad/SevenDay/" + GetQuaSquareImg(itemDB.quality), scoreRewardNode.Find("Bg_Btn").GetComponent<Image>());

                RefreshScoreRewardStatus(day);
            }
        }

        /// <summary>
        /// 根据品质取对应的方块图 SevenDayFrame(image)
        /// </summary>
        /// <param name="qua"></param>
        /// <returns></returns>
        string GetQuaSquareImg(int qua)
        {
            // Qualities 1 to 5 each select their own frame file. Any other value, including 0 or
            // anything above 5, keeps this default.
            string quaStr = "framebg_qtrw_bai.png";
            switch (qua)
            {
                case 1:
                    quaStr = "framebg_qtrw_lv.png";
                    break;
                case 2:
                    quaStr = "framebg_qtrw_lan.png";
                    break;
                case 3:
                    quaStr = "framebg_qtrw_zi.png";
                    break;
                case 4:
                    quaStr = "framebg_qtrw_cheng.png";
                    break;
                case 5:
                    quaStr = "framebg_qtrw_hong.png";
                    break;
                default:
                    break;
            }
            return quaStr;
        }

        /// <summary>
        ///刷新计时器
        /// </summary>
        void RefreshTimer()
        {
            //超出7天，关闭
            if (DateTime.Now.Date.Subtract(ManagedSingleton<SevenDayData>.Ins.OpenDate.Date).TotalDays >= ManagedSingleton<SevenDayData>.Ins.DAYCOUNT)
            {
                // This mirrors the check in OnShow. Once DAYCOUNT whole days have passed since the
                // open date, the countdown hides and the loop stops itself.
                GameObjectUtil.SetActive(component.timeGroup, false);
                Timer.Clear(RefreshTimer);
                return;
            }

            //跨天刷新当前天数标签
            if (lastDate.Date != DateTime.Now.Date)
            {
                // Days since the open date give today's zero-based tab. For example, opening on
                // Monday and ticking on Wednesday gives 2, so the list reloads only if tab 2 is
                // showing, letting tasks that unlock today appear.
                if (selectedDay == DateTime.Now.Date.Subtract(ManagedSingleton<SevenDayData>.Ins.OpenDate.Date).TotalDays)
                {
                    RefreshTaskList();
                }
                lastDate = DateTime.Now.Date;
            }

            // A negative remaining time closes the window. Otherwise the value is divided by 1000,
            // treating it as milliseconds, and the whole seconds are formatted with a day part.
            var endTime = ManagedSingleton<SevenDayData>.Ins.GetEndTime();
            if (endTime < 0)
            {
                Close();
            }
            else
            {
                component.time_Txt.text = TimeUtil.TransTimeSecondIntToStringHasDay(endTime / 1000);
            }
        }

        /// <summary>
        /// 刷新积分奖励状态
        /// </summary> 
        void RefreshScoreRewardStatus(int day)
        {
            // The Mask and the Arrow both follow the same GetScorePrizeStatus flag for the tier,
            // so they are always shown or hidden together.
            Transform scoreRewardNode = component.rewardGroup.transform.GetChild(day);
            // 领取按钮上的领取图标
            GameObjectUtil.SetActive(scoreRewardNode.Find("Mask"), ManagedSingleton<SevenDayData>.Ins.GetScorePrizeStatus(day));
            // 可领取的时候，图片有个上下的特效
            GameObjectUtil.SetActive(scoreRewardNode.Find("Arrow"), ManagedSingleton<SevenDayData>.Ins.GetScorePrizeStatus(day));
        }

        /// <summary>
        /// 刷新积分进度显示
        /// </summary>
        void RefreshScoreProgress()
        {
            // Total score text, in the form current/total.
            component.topNum_Txt.text = string.Format("{0}/{1}", ManagedSingleton<SevenDayData>.Ins.CurScore, ManagedSingleton<SevenDayData>.Ins.TotalScore);

            // 刷新显示进度
            for (int i = 0; i < component.progress.transform.childCount; i++)
            {
                // Progress segment i covers the range from tier i-1's needScore to tier i's
                // needScore. Segment 0 starts at zero, which is why lastCfg is null there.
                GrowingUpScoreAwardDB curCfg = DB.Get<GrowingUpScoreAwardDB>(i);
                GrowingUpScoreAwardDB lastCfg = i > 0 ? DB.Get<GrowingUpScoreAwardDB>(i - 1) : null;
                Image img = component.progress.transform.GetChild(i).GetComponent<Image>();

                // 第一级特殊处理，直接走判断
                if (i == 0)
                {
                    // Segment 0 is a plain ratio with no upper check; Image.fillAmount clamps the
                    // value to 0..1. With thresholds 100 and 250, a score of 180 gives 1.8, which
                    // shows as full.
                    img.fillAmount = (float)ManagedSingleton<SevenDayData>.Ins.CurScore / curCfg.needScore;
                }
                // 当前积分大于上一级积分，小于下一级积分
                else if (ManagedSingleton<SevenDayData>.Ins.CurScore < curCfg.needScore && ManagedSingleton<SevenDayData>.Ins.CurScore > lastCfg.needScore)
                {
                    // Partial fill inside the segment. Continuing the example, a score of 180 in
                    // segment 1 gives (180-100)/(250-100) ≈ 0.53. A score exactly equal to the
                    // previous threshold fails the strict > test and falls through to an empty
                    // segment.
                    img.fillAmount = (float)(ManagedSingleton<SevenDayData>.Ins.CurScore - lastCfg.needScore) / (curCfg.needScore - lastCfg.needScore);
                }
                // 当前积分大于等于这一级积分，直接满显示
                else if (ManagedSingleton<SevenDayData>.Ins.CurScore >= curCfg.needScore)
                {
                    img.fillAmount = 1f;
                }
                else
                {
                    img.fillAmount = 0f;
                }
            }
        }

        /// <summary>
        /// 刷新任务列表
        /// </summary>
        void RefreshTaskList()
        {
            int count = ManagedSingleton<SevenDayData>.Ins.GetTaskCount(selectedDay);

            // A change in the day's task count resizes the list. Otherwise the visible rows are
            // rebound in place and the view scrolls back to the first item.
            if (count != loopListTask.ItemTotalCount)
            {
                loopListTask.SetListItemCount(count, true);
            }
            else
            {
                loopListTask.RefreshAllShownItem();
                loopListTask.MovePanelToItemIndex(0, 0);
            }
        }

        #region 事件

        /// <summary>
        /// 获取任务对应的item
        /// </summary>
        LoopListViewItem2 OnGetTaskItemByIndex(LoopListView2 listView, int index)
        {
            // Returning null tells the list that no item exists at this index, which also covers
            // an index past the end of the day's tasks.
            if (listView == null || index < 0)
                return null;

            SevenDayTaskInfo taskInfo = ManagedSingleton<SevenDayData>.Ins.GetDayTask(selectedDay, index);
            if (taskInfo == null)
                return null;

            // Items come from the list's pool by prefab name. A SevenTaskItem binder is created
            // only for a fresh item and is reused when the item is recycled.
            LoopListViewItem2 item = listView.NewListViewItem("SevenTaskItem");
            if (item.Delegater == null)
            {
                item.Delegater = new SevenTaskItem(this);
            }
            item.Delegater.SetData(taskInfo);
            return item;
        }

        void TaskRefash()
        {
            // 重新请求
            BaseRequester<SevenDayRequester>.Ins.GetInfo();

            // Local views are redrawn right away from the data already held, without waiting for
            // the reply. The selectedDay argument is ignored by both handlers.
            OnTaskPrizeStatusUpdate(selectedDay);
            OnTaskProgressUpdate(selectedDay);
        }

        /// <summary>
        /// 任务状态刷新
        /// </summary>
        /// <param name="d"></param>
        void OnTaskPrizeStatusUpdate(object d)
        {
            // Task data is recomputed before the progress bar and list read it.
            ManagedSingleton<SevenDayData>.Ins.RefreshTask();
            RefreshScoreProgress();
            RefreshTaskList();
        }

        /// <summary>
        /// 任务进度刷新
        /// </summary>
        /// <param name="d"></param>
        void OnTaskProgressUpdate(object d)
        {
            // Only the visible rows are rebound; the item count and scroll position stay as they
            // are.
            loopListTask.RefreshAllShownItem();
        }

        void RefareshAllTask(object d)
        {
            loopListTask.RefreshAllShownItem();
        }
        /// <summary>
        /// 积分奖励状态刷新
        /// </summary>
        /// <param name="d"></param>
        void OnScoreProgressUpdate(object d)
        {
            //播放动效
            int day = (int)d;
            // The event payload is unboxed as an int tier index, and it must match a child of
            // rewardGroup.
            Transform trans = component.rewardGroup.transform.GetChild(day);
            Vector3 startPos = trans.Find("Bg_Btn").transform.position;
            int id;
            BigInt count;
            ManagedSingleton<SevenDayData>.Ins.GetScorePrizeIdAndCount(day, out id, out count);
            // The reward flies from the claim button's world position, using the tier's item id
            // and count. The claim effect then plays on the same button, and the Mask and Arrow
            // are refreshed last.
            RewardFlyEffectMgr.Ins.PlayEffect(id, startPos, default(Vector2), count.ToInt(), Transform, FlyTargetType.None);
            //播放领取特效
            EffectUtils.PlayEffect(2100003, trans.Find("Bg_Btn").transform, Vector3.zero);
            RefreshScoreRewardStatus(day);
        }

        /// <summary>
        /// 点击领取积分奖励
        /// </summary>
        /// <param name="day"></param>
        void OnClickGetScoreReward(int day, int id)
        {

            // The prize request is sent, and the popup check runs immediately with the current
            // local state. It does not wait for a server reply.
            BaseRequester<SevenDayRequester>.Ins.GetScorePrize(day);
            OnBtnGet(day, id);
        }

        /// <summary>
        /// 领取积分时弹出道具提示
        /// </summary>
        /// <param name="day"></param>
        public void OnBtnGet(int day, int id)
        {
            // The day argument indexes the score tier config, the same index used by the reward
            // nodes.
            GrowingUpScoreAwardDB cfg = DB.Get<GrowingUpScoreAwardDB>(day);

            // 积分已达到且奖励状态为否时不弹窗
            if (cfg.needScore <= ManagedSingleton<SevenDayData>.Ins.CurScore && ManagedSingleton<SevenDayData>.Ins.GetScorePrizeStatus(day) == false 
                && ManagedSingleton<SevenDayData>.Ins.CurScore >= cfg.needScore)
            {
                // No popup when the tier's needScore is reached and GetScorePrizeStatus is false.
                // In every other case, whether the score is below the threshold or the status is
                // true, the item details popup opens for id.
                return;
            }

            // 其余情况，打开封装好的道具弹窗
            TipsUtils.OpenCommonItemPop(id);
        }

        #endregion
    }

}
