/*
 * Holds client-side dungeon state: a map from dungeon type key to its IDungeonInfo, the main
 * dungeon progress in MainDungeonInfo, reward lists and sorted config rows. Initialize loads and
 * sorts DungeonSortDB rows, builds the loop list from MainDungeonDB, subscribes DailyUpdate to the
 * daily reset event and writes a default setting. Clean clears the map and unsubscribes, so the
 * two are meant to run as a pair. Type-specific infos are added through CreateDungeonInfo and
 * reached through the Get methods, and DailyUpdate calls Reset on every registered info.
 * MainDungeonInfo derives wave and boss flags from CopyTaskDB whenever one of its task ids
 * changes.
 */
using AOT;
using HotUpdate.Event;
using Proto;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

namespace HotUpdate.Play
{
    public class DungeonData : DataSingleton<DungeonData>
    {
        public int MaxLayer { get; set; }
        public long DungeonTimeLimit { get; set; }
        /// <summary>
        /// Keyed by dungeon type, with one info per key; entries are created lazily by
        /// CreateDungeonInfo and removed only by Clean.
        /// </summary>
        readonly Dictionary<int, IDungeonInfo> dungeonInfos = new();
        /// <summary>
        /// Only MainDungeonDB rows flagged isLoop, in ascending id order; filled by
        /// InitLoopMainDungeonList and read by GetLoopMainDungeon.
        /// </summary>
        List<MainDungeonDB> loopMainDungeon;

        public MainDungeonInfo MainDungeon { get; set; } = new MainDungeonInfo();

        public List<CommonItemData> passPrizeList { get; set; } = new List<CommonItemData>();
        public List<CommonItemData> prizeList { get; set; } = new List<CommonItemData>();
        public int[] prizePassInfo = new int[4];

        public List<DungeonSortDB> SortDBs = new List<DungeonSortDB>();

        public override void Initialize()
        {
            base.Initialize();
            
            SortDBs = DB.GetAll<DungeonSortDB>().Values.ToList();
            // Sorted ascending by index, so SortDBs[0] is the row with the smallest index.
            SortDBs.Sort((a,b)=>
            {
                return a.index-b.index;
            });

            InitLoopMainDungeonList();

            // The matching RemoveEvent call is in Clean.
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_System, DailyUpdate);
            initNextData();
        }

        public void initNextData()
        {
            // Writes an array holding only 0, which the inline comment labels as "all", to the
            // AutoNextBtn setting every time Initialize runs.
            List<int> autoBtnArr = new List<int>(); 
            autoBtnArr.Add(0);//全部
            ManagedSingleton<SettingData>.Ins.Set(SettingType.AutoNextBtn, autoBtnArr.ToArray(), true);
           
        }


        public override void Clean()
        {
            base.Clean();
            dungeonInfos.Clear();
            MainDungeon.IsLoop = false;
            Singleton<EventModule>.Ins.RemoveEvent(EventId.DailyReset_System, DailyUpdate);
        }

        public void ClearDungeonInfo()
        {
            DungeonTimeLimit = 0;
        }

        public MaterialDungeonInfo GetMaterialDungeonInfo(int type)
        {
            IDungeonInfo dungeonInfo;
            
            if (dungeonInfos.TryGetValue(type, out dungeonInfo))
            {
                return dungeonInfo as MaterialDungeonInfo;
            }
            return null;
        }

        public WuxingInfo GetWuXingDungeonInfo(int type)
        {
            IDungeonInfo dungeonInfo;
            // Reads the entry under key 13 whatever the argument is; type is passed on to
            // GetWuxingInfo to choose within that entry.
            if (dungeonInfos.TryGetValue(13, out dungeonInfo))
            {
                return (dungeonInfo as WuxingDungeonInfo).GetWuxingInfo(type);
            }
            return null;
        }

        /// <summary>
        /// Get-or-create: returns the entry already stored for type, or adds a new T. If the stored
        /// entry has another class, the as-cast returns null and the entry is not replaced.
        /// </summary>
        public T CreateDungeonInfo<T>(int type) where T : class, IDungeonInfo, new()
        {
            
            IDungeonInfo dungeonInfo;
            
            if (!dungeonInfos.TryGetValue(type, out dungeonInfo))
            {
                dungeonInfo = new T();
                dungeonInfos.Add(type, dungeonInfo);
            }
            return dungeonInfo as T;
        }

        /// <summary>
        /// Returns null both when no entry exists and when the entry is not a T.
        /// </summary>
        public T GetDungeonInfo<T>(int type) where T : class, IDungeonInfo, new()
        {
            IDungeonInfo dungeonInfo;
            if (dungeonInfos.TryGetValue(type, out dungeonInfo))
            {
                return dungeonInfo as T;
            }
            return default(T);
        }

        public IDungeonInfo GetDungeonInfo(int type)
        {
            IDungeonInfo dungeonInfo;
            if (dungeonInfos.TryGetValue(type, out dungeonInfo))
            {
                return dungeonInfo;
            }
            return null;
        }

        public List<IDungeonInfo> GetAllDungeonInfo()
        {
            return dungeonInfos.Values.ToList();
        }

        public void DailyUpdate()
        {
            foreach (var dungeon in dungeonInfos.Values)
            {
                dungeon.Reset();
            }
        }

        /// <summary>
        /// True when (layer, wave) lies strictly behind the recorded maximum. Example with MaxLayer
        /// 3 and MaxWave 5: (2, 9) is true by layer, (3, 4) is true by wave, and (3, 5) and (4, 1)
        /// are false.
        /// </summary>
        public bool CheckLayerAndWaveHasGet(int layer, int wave)
        {
            if (MainDungeon.MaxLayer > layer)
            {
                return true;
            }
            if (MainDungeon.MaxLayer == layer && MainDungeon.MaxWave > wave)
            {
                return  true;
            }
            return false;
        }

