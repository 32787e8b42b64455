/*
 * Tracks the player's state for one god-protect entry: its level, the attribute and lock flag of
 * each cultivate slot, and the level of each relic position. Costs, unlock conditions and level
 * caps are read from config rows through DB.Get, keyed by Id and a level or position. The
 * constructor fixes the cost item ids and seeds one unlocked flag per slot, from 1 to
 * cultivateMaxCount. The lock and relic setters report whether anything changed. AttrQuality maps
 * an inclusive value range to a quality. GodProtectTeamInfo adds energy to a team on a repeating
 * Timer until MaxEnergy is reached, and restarts that timer whenever StartTime is set.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class GodProtectInfo
    {
        public int Id { get; set; }
        public int Level { get; set; }
        /// <summary>
        /// Level 0 means the entry has not been activated yet.
        /// </summary>
        public bool IsActive => Level > 0;
        /// <summary>
        /// True only when active and no skill row exists for Level+1; e.g. with rows for levels 1
        /// to 10 and Level 10, the lookup for level 11 yields null.
        /// </summary>
        public bool IsMaxLevel => IsActive && NextGodProtectSkillDB == null;
        /// <summary>
        /// Keyed by relic position and filled only through SetRelicLevel, so a position is missing
        /// until it is first set.
        /// </summary>
        public Dictionary<int, int> RelicLevel { get; private set; } = new Dictionary<int, int>();
        /// <summary>
        /// Keyed by slot number from 1 to cultivateMaxCount, all seeded false by the constructor;
        /// positions outside that range are never added.
        /// </summary>
        public Dictionary<int, bool> CultivateLockState { get; private set; } = new Dictionary<int, bool>();

        public int UpgradeCostId { get; private set; }
        public int UpgradeCostNum
        {
            get
            {
                // With no skill row for the current level, the cost becomes int.MaxValue so it
                // reads as unaffordable.
                if (GodProtectSkillDB == null)
                {
                    return int.MaxValue;
                }
                // Only the count is read here; the item id was fixed once in the constructor as
                // UpgradeCostId.
                CommonUtil.GetPrizeIdAndCount2(GodProtectSkillDB.COST_item, out _, out int count);
                return count;
            }
        }

        public int CultivateCostId { get; private set; }
        public int CultivateCostNum
        {
            get
            {
                // The price grows with the number of locked slots: n locked slots read
                // LOCK_COST_n_item, so 2 locks use LOCK_COST_2_item. Seven or more locks fall to
                // default and cost 0.
                switch (CultivateLockCount)
                {
                    case 0:
                        CommonUtil.GetPrizeIdAndCount2(GodProtectDB.LOCK_COST_0_item, out _, out int n0);
                        return n0;
                    case 1:
                        CommonUtil.GetPrizeIdAndCount2(GodProtectDB.LOCK_COST_1_item, out _, out int n1);
                        return n1;
                    case 2:
                        CommonUtil.GetPrizeIdAndCount2(GodProtectDB.LOCK_COST_2_item, out _, out int n2);
                        return n2;
                    case 3:
                        CommonUtil.GetPrizeIdAndCount2(GodProtectDB.LOCK_COST_3_item, out _, out int n3);
                        return n3;
                    case 4:
                        CommonUtil.GetPrizeIdAndCount2(GodProtectDB.LOCK_COST_4_item, out _, out int n4);
                        return n4;
                    case 5:
                        CommonUtil.GetPrizeIdAndCount2(GodProtectDB.LOCK_COST_5_item, out _, out int n5);
                        return n5;
                    case 6:
                        CommonUtil.GetPrizeIdAndCount2(GodProtectDB.LOCK_COST_6_item, out _, out int n6);
                        return n6;
                    default:
                        return 0;
                }
            }
        }

        public int RelicCostId { get; private set; }

        private GodProtectDB godProtectDB;
        public GodProtectDB GodProtectDB
        {
            get
            {
                // The row is loaded on first access and then cached; it is never reloaded if Id
                // changes later, so Id must be final before the first read.
                if (godProtectDB == null)
                {
                    godProtectDB = DB.Get<GodProtectDB>(Id);
                }
                return godProtectDB;
            }
        }


        /// <summary>
        /// 神佑技能信息,Id,Level
        /// </summary>
        public GodProtectSkillDB GodProtectSkillDB => DB.Get<GodProtectSkillDB>(DBId.GetId(Id, Level));
        /// <summary>
        /// 神佑技能信息,Id,Level+1
        /// </summary>
        public GodProtectSkillDB NextGodProtectSkillDB => DB.Get<GodProtectSkillDB>(DBId.GetId(Id, Level + 1));

        public int CultivateLockCount
        {
            get
            {
                // Counts the slots whose flag is true.
                int lockCount = 0;
                foreach (KeyValuePair<int, bool> kvp in CultivateLockState)
                {
                    if (kvp.Value)
                    {
                        lockCount++;
                    }
                }
                return lockCount;
            }
        }
        public bool CultivateIsAllLock
        {
            get
            {
                // An entry with no slots (cultivateMaxCount 0) is never reported as fully locked.
                if (CultivateLockState.Count == 0)
                {
                    return false;
                }
                foreach (KeyValuePair<int, bool> kvp in CultivateLockState)
                {
                    // Only open slots are checked: a met unlock condition (a positive result) or
                    // no condition (0). Slots with an unmet condition are ignored.
                    if (CheckCultivateOpenCondition(kvp.Key) >= 0)
                    {
                        if (!kvp.Value)
                        {
                            return false;
                        }
                    }
                }
                // E.g. with slots 1 to 3 and slot 3 needing a higher VIP than the player has,
                // locking slots 1 and 2 is enough to return true.
                return true;
            }
        }

        /// <summary>
        /// 检测某个栏位是否可以解锁>0满足解锁条件|小于0不满足解锁条件|0没有条件(1代表神佑等级，2代表vip等级，-1代表神佑等级不满足条件，-2代表vip等级不满足条件，-10代表配表不对)
        /// </summary>
        /// <param name="pos">栏位</param>
        /// <returns></returns>
        public int CheckCultivateOpenCondition(int pos)
        {
            // condition存储的格式为type=value
            string condition = GetCultivateOpenState(pos);
            // 没有条件则返回
            if (string.IsNullOrEmpty(condition))
            {
                return 0;
            }
            // E.g. a condition of type 1 and value 5 gives -1 at Level 3 and 1 at Level 5. Text
            // that int.Parse cannot read, or that has no second part, throws instead of returning
            // a code.
            string[] temp = condition.Split(Constant.Symbol_Equal);
            int type = int.Parse(temp[0]);
            int value = int.Parse(temp[1]);
            if (type == 1)//神佑等级
            {
                if (Level < value)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else if (type == 2)//VIP等级
            {
                // Type 2 compares against the VIP level in GlobalModule.SelfData, not against
                // anything stored in this object.
                if (GlobalModule.SelfData.Vip < value)
                {
                    return -2;
                }
                else
                {
                    return 2;
                }
            }
            else
            {
                // Any other type logs and returns -10; because that is negative,
                // CultivateIsAllLock treats the slot as closed.
                LogUtil.LogError("神佑词条开启条件配置了个未知条件");
                return -10;
            }
        }

        public Dictionary<int, SimpleAttribute> Attrs { get; private set; } = new Dictionary<int, SimpleAttribute>();

        /// <summary>
        /// The level-1 skill row, the GodProtectDB row for id and the relic row (id, 1, 1) are
        /// dereferenced directly, so all three must exist for the id.
        /// </summary>
        public GodProtectInfo(int id)
        {
            Id = id;
            //升级消耗物品
            if (CommonUtil.GetPrizeIdAndCount2(DB.Get<GodProtectSkillDB>(DBId.GetId(Id, 1)).COST_item, out int id1, out int count1))
            {
                UpgradeCostId = id1;
            }
            GodProtectDB dB = GodProtectDB;
            // Only the item id is kept; the count is looked up again in CultivateCostNum according
            // to the current lock count.
            if (CommonUtil.GetPrizeIdAndCount2(dB.LOCK_COST_0_item, out int id2, out int count2))
            {
                CultivateCostId = id2;
            }
            // The single relic cost id is taken from the first cost entry of the position-1,
            // level-1 relic row.
            RelicCostId = DB.Get<GodProtectRelicDB>(DBId.GetId(Id, 1, 1)).COST_ItemStruct.First().Key;

            //初始化锁的状态-根据可解锁个数
            int maxCount = dB.cultivateMaxCount;
            // Slots are numbered from 1 so that GetCultivateOpenState can subtract 1 to index the
            // condition list.
            for (int i = 1; i <= maxCount; i++)
            {
                CultivateLockState.Add(i, false);
            }
        }
        /// <summary>
        /// 设置培养的属性值
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="id"></param>
        /// <param name="value"></param>
        public void SetAttr(int pos, int id, BigInt value)
        {
            // A new position gets an entry first; the two assignments below then also update an
            // existing entry in place.
            if (!Attrs.ContainsKey(pos))
            {
                Attrs.Add(pos, new SimpleAttribute(id, value));
            }
            Attrs[pos].Type = id;
            Attrs[pos].Value = value;
        }

        public SimpleAttribute GetAttr(int pos)
        {
            // A slot that has never been set gives null.
            if (!Attrs.ContainsKey(pos))
            {
                return null;
            }
            return Attrs[pos];
        }

        public int GeAttrNum()
        {
            return Attrs.Count;
        }

        /// <summary>
        /// 设置培养的锁的状态
        /// </summary>
        /// <param name="pos">栏位</param>
        /// <param name="isLock">是否锁定</param>
        /// <returns>返回是否需要刷新界面</returns>
        public bool SetCultivateLockState(int pos, bool isLock)
        {
            // Only slots seeded by the constructor can be locked; any other position is ignored
            // and reports that no refresh is needed.
            if (!CultivateLockState.ContainsKey(pos))
            {
                return false;
            }
            if (CultivateLockState[pos] != isLock)
            {
                CultivateLockState[pos] = isLock;
                return true;
            }
            return false;
        }
        public bool GetCultivateLockState(int pos)
        {
            if (!CultivateLockState.ContainsKey(pos))
            {
                return false;
            }
            return CultivateLockState[pos];
        }

        /// <summary>
        /// 获取开放条件
        /// </summary>
        /// <param name="pos">栏位</param>
        /// <returns></returns>
        public string GetCultivateOpenState(int pos)
        {
            // Turns the 1-based slot into an index into cultivateOpenCondition split on
            // Constant.Symbol_UnderScore; e.g. with two listed conditions, slot 2 gets the second
            // one and slot 3 gets none.
            pos -= 1;
            GodProtectDB gDB = GodProtectDB;
            if (gDB != null)
            {
                string[] all = gDB.cultivateOpenCondition.Split(Constant.Symbol_UnderScore);
                if (all.Length > pos)
                {
                    return all[pos];
                }
            }
            // A slot past the end of the list, or a missing config row, gives an empty string,
            // which CheckCultivateOpenCondition reads as no condition (0).
            return string.Empty;
        }

        public bool SetRelicLevel(int pos, int level)
        {
            // Adding a position that was not there before counts as a change.
            if (!RelicLevel.ContainsKey(pos))
            {
                RelicLevel.Add(pos, level);
                return true;
            }
            if (RelicLevel[pos] != level)
            {
                RelicLevel[pos] = level;
                return true;
            }
            return false;
        }

        public int GetRelicLevel(int pos)
        {
            if (!RelicLevel.ContainsKey(pos))
            {
                // -1 marks a position that has never been set.
                return -1;
            }
            return RelicLevel[pos];
        }

        public List<int> GetRelic()
        {
            return RelicLevel.Keys.ToList();
        }
        /// <summary>
        /// 是否达到等级上限
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public bool IsMaxRelicLevel(int pos)
        {
            // Probes the row for the next level; for an unset position the probe is level 0.
            int predictionLevel = GetRelicLevel(pos) + 1;
            return DB.Get<GodProtectRelicDB>(DBId.GetId(Id, pos, predictionLevel)) == null;
        }
        public GodProtectRelicDB GetRelicDB(int pos)
        {
            // For an unset position this requests level -1.
            return DB.Get<GodProtectRelicDB>(DBId.GetId(Id, pos, GetRelicLevel(pos)));
        }
        /// <summary>
        /// 获得圣物升级花费的数量
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public int GetRelicUpgradeCostNum(int pos)
        {
            GodProtectRelicDB dB = GetRelicDB(pos);
            if (dB != null)
            {
                // Returns the count of the first cost entry in the row for the current level, or
                // -1 when no such row exists.
                return dB.COST_ItemStruct.First().Value;
            }
            return -1;
        }
    }

    public class AttrQuality
    {
        public long Min { get; private set; }
        public long Max { get; private set; }
        /// <summary>
        /// 从1开始
        /// </summary>
        public int Quality { get; private set; }
        /// <summary>
        /// 返回品质
        /// </summary>
        /// <param name="value"></param>
        /// <returns>-1表示出错</returns>
        public int IsValid(long value)
        {
            // Both bounds are inclusive; e.g. with Min 10, Max 20 and Quality 2, a value of 15
            // returns 2 and 21 returns -1.
            if (value < Min || value > Max)
            {
                return -1;
            }
            return Quality;
        }

        public AttrQuality(int min, int max, int quality)
        {
            Min = min;
            Max = max;
            Quality = quality;
        }
    }

    public class GodProtectTeamInfo
    {
        public int TogetherId { get; set; }
        public int TeamID { get; set; }
        public int Energy { get; set; }
        /// <summary>
        /// Energy added on each timer tick, derived in SetEnergy.
        /// </summary>
        private int perEnergy;
        private long mStartTime;
        public long StartTime
        {
            get
            {
                return mStartTime;
            }
            set
            {
                mStartTime = value;
                // Setting StartTime recomputes the rate and starts or stops the timer from the
                // current TogetherId and Energy, so set those first.
                SetEnergy();
            }
        }

        private bool isCountDown = false;
        private void SetEnergy()
        {
            // With TogetherId 0 there is no config row to read, and the timer is left as it is.
            if (TogetherId == 0)
            {
                return;
            }
            string[] temp = DB.Get<GodProtectDB>(TogetherId).perEnergy.Split(Constant.Symbol_Equal);
            // The second number of the perEnergy config is divided by the first using integer
            // division; e.g. "10" and "30" give 3 per tick, while "10" and "5" give 0.
            perEnergy = temp[1].ToInt() / temp[0].ToInt();
            if (Energy >= ManagedSingleton<GodProtectAbsData>.Ins.MaxEnergy)
            {
                Timer.Clear(CountDown);
                return;
            }
            // Starts a loop with an interval of 1 that calls CountDown.
            Timer.Loop(1, CountDown);
        }

        private void CountDown()
        {
            // Energy is not clamped, so the last tick can overshoot; e.g. MaxEnergy 100, Energy 98
            // and perEnergy 3 end at 101.
            Energy = Energy + perEnergy;
            if (Energy >= ManagedSingleton<GodProtectAbsData>.Ins.MaxEnergy)
            {
                Timer.Clear(CountDown);
            }
            // Raised on every tick with TeamID, including the tick that reaches the maximum.
            EventModule.Ins.TriggerEvent(EventId.God_Protect_Energy_Change, null, TeamID, false);
        }

    }
}
