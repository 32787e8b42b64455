/*
 * Manages a puzzle event's per-player state (the potion event): it loads the event's config
 * tables, keeps one EventPotionData that is either deserialized from server JSON or built fresh,
 * and moves it through stages and levels. Each level change runs ProcessSorting, which fills the
 * display and target colour orders and seeds the single operation row that the scroller list later
 * wraps between wall rows. Token balance changes go through AddToken, which also updates the home
 * red dot, publishes an update event and syncs. Tables must be loaded through Init, ActivateEvent
 * or GetDataFromServer before the level, block or UI lookups run, because those dereference the
 * table fields and m_PotionData directly.
 */
using UnityEngine;
using UnityEngine.U2D;
using System.Collections.Generic;
using System;
using cfg;
using game;
using GameCore;
using asap.core;
using Newtonsoft.Json;
using System.Linq;
using Castle.Core.Internal;

namespace game
{
    public class EventPotionDataManager
    {
        /// <summary>
        /// Loads the table references and reports success. It returns true even when the table
        /// container cannot be resolved.
        /// </summary>
        public bool Init()
        {
            InitTables();
            return true;
        }

        /// <summary>
        /// Never assigned here, so it is 0. The level builders copy it into nToken and then replace
        /// it with the table-defined welcome gift.
        /// </summary>
        private int m_DefaultToken;
        /// <summary>
        /// 链接类型，true：任务点击行为；false：活动中心点击行为
        /// </summary>
        bool m_IsCheckCondition = true;
        /// <summary>
        /// 是否同步数据到服务器
        /// </summary>
        bool m_IsSyncData = true;

        /// <summary>
        /// Atlas handed in by the caller for item sprites. ClearData drops the reference and
        /// nothing here loads it.
        /// </summary>
        UnityEngine.U2D.SpriteAtlas m_SpriteAtlas = null;
        public UnityEngine.U2D.SpriteAtlas SpriteAtlas
        {
            get { return m_SpriteAtlas; }
            set { m_SpriteAtlas = value; }
        }

        /// <summary>
        /// Root config tables from the DI container. The four table fields below are taken from it
        /// so lookups need no further resolution.
        /// </summary>
        protected cfg.Tables m_Tables;
        cfg.TbEventPotionMain m_TbEventPotionMain;
        cfg.TbEventPotionStage m_TbEventPotionStage;
        cfg.TbEventPotionBlock m_TbEventPotionBlock;
        cfg.TbEventPotionBottle m_TbEventPotionBottle;

        /// <summary>
        /// If the container returns no tables, the early return leaves the previous table fields in
        /// place, or null on the first call.
        /// </summary>
        void InitTables()
        {
            m_Tables = GContext.container.Resolve<cfg.Tables>();
            if (m_Tables == null)
            {
                return;
            }
            m_TbEventPotionMain = m_Tables.TbEventPotionMain;
            m_TbEventPotionStage = m_Tables.TbEventPotionStage;
            m_TbEventPotionBlock = m_Tables.TbEventPotionBlock;
            m_TbEventPotionBottle = m_Tables.TbEventPotionBottle;
        }

        /// <summary>
        /// Plain id lookup in the bottle table. GetOrDefault gives the table's default, not an
        /// exception, for an unknown id.
        /// </summary>
        public EventPotionBottle GetEventPotionBottle(int num)
        {
            return m_TbEventPotionBottle.GetOrDefault(num);
        }

        /// <summary>
        /// Matches by capacity, not by id. It walks the current potion's BlockResourceID list in
        /// order and returns the first block whose Count equals num, or null. This needs
        /// m_PotionData and the tables to be set.
        /// </summary>
        public EventPotionBlock GetEventPotionBlock(int num)
        {
            List<int> blockResIDs = GetEventPotionMain(m_PotionData.PotionID).BlockResourceID;
            foreach (int id in blockResIDs)
            {
                EventPotionBlock potionBlock = m_TbEventPotionBlock.GetOrDefault(id);
                if (potionBlock.Count == num)
                {
                    return potionBlock;
                }
            }
            return null;
        }

        public EventPotionMain GetEventPotionMain(int id)
        {
            return m_TbEventPotionMain.GetOrDefault(id);
        }

        public EventPotionStage GetEventPotionStage(int id)
        {
            return m_TbEventPotionStage.GetOrDefault(id);
        }

        /// <summary>
        /// The only live copy of the player's event progress. It is replaced wholesale by
        /// GetFreshPotionLevel, GoToPotionLevel and GetDataFromServer, and set to null by
        /// ClearPotionData.
        /// </summary>
        EventPotionData m_PotionData = null;
        public EventPotionData PotionData
        {
            get { return m_PotionData; }
        }

        /// <summary>
        /// Maps each colour or resource id from the main table's ResourceID list to its sprite
        /// names and position. InitLevel rebuilds it, and GetPotionResource reads it.
        /// </summary>
        Dictionary<int, EventPotionResource> m_PotionResDict = new Dictionary<int, EventPotionResource>();

        // 界面打开的时候初始化
        public void InitLevel()
        {
            // Without saved data a fresh level is created, which also assigns m_PotionData.
            // Otherwise the saved level is validated against the live event. Either way, a null
            // result aborts before the resource map is touched.
            EventPotionStage potionLevel = null;
            if (m_PotionData == null)
            {
                potionLevel = GetFreshPotionLevel();
            }
            else
            {
                potionLevel = GetCurrentPotionLevel();
            }
            if (potionLevel == null)
            {
                return;
            }

            // Rebuilt on every panel open so that ids from a previous potion event do not linger.
            m_PotionResDict.Clear();
            int potionID = m_PotionData.PotionID;
            EventPotionMain main = m_TbEventPotionMain.GetOrDefault(potionID);
            if (main == null)
            {
                return;
            }
            // ResourceID, ItemResource and PaintResource are parallel lists, and the last two must
            // have at least as many entries as ResourceID. A duplicate ResourceID makes
            // Dictionary.Add throw and leaves the map partly filled.
            int typeCount = main.ResourceID.Count;
            for (int i = 0; i < typeCount; i++)
            {
                EventPotionResource potionRes = new EventPotionResource();
                potionRes.TypeIndex = i;
                potionRes.TypeCount = typeCount;
                potionRes.ItemResName = main.ItemResource[i];
                potionRes.PaintResName = main.PaintResource[i];
                // UI panel types are rebuilt last, after m_PotionData is settled for the current
                // potion.
                m_PotionResDict.Add(main.ResourceID[i], potionRes);
            }
            InitUIData();
        }

