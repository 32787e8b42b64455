using System;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using Newtonsoft.Json;
using UnityEngine;

namespace GameCore
{
    /// <summary>
    /// The fish buffs (TbFishBuff rows) that run for the player: the week plan's buffs of the day
    /// (TbWeelyBuffInit, by day of the week), the day's timed buffs (TbDailyBuffTrigger, from a
    /// level, between two hours), buffs got from items (for their CountDown seconds), a map's own
    /// buff (MapData.FishBuff, for CountDown seconds from the first visit) and the collecting
    /// event's target buff. The item and map buffs are saved under "FishBuffData".
    /// </summary>
    public class BuffDataCenter
    {
        public const string BuffDataKey = "FishBuffData";

        private class SaveData
        {
            /// <summary>Buff id to the end of a buff got from an item (UTC ticks of the game clock).</summary>
            public Dictionary<int, long> globalBuffs = new Dictionary<int, long>();
            /// <summary>Map id to the end of its map buff.</summary>
            public Dictionary<int, long> mapBuffs = new Dictionary<int, long>();
        }

        private readonly Tables _tables;
        private SaveData data;
        private FishBuffTimeData targetBuff;
        private readonly Dictionary<int, FishBuffTimeData> shown = new Dictionary<int, FishBuffTimeData>();

        /// <summary>Buffs that began and whose arrival the home screen has not shown yet.</summary>
        public List<FishBuffTimeData> showFishBuffIds = new List<FishBuffTimeData>();

        public BuffDataCenter(Tables tables)
        {
            _tables = tables;
        }

        private static DateTime Now => ZZTimeHelper.UtcNow().UtcNowOffset();

        private SaveData Data
        {
            get
            {
                if (data != null)
                    return data;
                data = new SaveData();
                var json = PlayFabMgr.Instance?.GetLocalData(BuffDataKey);
                if (!string.IsNullOrEmpty(json))
                {
                    try
                    {
                        data = JsonConvert.DeserializeObject<SaveData>(json) ?? new SaveData();
                    }
                    catch (Exception e)
                    {
                        Debug.LogError($"[BuffDataCenter] {e.Message}");
                    }
                }
                return data;
            }
        }

        private void Save()
        {
            PlayFabMgr.Instance?.UpdateUserDataValue(BuffDataKey, JsonConvert.SerializeObject(Data));
        }

        /// <summary>The buff's time data, made once a buff and end time and kept for the home screen.</summary>
        private FishBuffTimeData TimeData(FishBuff buff, DateTime end)
        {
            if (!shown.TryGetValue(buff.ID, out var timeData) || timeData.buffEndTime != end)
            {
                bool isNew = !shown.ContainsKey(buff.ID) || shown[buff.ID].isEnd;
                timeData = new FishBuffTimeData { buffID = buff.ID, buffEndTime = end, SortID = buff.SortID, isNew = isNew };
                shown[buff.ID] = timeData;
                if (isNew)
                    showFishBuffIds.Add(timeData);
            }
            timeData.isEnd = end <= Now;
            return timeData;
        }

        #region Week plan and day buffs

        /// <summary>The week plan's and the day's buffs running now (checkLevel: apply the day buffs' level).</summary>
        private IEnumerable<(FishBuff buff, DateTime end)> WeeklyBuffs(bool checkLevel)
        {
            var now = Now;
            int day = now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)now.DayOfWeek;
            var endOfDay = now.Date.AddDays(1);
            foreach (var row in _tables.TbWeelyBuffInit.DataList.Where(r => r.Day == day))
            {
                foreach (var id in row.DailyBuffList)
                {
                    var buff = _tables.TbFishBuff.GetOrDefault(id);
                    if (buff != null)
                        yield return (buff, endOfDay);
                }
            }
            int lv = GContext.container.Resolve<PlayerData>()?.lv ?? 0;
            foreach (var row in _tables.TbDailyBuffTrigger.DataList.Where(r => r.Day == day))
            {
                if (checkLevel && lv < row.LevelRequired)
                    continue;
                if (now.Hour < row.StartTime || now.Hour >= row.EndTime)
                    continue;
                var buff = _tables.TbFishBuff.GetOrDefault(row.BuffID);
                if (buff != null)
                    yield return (buff, now.Date.AddHours(row.EndTime));
            }
        }

