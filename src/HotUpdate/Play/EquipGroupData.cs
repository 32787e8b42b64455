/*
 * Builds, on the first lookup, a two-level index of equipment suit config rows: suit id, then
 * race, leading to an EquipGroupInfo. Every row sharing a suit id and race is collected into that
 * one info object. The member equipment ids of a group come only from the childs field of the
 * first row seen for the pair; later rows for the pair only join the row list. Initialize
 * subscribes GetData to the daily hero reset event.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class EquipGroupData : DataSingleton<EquipGroupData>
    {
        private Dictionary<int, Dictionary<int, EquipGroupInfo>> groupDic = new Dictionary<int, Dictionary<int, EquipGroupInfo>>();
        
        public override void Initialize()
        {
            base.Initialize();
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, GetData);
        }

        public override void Clean()
        {
            base.Clean();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public EquipGroupInfo GetEquipGroupInfo(int groupId, int race)
        {
            // Loading is lazy and gated on an empty index, so if the config table has no rows,
            // LoadConfig runs again on every call.
            if (groupDic.Count <= 0)
                LoadConfig();
            if (groupDic.TryGetValue(groupId, out var eDic))
            {
                if (eDic.TryGetValue(race, out var info))
                {
                    return info;
                }
            }

            return null;
        }

        /// <summary>
        /// The first row for a suitId and race pair creates the info. Later rows for the same pair
        /// are added to it through AddGroupChild.
        /// </summary>
        private void LoadConfig()
        {
            Dictionary<int, EquipGroupDB> equipGroupConfigs = DB.GetAll<EquipGroupDB>();
            foreach (var gItem in equipGroupConfigs)
            {
                if (!groupDic.ContainsKey(gItem.Value.suitId))
                {
                    groupDic[gItem.Value.suitId] = new Dictionary<int, EquipGroupInfo>();
                }

                if (groupDic[gItem.Value.suitId].ContainsKey(gItem.Value.race))
                {
                    groupDic[gItem.Value.suitId][gItem.Value.race].AddGroupChild(gItem.Value);
                }
                else
                {
                    groupDic[gItem.Value.suitId][gItem.Value.race] = new EquipGroupInfo(gItem.Value);
                }
            }
        }

        public void GetData()
        {
        }
    }

    public class EquipGroupInfo
    {
        public int groupId;

        public int race;

        public string groupName;

        private List<EquipGroupDB> groupChilds = new List<EquipGroupDB>();

        private List<int> groupEquipIds = new List<int>();

        public EquipGroupInfo(EquipGroupDB item)
        {
            groupId = item.suitId;
            race = item.race;
            groupName = item.name;
            // childs is a list of ids separated by '='. For example, "101=102=103" gives [101,
            // 102, 103]. A piece that is not a number makes Convert.ToInt32 throw FormatException.
            string[] childStr = item.childs.Split('=');
            for (int i = 0; i < childStr.Length; i++)
            {
                groupEquipIds.Add(Convert.ToInt32(childStr[i]));
            }

            AddGroupChild(item);
        }


        /// <summary>
        /// Skips a row that the list's Contains already finds, so the same row is not stored twice.
        /// </summary>
        public void AddGroupChild(EquipGroupDB item)
        {
            if (!groupChilds.Contains(item))
            {
                groupChilds.Add(item);
            }
        }

        /// <summary>
        /// Sorts the live list in place by equipCount, ascending, on every call and returns that
        /// same list.
        /// </summary>
        public List<EquipGroupDB> GetGroupChilds()
        {
            groupChilds.Sort((a, b) => a.equipCount.CompareTo(b.equipCount));
            return groupChilds;
        }

        public bool IsEquipGroupMember(int equipId)
        {
            return groupEquipIds.Contains(equipId);
        }
        public List<int> GetEquipIds()
        {
            return groupEquipIds;
        }
    }
}
