/*
 * Keeps the client-side state for every guardian row in GodProtectDB. It also holds per-team state
 * (which guardian travels with the team, its energy and start time) and the attribute quality
 * ranges built from GodProtectAttrDB. Initialize must run after those tables load: it creates one
 * entry per DB row at level 0, builds the ranges, then hangs one HD node per guardian under a
 * shared parent. Network handlers push server data in through SetLevel, SetTogether, SetEnergy,
 * SetAttr and the other setters, and all of them but SetAttr fire an EventModule event when
 * something changed. The HD nodes listen to several of these events and rerun CheckHD, whose
 * checks compare bag item counts with costs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    /// <summary>
    /// 守护神
    /// </summary>
    public class GodProtectAbsData : DataSingleton<GodProtectAbsData>
    {
        /// <summary>
        /// 守护神信息
        /// </summary>
        private readonly Dictionary<int, GodProtectInfo> dicGodProtectInfo = new Dictionary<int, GodProtectInfo>();

        /// <summary>
        /// 队伍信息
        /// </summary>
        private readonly Dictionary<int, GodProtectTeamInfo> dicTeamInfo = new Dictionary<int, GodProtectTeamInfo>();

        /// <summary>
        /// 品阶数值区间
        /// </summary>
        private readonly Dictionary<int, List<AttrQuality>> dicAttrQua = new Dictionary<int, List<AttrQuality>>();

        /// <summary>
        /// 初始化红点
        /// </summary>
        private void InitHD()
        {
            // The node from GetHDID(34) is added here before RegisterHD passes it as the first
            // argument for each guardian's own node.
            HDManager.Ins.AddNode(HDManager.GetHDID(9), HDManager.GetHDID(34));
            foreach (KeyValuePair<int, GodProtectInfo> item in dicGodProtectInfo)
            {
                // Every key came from dicGodProtectInfo itself and each stored value is a new
                // object, so this lookup always succeeds and each guardian gets a node.
                if (GetInfo(item.Key) != null)
                {
                    RegisterHD(item.Value);
                }
            }
        }

        /// <summary>
        /// 注册红点
        /// </summary>
        /// <param name="godProtectInfo"></param>
        private void RegisterHD(GodProtectInfo godProtectInfo)
        {
            // The node id combines 34 with the guardian id, and the check callback captures this
            // GodProtectInfo object, so it keeps evaluating the same instance that the setters
            // mutate.
            var node = HDManager.Ins.AddNode(HDManager.GetHDID(34), HDManager.GetHDID(34, godProtectInfo.Id), () => CheckHD(godProtectInfo));

            // These events match the inputs CheckHD reads: main task progress for AttempOpen, the
            // data load, level and lock changes, and bag changes for the two cost items used by
            // CheckUpgradeCost and CheckCultivateUpgradeCost.
            node.RegisterEvent(EventId.Task_Switch_Main_Task);
            node.RegisterEvent(EventId.God_Protect_Info_Get);
            node.RegisterEvent(EventId.God_Protect_Level_Change);
            node.RegisterEvent(EventId.God_Protect_Cultivate_LockState_Change);
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, godProtectInfo.UpgradeCostId));
            node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, godProtectInfo.CultivateCostId));
        }

        /// <summary>
        /// 检查红点
        /// </summary>
        /// <returns></returns>
        public bool CheckHD(GodProtectInfo godProtectInfo)
        {
            // Returns true as soon as one of the three checks passes, and the later checks are
            // then skipped.
            if (AttempOpen(godProtectInfo))
            {
                return true;
            }
            if (CheckUpgrade(godProtectInfo))
            {
                return true;
            }

            if (CheckCultivate(godProtectInfo))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查是否可升级
        /// </summary>
        /// <returns></returns>
        public bool CheckUpgrade(GodProtectInfo godProtectInfo)
        {
            // A max-level guardian never reports as upgradeable, whatever the bag holds.
            if (godProtectInfo.IsMaxLevel)
            {
                return false;
            }

            return CheckUpgradeCost(godProtectInfo);
        }

        /// <summary>
        /// 检查是否可修炼
        /// </summary>
        /// <returns></returns>
        public bool CheckCultivate(GodProtectInfo godProtectInfo)
        {
            // Cultivation is gated on system 94 being open in SystemOpener, a separate id from
            // this module's systemId.
            if (!SystemOpener.Ins.IsOpened(94))
            {
                return false;
            }
            if (godProtectInfo.CultivateIsAllLock)   // 修炼位未解锁
            {
                return false;
            }

            if (!CheckCultivateUpgradeCost(godProtectInfo))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 当前自己同行的守护
        /// </summary>
        public GodProtectInfo CurTogetherGodProtect
        {
            get
            {
                // Null when TeamId has no team record yet or its TogetherId matches no guardian
                // entry.
                var info = GetTeamInfo(TeamId);
                if (info != null)
                {
                    return GetInfo(info.TogetherId);
                }
                return null;
            }
        }
        /// <summary>
        /// 神佑上限恢复能量值
        /// </summary>
        public int MaxEnergy
        {
            get
            {
                if (CurTogetherGodProtect == null)   // 没有同行守护神
                {
                    return defaultMaxEnergy;     // 使用默认能量上限
                }
                else
                {
                    return CurTogetherGodProtect.GodProtectDB.energyMax; // 当前守护神能量上限
                }
            }
        }

        /// <summary>
        /// 目标队伍ID，阵营组创建战斗时才有大于等于0
        /// </summary>
        public int TeamId { get; set; }
        /// <summary>
        /// 技能冷却时间（秒）
        /// </summary>
        public int SkillCd
        {
            get
            {
                if (CurTogetherGodProtect == null)   // 没有同行守护神
                {
                    return -1; // 不影响BUFF等其他显示
                }
                else
                {
                    // Integer division truncates, so a fightCd of 2500 gives 2.
                    return CurTogetherGodProtect.GodProtectDB.fightCd / 1000; // 当前守护同行之神的技能CD
                }
            }
        }
        /// <summary>
        /// GetEnergy would return -1 for a team with no record, but that case already fails the
        /// first test because CurTogetherGodProtect is then null.
        /// </summary>
        public bool CanCallGodProtect => CurTogetherGodProtect != null && GetEnergy() >= MaxEnergy;

        /// <summary>
        /// Set in Initialize from the DB row keyed 1 and used by MaxEnergy when no guardian travels
        /// with the team.
        /// </summary>
        private int defaultMaxEnergy;

        /// <summary>
        /// While true, SetAttr does not show the high-quality tip.
        /// </summary>
        public bool IsFastCul;

        public override void Clean()
        {

            // Clearing is needed before Initialize runs again, because Initialize fills dicAttrQua
            // with Add, which throws on a repeated key.
            dicGodProtectInfo.Clear();
            dicTeamInfo.Clear();
            dicAttrQua.Clear();

            base.Clean();
        }

        public override void Initialize()
        {
            base.Initialize();

            //根据DB初始化数据
            var dbDic = DB.GetAll<GodProtectDB>();
            foreach (var item in dbDic)
            {
                // Every DB row gets an entry at level 0 before any server data arrives, so later
                // SetLevel calls from the responser find their ids.
                AddInfo(item.Value.id, 0);
            }
            // The row keyed 1 must exist, and its energyMax becomes the fallback cap.
            defaultMaxEnergy = dbDic[1].energyMax;
            var attrDBDic = DB.GetAll<GodProtectAttrDB>();
            foreach (var item in attrDBDic)
            {
                // One list per attribute type key. Entries that fail to parse into a min/max pair
                // are skipped while i still counts raw positions, so a skipped entry leaves a gap
                // in the stored quality indexes.
                dicAttrQua.Add(item.Key, new List<AttrQuality>());
                for (int i = 0; i < item.Value.value.Length; i++)
                {
                    if (CommonUtil.GetPrizeIdAndCount2(item.Value.value[i], out int min, out int max))
                    {
                        dicAttrQua[item.Key].Add(new AttrQuality(min, max, i));
                    }
                }
            }

            // Node registration comes last because InitHD walks dicGodProtectInfo, which is only
            // filled above.
            InitHD();
        }

        /// <summary>
        /// 新增信息
        /// </summary>
        /// <param name="id"></param>
        public GodProtectInfo AddInfo(int id, int level)
        {
            // A repeated id keeps the existing object, so references captured by HD callbacks stay
            // valid and only the level is reapplied.
            if (!dicGodProtectInfo.ContainsKey(id))
            {
                dicGodProtectInfo.Add(id, new GodProtectInfo(id));
            }
            return SetLevel(id, level);
        }

        /// <summary>
        /// 设置等级
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level"></param>
        public GodProtectInfo SetLevel(int id, int level)
        {
            // Unknown ids return null rather than creating an entry; AddInfo is the only method
            // here that adds to dicGodProtectInfo.
            var info = GetInfo(id);
            if (info == null)
            {
                return null;
            }
            // Setting the same level does nothing: no relic changes and no
            // God_Protect_Level_Change event.
            if (info.Level != level)
            {
                info.Level = level;
                // When the guardian is active after the change, any relic still at level 0 or
                // below is lifted to 1. These writes go straight to GodProtectInfo, so no relic
                // event fires for them.
                if (info.IsActive)
                {
                    var relicList = info.GetRelic();
                    for (int i = 0; i < relicList.Count; i++)
                    {
                        if (info.GetRelicLevel(relicList[i]) <= 0)
                        {
                            info.SetRelicLevel(relicList[i], 1);
                        }
                    }
                }

                // The event argument is the guardian id.
                EventModule.Ins.TriggerEvent(EventId.God_Protect_Level_Change, null, id);
            }
            return info;
        }

        /// <summary>
        /// 设置和谁同行
        /// </summary>
        /// <param name="id"></param>
        /// <param name="team"></param>
        public void SetTogether(int team, int id, int energy)
        {
            // Team entries are created on demand, so SetTogether and SetEnergy can arrive in
            // either order.
            if (!dicTeamInfo.ContainsKey(team))
            {
                dicTeamInfo.Add(team, new GodProtectTeamInfo());
            }
            // Only a change of guardian updates the record. A repeated id with a new energy leaves
            // Energy unchanged and fires no event.
            if (dicTeamInfo[team].TogetherId != id)
            {
                dicTeamInfo[team].TogetherId = id;
                dicTeamInfo[team].Energy = energy;
                dicTeamInfo[team].TeamID = team;

                dicTeamInfo[team].StartTime = dicTeamInfo[team].StartTime; // 离线能量恢复用，此处不需要改变StartTime

                // The event argument is the team id.
                EventModule.Ins.TriggerEvent(EventId.God_Protect_Together_Change, null, team);
            }
        }

        /// <summary>
        /// 设置能量
        /// </summary>
        /// <param name="teamId"></param>
        /// <param name="value"></param>
        public void SetEnergy(int teamId, int value, long startTime)
        {
            // Unlike SetTogether, this always writes and always fires God_Protect_Energy_Change,
            // even when the values are unchanged.
            if (!dicTeamInfo.ContainsKey(teamId))
            {
                dicTeamInfo.Add(teamId, new GodProtectTeamInfo());
            }
            dicTeamInfo[teamId].Energy = value;
            dicTeamInfo[teamId].TeamID = teamId;
            dicTeamInfo[teamId].StartTime = startTime;
            EventModule.Ins.TriggerEvent(EventId.God_Protect_Energy_Change, null, teamId);
        }

        /// <summary>
        /// 设置修炼位锁定状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pos"></param>
        /// <param name="lockState"></param>
        public void SetCultivateLockState(int id, int pos, bool lockState)
        {
            var info = GetInfo(id);
            if (info == null)
            {
                return;
            }
            // The event fires only when GodProtectInfo reports a change. Its argument packs the id
            // and position as id * 10 + pos, so id 3 at position 2 gives 32; the packing stays
            // unambiguous only while positions are below 10.
            if (info.SetCultivateLockState(pos, lockState))
            {
                EventModule.Ins.TriggerEvent(EventId.God_Protect_Cultivate_LockState_Change, null, id * 10 + pos);
            }
        }

        /// <summary>
        /// 设置神器等级
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pos"></param>
        /// <param name="level"></param>
        public void SetRelicLevel(int id, int pos, int level)
        {
            var info = GetInfo(id);
            if (info == null)
            {
                return;
            }
            // Uses the same packing as the lock event, so id 5 at position 1 sends 51.
            if (info.SetRelicLevel(pos, level))
            {
                EventModule.Ins.TriggerEvent(EventId.God_Protect_Relic_Level_Change, null, id * 10 + pos);
            }
        }

        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pos"></param>
        /// <param name="attrId"></param>
        /// <param name="value"></param>
        public void SetAttr(int id, int pos, int attrId, BigInt value)
        {
            var info = GetInfo(id);
            if (info == null)
            {
                return;
            }
            // The value is stored before its quality is checked, so the tip reflects data already
            // in place.
            info.SetAttr(pos, attrId, value);

            // Quality 4 or higher on an unlocked position shows the tip unless IsFastCul is set;
            // the same value on a locked position shows nothing.
            if (GetAttrQua(attrId, value) >= 4
                && !info.GetCultivateLockState(pos) && !IsFastCul)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("已获得高品质的神祇"));
            }
        }

        /// <summary>
        /// 获取信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public GodProtectInfo GetInfo(int id)
        {
            if (dicGodProtectInfo.ContainsKey(id))
            {
                return dicGodProtectInfo[id];
            }
            return null;
        }

        /// <summary>
        /// 获取队伍信息
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        public GodProtectTeamInfo GetTeamInfo(int team)
        {
            if (dicTeamInfo.ContainsKey(team))
            {
                return dicTeamInfo[team];
            }
            return null;
        }

        /// <summary>
        /// 获取解锁条件的字符串
        /// 针对兼容处理，GodProtectDB中的_openconditionvalue支持配置任务ID，和章节关卡，通关该任务或快速挑战该关卡都可以解锁该守护神
        /// 配置时根据传入值判断条件类型
        /// </summary>
        public string GetOpenCondition(GodProtectInfo info)
        {
            // A null info yields an empty string. AttempOpen reads info.IsActive first, so it
            // cannot reach here with null.
            if (info == null)
            {
                return string.Empty;
            }
            return info.GodProtectDB.openConditionValue;
        }

        /// <summary>
        /// 获取所有守护神ID
        /// </summary>
        /// <returns></returns>
        public List<int> GetAllId()
        {
            // ToList copies the keys into a new list, so callers can change it without touching
            // the dictionary.
            return dicGodProtectInfo.Keys.ToList();
        }

        /// <summary>
        /// 获取属性品阶
        /// </summary>
        /// <param name="attrType"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public int GetAttrQua(int attrType, BigInt value)
        {
            // Types with no row in GodProtectAttrDB count as quality 0.
            if (!dicAttrQua.ContainsKey(attrType))
            {
                return 0;
            }

            // Ranges are tried in the order they were built, and the first non-negative IsValid
            // result wins; if none matches, the quality is 0. The BigInt is narrowed with ToLong
            // before the test.
            for (int i = 0; i < dicAttrQua[attrType].Count; i++)
            {
                var result = dicAttrQua[attrType][i].IsValid(value.ToLong());
                if (result >= 0)
                {
                    return result;
                }
            }
            return 0;
        }

        public int GetEnergy()
        {
            // Returns -1 when TeamId has no team record.
            var info = GetTeamInfo(TeamId);
            if (info != null)
            {
                return info.Energy;
            }
            return -1;
        }

        /// <summary>
        /// 获取等级最高的守护神
        /// 如果有同属性的，取战力最高的
        /// </summary>
        /// <returns></returns>
        public GodProtectInfo GetMaxGodProtectInfo(int wuxing = 0)
        {
            GodProtectInfo max;
            // With a wuxing filter, the first active guardian of that wuxing in dictionary
            // enumeration order is returned at once, without the ranking below. If none matches,
            // the method falls back to ranking all active guardians.
            if (wuxing != 0)
            {
                foreach (var item in dicGodProtectInfo.Values)
                {
                    if (item.IsActive && item.GodProtectDB.wuxing == wuxing)
                    {
                        return item;
                    }
                }
            }
            max = null;
            foreach (var item in dicGodProtectInfo.Values)
            {
                if (item.IsActive)
                {
                    // The first active guardian seeds max and is then compared with itself, which
                    // changes nothing because every tie falls through to the id test with equal
                    // ids.
                    if (max == null)
                    {
                        max = item;
                    }
                    // Ranking goes by higher Level, then more Attrs, then larger summed attribute
                    // quality, then lower DB id. For example, two level-5 guardians with two
                    // attributes each and qualities 3+1 and 2+2 tie at 4, so the one with the
                    // smaller id is kept.
                    if (max.Level < item.Level)
                    {
                        max = item;
                        continue;
                    }
                    else if (max.Level == item.Level)
                    {
                        if (max.Attrs.Count < item.Attrs.Count)
                        {
                            max = item;
                            continue;
                        }
                        else if (max.Attrs.Count == item.Attrs.Count)
                        {
                            // The quality sum for max is recomputed on every comparison.
                            var q1 = 0;
                            var q2 = 0;
                            foreach (var attr in max.Attrs)
                            {
                                q1 += GetAttrQua(attr.Value.Type, attr.Value.Value);
                            }
                            foreach (var attr in item.Attrs)
                            {
                                q2 += GetAttrQua(attr.Value.Type, attr.Value.Value);
                            }

                            if (q1 < q2)
                            {
                                max = item;
                                continue;
                            }
                            else if (q1 == q2)
                            {
                                if (max.GodProtectDB.id > item.GodProtectDB.id)
                                {
                                    max = item;
                                    continue;
                                }
                            }
                        }
                    }
                }
            }
            return max;
        }

        /// <summary>
        /// 检查是否和组队中的某位成员同行
        /// </summary>
        /// <param name="teamId"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool CheckTogether(int teamId, int id)
        {
            if (teamId < 0)
            {
                return false;
            }
            var info = GetTeamInfo(teamId);
            if (info == null)
            {
                return false;
            }
            return info.TogetherId == id;
        }

        /// <summary>
        /// 检查某个守护是否可以升级
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool CheckCanUpgrade(int id)
        {
            var info = GetInfo(id);
            if (info == null)
            {
                return false;
            }
            if (!info.IsActive || info.IsMaxLevel)
            {
                return false;
            }
            return CheckUpgradeCost(info);
        }

        /// <summary>
        /// 检查升级材料是否足够
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool CheckUpgradeCost(GodProtectInfo info)
        {
            // Affordable when the bag holds at least UpgradeCostNum of UpgradeCostId; an exact
            // match counts.
            return ManagedSingleton<BagData>.Ins.GetBagItemCount(info.UpgradeCostId) >= info.UpgradeCostNum;
        }

        /// <summary>
        /// 检查某个守护中某个修炼位是否可以升级
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool CheckCanCultivateUpgrade(int id)
        {
            var info = GetInfo(id);
            if (info == null)
            {
                return false;
            }
            // Scans positions 1 to cultivateMaxCount - 1, so a cultivateMaxCount of 4 checks 1, 2
            // and 3. Returns true at the first empty position whose open-condition check gives a
            // positive value.
            for (int i = 1; i < info.GodProtectDB.cultivateMaxCount; i++)
            {
                if (info.GetAttr(i) == null)
                {
                    if (info.CheckCultivateOpenCondition(i) > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 检查修炼材料是否足够
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool CheckCultivateUpgradeCost(GodProtectInfo info)
        {
            return ManagedSingleton<BagData>.Ins.GetBagItemCount(info.CultivateCostId) >= info.CultivateCostNum;
        }
        /// <summary>
        /// 检查神器升级材料是否足够
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool CheckRelicUpgradeCost(GodProtectInfo info, int pos)
        {
            // The required count depends on the relic position, unlike the single-cost checks
            // above.
            return ManagedSingleton<BagData>.Ins.GetBagItemCount(info.RelicCostId) >= info.GetRelicUpgradeCostNum(pos);
        }

        /// <summary>
        /// 检查解锁条件
        /// </summary>
        public bool AttempOpen(GodProtectInfo info)
        {
            // A guardian that is already active never reports as openable.
            if (info.IsActive)
            {
                return false;
            }
            var condition = GetOpenCondition(info);
            // A plain integer condition is a task id and counts as met once the current main task
            // id is strictly greater. Condition 120 with main task 121 is true; with main task 120
            // it is false.
            if (int.TryParse(condition, out int taskId))
            {
                if (ManagedSingleton<TaskData>.Ins.MainTask.Id > taskId)
                {
                    return true;
                }
                return false;
            }
            else
            {
                // Otherwise the condition must be two integers joined by "=", read as layer then
                // wave, so "3=5" asks DungeonData about layer 3, wave 5.
                var splits = condition.Split("=");
                var layer = int.Parse(splits[0]);
                var wave = int.Parse(splits[1]);
                if (ManagedSingleton<DungeonData>.Ins.CheckLayerAndWaveHasGet(layer, wave))
                {
                    return true;
                }
                return false;
            }
        }
    }
}