        /// <summary>
        /// 排序
        /// </summary>
        void ProcessSorting(cfg.EventPotionStage potionLevel)
        {
            // Builds the level's colour layout. The display row is what is shown, the target row
            // is what the player arranges, and Rule records which strategy produced them.
            // itemCount is the number of slots, and every list below is sized to it.
            var itemCount = potionLevel.ResourceList.Count;
            bool isTest = false;

            // Copied to an array so the config list is never mutated by the shuffles.
            int[] srcArray = potionLevel.ResourceList.ToArray();
            /// 展示区
            m_PotionData.LevelDisplayData.isOver = false;
            m_PotionData.LevelDisplayData.ColorTypeList.Clear();

            /// 交互区
            m_PotionData.LevelTargetData.ColorTypeList.Clear();

            // SortingType 0 produces a random layout. Any other value uses the configured
            // ResourceList as target and DisplayList as display without randomising.
            if (potionLevel.SortingType == 0)
            {
                /// Sorting的ColorType初始化
                m_PotionData.LevelDisplayData.ColorTypeList.AddRange(srcArray);
                // With isTest false, display and target are shuffled independently from the same
                // multiset, so both rows hold the same colours in different orders.
                ShuffleList(m_PotionData.LevelDisplayData.ColorTypeList, isTest);
                m_PotionData.LevelTargetData.ColorTypeList.AddRange(m_PotionData.LevelDisplayData.ColorTypeList.ToArray());
                if (!isTest)
                {
                    ShuffleList(m_PotionData.LevelTargetData.ColorTypeList, false);
                }

                // Weighted coin. Random.Range(int, int) excludes the maximum, so dice lies in [0,
                // WeightRandom+WeightLimit). For example, with WeightRandom 70 and WeightLimit 30,
                // dice values 70–99 (30 of 100) choose the limited strategy.
                int randomNum = potionLevel.WeightRandom + potionLevel.WeightLimit;
                int dice = UnityEngine.Random.Range(0, randomNum);
                // The limited strategy breaks up coincidences in two passes. Each pass collects
                // the positions that match, and if there are at least LimitParam of them it swaps
                // the target entries at those positions in pairs (first with second, third with
                // fourth); an odd last position stays put.
                if (dice >= potionLevel.WeightRandom && !isTest)
                {
                    /// 遵循限制策略 
                    m_PotionData.Rule = 2;
                    List<int> indexList = new List<int>();
                    int clumpNum = 0;

                    /// 头
                    indexList.Clear();
                    // Head pass: target[i] is compared with the display read backwards,
                    // display[n-1-i]. For example, display [1,2,3,4] and target [4,2,3,1] match at
                    // positions 0 and 3, so with LimitParam ≤ 2 the target becomes [1,2,3,4].
                    int index = itemCount - 1;
                    for (int i = 0; i < itemCount; i++)
                    {
                        if (m_PotionData.LevelDisplayData.ColorTypeList[index - i] == m_PotionData.LevelTargetData.ColorTypeList[i])
                        {
                            indexList.Add(i);
                        }
                    }
                    clumpNum = indexList.Count;
                    if (clumpNum >= potionLevel.LimitParam)
                    {
                        for (int i = 0; i < clumpNum; i += 2)
                        {
                            if (i + 1 < clumpNum)
                            {
                                int temp = m_PotionData.LevelTargetData.ColorTypeList[indexList[i]];
                                m_PotionData.LevelTargetData.ColorTypeList[indexList[i]] = m_PotionData.LevelTargetData.ColorTypeList[indexList[i + 1]];
                                m_PotionData.LevelTargetData.ColorTypeList[indexList[i + 1]] = temp;
                            }
                        }
                    }

                    /// 尾
                    indexList.Clear();
                    // Tail pass: same-position matches on the already-adjusted target. Continuing
                    // the example, all four positions now match, so pairs 0↔1 and 2↔3 swap, giving
                    // [2,1,4,3]. The head check is not rerun afterwards.
                    for (int i = 0; i < itemCount; i++)
                    {
                        if (m_PotionData.LevelTargetData.ColorTypeList[i] == m_PotionData.LevelDisplayData.ColorTypeList[i])
                        {
                            indexList.Add(i);
                        }
                    }
                    clumpNum = indexList.Count;
                    if (clumpNum >= potionLevel.LimitParam)
                    {
                        for (int i = 0; i < clumpNum; i += 2)
                        {
                            if (i + 1 < clumpNum)
                            {
                                int temp = m_PotionData.LevelTargetData.ColorTypeList[indexList[i]];
                                m_PotionData.LevelTargetData.ColorTypeList[indexList[i]] = m_PotionData.LevelTargetData.ColorTypeList[indexList[i + 1]];
                                m_PotionData.LevelTargetData.ColorTypeList[indexList[i + 1]] = temp;
                            }
                        }
                    }
                }
                else
                {
                    /// 无限制随机
                    m_PotionData.Rule = 1;
                }
            }
            else
            {
                // Rule 3 marks a fixed, table-authored layout. DisplayList is assumed to have
                // itemCount entries, since the loops below index up to itemCount.
                m_PotionData.Rule = 3;
                m_PotionData.LevelTargetData.ColorTypeList.AddRange(srcArray);
                var displayList = potionLevel.DisplayList.ToArray();
                m_PotionData.LevelDisplayData.ColorTypeList.AddRange(displayList);
            }

            // Per-slot display state is appended, not reset. The fresh-level and next-level paths
            // clear LevelDisplayData beforehand.
            for (int i = 0; i < itemCount; i++)
            {
                m_PotionData.LevelDisplayData.ShelfTypeList.Add(EventPotionShelfType.Shelf_Default);
                m_PotionData.LevelDisplayData.GridStateList.Add(EventPotionGridState.GridState_Empty);
                m_PotionData.LevelDisplayData.FromDisplayAreaIndexList.Add(-1);
            }

            /// 交互区
            m_PotionData.LevelProcessedList.Clear();
            // Exactly one Data_ItemAndOperation row is created per level. GetOperationItemData
            // finds it by that type, and RefreshScrollerDataList places it between the walls.
            PotionItemData itemData = new PotionItemData();
            itemData.Clear();
            itemData.DataType = EventPotionDataType.Data_ItemAndOperation;
            itemData.name = "ProcessSorting_" + DateTime.Now.Ticks.ToString();
            // Taken after the Clear, so this is always 0.
            itemData.index = m_PotionData.LevelProcessedList.Count;
            itemData.isOver = false;
            for (int i = 0; i < itemCount; i++)
            {
                itemData.ColorTypeList.Add(-1);
                itemData.ShelfTypeList.Add(EventPotionShelfType.Shelf_Default);
                itemData.GridStateList.Add(EventPotionGridState.GridState_Empty);
                itemData.FromDisplayAreaIndexList.Add(-1);
            }
            m_PotionData.LevelProcessedList.Add(itemData);
        }