        /// <summary>The rule of type T of a week plan or day buff running now; null when none runs.</summary>
        public T GetWeelyBuffTimeData<T>(bool checkLevel = true) where T : FishBuffType
        {
            foreach (var (buff, end) in WeeklyBuffs(checkLevel))
            {
                if (buff.BuffParam is T rule)
                {
                    TimeData(buff, end);
                    return rule;
                }
            }
            return null;
        }

        #endregion

        #region Item buffs

        /// <summary>A buff got from an item: it runs its CountDown seconds (from its current end when it runs already).</summary>
        public void AddGlobalBuff(int buffId)
        {
            var buff = _tables.TbFishBuff.GetOrDefault(buffId);
            if (buff == null)
                return;
            var now = Now;
            var start = Data.globalBuffs.TryGetValue(buffId, out var end) && end > now.Ticks ? new DateTime(end) : now;
            Data.globalBuffs[buffId] = start.AddSeconds(buff.CountDown).Ticks;
            Save();
            TimeData(buff, new DateTime(Data.globalBuffs[buffId]));
            GContext.Publish(new EventHomeBuffPanelRefresh());
        }

        private IEnumerable<(FishBuff buff, DateTime end)> GlobalBuffs()
        {
            var now = Now.Ticks;
            foreach (var kv in Data.globalBuffs)
            {
                if (kv.Value <= now)
                    continue;
                var buff = _tables.TbFishBuff.GetOrDefault(kv.Key);
                if (buff != null)
                    yield return (buff, new DateTime(kv.Value));
            }
        }

        /// <summary>
        /// The buffs to list on the home screen: one a group (the one ending last), from the week
        /// plan, the day and items.
        /// </summary>
        public List<FishBuffTimeData> GetGroupBuff()
        {
            return WeeklyBuffs(true).Concat(GlobalBuffs())
                .GroupBy(b => b.buff.GroupId)
                .Select(g => g.OrderByDescending(b => b.end).First())
                .Where(b => !b.buff.IsMapBuff)
                .Select(b => TimeData(b.buff, b.end))
                .ToList();
        }

        #endregion

        #region Map buffs

        /// <summary>The map's own buff (MapData.FishBuff) when it has one.</summary>
        public FishBuff IsMapBuff(int mapId)
        {
            var map = _tables.TbMapData.GetOrDefault(mapId);
            if (map == null || map.FishBuff <= 0)
                return null;
            var buff = _tables.TbFishBuff.GetOrDefault(map.FishBuff);
            return buff != null && buff.IsMapBuff ? buff : null;
        }

        /// <summary>Entering mapId: its buff starts on the first visit. Whether it runs now.</summary>
        public bool CheckMapBuff(int mapId)
        {
            var buff = IsMapBuff(mapId);
            if (buff == null)
                return false;
            if (!Data.mapBuffs.ContainsKey(mapId))
            {
                Data.mapBuffs[mapId] = Now.AddSeconds(buff.CountDown).Ticks;
                Save();
            }
            return Data.mapBuffs[mapId] > Now.Ticks;
        }

        public FishBuffTimeData GetMapBuffTimeData(int mapId)
        {
            var buff = IsMapBuff(mapId);
            if (buff == null || !Data.mapBuffs.TryGetValue(mapId, out var end) || end <= Now.Ticks)
                return null;
            return TimeData(buff, new DateTime(end));
        }

        /// <summary>Every buff that runs on mapId now.</summary>
        private IEnumerable<FishBuff> ActiveBuffs(int mapId)
        {
            foreach (var (buff, _) in WeeklyBuffs(true))
                yield return buff;
            foreach (var (buff, _) in GlobalBuffs())
                yield return buff;
            if (GetMapBuffTimeData(mapId) != null)
                yield return IsMapBuff(mapId);
            if (targetBuff != null && !targetBuff.isEnd && targetBuff.buffEndTime > Now)
            {
                var buff = _tables.TbFishBuff.GetOrDefault(targetBuff.buffID);
                if (buff != null)
                    yield return buff;
            }
        }

