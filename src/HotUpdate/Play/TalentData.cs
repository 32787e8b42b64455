/*
 * Holds the client-side talent tree: the static TalentDB records, one TalentInfo per talent type
 * with its current level, and the prerequisite links and row layout built from them. Initialize
 * must run after the database has loaded. It adds the Talent HDManager node, creates each
 * TalentInfo from its type's level-1 record and registers a child node for it, then builds
 * talentMap and fills the prerequisite lists. Server replies then push levels and points in
 * through SetTalentPoint, SetTalentInfo, TalentUpgrade and ResetTalent. CheckHD and CanActive read
 * the prerequisite lists to decide whether a talent can be raised, and GetAttribute and
 * GetReturnPoint add up values over all talents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class TalentData : DataSingleton<TalentData>
    {
        private Dictionary<int, TalentInfo> talentInfoDict = new Dictionary<int, TalentInfo>();   // key = type
        /// <summary>
        /// Every TalentDB record, each identified by its type and level. Lookups for a given level
        /// scan these values.
        /// </summary>
        private Dictionary<int, TalentDB> dbs = new Dictionary<int, TalentDB>();
        /// <summary>
        /// Rows in ascending describe.yPos order, with each row's items in describe.column order.
        /// It is filled only by InitTalentMap.
        /// </summary>
        public List<TalentRowInfo> talentMap = new List<TalentRowInfo>();
        public int TalentPoint { get; private set; }


        /// <summary>
        /// Every point update from the server replies goes through here, so Talent_Point_Change
        /// fires. The per-talent HD nodes are registered to that event.
        /// </summary>
        public void SetTalentPoint(int poin)
        {
            TalentPoint = poin;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Talent_Point_Change);
        }

        /// <summary>
        /// Clearing the dictionary lets a later Initialize Add each type again without a
        /// duplicate-key exception. Clearing talentMap stops rows from being appended a second
        /// time.
        /// </summary>
        public override void Clean()
        {
            talentInfoDict.Clear();
            talentMap.Clear();
            base.Clean();
        }

        /// <summary>
        /// The order matters. InitHD creates the parent node that RegisterHD attaches to, and
        /// InitTalentMap reads talentInfoDict, which InitTalentInfos fills.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            InitHD();
            InitTalentInfos();
            InitTalentMap();
        }
        /// <summary>
        /// 初始化当前各天赋
        /// </summary>
        private void InitTalentInfos()
        {
            // Only level-1 records create a TalentInfo, so a type with no level-1 record is left
            // out of the tree. A new talent starts at level 0, with both db and nextDb on that
            // record; nextDb's cost is then the price of learning it.
            dbs = DB.GetAll<TalentDB>();
            foreach (var item in dbs.Values)
            {
                if (item.level == 1)
                {
                    var info = new TalentInfo
                    {
                        type = item.type,
                        level = 0,
                        db = item,
                        nextDb = item,
                        preTalents = new List<int>(),
                        condition = new List<int>(),
                        postTalents = new List<TalentInfo>(),
                        describe = DB.Get<SkillDescribeDB>(item.describe),
                    };
                    // Add throws if two level-1 records share a type.
                    talentInfoDict.Add(item.type, info);
                    RegisterHD(info);
                }
            }
        }

        /// <summary>
        /// Scans every record and returns the first match, or null when that level does not exist.
        /// This is how nextDb becomes null past the top level.
        /// </summary>
        private TalentDB GetTalentDBByType(int type, int level)
        {
            foreach (var item in dbs.Values)
            {
                if (item.type == type && item.level == level)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// 初始化地图信息
        /// </summary>
        private void InitTalentMap()
        {
            var list = talentInfoDict.Values.ToList();
            // Because of this sort, rows are created and appended to talentMap in ascending yPos
            // order.
            list.Sort((a,b) => a.describe.yPos - b.describe.yPos);
            foreach (var item in list)
            {
                var row = talentMap.Find(x => x.rowIndex == item.describe.yPos);
                if(row == null)
                {
                    row = new TalentRowInfo();
                    row.items = new List<TalentInfo>();
                    row.rowIndex = item.describe.yPos;
                    talentMap.Add(row);
                }
                row.items.Add(item);

                if (!string.IsNullOrEmpty(item.db.condition))
                {
                    // Entries are separated by '_', and each is split on '=' by ToIntArr; the
                    // first number is read as the prerequisite type and the second as its required
                    // level. For example, "3=2_5=1" requires type 3 at level 2 and type 5 at level
                    // 1.
                    var pres = item.db.condition.Split("_").ToList();
                    var pre = pres.ConvertAll<int[]>(x => x.ToIntArr('='));
                    for (int i = 0; i < pre.Count; i++)
                    {
                        // The referenced type must exist in the dictionary, because p is
                        // dereferenced. Each entry adds the same index to preTalents and
                        // condition, plus a back-link in the prerequisite's postTalents.
                        var p = GetTalentInfoByType(pre[i][0]);
                        item.preTalents.Add(p.type);
                        item.condition.Add(pre[i][1]);
                        p.postTalents.Add(item);
                    }
                }
            }

            foreach (var item in talentMap)
            {
                // Column order inside a row is set only after every item has been placed.
                item.items.Sort((a, b) => a.describe.column - b.describe.column);
            }

        }

        public TalentInfo GetTalentInfoByType(int type)
        {
            if (talentInfoDict.TryGetValue(type, out var info))
                return info;
            return null;
        }

        /// <summary>
        /// Adds up the current-level passive effect (db.passiveEffectId) of each learned talent,
        /// merged by attribute key. If two talents grant key 5 with 10 and 20, the result holds 5 →
        /// 30.
        /// </summary>
        public Dictionary<int, BigInt> GetAttribute()
        {
            var result = new Dictionary<int, BigInt>();
            foreach (var item in talentInfoDict.Values)
            {
                if (item.isActive)
                {
                    var dic = DB.Get<PassiveEffectDB>(item.db.passiveEffectId).ATTR_AttributeStruct;
                    foreach (var attr in dic)
                    {
                        if (!result.ContainsKey(attr.Key))
                        {
                            result.Add(attr.Key, attr.Value);
                        }
                        else
                            result[attr.Key] += attr.Value;
                    }
                }
            }
            return result;
        }

        public int GetReturnPoint()
        {
            int re = 0;
            var list = talentInfoDict.Values.ToList();
            foreach (var item in list)
            {
                // The refund is the total cost of levels 1 to level. A talent at level 3 returns
                // cost(3)+cost(2)+cost(1). Levels with no record add nothing, and a talent at
                // level 0 adds nothing.
                for (int i = item.level; i >=1; i--)
                {
                    var db = GetTalentDBByType(item.type, i);
                    if (db != null)
                        re += db.cost;
                }
            }
            return re;
        }


        /// <summary>
        /// Applies one level from the full sync. Types not in the dictionary are ignored, and
        /// nextDb becomes null when level+1 has no record. It does not refresh HD state itself.
        /// </summary>
        public void SetTalentInfo(int type, int level)
        {
            if (talentInfoDict.TryGetValue(type, out var info))
            {
                info.level = level;
                // Level 0 keeps db on the level-1 record, as at init.
                info.db = GetTalentDBByType(info.type, level == 0 ? 1 : level);
                info.nextDb = GetTalentDBByType(info.type, level + 1);
            }
        }

        /// <summary>
        /// Unlike SetTalentInfo, this refreshes HD state for this talent and for every talent that
        /// lists it as a prerequisite, since their CheckHD results depend on this level.
        /// </summary>
        public void TalentUpgrade(int type, int level)
        {
            if (talentInfoDict.TryGetValue(type, out var info))
            {
                info.level = level;
                info.db = GetTalentDBByType(info.type, level);
                info.nextDb = GetTalentDBByType(info.type, level + 1);
                RefreshHD(info);
            }
        }

        /// <summary>
        /// Restores the state that InitTalentInfos built for every talent. The caller sets the
        /// point total separately.
        /// </summary>
        public void ResetTalent()
        {
            foreach (var item in talentInfoDict.Values)
            {
                item.level = 0;
                item.db = GetTalentDBByType(item.type, 1);
                item.nextDb = GetTalentDBByType(item.type, 1);
            }
        }

        public bool HasLearnedTalent()
        {
            foreach (var item in talentInfoDict)
            {
                if (item.Value.level > 0)
                    return true;
            }
            return false;
        }

        private void InitHD()
        {
            // Adds the Talent node under Main; RegisterHD later attaches one child per type
            // beneath it.
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)HD_ID.Main), HDManager.GetHDID((long)HD_ID.Talent));
        }

        private void RegisterHD(TalentInfo talentInfo)
        {
            // The child node's id combines Talent with the type, and its state comes from CheckHD
            // on this TalentInfo.
            var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)HD_ID.Talent), HDManager.GetHDID((long)HD_ID.Talent, talentInfo.type), () => CheckHD(talentInfo));
            node.RegisterEvent(EventId.Talent_Point_Change);
            node.RegisterEvent(EventId.Talent_Get_Ok);
        }
        private void RefreshHD(TalentInfo talentInfo)
        {
            Singleton<HDManager>.Ins.FreshNodeState(HDManager.GetHDID((long)HD_ID.Talent, talentInfo.type));

            // postTalents holds the talents that list this one as a prerequisite.
            for (int i = 0; i < talentInfo.postTalents.Count; i++)
            {
                Singleton<HDManager>.Ins.FreshNodeState(HDManager.GetHDID((long)HD_ID.Talent, talentInfo.postTalents[i].type));
            }   
        }

        /// <summary>
        /// True only when the system is open, points cover the cost of nextDb, the level is below
        /// bestLevel, and each prerequisite reaches its required level.
        /// </summary>
        public bool CheckHD(TalentInfo talentInfo)
        {
            if (Singleton<SystemOpener>.Ins.IsOpened(SystemId.TALENT) == false)
                return false;
            var point = TalentPoint;

            // Compared against nextDb, the record of the next upgrade; null at max level.
            if (talentInfo.nextDb == null || point < talentInfo.nextDb.cost)
                return false;
            // The bestLevel from the describe record caps upgrades even when a higher TalentDB
            // record exists.
            if (talentInfo.level >= talentInfo.describe.bestLevel)
                return false;

            for (int i = 0; i < talentInfo.preTalents.Count; i++)
            {
                var pre = GetTalentInfoByType(talentInfo.preTalents[i]);
                // preTalents and condition share indices, so condition[i] is the level required of
                // preTalents[i].
                if (pre.level < talentInfo.condition[i])
                    return false;
            }

            return true;
        }
    }

    public class TalentRowInfo
    {
        /// <summary>
        /// The describe.yPos shared by all of this row's items.
        /// </summary>
        public int rowIndex;
        public List<TalentInfo> items;
    }

    public class TalentInfo
    {
        public int type;
        /// <summary>
        /// 0 means not learned; a positive value is the level last applied from the server.
        /// </summary>
        public int level;
        /// <summary>
        /// Types of the prerequisite talents, parallel to condition.
        /// </summary>
        public List<int> preTalents;
        public List<int> condition;
        /// <summary>
        /// Back-links to the talents that require this one, filled while the map is built.
        /// </summary>
        public List<TalentInfo> postTalents;
        /// <summary>
        /// The record for the current level, or the level-1 record at level 0. nextDb is the record
        /// for level+1, or null at the top.
        /// </summary>
        public TalentDB db;
        public TalentDB nextDb;
        public SkillDescribeDB describe;

        public bool isActive => level > 0;

        /// <summary>
        /// Runs the same prerequisite check as CheckHD, but without the system-open, point or cap
        /// checks, and reads the other talents through the TalentData singleton.
        /// </summary>
        public bool CanActive
        {
            get
            {
                for (int i = 0; i < preTalents.Count; i++)
                {
                    var pre = ManagedSingleton<TalentData>.Ins.GetTalentInfoByType(preTalents[i]);
                    if (pre.level < condition[i])
                        return false;
                }
                return true;
            }
        }

    }
}
