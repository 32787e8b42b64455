using System;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using asap.playfab.async;
using cfg;
using Newtonsoft.Json;
using PlayFab.ClientModels;
using UnityEngine;

namespace GameCore
{
    /// <summary>
    /// The photo album: how many copies of each picture the player holds (copies beyond the first
    /// can be exchanged), which pictures are new, the exchange slots' cooldowns and the photo
    /// requests made today. The running album event gives the theme and the end time. The state is
    /// saved under the "AlbumData" user data key.
    /// </summary>
    public class AlbumData
    {
        public const string AlbumDataKey = "AlbumData";
        public const string AlbumStatisticName = "AlbumPictureCount";

        private class SaveData
        {
            public Dictionary<int, int> pictures = new Dictionary<int, int>();
            public List<int> newPictures = new List<int>();
            /// <summary>Exchange slot index to the end of its cooldown (UTC ticks).</summary>
            public Dictionary<int, long> exchangeCd = new Dictionary<int, long>();
            /// <summary>Picture id (0 for all) to the photo requests made on requestDay.</summary>
            public Dictionary<int, int> photoRequests = new Dictionary<int, int>();
            public int requestDay;
        }

        private readonly Tables _tables;
        private SaveData data = new SaveData();
        private int albumEventId;

        /// <summary>The album theme of the running album event; null while none runs.</summary>
        public Theme theme { get; private set; }

        /// <summary>The album event whose unlock tip is due.</summary>
        public int TipforUnlocked { get; set; }

        public AlbumData(Tables tables)
        {
            _tables = tables;
        }

        /// <summary>Reads the saved album and finds the running album event and its theme.</summary>
        public void Init()
        {
            var json = PlayFabMgr.Instance?.GetLocalData(AlbumDataKey);
            if (!string.IsNullOrEmpty(json))
            {
                try
                {
                    data = JsonConvert.DeserializeObject<SaveData>(json) ?? new SaveData();
                }
                catch (Exception e)
                {
                    Debug.LogError($"[AlbumData] {e.Message}");
                    data = new SaveData();
                }
            }

            var albumEvent = GContext.container.Resolve<FishingEventData>()?.GetEventByTypeAndSubType(
                (int)TriggerEvent.EventType.Activity, (int)TriggerEvent.ActivitySubStype.Album);
            albumEventId = albumEvent?.ID ?? 0;
            theme = albumEvent != null ? _tables.TbTheme.GetOrDefault(albumEvent.RedirectID) : null;
            SetAlubmRed("Home.Album.New", data.newPictures.Count > 0);
        }

        private void Save()
        {
            PlayFabMgr.Instance?.UpdateUserDataValue(AlbumDataKey, JsonConvert.SerializeObject(data));
        }

        public DateTime GetAlbumEndTime()
        {
            var eventData = GContext.container.Resolve<FishingEventData>();
            if (albumEventId == 0 || eventData == null)
                return ZZTimeHelper.UtcNow().UtcNowOffset();
            return eventData.GetEventEndTime(albumEventId);
        }

        public int GetPictureProgress(int pictureId)
        {
            return data.pictures.TryGetValue(pictureId, out var count) ? count : 0;
        }

        /// <summary>How many of the pictures the player holds at least one copy of.</summary>
        public int GetAlbumProgress(List<int> pictureList)
        {
            return pictureList.Count(id => GetPictureProgress(id) > 0);
        }

        /// <summary>The spare copies (every copy beyond the first) of all pictures.</summary>
        public int GetPictureRepeatCount()
        {
            return data.pictures.Values.Where(c => c > 1).Sum(c => c - 1);
        }

        /// <summary>The pictures held more than once.</summary>
        public List<Picture> GetPictureRepeatList()
        {
            return data.pictures.Where(kv => kv.Value > 1)
                .Select(kv => _tables.TbPicture.GetOrDefault(kv.Key))
                .Where(p => p != null)
                .ToList();
        }

        public void RemovePictureProgress(int pictureId, int count)
        {
            if (!data.pictures.TryGetValue(pictureId, out var have))
                return;
            data.pictures[pictureId] = Math.Max(0, have - count);
            Save();
        }

        /// <summary>Takes one copy of each selected picture (selection index to picture id).</summary>
        public void RemovePictureProgress(Dictionary<int, int> selectPicture)
        {
            foreach (var pictureId in selectPicture.Values)
            {
                if (data.pictures.TryGetValue(pictureId, out var have))
                    data.pictures[pictureId] = Math.Max(0, have - 1);
            }
            Save();
        }

        public bool IsNewPicture(int pictureId) => data.newPictures.Contains(pictureId);

        public void RemoveNewPicture(int pictureId)
        {
            if (!data.newPictures.Remove(pictureId))
                return;
            Save();
            SetAlubmRed("Home.Album.New", data.newPictures.Count > 0);
        }

        public void SetAlubmRed(string key, bool state)
        {
            RedPointManager.Instance?.SetRedPointState(key, state);
        }

        /// <summary>Seconds left of exchange slot index's cooldown.</summary>
        public float GetExchangeCd(int index)
        {
            if (!data.exchangeCd.TryGetValue(index, out var end))
                return 0f;
            var left = (float)(new DateTime(end, DateTimeKind.Utc) - ZZTimeHelper.UtcNow()).TotalSeconds;
            return left > 0f ? left : 0f;
        }

        public void SetExchangeCd(int index, float seconds)
        {
            data.exchangeCd[index] = ZZTimeHelper.UtcNow().AddSeconds(seconds).Ticks;
            Save();
        }

        public void RemoveExchangeCd(int index)
        {
            if (data.exchangeCd.Remove(index))
                Save();
        }

        private void CheckRequestDay()
        {
            int today = ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear;
            if (data.requestDay != today)
            {
                data.requestDay = today;
                data.photoRequests.Clear();
            }
        }

        /// <summary>Photo requests made today for pictureId (0 counts every request).</summary>
        public int GetPhotoRequestCountByDay(int pictureId)
        {
            CheckRequestDay();
            return data.photoRequests.TryGetValue(pictureId, out var count) ? count : 0;
        }

        /// <summary>Counts one more request for pictureId today and gives the new count.</summary>
        public int SetPhotoRequestCountByDay(int pictureId)
        {
            CheckRequestDay();
            data.photoRequests.TryGetValue(pictureId, out var count);
            data.photoRequests[pictureId] = ++count;
            Save();
            return count;
        }

        /// <summary>Sends how many different pictures the player holds to the server's statistics.</summary>
        public async void UpdatePlayerStatistics()
        {
            int collected = data.pictures.Count(kv => kv.Value > 0);
            await PlayFabClientAsyncAPI.UpdatePlayerStatisticsAsync(new UpdatePlayerStatisticsRequest
            {
                Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = AlbumStatisticName, Value = collected } },
            });
        }
    }
}