        /// <summary>
        /// Picks a reordering of numbers that has at most param same-position matches against both
        /// numbers and its reverse. It tries in order: a plain reversal when the length is 3, then
        /// right rotations by 1..n-1, then swapping the ends, and finally plain reversal.
        /// </summary>
        int[] ConstructValidPermutation(int[] numbers, int param)
        {
            int n = numbers.Length;

            // 特殊处理：当长度为3时，输出[3,2,1]
            if (n == 3)
            {
                // For exactly three elements the reversal is returned without checking param.
                return new int[] { numbers[2], numbers[1], numbers[0] };
            }

            // 尝试所有的循环移位
            for (int shift = 1; shift < n; shift++)
            {
                // Rotation right by shift. For example, [1,2,3,4] with shift 1 gives [4,1,2,3],
                // which has 0 matches against the original and 1 (position 0) against the reverse
                // [4,3,2,1]. It is accepted when param ≥ 1.
                int[] candidate = new int[n];
                for (int i = 0; i < n; i++)
                {
                    candidate[(i + shift) % n] = numbers[i];
                }

                if (CountMatches(candidate, numbers) <= param && CountMatches(candidate, numbers.Reverse().ToArray()) <= param)
                {
                    return candidate;
                }
            }

            // 尝试交换第一个和最后一个元素
            int[] swappedCandidate = (int[])numbers.Clone();
            // Fallback: only the first and last elements trade places, and the middle is kept.
            Swap(swappedCandidate, 0, n - 1);
            if (CountMatches(swappedCandidate, numbers) <= param && CountMatches(swappedCandidate, numbers.Reverse().ToArray()) <= param)
            {
                return swappedCandidate;
            }

            // 如果上面的方法都失败，直接返回反向数组
            return numbers.Reverse().ToArray();
        }

        /// <summary>
        /// In-place exchange. Indexes are not checked.
        /// </summary>
        void Swap(int[] array, int i, int j)
        {
            int temp = array[i];
            array[i] = array[j];
            array[j] = temp;
        }

        /// <summary>
        /// Counts positions where the two arrays agree, iterating over arr1's length. arr2 must be
        /// at least that long.
        /// </summary>
        int CountMatches(int[] arr1, int[] arr2)
        {
            int matchCount = 0;
            for (int i = 0; i < arr1.Length; i++)
            {
                if (arr1[i] == arr2[i])
                {
                    matchCount++;
                }
            }
            return matchCount;
        }

        /// <summary>
        /// Returns the type default when the id is not in the map, for example before InitLevel has
        /// run.
        /// </summary>
        public EventPotionResource GetPotionResource(int id)
        {
            EventPotionResource potionRes = default;
            m_PotionResDict.TryGetValue(id, out potionRes);
            return potionRes;
        }

        /// <summary>
        /// Display slots that still hold a colour (id &gt; 0) and are not in the Over state. The -1
        /// and 0 placeholders are excluded, and the count method below must use the same test.
        /// </summary>
        public List<int> GetValidDisplayDataList()
        {
            List<int> validDisplayDataList = new List<int>();
            int total = m_PotionData.LevelDisplayData.ColorTypeList.Count;
            for (int i = 0; i < total; i++)
            {
                if (m_PotionData.LevelDisplayData.ColorTypeList[i] > 0 && m_PotionData.LevelDisplayData.GridStateList[i] != EventPotionGridState.GridState_Over)
                {
                    validDisplayDataList.Add(i);
                }
            }
            return validDisplayDataList;
        }