        /// <summary>
        /// First looks up the id layer + 80000000 directly. If no such row exists, the id is mapped
        /// into the loop list by its offset from the first loop id, modulo the loop count. Example:
        /// loop ids 80000101–80000110 (10 rows) and layer 215 give id 80000215; (215 − 101) % 10 =
        /// 4, so the fifth loop row is returned. An id below the first loop id gives a negative
        /// remainder in C#, and the method returns null.
        /// </summary>
        public MainDungeonDB GetLoopMainDungeon(int layer)
        {
            int dbId = layer + 80000000;
            MainDungeonDB temp = DB.Get<MainDungeonDB>(dbId);
            if (temp != null)
            {
                return temp;
            }
            if (loopMainDungeon == null || loopMainDungeon.Count == 0)
            {
                return null;
            }
            int index = (dbId - loopMainDungeon[0].id) % loopMainDungeon.Count;
            if (index < 0 || index >= loopMainDungeon.Count) 
            {
                return null;
            }
            return loopMainDungeon[index];
        }


        public bool MainDungeonRewardBtn()
        {
            return prizeList.Count > 0 || passPrizeList.Count > 0;
        }

       

        /// <summary>
        /// Sorts all rows by id and keeps the isLoop == 1 rows in that order, which the offset
        /// arithmetic in GetLoopMainDungeon relies on. MaxLayer is taken from the lowest-id row;
        /// with an empty table it is left unchanged.
        /// </summary>
        void InitLoopMainDungeonList()
        {
            loopMainDungeon = new List<MainDungeonDB>();
            List<MainDungeonDB> temp = DB.GetAll<MainDungeonDB>().Values.ToList();
            temp.Sort((a, b) => a.id.CompareTo(b.id));
            for (int i = 0; i < temp.Count; i++)
            {
                if (temp[i].isLoop == 1)
                {
                    loopMainDungeon.Add(temp[i]);
                }
            }
            if (temp.Count > 0)
            {
                MaxLayer = temp[0].maxLayer;
            }
        }
    }


    /// <summary>
    /// Main dungeon progress: the current and best layer, the task ids, and the wave and boss flags
    /// derived from those ids.
    /// </summary>
    public class MainDungeonInfo
    {
        int mMaxTaskId;
        public int MaxLayer { get; set; }
        public int Layer { get; set; }

        public bool IsLoop { get; set; }

        /// <summary>
        /// 历史记录的最大章节Id
        /// </summary>
        public int MaxTaskId
        {
            get => mMaxTaskId;
            // CopyTaskDB is read only when the value differs from the stored id, so assigning the
            // same id again keeps the cached MaxWave and MaxTaskIsBoss. The field starts at 0, so
            // a first assignment of 0 does no lookup.
            set
            {
                if (mMaxTaskId != value)
                {
                    var db = DB.Get<CopyTaskDB>(value);
                    MaxWave = db.wave;
                    MaxTaskIsBoss = db.boss;
                }
                mMaxTaskId = value;
            }
        }
        int mTaskId;
        /// <summary>
        /// 当前章节的Id
        /// </summary>
        public int TaskId
        {
            get => mTaskId;
            set
            {
                // Uses the same caching as MaxTaskId, filling Wave and TaskIsBoss.
                if (mTaskId != value)
                {
                    var db = DB.Get<CopyTaskDB>(value);
                    Wave = db.wave;
                    TaskIsBoss = db.boss;
                }
                mTaskId = value;
            }
        }


        public int MaxWave { get; private set; }
        public int Wave { get; private set; }
        public bool MaxTaskIsBoss { get; private set; }
        public bool TaskIsBoss { get; private set; }

        public int CanFatKillMaxLayer = 0;
        public int CanFatKillMaxLevel = 0;

        public bool IsMaxLayerAndWave
        {
            get
            {
                // Requires both the layer and the wave to be at or past their recorded maxima.
                return Layer >= MaxLayer && (Wave >= MaxWave);
            }
        }

        public bool IsMaxLayerAndTask
        {
            get
            {
                return Layer >= MaxLayer && (TaskId >= MaxTaskId);
            }
        }
        public int LastDayLayer { get; set; }
        public bool LastDayPrizeStatus { get; set; }

        public bool IsPrivilege { get; set; }

        /// <summary>
        /// Copies server progress. Assigning MaxTaskId and TaskId here also refreshes the derived
        /// wave and boss fields.
        /// </summary>
        public void SetData(MainDungeonProto proto)
        {
            this.MaxLayer = proto.MaxLayer;
            this.Layer = proto.Layer;

            MaxTaskId = proto.MaxTaskId;
            TaskId = proto.TaskId;

            LastDayLayer = proto.LastDayLayer;
            LastDayPrizeStatus = proto.LastDayPrizeStatus;
        }

        public MainDungeonLevelRewardDB GetLevelRewardDB()
        {
            // Flattens layer and wave into one section number at ten waves per layer; for example,
            // layer 3 and wave 4 give 24.
            int section = (Layer - 1) * 10 + Wave;
            var dbs = DB.GetAll<MainDungeonLevelRewardDB>();
            int index = 0;
            // Scans rows in dictionary enumeration order. The first row whose [MinSection,
            // MaxSection] contains the section is returned; otherwise the last row enumerated is
            // returned. The result is null only when the table is empty.
            foreach (var db in dbs.Values)
            {
                index++;
                if (section >= db.MinSection && section <= db.MaxSection)
                {
                    return db;
                }
                else if (index >= dbs.Count)
                {
                    return db;
                }
            }
            return null;
        }

   
    }

}
