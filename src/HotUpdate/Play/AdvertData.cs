/*
 * Keeps one AdvertInfo per advertisement table row, keyed by row id, and fills the dictionary
 * lazily on the first lookup that finds it empty. Server messages write use counts and
 * next-available times into those entries. The daily reset event zeroes use counts, restores the
 * table limits and then reapplies month-card bonus counts. Initialize must run for the reset
 * handler to be attached, and Clean detaches it.
 */
using System.Collections.Generic;
using HotUpdate.Event;
using Proto;
using AOT;

namespace HotUpdate.Play {
    public class AdvertData : DataSingleton<AdvertData> {
        private readonly Dictionary<int, AdvertInfo> advertInfoDict = new Dictionary<int, AdvertInfo>();

        public override void Initialize() {
            base.Initialize();
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_System, DailyUpdate);
        }

        public override void Clean() {
            advertInfoDict.Clear();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.DailyReset_System, DailyUpdate);
            base.Clean();
        }

        /// <summary>
        /// Uses Dictionary.Add, so it must only run on an empty dictionary; every caller here
        /// checks Count == 0 first, and a second fill would throw on the first repeated key.
        /// </summary>
        public void InitAdvertInfos() {
            foreach (var kv in DB.GetAll<AdvertisementDB>()) {
                var adInfo = new AdvertInfo(kv.Value);
                advertInfoDict.Add(kv.Key, adInfo);
            }
        }

        public void SetAdvertProto(AdvertisementProto proto) {
            foreach (var info in proto.Info) {
                var adInfo = GetAdvertInfoById(info.Id);
                adInfo.useCount = info.UseCount;
                // Stores when the ad is next available: the server time plus the row's cd times
                // 1000, so Time 5000 with cd 30 gives 35000.
                adInfo.time = info.Time + adInfo.db.cd * 1000;
            }
        }

        public void SetAdvertUsCount(int id, int count) {
            if (advertInfoDict.Count == 0)
                InitAdvertInfos();

            if (advertInfoDict.TryGetValue(id, out var adInfo)) {
                adInfo.useCount = count;
            }
        }

        public void SetAdvertUsCount(int id, int count, long lastTime) {
            if (advertInfoDict.Count == 0)
                InitAdvertInfos();

            if (advertInfoDict.TryGetValue(id, out var adInfo)) {
                adInfo.useCount = count;
                adInfo.time = lastTime + adInfo.db.cd * 1000;
            }
        }

        /// <summary>
        /// Each month-card string holds '_'-separated 'adId=extra' pairs, so '3=2_5=1' adds 2 to ad
        /// 3 and 1 to ad 5, while ads whose maxCount is 0 get nothing. The bonus is added rather
        /// than set, so it relies on DailyUpdate restoring maxCount first.
        /// </summary>
        public void AddExtraAdvertMaxCount() {
            var monthCardExtraAdTimes =
                ManagedSingleton<MonthCardData>.Ins.GetMonthCardExtraAdTimes(VipAttType.AddAdCallTimes);
            if (monthCardExtraAdTimes == null || monthCardExtraAdTimes.Count <= 0) return;
            for (int i = 0; i < monthCardExtraAdTimes.Count; i++) {
                if (!string.IsNullOrEmpty(monthCardExtraAdTimes[i])) {
                    var ads = monthCardExtraAdTimes[i].Split('_', System.StringSplitOptions.None);
                    for (int j = 0; j < ads.Length; j++) {
                        if (!string.IsNullOrEmpty(ads[j])) {
                            var ad = ads[j].ToIntArr('=');
                            var adInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(ad[0]);
                            if (adInfo != null && adInfo.maxCount != 0) {
                                adInfo.maxCount += ad[1];
                            }
                        }
                    }
                }
            }
        }

        public AdvertInfo GetAdvertInfoById(int id) {
            if (advertInfoDict.Count == 0)
                InitAdvertInfos();

            if (advertInfoDict.TryGetValue(id, out var adInfo)) {
                return adInfo;
            }
            return null;
        }

        public AdvertInfo GetAdvertInfoByType(AdvertType type) {
            if (advertInfoDict.Count == 0)
                InitAdvertInfos();

            foreach (var adInfo in advertInfoDict.Values) {
                // Returns the first matching entry in dictionary order, or null when none matches.
                if (adInfo.db.type == (int)type)
                    return adInfo;
            }

            return null;
        }

        /// <summary>
        /// Order matters here: maxCount goes back to the table count before AddExtraAdvertMaxCount
        /// adds bonuses onto it.
        /// </summary>
        private void DailyUpdate() {
            if (advertInfoDict.Count == 0)
                InitAdvertInfos();

            foreach (var adInfo in advertInfoDict.Values) {
                adInfo.useCount = 0;
                adInfo.maxCount = adInfo.db.count;
            }
            AddExtraAdvertMaxCount();
        }
    }
}