        /// <summary>
        /// Same filter as GetValidDisplayDataList, but counts without allocating a list.
        /// </summary>
        public int GetValidDisplayDataListCount()
        {
            int count = 0;
            int total = m_PotionData.LevelDisplayData.ColorTypeList.Count;
            for (int i = 0; i < total; i++)
            {
                if (m_PotionData.LevelDisplayData.ColorTypeList[i] > 0 && m_PotionData.LevelDisplayData.GridStateList[i] != EventPotionGridState.GridState_Over)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Spacer rows around the level's real rows in the scroll list. InitWalls fills them, and
        /// RefreshScrollerDataList stitches them around LevelProcessedList.
        /// </summary>
        List<PotionItemData> m_WallsBefore = new List<PotionItemData>();
        List<PotionItemData> m_WallsAfter = new List<PotionItemData>();

        public int WallBeforeCount
        {
            get { return m_WallsBefore.Count; }
        }

        /// <summary>
        /// Creates totalNums-2 leading walls and always one trailing wall, all marked isOver. For
        /// example, totalNums 5 gives three before-walls indexed 0–2. A totalNums of 2 or less
        /// gives none before.
        /// </summary>
        public void InitWalls(int totalNums)
        {
            // The two rows left out of totalNums appear to be the operation row and the
            // after-wall. This is derived only from the counts.
            int count = totalNums - 2;
            /// 初始化数据
            m_WallsBefore.Clear();
            for (int i = 0; i < count; i++)
            {
                var itemData = new PotionItemData();
                itemData.DataType = EventPotionDataType.Data_Wall;
                itemData.name = "InitWalls_Before_" + i + "_" + DateTime.Now.Ticks.ToString();
                itemData.index = i;
                itemData.isOver = true;
                m_WallsBefore.Add(itemData);
            }

            count = 1;
            m_WallsAfter.Clear();
            var itemData4 = new PotionItemData();
            itemData4.DataType = EventPotionDataType.Data_Wall;
            itemData4.name = "InitWalls_After_" + DateTime.Now.Ticks.ToString();
            itemData4.index = 0;
            itemData4.isOver = true;
            m_WallsAfter.Add(itemData4);
        }

        /// <summary>
        /// Resets view-side state only. m_PotionData and the table references are kept, so progress
        /// survives closing the panel.
        /// </summary>
        public void ClearData()
        {
            m_WallsBefore.Clear();
            m_WallsAfter.Clear();
            m_ScrollerDataList.Clear();
            ClearUIData();

            /// 清空
            m_SpriteAtlas = null;
        }

        #region 数据管理
        /// <summary>
        /// 活动入口API
        /// </summary>
        public void ActivateEvent(FishingEvent fishingEvent)
        {
            if (fishingEvent == null)
            {
                return;
            }

            // Reloads the tables. Then a missing state is built fresh and an existing one is
            // checked against the live event, which may discard it.
            if (!Init())
            {
                return;
            }

            // GetFreshPotionLevel both creates and syncs the new state. The returned stage is not
            // needed here.
            if (m_PotionData == null)
            {
                GetFreshPotionLevel();
            }
            else
            {
                FixPotionData();
            }
        }

        //从服务器拉取数据
        public void GetDataFromServer(string json)
        {
            // IsNullOrEmpty is the Castle.Core extension, so a null string is handled without
            // throwing.
            if (json.IsNullOrEmpty())
            {
                return;
            }

            // On malformed JSON the catch keeps the previous m_PotionData. A JSON literal null
            // deserializes to null and clears it.
            try
            {
                m_PotionData = JsonConvert.DeserializeObject<EventPotionData>(json);
            }
            catch (Exception)
            {
                return;
            }
            // Tables are reloaded after the state is replaced, so later lookups use the current
            // config.
            Init();
        }
        /// <summary>
        /// Time left until the event's configured end. It is negative once the end has passed.
        /// </summary>
        public TimeSpan RemainingTime
        {
            get
            {
                // The fishing-event entry for the saved EventID must define its time as
                // LimitedTime, and EndTime must be a string that DateTime.Parse accepts.
                DateTime endTime = DateTime.Parse((m_Tables.TbFishingEvent[m_PotionData.EventID].TimeDefinition as LimitedTime).EndTime);
                DateTime curTime = ZZTimeHelper.UtcNow();
                // Both values come from DateTime, so subtracting them gives a TimeSpan directly.
                TimeSpan time = endTime - curTime;

                return time;
            }
        }

        /// <summary>
        /// 修复PotionData
        /// </summary>
        public int FixPotionData()
        {
            // Returns 0 on every path, whether the data is kept or dropped. Callers learn the
            // outcome only by checking PotionData for null.
            if (m_PotionData == null)
            {
                return 0;
            }

            // Type 4 and subtype 5 identify this event in FishingEventData. RedirectID points at
            // the row in the main potion table.
            FishingEventData eventData = GContext.container.Resolve<FishingEventData>();
            FishingEvent fishingEvent = eventData.GetEventByTypeAndSubType(4, 5, m_IsCheckCondition);
            if (fishingEvent == null)
            {
                return ClearPotionData();
            }
            int eventID = fishingEvent.ID;
            int potionID = fishingEvent.RedirectID;
            if (potionID < 0)
            {
                return ClearPotionData();
            }

            // Saved progress belongs to one event and potion pair. A mismatch means a different
            // event is running, so the progress is discarded.
            if (eventID != m_PotionData.EventID || potionID != m_PotionData.PotionID)
            {
                return ClearPotionData();
            }
            return 0;
        }
        /// <summary>
        /// Calls the data's own Clear before dropping the reference. Both it and FixPotionData
        /// report 0.
        /// </summary>
        private int ClearPotionData()
        {
            if (m_PotionData == null)
            {
                return 0;
            }
            m_PotionData.Clear();
            m_PotionData = null;
            return 0;
        }

        /// <summary>
        /// 数据刷新至服务器
        /// </summary>
        public void SyncData()
        {
            /// 关闭
            if (!m_IsSyncData)
            {
                // With this flag off, progress lives only in memory until the next sync.
                return;
            }
            /// 保存到服务器 
            PlayFabMgr.Instance.UpdateUserDataValue("epdk", Newtonsoft.Json.JsonConvert.SerializeObject(m_PotionData), true);
        }

        /// <summary>
        /// Returns the row created by ProcessSorting, or null when the level has no operation row.
        /// LevelProcessedList must exist.
        /// </summary>
        public PotionItemData GetOperationItemData()
        {
            List<PotionItemData> itemList = m_PotionData.LevelProcessedList;
            for (int i = 0; i < itemList.Count; i++)
            {
                PotionItemData itemData = itemList[i];
                if (itemData.DataType == EventPotionDataType.Data_ItemAndOperation)
                {
                    return itemData;
                }
            }
            return null;
        }
        #endregion

        #region 关卡数据管理
        /// <summary>
        /// Forgets the cached panel types so the next getter call rebuilds them from the current
        /// potion.
        /// </summary>
        public void ClearUIData()
        {
            m_UIPanel = null;
            m_InfoPanel = null;
        }

        /// <summary>
        /// Clears and then repopulates immediately, so the cached panels match PotionID after a
        /// potion change.
        /// </summary>
        public void InitUIData()
        {
            ClearUIData();
            GetUIPanel();
            GetInfoPanel();
        }

        /// <summary>
        /// Lazily built from the main table's UIPanel and InfoPanel strings for the current potion.
        /// </summary>
        GameCore.UIType m_UIPanel = null;
        GameCore.UIType m_InfoPanel = null;

        /// <summary>
        /// Built on first access. The potion id in m_PotionData must resolve to a main row, since
        /// main is not null-checked.
        /// </summary>
        public GameCore.UIType GetUIPanel()
        {
            if (m_UIPanel == null)
            {
                int potionID = m_PotionData.PotionID;
                EventPotionMain main = GetEventPotionMain(potionID);
                // Uses the same lazy pattern as GetInfoPanel below. Only the source column
                // differs.
                m_UIPanel = new GameCore.UIType(main.UIPanel);
            }

            return m_UIPanel;
        }

        public GameCore.UIType GetInfoPanel()
        {
            if (m_InfoPanel == null)
            {
                int potionID = m_PotionData.PotionID;
                EventPotionMain main = GetEventPotionMain(potionID);
                m_InfoPanel = new GameCore.UIType(main.InfoPanel);
            }

            return m_InfoPanel;
        }
        #endregion

        #region 本地数据
        /// <summary>
        /// Scopes a PlayerPrefs key to the current event and potion. For example, EventID 12,
        /// PotionID 3 and key "potion_kfcw" give "12-3-potion_kfcw". Without data the raw key is
        /// used unscoped.
        /// </summary>
        public string GetPotionIDSaveKey(string key)
        {
            if (m_PotionData == null)
            {
                return key;
            }

            return m_PotionData.EventID.ToString() + "-" + m_PotionData.PotionID.ToString() + "-" + key;
        }

        /// <summary>
        /// Uses the scoped key, so an entry saved under another event or potion is not seen.
        /// </summary>
        public bool HasPotionIDSaveKey(string key)
        {
            return PlayerPrefs.HasKey(GetPotionIDSaveKey(key));
        }

        /// <summary>
        /// PlayerPrefs.Save flushes to disk right away. Delete below does not flush.
        /// </summary>
        public void SavePotionIDData(string key, string value)
        {
            string finalKey = GetPotionIDSaveKey(key);
            PlayerPrefs.SetString(finalKey, value);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Must run while m_PotionData holds the ids whose keys should be removed.
        /// </summary>
        public void ClearPostionIDData(string key)
        {
            string finalKey = GetPotionIDSaveKey(key);
            PlayerPrefs.DeleteKey(finalKey);
        }
        #endregion

        #region 桶数据
        /// <summary>
        /// 清除数据
        /// </summary>
        public void ResetDisplayAreaGridState(EventPotionGridState gridState)
        {
            if (m_PotionData == null || m_PotionData.LevelDisplayData == null)
            {
                return;
            }
            // Overwrites every display slot's state with the same value. The colour lists are left
            // untouched.
            int count = m_PotionData.LevelDisplayData.GridStateList.Count;
            for (int i = 0; i < count; i++)
            {
                m_PotionData.LevelDisplayData.GridStateList[i] = gridState;
            }
        }
        #endregion

        #region 列表数据
        /// <summary>
        /// The list the scroller view binds to. It is rebuilt wholesale and never edited in place.
        /// </summary>
        List<PotionItemData> m_ScrollerDataList = new List<PotionItemData>();

        public List<PotionItemData> ScrollerDataList
        {
            get { return m_ScrollerDataList; }
        }

        /// <summary>
        /// The Clear here is repeated inside Refresh, so calling either one gives the same result.
        /// </summary>
        public void InitScrollerDataList()
        {
            m_ScrollerDataList.Clear();
            RefreshScrollerDataList();
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        void RefreshScrollerDataList()
        {
            // Order matters to the view: leading walls, then the level's processed rows, then the
            // trailing wall. InitWalls must have run first for the walls to appear.
            m_ScrollerDataList.Clear();

            /// 包含墙壁数据 Before
            foreach (PotionItemData itemData in m_WallsBefore)
            {
                m_ScrollerDataList.Add(itemData);
            }

            /// 正常数据
            foreach (PotionItemData itemData in m_PotionData.LevelProcessedList)
            {
                m_ScrollerDataList.Add(itemData);
            }

            /// 包含移动比分机关和额外净化桶操作 After
            foreach (PotionItemData itemData in m_WallsAfter)
            {
                m_ScrollerDataList.Add(itemData);
            }
        }
        #endregion

        #region 关卡
        // 上一个轮次的关卡数
        public int GetPreLevelCountInCurRound()
        {
            // -1 signals that no earlier stage exists. The fresh and jump paths set PrePotionID to
            // -1.
            int prePotionID = m_PotionData.PrePotionID;
            if (prePotionID < 0)
            {
                return -1;
            }
            EventPotionMain preMain = m_TbEventPotionMain.GetOrDefault(prePotionID);
            int preStageID = m_PotionData.PreStageID;
            // The count comes from the previous potion's table row, not from the stored totals.
            // Any PreStageID other than 1 reads StageList2.
            if (preStageID == 1)
            {
                return preMain.StageList1.Count;
            }
            else
            {
                return preMain.StageList2.Count;
            }
        }

        // 当前的轮次的总关卡数
        public int GetLevelCountInCurRound()
        {
            // Any StageID other than 1 is treated as stage 2.
            int stageID = m_PotionData.StageID;
            if (stageID == 1)
            {
                return m_PotionData.Stage1TotalLevel;
            }
            else
            {
                return m_PotionData.Stage2TotalLevel;
            }
        }

        /// <summary>
        /// 轮次获取最后关卡数据
        /// </summary>
        public cfg.EventPotionStage GetLastStageInCurRound()
        {
            if (m_PotionData == null)
            {
                return null;
            }
            int potionID = m_PotionData.PotionID;
            EventPotionMain main = m_TbEventPotionMain.GetOrDefault(potionID);
            if (main == null)
            {
                return null;
            }
            // Uses the stored total to find the last entry. For example, Stage1TotalLevel 5 reads
            // StageList1[4]. A stored total of 0 indexes -1.
            int levelID = 0;
            int stageID = m_PotionData.StageID;
            if (stageID == 1)
            {
                levelID = main.StageList1[m_PotionData.Stage1TotalLevel - 1];
            }
            else
            {
                levelID = main.StageList2[m_PotionData.Stage2TotalLevel - 1];
            }
            EventPotionStage potionLevel = m_TbEventPotionStage.GetOrDefault(levelID);
            return potionLevel;
        }

        /// <summary>
        /// 获得一个新的关卡（无视表格中start结点中的定义，适用于活动刚进来的情况）
        /// </summary>
        public cfg.EventPotionStage GetFreshPotionLevel()
        {
            // Every exit before the new data is built returns null and leaves any existing
            // m_PotionData untouched.
            var eventData = GContext.container.Resolve<FishingEventData>();
            FishingEvent fishingEvent = eventData.GetEventByTypeAndSubType(4, 5, m_IsCheckCondition);
            if (fishingEvent == null)
            {
                return null;
            }

            int eventID = fishingEvent.ID;
            int potionID = fishingEvent.RedirectID;
            if (potionID < 0)
            {
                return null;
            }
            EventPotionMain main = m_TbEventPotionMain.GetOrDefault(potionID);
            if (main == null)
            {
                return null;
            }
            // A fresh start needs at least one stage-1 level. Stage 2 may be empty here.
            int stage1TotalLevel = main.StageList1.Count;
            if (stage1TotalLevel <= 0)
            {
                return null;
            }
            int stage2TotalLevel = main.StageList2.Count;

            int stageID = 1;
            int levelIndex = 0;
            int levelID = main.StageList1[levelIndex];
            EventPotionStage potionLevel = m_TbEventPotionStage.GetOrDefault(levelID);
            if (potionLevel == null)
            {
                return null;
            }

            // Old per-level local data is cleared before the reference is replaced, because the
            // old object is not reachable afterwards.
            int nToken = m_DefaultToken;
            if (m_PotionData != null)
            {
                /// 清空临时数据
                m_PotionData.ClearAllLocalData();
            }
            /// 查表更新给的数量
            nToken = eventData.GetInitWelcomeGift(eventID);

            /// 服务端数据
            m_PotionData = new EventPotionData();
            // The new state starts at stage 1, level index 0 and round 1, with the welcome-gift
            // tokens and no previous-stage record (all Pre* fields are -1).
            m_PotionData.EventID = eventID;
            m_PotionData.PotionID = potionID;
            m_PotionData.StageID = stageID;
            m_PotionData.Stage1TotalLevel = stage1TotalLevel;
            m_PotionData.Stage2TotalLevel = stage2TotalLevel;
            m_PotionData.LevelID = levelID;
            m_PotionData.LevelIndex = levelIndex;
            m_PotionData.Round = stageID;
            m_PotionData.LevelTargetData.Clear();
            m_PotionData.LevelProcessedList.Clear();
            m_PotionData.LevelDisplayData.Clear();
            m_PotionData.IsOver = false;
            m_PotionData.Token = nToken;
            m_PotionData.ConsumedToken = 0;
            m_PotionData.CorrectNum = 0;
            m_PotionData.SubmitNum = 0;
            m_PotionData.Rule = 0;
            m_PotionData.PreEventID = -1;
            m_PotionData.PrePotionID = -1;
            m_PotionData.PreStageID = -1;
            m_PotionData.PreLevelID = -1;
            m_PotionData.Name = "GetFreshPotionLevel";
            m_PotionData.LevelTargetData.name = m_PotionData.Name + "_Target_" + DateTime.Now.Ticks.ToString();
            m_PotionData.LevelDisplayData.name = m_PotionData.Name + "_Display_" + DateTime.Now.Ticks.ToString();

            // Hands the starting token count to FishingEventData for the event.
            eventData.SaveTransitionData(m_PotionData.EventID, m_PotionData.Token);

            /// 处理排序
            ProcessSorting(potionLevel);

            /// 整个魔药活动
            List<string> potionGuideIDs = main.GuidanceGroupList;
            // Restarting the event also resets its tutorial steps, so guides replay for the new
            // run.
            foreach (string id in potionGuideIDs)
            {
                GContext.container.Resolve<GameCore.GuideDataCenter>().ClearGuide(id);
            }
            // These run after m_PotionData is replaced, so the scoped keys for the new event and
            // potion are the ones deleted.
            ClearPostionIDData("potion_kfcw");
            ClearPostionIDData("potion_kfccw");
            // Pushed to the server after sorting, so the saved state includes the new colour
            // layout.
            SyncData();
            return potionLevel;
        }

        /// <summary>
        /// 调整关卡（指定关卡）
        /// </summary>
        public void GoToPotionLevel(int levelID)
        {
            // Jumps straight to a configured level. Tokens are reset to the welcome gift, but
            // guides and local keys are not cleared, and SaveTransitionData is not called.
            var eventData = GContext.container.Resolve<FishingEventData>();
            FishingEvent fishingEvent = eventData.GetEventByTypeAndSubType(4, 5, m_IsCheckCondition);
            if (fishingEvent == null)
            {
                Debug.LogWarning("=== 找不到 魔药 对应的 type=4 & subType=5，且符合条件的活动。");
                return;
            }

            int eventID = fishingEvent.ID;
            int potionID = fishingEvent.RedirectID;
            if (potionID < 0)
            {
                Debug.LogWarning("=== 魔药ID出错，活动ID为：" + eventID + ", 魔药ID:" + potionID);
                return;
            }
            EventPotionMain main = m_TbEventPotionMain.GetOrDefault(potionID);
            if (main == null)
            {
                Debug.LogWarning("=== 魔药找不到数据，potionID:" + potionID);
                return;
            }

            // StageList1 is checked first, so a level id present in both lists resolves to stage
            // 1.
            int stageID = 0;
            if (main.StageList1.IndexOf(levelID) >= 0)
            {
                stageID = 1;
            }
            else if (main.StageList2.IndexOf(levelID) >= 0)
            {
                stageID = 2;
            }
            else
            {
                Debug.LogWarning("=== 魔药在 EventPotionMain StageList1 和 StageList2 里找不到数据，potionID:" + potionID);
                return;
            }

            List<int> levelList = null;
            if (stageID == 1)
            {
                levelList = main.StageList1;
            }
            else
            {
                levelList = main.StageList2;
            }

            // This is the first occurrence of levelID in the chosen list. Its presence was already
            // confirmed above.
            int levelIndex = 0;
            int count = levelList.Count;
            for (int i = 0; i < count; i++)
            {
                if (levelList[i] == levelID)
                {
                    levelIndex = i;
                    break;
                }
            }

            int nToken = m_DefaultToken;
            if (m_PotionData != null)
            {
                /// 清空临时数据
                m_PotionData.ClearAllLocalData();
            }
            /// 查表更新给的数量
            nToken = eventData.GetInitWelcomeGift(eventID);

            /// 服务端数据
            m_PotionData = new EventPotionData();
            m_PotionData.EventID = eventID;
            m_PotionData.PotionID = potionID;
            m_PotionData.StageID = stageID;
            m_PotionData.Stage1TotalLevel = main.StageList1.Count;
            m_PotionData.Stage2TotalLevel = main.StageList2.Count;
            m_PotionData.LevelID = levelID;
            m_PotionData.LevelIndex = levelIndex;
            m_PotionData.Round = stageID;
            m_PotionData.LevelTargetData.Clear();
            m_PotionData.LevelProcessedList.Clear();
            m_PotionData.LevelDisplayData.Clear();
            m_PotionData.IsOver = false;
            m_PotionData.Token = nToken;
            m_PotionData.ConsumedToken = 0;
            m_PotionData.CorrectNum = 0;
            m_PotionData.SubmitNum = 0;
            m_PotionData.Rule = 0;
            m_PotionData.PreEventID = -1;
            m_PotionData.PrePotionID = -1;
            m_PotionData.PreStageID = -1;
            m_PotionData.PreLevelID = -1;
            m_PotionData.Name = "GoToPotionLevel";
            m_PotionData.LevelTargetData.name = m_PotionData.Name + "_Target_" + DateTime.Now.Ticks.ToString();
            m_PotionData.LevelDisplayData.name = m_PotionData.Name + "_Display_" + DateTime.Now.Ticks.ToString();

            // The stage row is looked up from the requested id, and ProcessSorting dereferences
            // it.
            EventPotionStage potionLevel = m_TbEventPotionStage.GetOrDefault(m_PotionData.LevelID);
            /// 处理排序
            ProcessSorting(potionLevel);

            SyncData();
        }

        /// <summary>
        /// 是否还有魔药的下一关
        /// </summary>
        public bool HaveNextPotionLevel()
        {
            // Returns true without checking anything, so GetNextPotionLevel never stops at this
            // guard.
            return true;
        }

        /// <summary>
        /// Advances to the next level within the same potion, or restarts if the live event points
        /// at a different potion. Requires m_PotionData to be non-null.
        /// </summary>
        public cfg.EventPotionStage GetNextPotionLevel()
        {
            var eventData = GContext.container.Resolve<FishingEventData>();
            FishingEvent fishingEvent = eventData.GetEventByTypeAndSubType(4, 5, m_IsCheckCondition);
            if (fishingEvent == null)
            {
                return null;
            }

            int eventID = fishingEvent.ID;
            int potionID = fishingEvent.RedirectID;
            if (potionID < 0)
            {
                return null;
            }

            if (potionID != m_PotionData.PotionID)
            {
                /// 当前魔药活动PotionID与已有PotionID不同，直接跳过
                return GetFreshPotionLevel();
            }

            /// 根据魔药数据取下一关数据
            EventPotionMain main = m_TbEventPotionMain.GetOrDefault(potionID);
            if (main == null)
            {
                return null;
            }

            if (!HaveNextPotionLevel())
            {
                return null;
            }

            // The index moves in place before the table checks below, so a null return further
            // down leaves the index already advanced. For example, with Stage1TotalLevel 3 and
            // LevelIndex 2, the state becomes StageID 2, index 0 and Round +1.
            if (m_PotionData.StageID == 1)
            {
                if (m_PotionData.LevelIndex < m_PotionData.Stage1TotalLevel - 1)
                {
                    /// 下一关
                    m_PotionData.LevelIndex += 1;
                }
                else
                {
                    /// 到达桶2
                    m_PotionData.StageID = 2;/// 轮次1的桶index修改为2号桶
                    m_PotionData.LevelIndex = 0;
                    m_PotionData.Round++;/// 轮次自增+1
                }
            }
            else
            {
                if (m_PotionData.LevelIndex < m_PotionData.Stage2TotalLevel - 1)
                {
                    /// 下一关
                    m_PotionData.LevelIndex += 1;
                }
                else
                {
                    // At the end of stage 2 the index wraps to 0 and the stage stays 2. Round
                    // still increments, so stage 2 repeats each round.
                    m_PotionData.StageID = 2;/// 轮次1的桶index修改为2号桶
                    m_PotionData.LevelIndex = 0;
                    m_PotionData.Round++;/// 轮次自增+1
                }
            }

            int stageID = m_PotionData.StageID;
            int levelIndex = m_PotionData.LevelIndex;
            // Both stage lists must be non-empty to continue, even though only one is used.
            int totalLevelCount = main.StageList1.Count;
            if (totalLevelCount == 0)
            {
                return null;
            }
            int totalLevelCount2 = main.StageList2.Count;
            if (totalLevelCount2 == 0)
            {
                return null;
            }

            int levelID = 0;
            if (stageID == 1)
            {
                levelID = main.StageList1[levelIndex];
            }
            else
            {
                levelID = main.StageList2[levelIndex];
            }

            EventPotionStage potionLevel = m_TbEventPotionStage.GetOrDefault(levelID);
            if (potionLevel == null)
            {
                return null;
            }

            /// 记录上一个轮次的数据
            m_PotionData.PreEventID = m_PotionData.EventID;
            // These are recorded after StageID has advanced. PreStageID therefore holds the new
            // stage, while PreLevelID still holds the old LevelID.
            m_PotionData.PrePotionID = m_PotionData.PotionID;
            m_PotionData.PreStageID = m_PotionData.StageID;
            m_PotionData.PreLevelID = m_PotionData.LevelID;

            // Token is kept across levels. Only the per-level counters and layout below are reset.
            m_PotionData.EventID = eventID;
            m_PotionData.PotionID = potionID;
            m_PotionData.StageID = stageID;
            m_PotionData.Stage1TotalLevel = totalLevelCount;
            m_PotionData.Stage2TotalLevel = totalLevelCount2;
            m_PotionData.LevelID = levelID;
            m_PotionData.LevelIndex = levelIndex;
            /// 清除当前轮次的数据
            m_PotionData.LevelTargetData.Clear();
            m_PotionData.LevelProcessedList.Clear();
            m_PotionData.LevelDisplayData.Clear();
            m_PotionData.IsOver = false;
            // ConsumedToken is counted per level and reset here, while Token carries over.
            m_PotionData.ConsumedToken = 0;
            m_PotionData.CorrectNum = 0;
            m_PotionData.SubmitNum = 0;
            m_PotionData.Rule = 0;

            /// 处理排序
            ProcessSorting(potionLevel);

            SyncData();

            return potionLevel;
        }

        /// <summary>
        /// Returns the saved level's stage row, or rebuilds from scratch when the live event or
        /// potion differs from the saved one. Requires m_PotionData to be non-null.
        /// </summary>
        public cfg.EventPotionStage GetCurrentPotionLevel()
        {
            var eventData = GContext.container.Resolve<FishingEventData>();
            FishingEvent fishingEvent = eventData.GetEventByTypeAndSubType(4, 5, m_IsCheckCondition);
            if (fishingEvent == null)
            {
                return null;
            }

            int eventID = fishingEvent.ID;
            int potionID = fishingEvent.RedirectID;
            if (potionID < 0)
            {
                return null;
            }
            // A mismatch replaces m_PotionData through the fresh path, which also syncs and clears
            // guides.
            if (eventID != m_PotionData.EventID || potionID != m_PotionData.PotionID)
            {
                return GetFreshPotionLevel();
            }

            EventPotionStage potionLevel = m_TbEventPotionStage.GetOrDefault(m_PotionData.LevelID);
            return potionLevel;
        }
        #endregion

        #region 代币
        /// <summary>
        /// 红点
        /// </summary>
        public bool IsRedDotDisplayed()
        {
            if (m_PotionData == null)
            {
                return false;
            }

            // The red dot reflects any positive token balance.
            return m_PotionData.Token > 0;
        }

        /// <summary>
        /// Also handles spending, since ConsumeTokens passes a negative count. Without data it
        /// first builds a fresh level, which adds the welcome gift, and then applies count on top.
        /// </summary>
        public void AddToken(int count)
        {
            if (m_PotionData != null)
            {
                /// 有数据
                m_PotionData.Token += count;
            }
            else
            {
                /// 无数据
                GetFreshPotionLevel();
                // The fresh build can fail, for example when no matching event is live. In that
                // case the tokens are dropped.
                if (m_PotionData == null)
                {
                    return;
                }
                m_PotionData.Token += count;
                m_PotionData.Name = "AddToken";
                m_PotionData.LevelTargetData.name = m_PotionData.Name + "_Target_" + DateTime.Now.Ticks.ToString();
                m_PotionData.LevelDisplayData.name = m_PotionData.Name + "_Display_" + DateTime.Now.Ticks.ToString();
            }

            // The red-dot state is recomputed from the final balance on every change, both
            // increases and spends.
            if (m_PotionData.Token > 0)
            {
                RedPointManager.Instance.SetRedPointState("Home.Potion", true, 0);
            }
            else
            {
                RedPointManager.Instance.SetRedPointState("Home.Potion", false, 0);
            }

            // Listeners refresh their token displays from this event. The payload carries no
            // amount.
            FishingPotionAct.Publish(new EventPotionTokenUpdateData());

            // Keeps FishingEventData's copy of the token count in step before the server sync.
            var eventData = GContext.container.Resolve<FishingEventData>();
            eventData.SaveTransitionData(m_PotionData.EventID, m_PotionData.Token);

            SyncData();
        }

        /// <summary>
        /// Returns 0 both for an empty balance and when no data exists.
        /// </summary>
        public int GetToken()
        {
            if (m_PotionData != null)
            {
                return m_PotionData.Token;
            }
            return 0;
        }

        /// <summary>
        /// 消耗代币
        /// </summary>
        public bool ConsumeTokens(int count)
        {
            // Fails without side effects when the balance is short. For example, Token 5 with
            // count 6 returns false.
            bool isEnough = IsEnough(count);
            if (!isEnough)
            {
                return false;
            }
            // Recorded before AddToken, so the synced state includes it. For example, Token 5 and
            // count 3 leave Token 2 and raise ConsumedToken by 3.
            m_PotionData.ConsumedToken += count;
            AddToken(-count);
            return isEnough;
        }

        /// <summary>
        ///  是否足够代币
        /// </summary>
        public bool IsEnough(int spend)
        {
            if (m_PotionData == null)
            {
                return false;
            }
            // A negative spend always passes this test.
            bool isEnough = m_PotionData.Token - spend >= 0;

            return isEnough;
        }
        #endregion

        #region 其他算法
        /// <summary>
        /// In-place Fisher–Yates shuffle driven by UnityEngine.Random. When isSkip is true the list
        /// is left in its original order.
        /// </summary>
        public void ShuffleList(List<int> list, bool isSkip = false)
        {
            if (isSkip)
            {
                return;
            }

            // Walks from the end. Each slot i swaps with a random slot in [0, i], and the final i
            // = 0 step swaps slot 0 with itself.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                // The upper bound is exclusive for integers, so i+1 lets j equal i and an element
                // may stay where it is.
                int j = UnityEngine.Random.Range(0, i + 1);
                int temp = list[j];
                list[j] = list[i];
                list[i] = temp;
            }
        }
        #endregion
    }
}
