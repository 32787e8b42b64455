/*
 * Runs the full-screen festive task window, which has three parts. A left list of day cells
 * (FestiveDayItem) is fed by GetTaskDay. A right task list is built on demand by
 * OnGetTaskItemByIndex for selectedDay. A row of score reward bubbles has progress segments and
 * left/right prize pop-ups. selectedDay is the shared state: day cells read it to highlight
 * themselves, and the task list reads it to choose tasks. OnInited wires controls once, OnShow and
 * the Festive_Get_Data event run HotUpdata to redraw everything, and the other events refresh only
 * the affected part from the FestiveTaskData singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using SuperScrollView;


namespace HotUpdate.Play
{
    public class FestiveTaskWindow : DoWindow
    {
        /// <summary>
        /// Pools of prize cells for the left and right pop-ups. DrawPrize reuses them and only ever
        /// appends, so they grow to the largest prize list shown.
        /// </summary>
        public List<FestivePropItem> LeftcellItemList = new List<FestivePropItem>();
        public List<FestivePropItem> RightcellItemList = new List<FestivePropItem>();

        public FestiveTaskWindow()
        {
            IsFullScreen = true;
            LoadViewPrefab("FestiveTask/FestiveTask.prefab");
        }
        private FestiveTaskComponent component;
        /// <summary>
        /// Template cloned by DrawPrize for new prize cells. OnInited takes it from the
        /// FestivePropItem child of leftPopContentI, so the right pop-up is filled with clones of
        /// the left one's template.
        /// </summary>
        public GameObject cellItemPre;

        //左边显示固定天数子按钮列表
        private LoopScrollCellList daylist;

        //右边任务列表
        private LoopListView2 loopListTask;

        //选中的天数
        public int selectedDay = 0;
        /// <summary>
        /// Runs once per window instance. The task list starts with 0 items, and RefreshTaskList
        /// later sets the real count. The day list gets a factory that builds one FestiveDayItem
        /// per cell, each pointing back at this window.
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new FestiveTaskComponent(Transform);
            component.goBack_Btn.OnClickEvent = Close;
            loopListTask = component.taskList.GetComponent<LoopListView2>();
            loopListTask.InitListView(0, OnGetTaskItemByIndex);
            cellItemPre = component.leftPopContentI.transform.Find("FestivePropItem").gameObject;

            daylist = component.cellGroup.GetComponent<LoopScrollCellList>();
            daylist.SetItemLogicDelegate(() =>
            {
                return new FestiveDayItem(this);
            });

            for (int i = 0; i < component.bubbldGroup.transform.childCount; i++)
            {
                // Copy the index so each lambda captures its own value. A for-loop variable is
                // shared by all closures, so without this copy every bubble would call BuBtn with
                // childCount.
                int idx = i;
                component.bubbldGroup.transform.GetChild(i).GetComponent<S3Button>().OnClickEvent = (() => BuBtn(idx));
            }
            ManagedSingleton<FestiveTaskData>.Ins.GetProrityDay();
        }

        /// <summary>
        /// Removes entry 129 from the entrance module's open views only when that data exists, then
        /// closes normally.
        /// </summary>
        protected override void Close()
        {
            if (ManagedSingleton<EntranceModule>.Ins.Data != null)
            {
                ManagedSingleton<EntranceModule>.Ins.Data.RemoveOpenView(129);
            }
            base.Close();
        }

        protected override void OnShow()
        {
            base.OnShow();
            HotUpdata();
        }
        /// <summary>
        /// Resets the whole window. Both pop-ups are hidden, ProrityDay is recomputed and tasks are
        /// refreshed before selectedDay is read from ProrityDay, so the day list scroll and the
        /// task list use the fresh day. Because Festive_Get_Data also calls this, new data moves
        /// the selection back to ProrityDay.
        /// </summary>
        public void HotUpdata()
        {
            GameObjectUtil.SetActive(component.leftPop, false);
            GameObjectUtil.SetActive(component.rightPop, false);
            //初始化界面
            DrawBg();
            ManagedSingleton<FestiveTaskData>.Ins.GetProrityDay();
            ManagedSingleton<FestiveTaskData>.Ins.RefreshTask();

            selectedDay = ManagedSingleton<FestiveTaskData>.Ins.ProrityDay;

            RefreshDayList();
            InitScoreRewardGroup();
            RefreshTaskList();
            RefreshScoreProgress();

            // The countdown runs only while the local date is before OpenDate plus the number of
            // task days. For 7 days starting on date D, it runs through D+6 and is hidden from D+7
            // on.
            if (DateTime.Now.Date < ManagedSingleton<FestiveTaskData>.Ins.OpenDate.AddDays(ManagedSingleton<FestiveTaskData>.Ins.GetTaskDay().Count).Date)
            {
                lastDate = DateTime.Now.Date;
                RefreshTimer();
                // A one-second repeating timer. OnHide clears it, and RefreshTimer clears it
                // itself once server time passes EndTime.
                Timer.Loop(1.0f, RefreshTimer);
            }
            else
            {
                GameObjectUtil.SetActive(component.timetxt, false);
            }
        }
        protected override void OnHide()
        {
            base.OnHide();
            // Stops the countdown, since the timer keeps calling back into this window otherwise.
            Timer.Clear(RefreshTimer);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.txt1.text = Lang.Ins.Get("完成节日任务");
            component.txt2.text = Lang.Ins.Get("天天领取");
            component.txt3.text = Lang.Ins.Get("海量资源");
        }

        #region 监听
        /// <summary>
        /// Prize status updates refresh score progress and tasks, progress updates rebind the shown
        /// task rows, score prize updates play the claim effect, fresh data redraws everything, and
        /// the daily reset re-requests info.
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Festive_Task_Prize_Status_Update, OnTaskPrizeStatusUpdate);
            EventModule.Ins.WatchEvent(EventId.Festive_Task_Progress_Update, OnTaskProgressUpdate);
            EventModule.Ins.WatchEvent(EventId.Festive_Score_Prize_Status_Update, OnScoreProgressUpdate);
            EventModule.Ins.WatchEvent(EventId.Festive_Get_Data, HotUpdata);
            EventModule.Ins.WatchEvent(EventId.DailyReset_Hero, TaskRefash);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Festive_Task_Prize_Status_Update, OnTaskPrizeStatusUpdate);
            EventModule.Ins.RemoveEvent(EventId.Festive_Task_Progress_Update, OnTaskProgressUpdate);
            EventModule.Ins.RemoveEvent(EventId.Festive_Score_Prize_Status_Update, OnScoreProgressUpdate);
            EventModule.Ins.RemoveEvent(EventId.Festive_Get_Data, HotUpdata);
            EventModule.Ins.RemoveEvent(EventId.DailyReset_Hero, TaskRefash);
        }
        /// <summary>
        /// Every bubble child needs a child named HD, or Find returns null and reading gameObject
        /// throws. Ids are built from 129 and index+100, so bubble 0 uses 100 and bubble 1 uses
        /// 101, which keeps them apart from the per-day ids that the day cells build from small day
        /// indices.
        /// </summary>
        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            for (int i = 0; i < component.bubbldGroup.transform.childCount; i++)
            {
                var hd = component.bubbldGroup.transform.GetChild(i).Find("HD").gameObject;
                HDManager.Ins.RegisterHD(HDManager.GetHDID(129L, (long)i + 100), hd);
            }
        }

        /// <summary>
        /// Must release exactly the ids and objects registered in OnRegisterHD, so both loops walk
        /// the same bubbles with the same id formula.
        /// </summary>
        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            for (int i = 0; i < component.bubbldGroup.transform.childCount; i++)
            {
                var hd = component.bubbldGroup.transform.GetChild(i).Find("HD").gameObject;
                HDManager.Ins.ReleaseHD(HDManager.GetHDID(129L, (long)i + 100), hd);
            }
        }
        #endregion

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
        private void InitToggle()
        {

        }
        /// <summary>
        /// Clicking the already selected day does nothing. Otherwise the task data and task list
        /// are refreshed for the new day, and every day cell is refreshed so the highlight moves.
        /// </summary>
        public void OnChildSwitch(int index)
        {
            if (selectedDay == index)
            {
                return;
            }
            selectedDay = index;
            ManagedSingleton<FestiveTaskData>.Ins.RefreshTask();
            RefreshTaskList();
            daylist.RefreshAllItem();
        }
        /// <summary>
        /// 初始化天数分数奖励
        /// </summary>
        private void InitScoreRewardGroup()
        {
            for (int i = 0; i < component.bubbldGroup.transform.childCount; i++)
            {
                int idx = i;
                var scoreInfo = ManagedSingleton<FestiveTaskData>.Ins.GetScoreInfo(i);
                component.bubbldGroup.transform.GetChild(i).GetChild(1).GetComponent<Text>().text = scoreInfo.needScore.ToString();
                RefreshScoreRewardStatus(idx);
            }
        }
        /// <summary>
        /// Scrolls so that selectedDay is aligned at the top of the day list.
        /// </summary>
        private void RefreshDayList()
        {
            daylist.SetDataList(ManagedSingleton<FestiveTaskData>.Ins.GetTaskDay());
            daylist.MoveToCell(selectedDay, Alignment.Top);
        }
        /// <summary>
        /// Local date seen on the previous timer tick, used by RefreshTimer to notice that midnight
        /// has passed.
        /// </summary>
        DateTime lastDate;
        /// <summary>
        /// Maps quality 1 to 5 onto frame image names. Any other value, including 0 or negative,
        /// falls back to the first name.
        /// </summary>
        private string GetQuaSquareImg(int qua)
        {
            string quaImg = "framebg_qtrw_bai.png";
            switch (qua)
            {
                case 1:
                    quaImg = "framebg_qtrw_lv.png";
                    break;
                case 2:
                    quaImg = "framebg_qtrw_lan.png";
                    break;
                case 3:
                    quaImg = "framebg_qtrw_zi.png";
                    break;
                case 4:
                    quaImg = "framebg_qtrw_cheng.png";
                    break;
                case 5:
                    quaImg = "framebg_qtrw_hong.png";
                    break;
            }

            return quaImg;
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        private void RefreshTimer()
        {
            // Past EndTime the countdown hides itself and removes its own timer, so nothing below
            // runs again.
            if (ServerTime.Ins.Time > ManagedSingleton<FestiveTaskData>.Ins.EndTime)
            {
                GameObjectUtil.SetActive(component.timetxt, false);
                Timer.Clear(RefreshTimer);
                return;
            }
            // On the first tick of a new local day, the task list is reloaded if the selected day
            // is the one that just became today. For example, with OpenDate D and selectedDay 3, a
            // tick just after midnight into D+3 triggers the reload.
            if (lastDate.Date != DateTime.Now.Date && selectedDay == (DateTime.Now.Date - ManagedSingleton<FestiveTaskData>.Ins.OpenDate.Date).TotalDays)
            {
                RefreshTaskList();
            }
            lastDate = DateTime.Now.Date;
            // The remaining time is EndTime minus server time, divided by 1000 to get whole
            // seconds for the formatter.
            component.timetxt.text = TimeUtil.TransTimeSecondIntToStringHasDay((ManagedSingleton<FestiveTaskData>.Ins.EndTime - ServerTime.Ins.Time) / 1000, false);
        }
        /// <summary>
        /// 设置分数奖励图片
        /// </summary>
        private void RefreshScoreRewardStatus(int day)
        {
            var item = component.bubbldGroup.transform.GetChild(day);
            var bgimgName = "icon_jrrw_2.png";
            string die = "icon_jrrw_3.png";
            if (ManagedSingleton<FestiveTaskData>.Ins.GetScorePrizeStatus(day))
            {
                LoadTex2d(UIAssetDefine.AtLoadFestiveTask + bgimgName, item.GetComponent<Image>());
            }
            else
            {
                LoadTex2d(UIAssetDefine.AtLoadFestiveTask + die, item.GetComponent<Image>() );
            }
        }

        /// <summary>
        /// 刷新分数进度
        /// </summary>
        private void RefreshScoreProgress()
        {
            for (int i = 0; i < component.progress.transform.childCount; i++)
            {
                //下一个区间的数据
                var nexScoreInfo = ManagedSingleton<FestiveTaskData>.Ins.GetScoreInfo(i + 1);
                //当前区间的数据
                var curScoreInfo = ManagedSingleton<FestiveTaskData>.Ins.GetScoreInfo(i);
                var img = component.progress.transform.GetChild(i).GetComponent<Image>();
                if (i == 0)
                {
                    // Only segment 0 lacks an upper bound check, so a score past its upper
                    // threshold yields a ratio above 1 instead of the explicit 1 used by later
                    // segments.
                    if (ManagedSingleton<FestiveTaskData>.Ins.CurScore > curScoreInfo.needScore)
                    {
                        img.fillAmount = (float)(ManagedSingleton<FestiveTaskData>.Ins.CurScore - curScoreInfo.needScore) / (nexScoreInfo.needScore - curScoreInfo.needScore);
                    }
                    else
                    {
                        img.fillAmount = 0;
                    }
                }
                else
                {
                    if (ManagedSingleton<FestiveTaskData>.Ins.CurScore < nexScoreInfo.needScore && ManagedSingleton<FestiveTaskData>.Ins.CurScore > curScoreInfo.needScore)
                    {
                        img.fillAmount = (float)(ManagedSingleton<FestiveTaskData>.Ins.CurScore - curScoreInfo.needScore) / (nexScoreInfo.needScore - curScoreInfo.needScore);
                    }
                    else if (ManagedSingleton<FestiveTaskData>.Ins.CurScore >= nexScoreInfo.needScore)
                    {
                        img.fillAmount = 1;
                    }
                    else
                    {
                        img.fillAmount = 0;
                    }
                }
            }
        }

        /// <summary>
        /// 刷新任务列表
        /// </summary>
        private void RefreshTaskList()
        {
            var count = ManagedSingleton<FestiveTaskData>.Ins.GetTaskCount(selectedDay);
            if (count != loopListTask.ItemTotalCount)
            {
                loopListTask.SetListItemCount(count,true);
            }
            else
            {
                loopListTask.RefreshAllShownItem();
                loopListTask.MovePanelToItemIndex(0, 0);
            }
        }
        /// <summary>
        /// Callback that the task list calls for each visible index. It returns null for a bad
        /// index or for an index with no task on selectedDay. Pooled items from the FestiveTaskItem
        /// prefab get a FestiveTaskItem delegate once, and SetData rebinds that delegate on every
        /// call.
        /// </summary>
        private LoopListViewItem2 OnGetTaskItemByIndex(LoopListView2 listView, int index)
        {
            if (listView == null || index < 0)
            {
                return null;
            }
            FestiveTaskInfo taskinfo = ManagedSingleton<FestiveTaskData>.Ins.GetDayTask(selectedDay, index);
            if (taskinfo == null)
            {
                return null;
            }
            
            var item = listView.NewListViewItem("FestiveTaskItem");
            if (item.Delegater == null)
            {
                item.Delegater = new FestiveTaskItem(this);
            }
            item.Delegater.SetData(taskinfo);
            return item;
        }
        /// <summary>
        /// Requests fresh info, then runs the same refreshes as a prize update and a progress
        /// update. The selectedDay argument is ignored by both handlers.
        /// </summary>
        private void TaskRefash()
        {
            BaseRequester<FestiveTaskRequester>.Ins.GetInfo();
            //刷新活动天数
            OnTaskPrizeStatusUpdate(selectedDay);
            //刷新进度(非当日的时候改变并没有推送会收到)
            OnTaskProgressUpdate(selectedDay);
        }

        /// <summary>
        /// 任务奖励状态更新
        /// </summary>
        /// <param name="d"></param>
        private void OnTaskPrizeStatusUpdate(object d)
        {
            ManagedSingleton<FestiveTaskData>.Ins.RefreshTask();
            //刷新积分进度条
            RefreshScoreProgress();
            //刷新任务界面
            RefreshTaskList();
        }

        /// <summary>
        /// 刷新任务进度
        /// </summary>
        /// <param name="d"></param>
        private void OnTaskProgressUpdate(object d)
        {
            loopListTask.RefreshAllShownItem();
        }
        private void RefareshAllTask(object d) { loopListTask.RefreshAllShownItem(); }
        /// <summary>
        /// 积分进度条更新
        /// </summary>
        /// <param name="d"></param>
        private void OnScoreProgressUpdate(object d)
        {
            var _day = (int)d;
            var scoreRewardImg = component.bubbldGroup.transform.GetChild(_day);
            var worldpos = scoreRewardImg.transform.position;
            ManagedSingleton<FestiveTaskData>.Ins.GetScorePrizeIdAndCount(_day, out int id, out BigInt count);
            Singleton<RewardFlyEffectMgr>.Ins.PlayEffect(id, worldpos, default(Vector2), count.ToInt(), Transform, FlyTargetType.None);
            //播放特效
            EffectUtils.PlayEffect(2100008, scoreRewardImg.transform, UnityEngine.Vector3.zero);
            RefreshScoreRewardStatus(_day);
        }
        /// <summary>
        /// Sends the claim request, then goes through OnBtnGet, which opens the item pop-up unless
        /// the prize is still claimable.
        /// </summary>
        private void OnClickGetScoreReward(int day, int id)
        {
            BaseRequester<FestiveTaskRequester>.Ins.GetScorePrize(ManagedSingleton<FestiveTaskData>.Ins.id, day);
            OnBtnGet(day, id);
        }
        /// <summary>
        /// Reads the score award row keyed by day. If the score has reached needScore and the prize
        /// is not yet claimed, nothing is shown. In every other case, the common pop-up for item id
        /// opens.
        /// </summary>
        public void OnBtnGet(int day, int id)
        {
            GrowingUpScoreAwardDB _db = DB.Get<GrowingUpScoreAwardDB>(day);
            if ((_db.needScore <= ManagedSingleton<FestiveTaskData>.Ins.CurScore && !ManagedSingleton<FestiveTaskData>.Ins.GetScorePrizeStatus(day) && ManagedSingleton<FestiveTaskData>.Ins.CurScore >= _db.needScore))
            {
                return;
            }
            TipsUtils.OpenCommonItemPop(id);


        }
        /// <summary>
        /// Closes both pop-ups first. A bubble whose prize is claimable sends the claim request
        /// instead of opening a preview. Otherwise bubbles 0 to 2 open the left pop-up and later
        /// ones open the right pop-up. The pop-up moves to the bubble's x position and keeps its
        /// own y and z.
        /// </summary>
        private void BuBtn(int i)
        {
            GameObjectUtil.SetActive(component.leftPop, false);
            GameObjectUtil.SetActive(component.rightPop, false);

            if (ManagedSingleton<FestiveTaskData>.Ins.GetScoreInfo(i).needScore <= ManagedSingleton<FestiveTaskData>.Ins.CurScore && !ManagedSingleton<FestiveTaskData>.Ins.GetScorePrizeStatus(i))
            {
                BaseRequester<FestiveTaskRequester>.Ins.GetScorePrize(ManagedSingleton<FestiveTaskData>.Ins.id, i);
                return;
            }
            if (i < 3)
            {
                GameObjectUtil.SetActive(component.leftPop, true);
                List<CommonItemData> list = CommonUtil.GetPrizeItemData(ManagedSingleton<FestiveTaskData>.Ins.GetScoreInfo(i).Prize);
                List<ItemEntity> lsit = new List<ItemEntity>();
                foreach (var now in list)
                {
                    // The prize count is narrowed to int for ItemEntity.
                    int _num = (int)now.GetNum();
                    ItemEntity iTEntity = new ItemEntity(now.Id, _num);
                    lsit.Add(iTEntity);
                }
                DrawPrize(component.leftPopContentI.transform, LeftcellItemList, lsit);
                component.leftPop.transform.position = new UnityEngine.Vector3(component.bubbldGroup.transform.GetChild(i).position.x, component.leftPop.transform.position.y, component.leftPop.transform.position.z);
            }
            else
            {
                GameObjectUtil.SetActive(component.rightPop, true);
                List<CommonItemData> _list = CommonUtil.GetPrizeItemData(ManagedSingleton<FestiveTaskData>.Ins.GetScoreInfo(i).Prize);
                {
                    List<ItemEntity> lsit = new List<ItemEntity>();
                    foreach (var now in _list)
                    {
                        int _num = (int)now.GetNum();
                        ItemEntity iTEntity = new ItemEntity(now.Id, _num);
                        lsit.Add(iTEntity);
                    }
                    DrawPrize(component.rightPopContentI.transform, RightcellItemList, lsit);
                    component.rightPop.transform.position = new UnityEngine.Vector3(component.bubbldGroup.transform.GetChild(i).position.x, component.rightPop.transform.position.y, component.rightPop.transform.position.z);
                }
            }
        }
        /// <summary>
        /// Hides every pooled cell, then shows one cell per entity, cloning cellItemPre into
        /// content only when the pool runs short. With 4 pooled cells and 2 entities, cells 0 and 1
        /// show and 2 and 3 stay hidden. With 1 pooled cell and 3 entities, 2 cells are created.
        /// </summary>
        public void DrawPrize(Transform content, List<FestivePropItem> bagProps, List<ItemEntity> ls)
        {
            for (int i = 0; i < bagProps.Count; i++)
            {
                GameObjectUtil.SetActive(bagProps[i].component.mTransform.gameObject, false);
            }
            for (int i = 0; i < ls.Count; i++)
            {
                if (bagProps.Count <= i)
                {
                    GameObject _cellItem = GameObject.Instantiate(cellItemPre, content.transform);
                    var item = new FestivePropItem(this);
                    item.Initialize(_cellItem.transform);
                    bagProps.Add(item);
                }
                GameObjectUtil.SetActive(bagProps[i].component.mTransform.gameObject, true);
                bagProps[i].SetData(ls[i]);
            }
        }
        /// <summary>
        /// Texture names for the top and main backgrounds come from FestiveTaskData and are
        /// prefixed with the festive task asset path.
        /// </summary>
        public void DrawBg()
        {
            //加载背景
            LoadTex2d(UIAssetDefine.AtLoadFestiveTask + ManagedSingleton<FestiveTaskData>.Ins.GetTopBg(), component.topBg);
            LoadTex2d(UIAssetDefine.AtLoadFestiveTask + ManagedSingleton<FestiveTaskData>.Ins.GetCommonBg(), component.bg);

        }

    }
}
