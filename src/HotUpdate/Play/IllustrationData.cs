/*
 * Keeps the player's illustration entries and their red-dot hints. Initialize loads every
 * IllustrationDB row, builds the red-dot tree under the illustration page, and seeds one
 * IllustrationInfo per level-1 row, grouped by type, at level 0. SetIllustrationData then moves an
 * entry to a given level and looks up the rows for that level and the next. Red-dot checks use the
 * next row's condition, while attribute totals use the current row. Callers read the live lists
 * through GetIllustrationDic or GetIllustrationInfosByType, so changes made here show up in those
 * lists directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HotUpdate.Play
{
    public class IllustrationData : DataSingleton<IllustrationData>
    {
        /// <summary>
        /// Maps each type to its entries, one per group; filled on each Initialize and emptied by
        /// Clean.
        /// </summary>
        private Dictionary<int, List<IllustrationInfo>> IllustrationDic = new Dictionary<int, List<IllustrationInfo>>();
        /// <summary>
        /// All config rows as DB.GetAll returns them; every lookup scans its values.
        /// </summary>
        private Dictionary<int, IllustrationDB> illustrationDbDic;

        public override void Clean()
        {
            // Only the entry lists are cleared; the config rows stay until the next Initialize
            // reloads them.
            IllustrationDic.Clear();
            
            base.Clean();
        }

        public override void Initialize()
        {
            base.Initialize();
            illustrationDbDic = DB.GetAll<IllustrationDB>();
            // InitHD runs first so the per-type parent nodes exist before RegisterHD attaches
            // group nodes under them.
            InitHD();
            initIllustrationData();
        }

        /// <summary>
        /// 初始化图鉴信息
        /// </summary>
        private void initIllustrationData()
        {
            foreach (IllustrationDB db in illustrationDbDic.Values)
            {
                // A level-1 row marks one group; its entry starts at level 0 with both db and
                // nextDb on that row, so the first upgrade is judged by the level-1 condition.
                if (db.level == 1)
                {
                    List<IllustrationInfo> list;
                    if (!IllustrationDic.TryGetValue(db.type, out list))
                    {
                        list = new List<IllustrationInfo>();
                        IllustrationDic.Add(db.type, list);
                    }

                    var illustrationInfo = new IllustrationInfo()
                    {
                        level = 0,
                        type = db.type,
                        group = db.group,
                        db = db,
                        nextDb = db,
                    };
                    list.Add(illustrationInfo);
                    RegisterHD(illustrationInfo);
                }
            }
        }

        /// <summary>
        /// 获取图鉴组数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, List<IllustrationInfo>> GetIllustrationDic()
        {
            return IllustrationDic;
        }

        /// <summary>
        /// 设置单个元素数据
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="group">组id</param>
        /// <param name="level">等级</param>
        public void SetIllustrationData(int type, int group, int level)
        {
            List<IllustrationInfo> list;
            // Unknown types are ignored; within a known type, every entry with the matching group
            // is updated.
            if (IllustrationDic.TryGetValue(type, out list))
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].group == group)
                    {
                        list[i].level = level;
                        list[i].db = GetIllustrationDB(type, group, level);
                        // At the top level no row exists for level + 1, so nextDb becomes null and
                        // CheckHD reports false.
                        list[i].nextDb = GetIllustrationDB(type, group, level + 1);
                    } 
                }
            }
        }
        
        /// <summary>
        /// 通过类型获得列表数据
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<IllustrationInfo> GetIllustrationInfosByType(int type)
        {
            List<IllustrationInfo> list;
            if (IllustrationDic.TryGetValue(type, out list))
            {
                return list;
            }

            // Returns null for a type with no level-1 rows, and the live list otherwise.
            return null;
        }

        /// <summary>
        /// 获得静态配置数据
        /// </summary>
        /// <param name="type"></param>
        /// <param name="group"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        private IllustrationDB GetIllustrationDB(int type, int group, int level)
        {
            // Linear scan over all rows where the first match wins; null when none matches.
            foreach (IllustrationDB db in illustrationDbDic.Values)
            {
                if (db.group == group && db.level == level && db.type == type)
                {
                    return db;
                }
            }

            return null;
        }

        /// <summary>
        /// 获得单个类型属性总加成 字典
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<int, BigInt> GetIllustrationAddAttributesByType(int type)
        {
            List<IllustrationInfo> list = GetIllustrationInfosByType(type);
            Dictionary<int, BigInt> dic = new Dictionary<int, BigInt>();
            if (list != null)
            {
                foreach (IllustrationInfo info in list)
                {
                    // Only the first key of the current row's attribute map counts; rows with no
                    // attributes are skipped.
                    Dictionary<int, int> aDic = info.db.ATTR_AttributeStruct1;
                    if (aDic == null || aDic.Count == 0)
                    {
                        continue;
                    }
                    if (!dic.ContainsKey(aDic.First().Key))
                    {
                        dic.Add(aDic.First().Key, new BigInt(0));
                    }

                    // Level-0 entries still add their key with a zero value; e.g. two entries for
                    // attribute 5 worth 100, at levels 2 and 0, give {5: 100}.
                    dic[aDic.First().Key] += info.level == 0 ? 0 : aDic.First().Value;
                }
            }

            return dic;
        }

        private void InitHD()
        {
            // Links the illustration main node to page 1, then page 1 to one child per type: hero,
            // equip, pet and artifact.
            HDManager.Ins.AddNode(HDManager.GetHDID((long)hdPointEnum.HDMain_Illustration),
                HDManager.GetHDID((long)hdPointEnum.Illustration_Page1), null);

            //角色，装备，宠物
            HDManager.Ins.AddNode(HDManager.GetHDID((long)hdPointEnum.Illustration_Page1),
                HDManager.GetHDID((long)hdPointEnum.Illustration_Page1, (long)ActorConfigType.HeroConfigType), null);
            HDManager.Ins.AddNode(HDManager.GetHDID((long)hdPointEnum.Illustration_Page1),
                HDManager.GetHDID((long)hdPointEnum.Illustration_Page1, (long)ActorConfigType.EquipConfigType), null);
            HDManager.Ins.AddNode(HDManager.GetHDID((long)hdPointEnum.Illustration_Page1),
                HDManager.GetHDID((long)hdPointEnum.Illustration_Page1, (long)ActorConfigType.PetConfigType), null);
            HDManager.Ins.AddNode(HDManager.GetHDID((long)hdPointEnum.Illustration_Page1),
                HDManager.GetHDID((long)hdPointEnum.Illustration_Page1, (long)ActorConfigType.ArtifactConfigType), null);
        }

        private void RegisterHD(IllustrationInfo illustrationInfo)
        {
            // Adds a node keyed by page, type and group under the type node, evaluated by CheckHD
            // for this entry.
            HDNode node = HDManager.Ins.AddNode(
                HDManager.GetHDID((long)hdPointEnum.Illustration_Page1, illustrationInfo.type),
                HDManager.GetHDID((long)hdPointEnum.Illustration_Page1, illustrationInfo.type, illustrationInfo.db.group),
                () => { return CheckHD(illustrationInfo); }
            );

            if (illustrationInfo.db.type == (int)ActorConfigType.HeroConfigType)
            {
                node.RegisterEvent(EventId.Actor_LevelUpgrade_OK);
                // Condition ids follow the first '_' and are separated by '='; each id gets its
                // activation event, so the condition must contain '_'.
                string[] ids = illustrationInfo.db.condition.Split('_')[1].Split('=');
                foreach (string id in ids)
                {
                    node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ActorActiveBroadcastKey,
                        id.ToInt()));
                }
            }
            else
            {
                node.RegisterEvent(EventId.Equip_LvUp_OK);
                string[] ids = illustrationInfo.db.condition.Split('_')[1].Split('=');
                foreach (string id in ids)
                {
                    node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.EquipActiveKey, id.ToInt()));
                }
            }

            // These events are registered for every group regardless of type.
            node.RegisterEvent(EventId.Illustration_Upgrade_OK);
            node.RegisterEvent(EventId.Illustration_GetAll_Ok);
            node.RegisterEvent(EventId.Call_Ok);
            node.RegisterEvent(EventId.Equip_Quick_OK);
            node.RegisterEvent(EventId.Pet_OnCompose);
            node.RegisterEvent(EventId.Pet_Level_Update);
        }

        public bool CheckHD(IllustrationInfo illustrationInfo, bool isInit = false)
        {
            // Nothing shows while the type's system is closed.
            if (!CheckSystemOpen(illustrationInfo.type))
            {
                return false;
            }

            if (illustrationInfo.nextDb == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(illustrationInfo.nextDb.condition))
            {
                return false;
            }

            // The next row's condition splits on '_' and '='; the first token is the required
            // level and the rest are ids, e.g. "3_101=102" needs level 3 on ids 101 and 102.
            // Convert.ToInt32 throws on any non-numeric token.
            string[] arr = illustrationInfo.nextDb.condition.Split(new char[] { '_', '=' });
            int needLv = Convert.ToInt32(arr[0]);
            bool lvReach = true;
            // Every id must reach needLv; the first one that does not ends the loop with false.
            for (int i = 1; i < arr.Length; i++)
            {
                int actorId = Convert.ToInt32(arr[i]);
                // Heroes compare star count, pets their level, and all other types the equip
                // level; a missing actor, pet or equip, or an actor without proto, counts as not
                // reached.
                if (illustrationInfo.type == (int)ActorConfigType.HeroConfigType)
                {
                    ActorInfo actorInfo = ManagedSingleton<ActorData>.Ins.GetActorByActorId(actorId);
                    if (actorInfo != null && actorInfo.proto != null)
                    {
                        if (actorInfo.proto.Star >= needLv)
                        {
                            continue;
                        }
                    }

                    lvReach = false;
                    break;
                }
                else if (illustrationInfo.type == (int)ActorConfigType.PetConfigType)
                {
                    PetInfo info = ManagedSingleton<PetAbsData>.Ins.GetPetInfo(actorId);
                    if (info != null)
                    {
                        if (info.Level >= needLv)
                        {
                            continue;
                        }
                    }

                    lvReach = false;
                    break;
                }
                else
                {
                    EquipInfo info = ManagedSingleton<EquipData>.Ins.GetEquipById(actorId);
                    if (info == null)
                    {
                        lvReach = false;
                        break;
                    }

                    if (info.lv >= needLv)
                    {
                        continue;
                    }

                    lvReach = false;
                    break;
                }
            }

            return lvReach;
        }

        //检查是否到系统开启
        private bool CheckSystemOpen(int type)
        {
            //角色，装备，宠物
            int sysId = 0;
            // Types outside the four listed leave sysId at 0, which is passed to IsOpened
            // unchanged.
            switch (type)
            {
                case (int)ActorConfigType.HeroConfigType:
                    sysId = (int)SystemOpenIdTable.HuoBan_Illustration;
                    break;
                case (int)ActorConfigType.EquipConfigType:
                    sysId = (int)SystemOpenIdTable.WuBei_Illustration;
                    break;
                case (int)ActorConfigType.PetConfigType:
                    sysId = (int)SystemOpenIdTable.XieBan_Illustration;
                    break;
                case (int)ActorConfigType.ArtifactConfigType:
                    sysId = (int)SystemOpenIdTable.FaBao_Illustration;
                    break;
            }

            return SystemOpener.Ins.IsOpened(sysId);
        }
    }

    /// <summary>
    /// One illustration group's progress as held by IllustrationData.
    /// </summary>
    public class IllustrationInfo
    {
        public int type;
        /// <summary>
        /// 0 until set by SetIllustrationData; a level-0 entry adds no attributes.
        /// </summary>
        public int level;
        public int group;
        /// <summary>
        /// Row for the current level, or the level-1 row while level is 0; nextDb is the row for
        /// level + 1, or null at the top.
        /// </summary>
        public IllustrationDB db;
        public IllustrationDB nextDb;
    }
}
