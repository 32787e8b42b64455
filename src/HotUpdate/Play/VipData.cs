/*
 * Holds the client-side VIP state: the level table built from VipLevelDB at Initialize, the
 * claimed-reward flag for each level, and a keyed map of daily and main-line VIP tasks that feeds
 * red-dot nodes in HDManager. A full server snapshot arrives through SetVipTaskInfo, which
 * rebuilds the flags and creates or refreshes task entries. Later pushes go through
 * OnUpdataTaskInfo for progress and through SetVipStatu and OnSetVipTaskStatu for confirmed
 * claims. Every task entry is keyed "type_taskId_group", with type 0 for daily and 1 for
 * main-line, and the map is re-sorted after each change so that enumerating it gives display
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Proto;
using AOT;
using Google.Protobuf.Collections;
using HotUpdate.Event;
using SuperScrollView;
using Object = UnityEngine.Object;

namespace HotUpdate.Play
{
    /// <summary>
    /// Singleton store that VipResponser feeds and UI code reads. Initialize must run before
    /// SetVipTaskInfo, because MaxVipLv, the level table and the per-group main-task lists are
    /// filled there.
    /// </summary>
    public class VipData : DataSingleton<VipData>
    {
        /// <summary>
        /// Task entries keyed as "{type}_{taskId}_{group}". SortDailyInfo assigns a new dictionary
        /// to this field, so a reference saved before an update keeps the old contents and order.
        /// </summary>
        public Dictionary<string, VipTaskInfo> VipTaskInfoDic = new Dictionary<string, VipTaskInfo>();
        /// <summary>
        /// Keyed by the VipLevelDB table key, while every lookup passes a VIP level. A level
        /// therefore resolves only when its table key equals its level field.
        /// </summary>
        public Dictionary<int, VipLvInfo> VipLvInfo = new Dictionary<int, VipLvInfo>();

        // vip等级
        private int _vip;
        /// <summary>
        /// Reads straight from GlobalModule.SelfData, so _vip is only a write-through copy. Setting
        /// the level raises no event here; SetVipTaskInfo raises VIP_ChangeLevel itself afterwards.
        /// </summary>
        public int vip
        {
            get => GlobalModule.SelfData.Vip;
            set
            {
                _vip = value;
                GlobalModule.SelfData.Vip = _vip;
            }
        }

        // 经验
        private int _exp;
        /// <summary>
        /// Every assignment raises VIP_EXPChange, even when the value is unchanged.
        /// </summary>
        public int exp
        {
            get => _exp;
            set
            {
                _exp = value;
                Singleton<EventModule>.Ins.TriggerEvent(EventId.VIP_EXPChange);
            }
        }

        //当前格子
        private int _curCellIdx;
        /// <summary>
        /// Plain stored index with no side effects; InitVipLvInfo resets it to 0.
        /// </summary>
        public int CurCellIdx
        {
            get => _curCellIdx;
            set => _curCellIdx = value;
        }

        // vip等级状态列表
        private List<int> vipStatus;

        // 每日任务状态列表
        private List<int> dailyStatus;

        //每日任务信息列表
        private RepeatedField<VipTaskProgressProto> progresses;

        //主线任务信息列表
        private RepeatedField<VipMainTaskProto> mainTaskData;

        //每组的任务id列表
        private Dictionary<int, List<int>> mainTaskDBDic = new Dictionary<int, List<int>>();

        //最大vip等级
        public int MaxVipLv;

        /// <summary>
        /// Adds the VIP entry red-dot node under the hot root first, so the per-level nodes that
        /// InitVipLvInfo hangs beneath it have a parent. It then subscribes to daily reset, which
        /// re-requests the snapshot, and to language change, which rebuilds task descriptions.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(HDDefine.HotRoot), HDManager.GetHDID(HDDefine.VipEntry));
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, DailyUpdate);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Setting_LanguageSelected, OnChangeLanguage);
            InitVipLvInfo();
        }

        /// <summary>
        /// Unsubscribes the same two events and empties the three maps. vipStatus, dailyStatus, the
        /// stored proto lists, MaxVipLv and the HDManager nodes added earlier are left as they are.
        /// </summary>
        public override void Clean()
        {
            Singleton<EventModule>.Ins.RemoveEvent(EventId.DailyReset_Hero, DailyUpdate);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Setting_LanguageSelected, OnChangeLanguage);
            VipTaskInfoDic.Clear();
            VipLvInfo.Clear();
            mainTaskDBDic.Clear();
            base.Clean();
        }

        /// <summary>
        /// 初始化VIP等级数据
        /// </summary>
        private void InitVipLvInfo()
        {
            var vipLvDb = DB.GetAll<VipLevelDB>();
            foreach (var item in vipLvDb)
            {
                VipLevelDB db = item.Value;
                VipLvInfo info = new VipLvInfo()
                {
                    VipId = db.level,
                    db = db,
                };
                // MaxVipLv keeps the highest level seen. SetVipTaskInfo sizes vipStatus as
                // MaxVipLv + 1 so the list can be indexed directly by level.
                MaxVipLv = Math.Max(MaxVipLv, info.VipId);
                info.HDID = HDManager.GetHDID(HDDefine.VipEntry, info.VipId);
                VipLvInfo.Add(item.Key, info);
                // Each level gets a child node under the VIP entry node, and its check closure
                // captures this level's info. The node re-evaluates on a level change, on a
                // level-reward claim and when the VIP function opens.
                var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(HDDefine.VipEntry),
                    info.HDID, () => OnCheckVipLvHd(info));
                node.RegisterEvent(EventId.VIP_ChangeLevel);
                node.RegisterEvent(EventId.VIP_GetVipStatu);
                node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SystemFunctionOpenKey,
                    (int)FunctionOpenDefine.VipEntry));
            }

            CurCellIdx = 0;

            // Collects the task ids of each main-line group in table iteration order.
            // OnSetVipTaskStatu treats the last id in a group's list as the end of that chain, so
            // this order decides whether a claimed task is removed or kept.
            var mainTaskList = DB.GetAll<VipMainTaskDB>();
            foreach (var item in mainTaskList.Values)
            {
                if (!mainTaskDBDic.ContainsKey(item.group))
                {
                    mainTaskDBDic.Add(item.group, new List<int>());
                }

                mainTaskDBDic[item.group].Add(item.taskId);
            }
        }

        /// <summary>
        /// Returns 0 when the level has no entry in the table.
        /// </summary>
        public long GetVipLvHDId(int vipLv)
        {
            if (VipLvInfo.TryGetValue(vipLv, out VipLvInfo info))
            {
                return info.HDID;
            }

            return 0;
        }

        /// <summary>
        /// vip等级红点
        /// </summary>
        /// <param name="vipLvInfo"></param>
        /// <returns></returns>
        private bool OnCheckVipLvHd(VipLvInfo vipLvInfo)
        {
            // A level's dot lights only when the VIP function is open, its reward is unclaimed and
            // the current level has reached it. For example, with vip 3, unclaimed levels 1 to 3
            // light and level 4 does not.
            if (!Singleton<SystemOpener>.Ins.IsOpened((int)FunctionOpenDefine.VipEntry))
            {
                return false;
            }

            if (GetVipState(vipLvInfo.VipId))
            {
                return false;
            }

            if (vip < vipLvInfo.VipId)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Re-requests the whole VIP snapshot. The reply reaches SetVipTaskInfo through
        /// VipResponser.
        /// </summary>
        public void DailyUpdate()
        {
            BaseRequester<VipRequester>.Ins.OnGetVipInfo();
        }

        /// <summary>
        /// Rebuilds each task's description in the newly selected language, using the same
        /// formatter as SetVipTaskInfo. Entries are updated in place and no event is raised.
        /// </summary>
        private void OnChangeLanguage()
        {
            foreach (var vipTaskInfoAll in VipTaskInfoDic.Values)
            {
                var str = TaskTargetInfo.GetTaskTargetDesc(Lang.Ins.DBGet(vipTaskInfoAll.db.Desc), vipTaskInfoAll.db.TaskType,
                    vipTaskInfoAll.db.TargetCount, vipTaskInfoAll.db.ExtraArg);
                vipTaskInfoAll.des = str;
            }
        }

        /// <summary>
        /// Applies a full server snapshot. The level is set before VIP_ChangeLevel is raised so
        /// listeners read the new value. Each task in the snapshot then either refreshes its
        /// existing entry or creates a new entry together with its red-dot node.
        /// </summary>
        public void SetVipTaskInfo(int _vip, int _exp, List<int> _vipStatus, List<int> _dailyStatus,
            RepeatedField<VipTaskProgressProto> _progresses, RepeatedField<VipMainTaskProto> _mainTaskData)
        {
            vip = _vip;
            exp = _exp;
            // Builds a fresh list with one slot per level. Slot 0 is never copied and stays 0,
            // slots beyond the incoming list stay 0, and incoming flags past MaxVipLv are dropped.
            // For example, MaxVipLv 10 with 16 incoming flags gives 11 slots holding incoming
            // flags 1 to 10.
            vipStatus = new List<int>(MaxVipLv + 1);
            for (int i = 0; i < MaxVipLv + 1; i++)
            {
                vipStatus.Add(0);
            }

            for (int i = 1; i < vipStatus.Count; i++)
            {
                if (i < _vipStatus.Count)
                {
                    vipStatus[i] = _vipStatus[i];
                }
            }

            // Stored as given. OnSetVipTaskStatu later writes into this same dailyStatus list that
            // the responser built.
            dailyStatus = _dailyStatus;
            progresses = _progresses;
            mainTaskData = _mainTaskData;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.VIP_ChangeLevel, null, 0);

            // index counts positions in progresses, including null entries. The claim flag for the
            // n-th daily task is read at dailyStatus[n + 1], so the first task (index 0) reads
            // slot 1.
            int index = 0;
            foreach (var progress in progresses)
            {
                if (progress != null)
                {
                    var baseDB = DB.Get<VipDailyTaskDB>(progress.TaskId);
                    var taskType = baseDB.TaskType;
                    var targetCount = baseDB.TargetCount;
                    var statu = dailyStatus[index + 1];
                    var str = TaskTargetInfo.GetTaskTargetDesc(Lang.Ins.DBGet(baseDB.Desc), taskType, targetCount,
                        baseDB.ExtraArg);
                    // Daily keys always use type 0 and group 0; for example, task 105 becomes
                    // "0_105_0".
                    var taskAllKey = string.Format("0_{0}_0", progress.TaskId);
                    // An existing entry is refreshed in place, not replaced. Its red-dot closure
                    // and its kill-monster subscription are both bound to that object.
                    if (VipTaskInfoDic.ContainsKey(taskAllKey))
                    {
                        VipTaskInfoDic[taskAllKey].TaskId = progress.TaskId;
                        VipTaskInfoDic[taskAllKey].TaskType = 0;
                        VipTaskInfoDic[taskAllKey].Group = 0;
                        VipTaskInfoDic[taskAllKey].Progress = progress.Progress;
                        VipTaskInfoDic[taskAllKey].Status = statu;
                        VipTaskInfoDic[taskAllKey].db = baseDB;
                        VipTaskInfoDic[taskAllKey].des = str;
                    }
                    else
                    {
                        var dailyInfo = new VipTaskInfo()
                        {
                            TaskId = progress.TaskId,
                            TaskType = 0,
                            Group = 0,
                            Progress = progress.Progress,
                            Status = statu,
                            db = baseDB,
                            des = str,
                        };
                        // Subscribes to kill-monster progress only when the row's task type is
                        // KillMonster. HDID is built from the same three parts as the map key.
                        dailyInfo.AddKillMonsterHandler();
                        dailyInfo.HDID = HDManager.GetHDID((int)FunctionOpenDefine.VipEntry, dailyInfo.TaskId,
                            dailyInfo.Group, dailyInfo.TaskType);

                        VipTaskInfoDic.Add(taskAllKey, dailyInfo);

                        // The red-dot closure captures this object. That is why the branch above
                        // mutates entries rather than replacing them.
                        var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)FunctionOpenDefine.VipEntry),
                            dailyInfo.HDID, () => OnCheckVipTaskHD(dailyInfo));
                        node.RegisterEvent(EventId.VIP_GetVipTaskStatu);
                        node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SystemFunctionOpenKey,
                            (int)FunctionOpenDefine.VipEntry));
                    }
                }

                index++;
            }

            // For main-line tasks the group is the entry's position in mainTaskData, combined with
            // the task id to find the VipMainTaskDB row. For example, the third entry with task 7
            // uses group 2 and key "1_7_2".
            int index2 = 0;
            foreach (var maintask in mainTaskData)
            {
                if (maintask != null)
                {
                    var baseDB = DB.Get<VipMainTaskDB>(DBId.GetId(index2, maintask.Progresses.TaskId));
                    // Main-line descriptions always pass task type 1 to the formatter, whatever
                    // the row's own type is.
                    var taskType = 1;
                    var targetCount = baseDB.TargetCount;
                    var str = TaskTargetInfo.GetTaskTargetDesc(Lang.Ins.DBGet(baseDB.Desc), taskType, targetCount,
                        baseDB.ExtraArg);
                    var taskAllKey = string.Format("1_{0}_{1}", maintask.Progresses.TaskId, index2);
                    if (VipTaskInfoDic.ContainsKey(taskAllKey))
                    {
                        VipTaskInfoDic[taskAllKey].TaskId = maintask.Progresses.TaskId;
                        VipTaskInfoDic[taskAllKey].TaskType = 1;
                        VipTaskInfoDic[taskAllKey].Group = index2;
                        VipTaskInfoDic[taskAllKey].Progress = maintask.Progresses.Progress;
                        VipTaskInfoDic[taskAllKey].db = baseDB;
                        // PrizeStatus true maps to Status 1 (claimed) and false to 0.
                        VipTaskInfoDic[taskAllKey].Status = maintask.PrizeStatus ? 1 : 0;
                        VipTaskInfoDic[taskAllKey].des = str;
                    }
                    else
                    {
                        var taskInfo = new VipTaskInfo()
                        {
                            TaskId = maintask.Progresses.TaskId,
                            TaskType = 1,
                            Group = index2,
                            Progress = maintask.Progresses.Progress,
                            db = baseDB,
                            Status = maintask.PrizeStatus ? 1 : 0,
                            des = str,
                        };
                        taskInfo.HDID = HDManager.GetHDID((int)FunctionOpenDefine.VipEntry, taskInfo.TaskId,
                            taskInfo.Group, taskInfo.TaskType);
                        taskInfo.AddKillMonsterHandler();

                        VipTaskInfoDic.Add(taskAllKey, taskInfo);

                        var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)FunctionOpenDefine.VipEntry),
                            taskInfo.HDID, () => OnCheckVipTaskHD(taskInfo));
                        node.RegisterEvent(EventId.VIP_GetVipTaskStatu);
                        node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SystemFunctionOpenKey,
                            (int)FunctionOpenDefine.VipEntry));
                    }
                }

                index2++;
            }

            // Sorts before raising VIP_GetVipTaskStatu, so listeners that enumerate VipTaskInfoDic
            // see display order.
            SortDailyInfo();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.VIP_GetVipTaskStatu);
        }

        /// <summary>
        /// A task's dot lights only when the function is open, the reward is unclaimed (Status not
        /// 1), progress has reached TargetCount, and this exact object is still a value in
        /// VipTaskInfoDic. The last check turns off entries that OnSetVipTaskStatu removed, since
        /// their nodes still hold the closure.
        /// </summary>
        public bool OnCheckVipTaskHD(VipTaskInfo info)
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened((int)FunctionOpenDefine.VipEntry))
            {
                return false;
            }

            if (info.Status == 1)
            {
                return false;
            }

            if (info.Progress < info.db.TargetCount)
            {
                return false;
            }

            if (!VipTaskInfoDic.ContainsValue(info))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 更新一条任务进度信息
        /// </summary>
        /// <param name="taskType"></param>
        /// <param name="taskId"></param>
        /// <param name="group"></param>
        /// <param name="progress"></param>
        public void OnUpdataTaskInfo(int taskType, int taskId, int group, int progress)
        {
            string index = $"{taskType}_{taskId}_{group}";

            if (VipTaskInfoDic.TryGetValue(index, out VipTaskInfo info))
            {
                info.Progress = progress;

                if (info.Progress >= info.db.TargetCount)
                {
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.VIP_GetVipTaskStatu);
                }
            }
            else
            {
                if (taskType == 1)
                {
                    // Here group and taskId come from the push. In SetVipTaskInfo, by contrast,
                    // the group is the list position.
                    var baseDB = DB.Get<VipMainTaskDB>(DBId.GetId(group, taskId));

                    if (baseDB != null)
                    {
                        var targetCount = baseDB.TargetCount;
                        var str = TaskTargetInfo.GetTaskTargetDesc(Lang.Ins.DBGet(baseDB.Desc), taskType, targetCount,
                            baseDB.ExtraArg);
                        var taskInfo = new VipTaskInfo()
                        {
                            TaskId = taskId,
                            TaskType = 1,
                            Group = group,
                            Progress = progress,
                            db = baseDB,
                            Status = 0,
                            des = str
                        };
                        taskInfo.AddKillMonsterHandler();
                        taskInfo.HDID = HDManager.GetHDID((int)FunctionOpenDefine.VipEntry, taskInfo.TaskId,
                            taskInfo.Group, taskInfo.TaskType);
                        VipTaskInfoDic.Add(index, taskInfo);

                        var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((int)FunctionOpenDefine.VipEntry),
                            taskInfo.HDID, () => OnCheckVipTaskHD(taskInfo));
                        node.RegisterEvent(EventId.VIP_GetVipTaskStatu);
                        Singleton<EventModule>.Ins.TriggerEvent(EventId.VIP_GetVipTaskStatu);
                    }
                    else
                    {
                        LogUtil.LogError("服务器推送配置不存在的任务类型=" + taskType + "_任务组别=" + group + "_任务id=" + taskId);
                    }
                }
            }

            // Raised for every push, whether or not a key matched.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.VIP_VipTaskProgressUpdate);
            SortDailyInfo();
        }

        /// <summary>
        /// Rebuilds VipTaskInfoDic in display order: unclaimed (Status 0) before claimed, then
        /// higher completion ratio first, then daily (type 0) before main-line. Order is carried by
        /// the new dictionary's insertion order, so code that removes or adds entries calls this
        /// again afterwards.
        /// </summary>
        public void SortDailyInfo()
        {
            // Multiplying by 1.0f forces float division. For example, 3/10 becomes 0.3 and sorts
            // before 1/5 = 0.2, whereas integer division would give 0 for both.
            var sortedMachineInfoDIc = from pair in VipTaskInfoDic orderby pair.Value.Status ascending,(pair.Value.Progress*1.0f/pair.Value.db.TargetCount) descending, pair.Value.TaskType ascending select pair;
            VipTaskInfoDic = sortedMachineInfoDIc.ToDictionary(p => p.Key, o => o.Value);
        }

        /// <summary>
        /// Returns null when the level is not in the table.
        /// </summary>
        public VipLvInfo GetVipLvInfo(int vipLv)
        {
            if (VipLvInfo.TryGetValue(vipLv, out VipLvInfo info))
            {
                return info;
            }

            return null;
        }

        /// <summary>
        /// True only when the level's flag is exactly 1, meaning its reward was claimed.
        /// </summary>
        public bool GetVipState(int vipLv)
        {
            // Level 0 never has a claimable reward. Before the first SetVipTaskInfo, vipStatus is
            // still null and no level counts as claimed.
            if (vipLv == 0 || vipStatus == null || vipStatus.Count <= vipLv)
            {
                return false;
            }

            if (vipStatus[vipLv] != 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds display lines for one level's perks in a fixed order: attributes, each non-zero
        /// challenge-count or percentage bonus, the element and ad-count bonuses parsed from
        /// delimited strings, then the slot count. An unknown level gives an empty list.
        /// </summary>
        public List<string> GetVipAttStr(int vipLv)
        {
            var strList = new List<string>();
            if (VipLvInfo.TryGetValue(vipLv, out VipLvInfo vipInfo))
            {
                var db = vipInfo.db;
                foreach (var att in db.ATTR_AttributeStruct)
                {
                    // The attribute value is wrapped in a rich-text color tag for the UI label.
                    var str = $"{AttrUtils.GetAttrName(att.Key)}" +
                              $"<color=#FF7200>{AttrUtils.GetAttrValueStr(att.Key, att.Value)}</color>";
                    strList.Add(str);
                }

                if (db.addDiamondTimes != 0)
                {
                    strList.Add(string.Format(Lang.Ins.Get("增加钻石副本挑战次数"), db.addDiamondTimes));
                }

                if (db.addSilverTimes != 0)
                {
                    strList.Add(string.Format(Lang.Ins.Get("增加金币副本挑战次数"), db.addSilverTimes));
                }

                if (db.addSpellTimes != 0)
                {
                    strList.Add(string.Format(Lang.Ins.Get("增加技能书副本挑战次数"), db.addSpellTimes));
                }

                if (!string.IsNullOrEmpty(db.addWuxingTimes))
                {
                    // addWuxingTimes holds '='-separated counts, and each count's position picks
                    // its text row. For example, "0=2=0=0=1" adds lines for positions 1 and 4 with
                    // counts "2" and "1". A "0" entry, or any position past 4, adds nothing.
                    string[] wuxingList = db.addWuxingTimes.Split("=");
                    int index = 0;
                    foreach (var times in wuxingList)
                    {
                        if (times != "0")
                        {
                            SundryClientDB db2 = null;
                            switch (index)
                            {
                                case 0:
                                    db2 = DB.Get<SundryClientDB>(SundryClientDB.VIPAdditionMetal);
                                    break;
                                case 1:
                                    db2 = DB.Get<SundryClientDB>(SundryClientDB.VIPAdditionWood);
                                    break;
                                case 2:
                                    db2 = DB.Get<SundryClientDB>(SundryClientDB.VIPAdditionWater);
                                    break;
                                case 3:
                                    db2 = DB.Get<SundryClientDB>(SundryClientDB.VIPAdditionFire);
                                    break;
                                case 4:
                                    db2 = DB.Get<SundryClientDB>(SundryClientDB.VIPAdditionEarth);
                                    break;
                            }

                            if (db2 != null)
                            {
                                strList.Add(Lang.Ins.DBGet(db2.strintValue, times));
                            }
                        }

                        index++;
                    }
                }

                if (db.addRuneTimes != 0)
                {
                    strList.Add(string.Format(Lang.Ins.Get("增加符印副本挑战次数"), db.addRuneTimes));
                }

                if (db.addPokerTimes != 0)
                {
                    strList.Add(string.Format(Lang.Ins.Get("增加卡牌副本挑战次数"), db.addPokerTimes));
                }

                if (db.addNecklaceTimes != 0)
                {
                    strList.Add(string.Format(Lang.Ins.Get("增加项链副本挑战次数"), db.addNecklaceTimes));
                }

                if (db.subSilverPer != 0)
                {
                    strList.Add(string.Format(Lang.Ins.Get("减少训练时消耗金币百分比"), db.subSilverPer));
                }

                if (db.addRoleExpPer != 0)
                {
                    strList.Add(string.Format(Lang.Ins.Get("增加主线副本获得角色经验百分比"), db.addRoleExpPer));
                }

                if (db.addOfflinePer != 0)
                {
                    // addOfflinePer is divided by 100 with integer division before formatting, so
                    // 1550 is shown as 15.
                    strList.Add(string.Format(Lang.Ins.Get("增加离线奖励百分比"), (db.addOfflinePer / 100)));
                }

                if (db.addMainTaskPer != 0)
                {
                    strList.Add(string.Format(Lang.Ins.Get("增加主线任务奖励百分比"), db.addMainTaskPer));
                }

                if (db.addDailyTaskPer != 0)
                {
                    strList.Add(string.Format(Lang.Ins.Get("增加每日任务奖励百分比"), db.addDailyTaskPer));
                }

                if (db.addWuXingHurtPer != 0)
                {
                    strList.Add(string.Format(Lang.Ins.Get("增加五行副本伤害百分比"), db.addWuXingHurtPer));
                }

                if (db.addPokerFragmentPer != 0)
                {
                    strList.Add(string.Format(Lang.Ins.Get("增加卡牌分解碎片百分比"), db.addPokerFragmentPer));
                }

                if (db.bossChallengeTime != 0)
                {
                    strList.Add(string.Format(Lang.Ins.Get("增加boss挑战时长(秒)"), db.bossChallengeTime));
                }

                if (!string.IsNullOrEmpty(db.addAdTimes))
                {
                    // addAdTimes is a list of '_'-separated "id=count" pairs. Only ids "71" and
                    // "72" map to text rows; other ids are skipped. For example, "71=2_72=1" adds
                    // two lines with counts "2" and "1".
                    string[] adList = db.addAdTimes.Split("_");
                    foreach (var addTimes in adList)
                    {
                        string[] timesList = addTimes.Split("=");
                        if (!string.IsNullOrEmpty(timesList[0]) && !string.IsNullOrEmpty(timesList[1]))
                        {
                            SundryClientDB db2 = null;
                            switch (timesList[0])
                            {
                                case "71":
                                    db2 = DB.Get<SundryClientDB>(SundryClientDB.VIPAdditionHangUpAdv);
                                    break;
                                case "72":
                                    db2 = DB.Get<SundryClientDB>(SundryClientDB.VIPAdditionHangUpQuick);
                                    break;
                            }

                            if (db2 != null)
                            {
                                strList.Add(Lang.Ins.DBGet(db2.strintValue, timesList[1]));
                            }
                        }
                    }
                }

                if (db.cultivateMaxCount != 0)
                {
                    strList.Add(string.Format(Lang.Ins.Get("神祇槽位增加"), db.cultivateMaxCount));
                }
            }

            return strList;
        }

        /// <summary>
        /// Returns how much a bonus grew between level vip - count and the current level. For
        /// example, vip 5 and count 2, with addSilverTimes 4 at level 5 and 1 at level 3, gives 3.
        /// Returns 0 when either level is missing from the table (including when count exceeds vip)
        /// or for an unlisted type.
        /// </summary>
        public int GetVipExtraBonus(VipAttType type, int count,int wuxing = 0)
        {
            VipLevelDB vipLevel = null;
            VipLevelDB oldVipLevel = null;
            if (VipLvInfo.TryGetValue(vip, out VipLvInfo info))
            {
                vipLevel = info.db;
            }

            if (VipLvInfo.TryGetValue(vip - count, out VipLvInfo info2))
            {
                oldVipLevel = info2.db;
            }

            if (vipLevel == null || oldVipLevel == null)
            {
                return 0;
            }

            switch (type)
            {
                case VipAttType.AddDiamondTimes:
                    return vipLevel.addDiamondTimes - oldVipLevel.addDiamondTimes;

                case VipAttType.AddSilverTimes:
                    return vipLevel.addSilverTimes - oldVipLevel.addSilverTimes;

                case VipAttType.AddSpellTimes:
                    return vipLevel.addSpellTimes - oldVipLevel.addSpellTimes;

                case VipAttType.AddNecklaceTimes:
                    return vipLevel.addNecklaceTimes - oldVipLevel.addNecklaceTimes;

                case VipAttType.AddRuneTimes:
                    return vipLevel.addRuneTimes - oldVipLevel.addRuneTimes;

                case VipAttType.AddPokerTimes:
                    return vipLevel.addPokerTimes - oldVipLevel.addPokerTimes;

                case VipAttType.AddGodProtectTimes:
                    return vipLevel.addGodProtectTimes - oldVipLevel.addGodProtectTimes;

                case VipAttType.AddPetTimes:
                    return vipLevel.addPetTimes - oldVipLevel.addPetTimes;

                case VipAttType.AddWuxingTimes:
                    // wuxing is 1-based here: wuxing 1 reads the first '='-separated value of each
                    // level's string.
                    return vipLevel.addWuxingTimes.ToIntArr('=')[wuxing-1] - oldVipLevel.addWuxingTimes.ToIntArr('=')[wuxing-1];

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Falls back to the common default icon when the level is unknown.
        /// </summary>
        public string GetVipIcon(int vipLv)
        {
            if (VipLvInfo.TryGetValue(vipLv, out VipLvInfo info))
            {
                return UIAssetDefine.AtLoadCommon + info.db.smallIcon;
            }

            return UIAssetDefine.AtLoadCommon + "icon_vip01.png";
        }

        /// <summary>
        /// Overload that returns the level's large icon, with the same fallback.
        /// </summary>
        public string GetVipIcon(int vipLv, bool isBigIcon)
        {
            if (VipLvInfo.TryGetValue(vipLv, out VipLvInfo info))
            {
                return UIAssetDefine.AtLoadCommon + info.db.bigIcon;
            }

            return UIAssetDefine.AtLoadCommon + "icon_vip01.png";
        }

        /// <summary>
        /// Marks a level reward as claimed after the server confirms it. Requires a prior
        /// SetVipTaskInfo, and vipLv must lie within 0..MaxVipLv.
        /// </summary>
        internal void SetVipStatu(int vipLv)
        {
            vipStatus[vipLv] = 1;
        }

        /// <summary>
        /// Applies a confirmed task-reward claim. A daily claim sets dailyStatus at the given task
        /// id. A main-line claim stops kill-monster tracking for the entry, then either removes the
        /// entry when it is not its group's last id, or marks it full and claimed when it is the
        /// last. A later task in the chain can be added by OnUpdataTaskInfo when its progress is
        /// pushed.
        /// </summary>
        internal void OnSetVipTaskStatu(int type, int taskId, int group)
        {
            if (type == 0)
            {
                dailyStatus[taskId] = 1;
            }

            var indexKey = string.Format("{0}_{1}_{2}", type, taskId, group);
            if (type == 1)
            {
                // The entry must exist; the indexer throws KeyNotFoundException otherwise.
                VipTaskInfoDic[indexKey].RemoveKillMonsterHandler();
                if (mainTaskDBDic.ContainsKey(group))
                {
                    // FindIndex returns -1 for an id not in the group, which is below Count - 1,
                    // so such an entry is removed as well. For example, with group ids [3,4,5],
                    // claiming 4 (index 1) removes it, while claiming 5 (index 2) keeps it as
                    // finished.
                    var itemIndex = mainTaskDBDic[group].FindIndex((x) => { return x == taskId; });
                    if (itemIndex < (mainTaskDBDic[group].Count - 1))
                    {
                        VipTaskInfoDic.Remove(indexKey);
                    }
                    else
                    {
                        if (VipTaskInfoDic.TryGetValue(indexKey, out VipTaskInfo info))
                        {
                            info.Progress = info.db.TargetCount;
                            info.Status = 1;
                        }
                    }
                }
            }
            else
            {
                if (VipTaskInfoDic.TryGetValue(indexKey, out VipTaskInfo info))
                {
                    info.Progress = info.db.TargetCount;
                    info.Status = 1;
                }
            }

            SortDailyInfo();
        }
    }

    /// <summary>
    /// Mutable task entry shared by the map, its red-dot closure and, for kill-monster tasks,
    /// TaskModule's handler list. Status 1 means the reward was claimed.
    /// </summary>
    public class VipTaskInfo
    {
        public int TaskId;
        public int TaskType;
        public int Status;
        public int Group;
        public int Progress;
        public String des;
        public long HDID;
        public VipTaskBaseDB db;

        /// <summary>
        /// The subscription is this instance's UpdateProgress, so it has to be removed through the
        /// same object with RemoveKillMonsterHandler.
        /// </summary>
        public void AddKillMonsterHandler()
        {
            if (db.TaskType == (int)DailyTaskType.KillMonster)
            {
                ManagedSingleton<TaskModule>.Ins.AddKillMonsterHandle(UpdateProgress);
            }
        }

        /// <summary>
        /// Adds the reported count and clamps at TargetCount; for example, progress 8 with count 5
        /// and target 10 gives 10. It raises only VIP_VipTaskProgressUpdate, not
        /// VIP_GetVipTaskStatu.
        /// </summary>
        private void UpdateProgress(int target, int count)
        {
            this.Progress += count;
            if (this.Progress >= db.TargetCount)
            {
                this.Progress = db.TargetCount;
            }

            Singleton<EventModule>.Ins.TriggerEvent(EventId.VIP_VipTaskProgressUpdate);
        }

        public void RemoveKillMonsterHandler()
        {
            if (db.TaskType == (int)DailyTaskType.KillMonster)
            {
                ManagedSingleton<TaskModule>.Ins.RemoveKillMonsterHandle(UpdateProgress);
            }
        }
    }

    /// <summary>
    /// Per-level entry holding the level value, its red-dot id and its VipLevelDB row.
    /// </summary>
    public class VipLvInfo
    {
        public int VipId;
        public long HDID;
        public VipLevelDB db;
    }
}
