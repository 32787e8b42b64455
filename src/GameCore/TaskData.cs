/*
 * Tracks the player's daily tasks and the weekly tally of claimed daily tasks, and saves both as
 * one JSON record through PlayFabMgr. SetDailyTaskToWeeklyEvent loads a saved record.
 * SetTaskToWeeklyEvent then picks today's task list from TbDailyTask, resets the week or the day
 * when due, and subscribes to ConditionTypeEvent. Each event adds progress to matching unfinished
 * tasks. GetDailyTaskReward grants the item drop for a finished task, raises the weekly count and
 * grants any weekly tier newly reached, and every change is reserialized and written back through
 * UpdateUserData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using game;
using LitJson;
using Newtonsoft.Json;
using UniRx;

namespace GameCore
{
    public class TaskDataItem
    {
        /// <summary>
        /// Position of the task in today's task list; the single-claim path uses it to pick the
        /// entry in WeeklyTaskDropList.
        /// </summary>
        public int index;
        public int count;
        public int state; //0:未完成 1:未领取 2:已领取
    }

    /// <summary>
    /// Saved record; taskDic and weeklyTaskDic hold the two dictionaries as JSON strings whose keys
    /// are strings.
    /// </summary>
    public class DailyTaskToWeeklyData
    {
        public string taskDic;
        public string weeklyTaskDic;
        /// <summary>
        /// Day of the week as an int (0 is Sunday) when taskDic was last reset; a different day on
        /// the next SetTaskToWeeklyEvent clears the daily tasks.
        /// </summary>
        public int weekly;
        public int count; //每周完成任务数量
        /// <summary>
        /// Start date of the current week as a DateTime string; seven or more days after it, a new
        /// week begins.
        /// </summary>
        public string time;
    }

    public class TaskData : IDisposable
    {
        private Tables _tables;
        private DailyTaskToWeeklyData dailyTaskToWeeklyData;
        /// <summary>
        /// Task id mapped to progress, for today's tasks only.
        /// </summary>
        private Dictionary<int, TaskDataItem> taskDic = new Dictionary<int, TaskDataItem>();
        /// <summary>
        /// Weekly tier threshold (FinishTaskAmount) mapped to a status: 1 once reached, 2 once its
        /// reward is granted.
        /// </summary>
        private Dictionary<int, int> weeklyTaskDic = new Dictionary<int, int>();
        private DailyTask dailyTask;
        private List<int> taskList;
        /// <summary>
        /// Subscription to ConditionTypeEvent, created once and released by Dispose.
        /// </summary>
        private IDisposable disposable;

        public TaskData(Tables tables)
        {
            _tables = tables;
        }

        /// <summary>
        /// Needs dailyTaskToWeeklyData, which only SetDailyTaskToWeeklyEvent or
        /// SetTaskToWeeklyEvent create.
        /// </summary>
        public int FinishTaskAmount
        {
            get => dailyTaskToWeeklyData.count;
        }

        public Dictionary<int, TaskDataItem> TaskDic
        {
            get => taskDic;
        }

        public List<int> TaskList
        {
            get => taskList;
        }

        public Dictionary<int, int> WeeklyTaskDic
        {
            get => weeklyTaskDic;
        }

        /// <summary>
        /// Loads the saved record; call it before SetTaskToWeeklyEvent, which otherwise finds no
        /// record and starts a fresh week. An empty taskDic string leaves the current dictionary,
        /// and SetTaskToWeeklyEvent rebuilds it.
        /// </summary>
        public void SetDailyTaskToWeeklyEvent(string data)
        {
            dailyTaskToWeeklyData = JsonConvert.DeserializeObject<DailyTaskToWeeklyData>(data);
            if (!string.IsNullOrEmpty(dailyTaskToWeeklyData.taskDic))
            {
                // JSON object keys are strings, so each key is parsed back into the int task id.
                taskDic = JsonConvert.DeserializeObject<Dictionary<string, TaskDataItem>>(dailyTaskToWeeklyData.taskDic).ToDictionary(i => GlobalUtils.TryParseInt(i.Key, 0), i => i.Value);
                SetRedPoint();
            }

            if (!string.IsNullOrEmpty(dailyTaskToWeeklyData.weeklyTaskDic))
            {
                weeklyTaskDic = JsonConvert.DeserializeObject<Dictionary<string, int>>(dailyTaskToWeeklyData.weeklyTaskDic).ToDictionary(i => GlobalUtils.TryParseInt(i.Key, 0), i => i.Value);
            }
        }

        public void SetTaskToWeeklyEvent(FishingEvent t)
        {
            var time = ZZTimeHelper.UtcNow().UtcNowOffset().Date;
            // A day with no row makes dailyTask null, and that day gets an empty task list.
            dailyTask = _tables.TbDailyTask.GetOrDefault((int)time.DayOfWeek);
            taskList = dailyTask?.TaskList ?? new List<int>();
            // A new week starts when nothing was loaded, or when the stored week start lies seven
            // or more days back.
            if (dailyTaskToWeeklyData == null || (time - GlobalUtils.TryParseDateTime(dailyTaskToWeeklyData.time, time)).TotalDays >= 7)
            {
                var offset = (int)time.DayOfWeek - 1; //暂时写死周一开始
                // A Weekly time definition on the event replaces the Monday start with its own
                // StartTime weekday.
                if (t.TimeDefinition is Weekly weekly)
                {
                    offset = (int)time.DayOfWeek - weekly.StartTime;
                }

                // Wraps a negative offset into the previous week: today Sunday (0) with a Monday
                // (1) start gives -1, then 6, so the week began six days ago.
                if (offset < 0)
                {
                    offset = 7 + offset;
                }

                // The new record stores the week's start date, today's weekday and a weekly count
                // of zero.
                dailyTaskToWeeklyData = new DailyTaskToWeeklyData()
                {
                    time = time.AddDays(-offset).ToString(),
                    weekly = (int)time.DayOfWeek,
                    count = 0
                };
                taskDic.Clear();
                dailyTaskToWeeklyData.taskDic = "";
                weeklyTaskDic.Clear();
                UpdateUserData();
            }
            else
            {
                // Same week but a new day: only the daily tasks reset, and the weekly count and
                // tiers are kept.
                if ((int)time.DayOfWeek != dailyTaskToWeeklyData.weekly)
                {
                    taskDic.Clear();
                    dailyTaskToWeeklyData.taskDic = "";
                    dailyTaskToWeeklyData.weekly = (int)time.DayOfWeek;
                    UpdateUserData();
                }
            }

            // Seeds one state-0 entry for each task in today's list, in list order, whenever the
            // dictionary is empty.
            if (taskDic.Count == 0)
            {
                for (int i = 0; i < taskList.Count; i++)
                {
                    taskDic.Add(taskList[i], new TaskDataItem() { index = i });
                }
            }

            // ??= stops repeated calls from adding more subscriptions; after Dispose clears the
            // field, the next call subscribes again.
            disposable ??= GContext.OnEvent<ConditionTypeEvent>().Subscribe(UpdateTaskData);
        }

        private void UpdateTaskData(ConditionTypeEvent conditionTypeEvent)
        {
            UpdateTaskData(conditionTypeEvent.type, conditionTypeEvent.count);
        }

        public bool IsTaskSystemOpen()
        {
            //今天没有任务
            return dailyTask != null;
        }

        private void UpdateTaskData(ConditionType type, int count)
        {
            //没到任务系统开启时间
            if (!IsTaskSystemOpen())
            {
                return;
            }

            UpdateDailyTaskData(type, count);
        }

        /// <summary>
        /// Adds count to every task in today's list whose condition type matches and whose state is
        /// still 0. A task turns to state 1 once its count reaches its first Param value: with
        /// Param[0] "5", a count of 3 plus an event of 2 gives 5 and marks it finished. The user
        /// data is saved once after the loop if anything changed.
        /// </summary>
        private void UpdateDailyTaskData(ConditionType type, int count)
        {
            bool isModify = false;
            for (int i = 0; i < taskList.Count; i++)
            {
                var temp = _tables.TbTask.GetOrDefault(taskList[i]);
                if (temp.Type == type && taskDic.ContainsKey(temp.TaskID) && taskDic[temp.TaskID].state == 0)
                {
                    taskDic[temp.TaskID].count += count;
                    if (taskDic[temp.TaskID].count >= int.Parse(temp.Param[0]))
                    {
                        taskDic[temp.TaskID].state = 1;
                    }

                    dailyTaskToWeeklyData.taskDic = JsonMapper.ToJson(taskDic);

                    isModify = true;
                }
            }

            if (isModify)
            {
                UpdateUserData();
            }
        }

        /// <summary>
        /// 每周任务数量加n
        /// </summary>
        /// <param name="count"></param>
        private void UpdateWeeklyTaskData(int count)
        {
            dailyTaskToWeeklyData.count += count;
            GContext.Publish(new ConditionTypeEvent(ConditionType.DailyTaskCompleted, dailyTaskToWeeklyData.count));

            // A weekly tier that the new total reaches and that has no entry yet is marked 1 and
            // granted at once; with tiers 3, 5 and 7, a total going from 2 to 3 grants only the
            // first tier.
            var data = _tables.TbWeeklyTask.DataList;
            for (int i = 0; i < data.Count; i++)
            {
                if (dailyTaskToWeeklyData.count >= data[i].FinishTaskAmount &&
                    !weeklyTaskDic.ContainsKey(data[i].FinishTaskAmount))
                {
                    weeklyTaskDic[data[i].FinishTaskAmount] = 1;
                    GetWeeklyTaskReward(i);
                    dailyTaskToWeeklyData.weeklyTaskDic = JsonMapper.ToJson(weeklyTaskDic);
                }
            }
        }

        /// <summary>
        /// 领取每日任务的奖励
        /// </summary>
        /// <param name="id"></param>
        /// <param name="index"></param>
        /// <param name="type"></param>
        public bool GetDailyTaskReward(int id, int index, string type, bool isAll = false)
        {
            // Returns whether any reward was granted.
            bool flag = false;
            // Claim-all mode ignores the id and index arguments. It walks today's task list and
            // grants every task in state 1 whose count meets its threshold.
            if (isAll)
            {
                for (int i = 0; i < taskList.Count; i++)
                {
                    id = taskList[i];
                    var temp = _tables.TbTask.GetOrDefault(id);
                    if (temp != null && taskDic[id].count >= int.Parse(temp.Param[0]) && taskDic[id].state == 1)
                    {
                        // Drop entries are taken by the task's position in today's list.
                        GContext.container.Resolve<PlayerItemData>().AddItemByDrop(GContext.container.Resolve<PlayerData>().curVipData.WeeklyTaskDropList[i],
                            false);
                        taskDic[id].state = 2;
                        UpdateWeeklyTaskData(1);

                        GContext.Publish(new QuestRewardEvent(i));
                        flag = true;
                    }
                }

                // Saves once after the loop instead of once per task.
                if (flag)
                {
                    dailyTaskToWeeklyData.taskDic = JsonMapper.ToJson(taskDic);
                    UpdateUserData();
                }
            }
            else
            {
                var temp = _tables.TbTask.GetOrDefault(id);
                // Only a finished, unclaimed task (state 1) can be claimed; otherwise nothing
                // changes and false is returned.
                if (temp != null && taskDic[id].count >= int.Parse(temp.Param[0]) && taskDic[id].state == 1)
                {
                    flag = true;
                    GContext.container.Resolve<PlayerItemData>().AddItemByDrop(
                        GContext.container.Resolve<PlayerData>().curVipData.WeeklyTaskDropList[taskDic[id].index], false);
                    taskDic[id].state = 2;
                    UpdateWeeklyTaskData(1);
                    // Counts today's claimed tasks, this one included, for the analytics event
                    // below.
                    int count = 0;
                    foreach (var item in taskDic)
                    {
                        if (item.Value.state == 2)
                        {
                            count++;
                        }
                    }

                    using (GEvent e = GEvent.GameEvent("task_event"))
                    {
                        e.AddContent("task_type", type).AddContent("task_id", id).AddContent("daily_finish_count", count)
                            .AddContent("week_finish_count", dailyTaskToWeeklyData.count);
                    }

                    // Listeners receive the caller's index, not the stored one.
                    GContext.Publish(new QuestRewardEvent(index));
                    dailyTaskToWeeklyData.taskDic = JsonMapper.ToJson(taskDic);
                    UpdateUserData();
                }
            }

            return flag;
        }

        /// <summary>
        /// 领取每周任务奖励
        /// </summary>
        /// <param name="index"></param>
        private void GetWeeklyTaskReward(int index)
        {
            // Weekly tiers are keyed by their threshold; a tier is granted only from status 1,
            // then set to 2 so it is not granted twice.
            var count = _tables.TbWeeklyTask.DataList[index].FinishTaskAmount;
            if (weeklyTaskDic.ContainsKey(count) && weeklyTaskDic[count] == 1)
            {
                // Weekly tier rewards are read from WeeklyTaskDropList at position 3 plus the
                // tier's position in TbWeeklyTask.
                GContext.container.Resolve<PlayerItemData>().AddItemByDrop(
                    GContext.container.Resolve<PlayerData>().curVipData.WeeklyTaskDropList[3 + index], false);
                weeklyTaskDic[count] = 2;
                dailyTaskToWeeklyData.weeklyTaskDic = JsonMapper.ToJson(weeklyTaskDic);
            }
        }

        private void SetRedPoint()
        {
            foreach (var task in taskDic)
            {
                if (task.Value.state == 1)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Writes the whole record as JSON under the user data key "DailyTaskToWeeklyEvent"; every
        /// saved state change goes through here.
        /// </summary>
        private void UpdateUserData()
        {
            SetRedPoint();
            PlayFabMgr.Instance.UpdateUserDataValue("DailyTaskToWeeklyEvent",
                JsonMapper.ToJson(dailyTaskToWeeklyData));
        }

        /// <summary>
        /// A second call does nothing more, because the field is already null.
        /// </summary>
        public void Dispose()
        {
            disposable?.Dispose();
            disposable = null;
        }
    }
}