        public string GetSceneFx(int mapId)
        {
            return ActiveBuffs(mapId).Select(b => b.SceneFx).FirstOrDefault(fx => !string.IsNullOrEmpty(fx));
        }

        public bool IsDarkness(int mapId)
        {
            return ActiveBuffs(mapId).Any(b => b.IsDarkness);
        }

        /// <summary>The extra cash rate of the buffs on mapId for a fish of quality.</summary>
        public float GetExtraGoldBuffValue(int mapId, int quality)
        {
            float value = 0f;
            foreach (var buff in ActiveBuffs(mapId))
            {
                if (buff.BuffParam is ExtraGold extraGold)
                    value += extraGold.Param;
                else if (buff.BuffParam is MoreFishingCash moreCash)
                {
                    int i = moreCash.Quality.IndexOf(quality);
                    if (i >= 0 && i < moreCash.Param.Count)
                        value += moreCash.Param[i];
                }
            }
            return value;
        }

        /// <summary>The extra collecting points of the buffs on mapId.</summary>
        public float GetCollectionTargetExtraPointBuffValue(int mapId)
        {
            float value = 0f;
            foreach (var buff in ActiveBuffs(mapId))
            {
                if (buff.BuffParam is CollectionTargetExtraPoint extraPoint)
                    value += extraPoint.Param;
                else if (buff.BuffParam is SpMapExtraPoint spMap && mapId == _tables.TbGlobalConfig.DefaultSpMapID)
                    value += spMap.Param;
            }
            return value;
        }

        #endregion

        #region Collecting event's target buff

        /// <summary>
        /// The target bait was caught: the collecting event's target-weight buff (the TbFishBuff row
        /// with a CollectionTargetWeight rule) runs for its CountDown seconds.
        /// </summary>
        public void CheckTargetBuff()
        {
            var buff = _tables.TbFishBuff.DataList.FirstOrDefault(b => b.BuffParam is CollectionTargetWeight);
            if (buff == null)
                return;
            shown.Remove(buff.ID);
            targetBuff = TimeData(buff, Now.AddSeconds(buff.CountDown));
            GContext.Publish(new EventHomeBuffPanelRefresh());
        }

        /// <summary>The target fish was caught: the target-weight buff has done its work.</summary>
        public void EndCollectionTargetWeight(int fishId)
        {
            if (targetBuff == null)
                return;
            var rule = _tables.TbFishBuff.GetOrDefault(targetBuff.buffID)?.BuffParam as CollectionTargetWeight;
            var targets = GContext.container.Resolve<FishingEventData>()?.collectingTargetInit?.TargetList;
            if (rule == null || targets == null || rule.TargetFishIndex < 0 || rule.TargetFishIndex >= targets.Count)
                return;
            if (targets[rule.TargetFishIndex] != fishId)
                return;
            targetBuff.isEnd = true;
            targetBuff = null;
            GContext.Publish(new EventHomeBuffPanelRefresh());
        }

        public void ClearTargetBuff()
        {
            if (targetBuff != null)
                targetBuff.isEnd = true;
            targetBuff = null;
        }

        /// <summary>The running buff whose rule is a T (the target buff, item and week buffs).</summary>
        public FishBuffTimeData GetBuffData<T>() where T : FishBuffType
        {
            if (targetBuff != null && !targetBuff.isEnd && targetBuff.buffEndTime > Now
                && _tables.TbFishBuff.GetOrDefault(targetBuff.buffID)?.BuffParam is T)
                return targetBuff;
            foreach (var (buff, end) in GlobalBuffs().Concat(WeeklyBuffs(true)))
            {
                if (buff.BuffParam is T)
                    return TimeData(buff, end);
            }
            return null;
        }

        #endregion
    }
}
