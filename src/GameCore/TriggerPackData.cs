/*
 * Keeps the player's triggered gift packs: each TriggerPackBuyData in triggerPackList ties a
 * TbTriggerPackManager row (ID) to its pack type (lastID), a deadline string (time), a purchase
 * step (index), a price level and a map. Entries are added by condition checks at startup and on
 * ConditionTypeEvent, by explicit calls and by the ad-pack trigger. They are dropped when their
 * deadline passes or every pack for their level is bought. Fixed-time rows also keep a per-ID
 * window in fixedTimeShopDic. Additions, purchases and expiry removals outside InitPackData are
 * written to PlayFab user data, one key per collection.
 */
using asap.core;
using cfg;
using System;
using System.Collections.Generic;
using game;
using LitJson;
using UnityEngine;

namespace GameCore
{
    public class TriggerPackData
    {
        Tables _tables;
        /// <summary>
        /// Resolved in Init; Condition, AddTriggerPack, SetInitFace, TriggerAdsPack and
        /// RefreshTriggerPackData all read it, so Init must run before any of them.
        /// </summary>
        private PlayerShopData playerShopData;
        /// <summary>
        /// New entries are inserted at the front; InitPackData re-sorts by lastID, which holds the
        /// pack type, not a row ID.
        /// </summary>
        public List<TriggerPackBuyData> triggerPackList = new List<TriggerPackBuyData>();
        /// <summary>
        /// Keyed by pack type as a decimal string; each value carries the current day's earned
        /// price-level bonus, the previous day's bonus and a day-of-year marker read by the daily
        /// rollover.
        /// </summary>
        public Dictionary<string, GiftVIPDData> giftVIPDData = new Dictionary<string, GiftVIPDData>();
        /// <summary>
        /// Keyed by row ID; endTime marks the end of that row's window. While it lies ahead, the
        /// pack may be added; once it has passed, the entry blocks re-adding until something
        /// removes it.
        /// </summary>
        private Dictionary<int, FixedTimeEvent> fixedTimeShopDic = new Dictionary<int, FixedTimeEvent>();
        bool isInitFace = false;
        public TriggerPackData(Tables tables)
        {
            _tables = tables;
        }
        public void Init()
        {
            playerShopData = GContext.container.Resolve<PlayerShopData>();
            InitPackData();
        }
        public void SetFixedTimeShopDic(Dictionary<int, FixedTimeEvent> _limitedTimeShopDic)
        {
            fixedTimeShopDic = _limitedTimeShopDic;
        }
        /// <summary>
        /// Returns true when no window is stored for the ID or its end still lies ahead, and false
        /// once the end has passed; callers treat true as permission to add the pack.
        /// </summary>
        public bool FixedTimeEventExpired(int eventId)
        {
            if (fixedTimeShopDic.TryGetValue(eventId, out var fixedTimeEvent))
            {
                var endTime = GlobalUtils.TryParseDateTime(fixedTimeEvent.endTime, ZZTimeHelper.UtcNow().UtcNowOffset());
                return endTime.Ticks > ZZTimeHelper.UtcNow().UtcNowOffset().Ticks;
            }
            else
            {
                return true;
            }
        }
        public void InitPackData()
        {
            // Rolls the daily price-level bonuses first, so the GetVIPLevel calls made while
            // adding packs below see the current day's values.
            InitGiftVIPDData();
            var timeNow = ZZTimeHelper.UtcNow().UtcNowOffset();
            // Iterates backward so that removing an entry does not skip the next one; entries
            // whose deadline is at or before now are dropped without saving.
            for (int i = triggerPackList.Count - 1; i >= 0; i--)
            {
                var data = triggerPackList[i];
                var overlapTime = GlobalUtils.TryParseDateTime(data.time, timeNow);
                if (overlapTime.Ticks <= timeNow.Ticks)
                {
                    triggerPackList.Remove(data);
                }
            }
            // Startup re-checks only rows of pack type 2. It passes trigger false, so existing
            // fixed windows are kept, and Param 0, so a MapUnlocked row matches only if its Param
            // list contains "0".
            foreach (var item in _tables.TbTriggerPackManager.DataList)
            {
                if(item.PackType == 2)
                    ConditionTypeAdd(item);
            }
            // Groups entries by pack type; List.Sort is unstable, so entries of the same type may
            // change their relative order.
            triggerPackList.Sort((TriggerPackBuyData a, TriggerPackBuyData b) =>
            {
                return a.lastID.CompareTo(b.lastID);
            });
        }
        public void SetInitFace()
        {
            if (isInitFace) return;
            isInitFace = true;
            string userId = GContext.container.Resolve<IUserService>().UserId;
            for (int i = 0; i < triggerPackList.Count; i++)
            {
                // A pack type with no recorded buy count gets one added, except type 4; when
                // several entries share a type, only the first one raises it, because the count is
                // no longer 0 afterwards.
                if (playerShopData.GetShopPackBuyCount(triggerPackList[i].lastID) == 0 && triggerPackList[i].lastID != 4)
                    playerShopData.AddShopPackDailyBuyCount(triggerPackList[i].lastID, 1);
                // Clears the same per-user PlayerPrefs key that UpdateTriggerPackData clears for
                // map packs.
                PlayerPrefs.DeleteKey($"{triggerPackList[i].ID}_{userId}");
                // Entries without a map fall back to the current map; this change is not saved to
                // PlayFab here.
                if (triggerPackList[i].mapID <= 0)
                {
                    triggerPackList[i].mapID = (int)GContext.container.Resolve<PlayerData>().currentMapId;
                }
                // Map, beginner, daily and ad packs each queue their own popup; entries of any
                // other type queue none.
                if (triggerPackList[i].lastID==ShopConstEnum.MapPack)
                {
                    GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(triggerPackList[i].ID, UITypes.MapPackPanel, triggerPackList[i].lastID, false);
                    continue;
                }
                if (triggerPackList[i].lastID == ShopConstEnum.BeginnerRewardNoticeA)
                {
                    GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(triggerPackList[i].ID, UITypes.CommerceNoviceGiftPopupPanel, triggerPackList[i].lastID, false);
                    continue;
                }

                if (triggerPackList[i].lastID == ShopConstEnum.DailyPack)
                {
                    GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(triggerPackList[i].ID, UITypes.GiftPopupPanel_6, triggerPackList[i].lastID, false);
                    continue;
                }
                if (triggerPackList[i].lastID == ShopConstEnum.AdsPack)
                {
                    GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(triggerPackList[i].ID, UITypes.AdsPackPanel, triggerPackList[i].lastID, false);
                    continue;
                }
            }
        }
        public void UpdateTriggerPackData(ConditionTypeEvent typeData)
        {
            ConditionType type = typeData.type;
            // Scans rows whose condition matches the event's type, passing the event count as
            // Param and trigger true so that map-pack windows reset. The loop stops at the first
            // row that gets added, so one event adds at most one pack.
            foreach (var item in _tables.TbTriggerPackManager.DataList)
            {
                if (item.Condition == type)
                {
                    if (ConditionTypeAdd(item, true, typeData.count))
                    {
                        // Map and beginner packs also publish TriggerPackEvent; daily packs only
                        // queue their popup, and other types get neither.
                        if (item.PackType == ShopConstEnum.MapPack)
                        {
                            string userId = GContext.container.Resolve<IUserService>().UserId;
                            PlayerPrefs.DeleteKey($"{item.ID}_{userId}");
                            GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(item.ID, UITypes.MapPackPanel, item.PackType, false);
                            GContext.Publish(new TriggerPackEvent());
                        }
                        else if (item.PackType == ShopConstEnum.BeginnerRewardNoticeA)
                        {
                            GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(item.ID, UITypes.CommerceNoviceGiftPopupPanel, item.PackType, false);
                            GContext.Publish(new TriggerPackEvent());
                        }
                        else if (item.PackType == ShopConstEnum.DailyPack)
                            GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(item.ID, UITypes.GiftPopupPanel_6, item.PackType,false);
                        break;
                    }
                    
                }
            }
        }
        public void TriggerAdsPack()
        {
            // Requires ad packs to be open, fewer than 5 ad tickets, and a vip value of at least
            // 1.
            if(!playerShopData.IsOpenAdPack() || playerShopData.GetAdticketCount() >= 5
                || GContext.container.Resolve<PlayerData>().vip < 1)
            {
                return;
            }

            // Only this one table row is used, and only when its type is AdsPack.
            var item = _tables.TbTriggerPackManager.GetOrDefault(4000101);
            if (item == null || item.PackType != ShopConstEnum.AdsPack)
                return;
            var nowTime = ZZTimeHelper.UtcNow().UtcNowOffset();
            // A stored window that has already ended is dropped so a new one is made below. While
            // the window is still open, the ContainsKey check skips everything, so the ad pack is
            // re-armed only after its window ends.
            if (!FixedTimeEventExpired(item.ID))
            {
                fixedTimeShopDic.Remove(item.ID);
            }
            if (!fixedTimeShopDic.ContainsKey(item.ID))
            {
                // The direct cast throws InvalidCastException if this row's time definition is not
                // FixedTime.
                FixedTime fixedTime = (FixedTime)item.TimeDefinition;
                // The window lasts EndTime seconds, while the pack's own deadline below is
                // StartTime seconds: with StartTime 1800 and EndTime 86400, the pack shows for 30
                // minutes and can be re-armed after a day.
                fixedTimeShopDic[item.ID] = new FixedTimeEvent()
                {
                    id = item.ID,
                    endTime = nowTime.AddSeconds(fixedTime.EndTime).ToString()
                };
                PlayFabMgr.Instance.UpdateUserDataValue("FixedTimeShopDic", JsonMapper.ToJson(fixedTimeShopDic));
                TriggerPackBuyData findBuyData = null;
                for (int i = 0; i < triggerPackList.Count; i++)
                {
                    if (triggerPackList[i].ID == item.ID)
                    {
                        findBuyData = triggerPackList[i];
                        break;
                    }
                }
                string startTime = nowTime.AddSeconds(fixedTime.StartTime).ToString();
                // A new entry goes to the front; an existing entry for this row is reused with a
                // fresh deadline and level, keeping its purchase index and map.
                if (findBuyData == null)
                {
                    findBuyData = new TriggerPackBuyData()
                    {
                        ID = item.ID,
                        lastID = item.PackType,
                        index = 0,
                        time = startTime,
                        vipLevel = GetVIPLevel(item.PackType),
                        mapID = (int)GContext.container.Resolve<PlayerData>().lastMapId
                    };
                    triggerPackList.Insert(0, findBuyData);
                }
                else
                {
                    findBuyData.time = startTime;
                    findBuyData.vipLevel = GetVIPLevel(item.PackType);
                }
                GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(findBuyData.ID, UITypes.AdsPackPanel, findBuyData.lastID, false);
                PlayFabMgr.Instance.UpdateUserDataValue("TriggerPackDataList", JsonMapper.ToJson(triggerPackList));
            }
        }
        public void RefreshTriggerPackData(int id, int mapID)
        {
            // The id must name an existing row, since item is used without a null check.
            var item = _tables.TbTriggerPackManager.GetOrDefault(id);
            // Here MaxTrigger 0 is not special: with a count of 0, 0 < 0 fails, whereas Condition
            // and AddTriggerPackData treat 0 as no limit.
            if (playerShopData.GetShopPackBuyCount(item.PackType) < item.MaxTrigger)
            {
                var nowTime = ZZTimeHelper.UtcNow().UtcNowOffset();
                TriggerPackBuyData findBuyData = null;
                for (int i = 0; i < triggerPackList.Count; i++)
                {
                    if (triggerPackList[i].ID == item.ID)
                    {
                        findBuyData = triggerPackList[i];
                        break;
                    }
                }
                if (findBuyData != null)
                {
                    // Any entry for the row is replaced unconditionally, which resets its purchase
                    // index; AddTriggerPack, by contrast, keeps an unexpired entry.
                    triggerPackList.Remove(findBuyData);
                }
                // The default deadline is ten days ahead and applies when the row has neither a
                // fixed nor a limited time definition.
                var endTime = nowTime.AddDays(10);
                string strTime = endTime.ToString();
                //付费礼包显示时间
                if (item.TimeDefinition is FixedTime)
                {
                    // Fixed-time rows get a deadline StartTime seconds from now, and their stored
                    // window is overwritten to end at the same moment.
                    FixedTime fixedTime = (FixedTime)item.TimeDefinition;
                    endTime = ZZTimeHelper.UtcNow().UtcNowOffset();
                    endTime = endTime.AddSeconds(fixedTime.StartTime);
                    strTime = endTime.ToString();
                    FixedTimeEvent fixedTimeEvent = new FixedTimeEvent()
                    {
                        id = item.ID,
                        endTime = strTime
                    };
                    fixedTimeShopDic[item.ID] = fixedTimeEvent;
                    PlayFabMgr.Instance.UpdateUserDataValue("FixedTimeShopDic", JsonMapper.ToJson(fixedTimeShopDic));
                }
                else if (item.TimeDefinition is LimitedTime)
                {
                    endTime = GlobalUtils.TryParseDateTime(((LimitedTime)item.TimeDefinition).EndTime, ZZTimeHelper.UtcNow()).UtcNowOffset();
                    strTime = endTime.ToString();
                }
                findBuyData = new TriggerPackBuyData()
                {
                    ID = item.ID,
                    lastID = item.PackType,
                    index = 0,
                    time = strTime,
                    vipLevel = GetVIPLevel(item.PackType),
                    mapID = mapID
                };
                triggerPackList.Insert(0, findBuyData);
                playerShopData.AddShopPackDailyBuyCount(item.PackType, 1);
                PlayFabMgr.Instance.UpdateUserDataValue("TriggerPackDataList", JsonMapper.ToJson(triggerPackList));
            }
        }
        public void AddTriggerPackData(int id)
        {
            TriggerPackManager item = _tables.TbTriggerPackManager.GetOrDefault(id);
            // Eligible when MaxTrigger is 0 (no limit). Otherwise daily and beginner packs compare
            // the row's total purchases, and other types compare the type's buy count: with
            // MaxTrigger 3, a count of 2 passes and 3 fails.
            if (item.MaxTrigger == 0 ||
                ((item.PackType == ShopConstEnum.DailyPack || item.PackType == ShopConstEnum.BeginnerRewardNoticeA) && GContext.container.Resolve<PlayerShopData>().GetAllPackCount(item.ID) < item.MaxTrigger) ||
                ((item.PackType != ShopConstEnum.DailyPack && item.PackType != ShopConstEnum.BeginnerRewardNoticeA) && playerShopData.GetShopPackBuyCount(item.PackType) < item.MaxTrigger))
            {
                if (item.TimeDefinition is FixedTime)
                {
                    // Conditions, limited-time ranges and the AdsPack exclusion in Condition are
                    // not checked here. Map packs always get a new window, and type 4 gets one
                    // once its old window has ended.
                    if (item.PackType == ShopConstEnum.MapPack || (item.PackType == 4 && !FixedTimeEventExpired(item.ID)))
                    {
                        fixedTimeShopDic.Remove(item.ID);
                    }
                    if (!fixedTimeShopDic.ContainsKey(item.ID))
                    {
                        FixedTime fixedTime = (FixedTime)item.TimeDefinition;
                        fixedTimeShopDic[item.ID] = new FixedTimeEvent()
                        {
                            id = item.ID,
                            endTime = ZZTimeHelper.UtcNow().UtcNowOffset().AddSeconds(fixedTime.StartTime).ToString()
                        };
                        PlayFabMgr.Instance.UpdateUserDataValue("FixedTimeShopDic", JsonMapper.ToJson(fixedTimeShopDic));
                    }
                    // The pack is added only while the window is open; a window made with
                    // StartTime 0 is not ahead of now, so nothing is added.
                    if (FixedTimeEventExpired(item.ID))
                    {
                        AddTriggerPack(item);
                    }
                }
                else
                {
                    AddTriggerPack(item);
                }
            }
        }
        /// <summary>
        /// Returns true whenever AddTriggerPack was called, even if that call kept an existing
        /// unexpired entry and added nothing.
        /// </summary>
        private bool ConditionTypeAdd(TriggerPackManager t, bool trigger = false, int Param = 0)
        {
            bool returnValue = false;
            if (Condition(t, false, Param))
            {
                if (t.TimeDefinition is FixedTime)
                {
                    if (trigger)
                    {
                        // Windows are reset only on event-driven calls: map packs always, type 4
                        // only after its window has ended. At startup (trigger false) an existing
                        // window stays.
                        if (t.PackType == ShopConstEnum.MapPack || (t.PackType == 4 && !FixedTimeEventExpired(t.ID)))
                        {
                            fixedTimeShopDic.Remove(t.ID);
                        }
                    }
                    // A missing window opens for StartTime seconds; with StartTime 3600 the pack
                    // can be added during the next hour, and AddTriggerPack uses the window's end
                    // as its deadline.
                    if (!fixedTimeShopDic.ContainsKey(t.ID))
                    {
                        FixedTime fixedTime = (FixedTime)t.TimeDefinition;
                        fixedTimeShopDic[t.ID] = new FixedTimeEvent()
                        {
                            id = t.ID,
                            endTime = ZZTimeHelper.UtcNow().UtcNowOffset().AddSeconds(fixedTime.StartTime).ToString()
                        };
                        PlayFabMgr.Instance.UpdateUserDataValue("FixedTimeShopDic", JsonMapper.ToJson(fixedTimeShopDic));
                    }
                    if (FixedTimeEventExpired(t.ID))
                    {
                        AddTriggerPack(t);
                        returnValue = true;
                    }
                }
                else
                {
                    AddTriggerPack(t);
                    returnValue = true;
                }
            }
            return returnValue;
        }
        /// <summary>
        /// 触发
        /// </summary>
        private bool Condition(TriggerPackManager packManager, bool isAdd, int Param)
        {
            // Ad packs are excluded here; TriggerAdsPack handles them.
            if(packManager.PackType == ShopConstEnum.AdsPack)
            {
                return false;
            }
            bool time;
            // Same limit rule as AddTriggerPackData: 0 means no limit, daily and beginner packs
            // count the row's purchases, and other types count the type's buy count.
            if (packManager.MaxTrigger == 0 ||
                ((packManager.PackType == ShopConstEnum.DailyPack || packManager.PackType == ShopConstEnum.BeginnerRewardNoticeA)
                && GContext.container.Resolve<PlayerShopData>().GetAllPackCount(packManager.ID) < packManager.MaxTrigger) ||
                ((packManager.PackType != ShopConstEnum.DailyPack && packManager.PackType != ShopConstEnum.BeginnerRewardNoticeA)
                && playerShopData.GetShopPackBuyCount(packManager.PackType) < packManager.MaxTrigger))
                time = true;
            else
                time = false;
            if (!time) return false;
            // Limited-time rows must also lie inside [StartTime, EndTime) now; this replaces the
            // limit result, which is already known to be true at this point.
            if (packManager.TimeDefinition is LimitedTime)
            {
                var limitedTime = (LimitedTime)packManager.TimeDefinition;
                //限时
                var nowTime = ZZTimeHelper.UtcNow();
                time = GlobalUtils.TryParseDateTime(limitedTime.StartTime, nowTime) <= nowTime && nowTime < GlobalUtils.TryParseDateTime(limitedTime.EndTime, nowTime);
            }
            switch (packManager.Condition)
            {
                // Condition is private and its one caller passes isAdd false, so level and
                // fish-count rules need an exact match: a Param[0] of "10" passes only at level
                // 10, not at 11. int.Parse throws on a non-numeric Param[0].
                case ConditionType.AccountLevel:
                    if (isAdd)
                        time &= (int)GContext.container.Resolve<PlayerData>().lv >= int.Parse(packManager.Param[0]);
                    else
                        time &= (int)GContext.container.Resolve<PlayerData>().lv == int.Parse(packManager.Param[0]);
                    break;
                case ConditionType.GetFishCount:
                    if (isAdd)
                        time &= GContext.container.Resolve<PlayerFishData>().GetAnglingCount() >= int.Parse(packManager.Param[0]);
                    else
                        time &= GContext.container.Resolve<PlayerFishData>().GetAnglingCount() == int.Parse(packManager.Param[0]);
                    break;
                case ConditionType.CompleteGuide:
                    time &= GContext.container.Resolve<GuideDataCenter>().GetIsFinish(packManager.Param[0]);
                    break;
                case ConditionType.BuyPack:
                    // Passes once the pack ID in Param[0] has any recorded purchase.
                    time &= playerShopData.shopAllPackBuyCount.GetValueOrDefault(int.Parse(packManager.Param[0])) > 0;
                    break;
                case ConditionType.MapUnlocked:
                    // Matches when the event count appears in Param as text: with Param {"3","5"},
                    // a count of 5 passes and a count of 4 fails.
                    time &= packManager.Param.Contains(Param.ToString());
                    break;
                // These types add no further check, so only the limit and time rules decide.
                case ConditionType.MasteryLevel:
                    break;
                case ConditionType.DoHeist:
                    break;
                case ConditionType.DoBomb:
                    break;
            }
            return time;
        }
        /// <summary>
        /// 进入游戏初始化
        /// </summary>
        private void InitGiftVIPDData()
        {
            // timer holds the day of year after the day the bonus was recorded. On day 101, an
            // entry with timer 101 (recorded on day 100) moves its current bonus to old; one with
            // an older timer loses both; one already at 102 is left alone. Every changed entry is
            // stamped with tomorrow.
            if (giftVIPDData.Count > 0)
            {
                var nowTime = ZZTimeHelper.UtcNow().UtcNowOffset();
                int tomorrowDayOfYear = nowTime.AddDays(1).DayOfYear;
                bool isChange = false;
                foreach (var item in giftVIPDData)
                {
                    var timeValue = item.Value;
                    if (timeValue.timer != tomorrowDayOfYear)
                    {
                        isChange = true;
                        if (timeValue.timer == nowTime.DayOfYear)//前一天
                        {
                            timeValue.oldVipLevel = timeValue.curVipLevel;
                            timeValue.curVipLevel = 0;
                        }
                        else
                        {
                            timeValue.oldVipLevel = 0;
                            timeValue.curVipLevel = 0;
                        }
                        timeValue.timer = tomorrowDayOfYear;
                    }
                }
                if (isChange)
                {
                    // Saved only when at least one entry rolled over.
                    PlayFabMgr.Instance.UpdateUserDataValue("GiftVIPDData", JsonMapper.ToJson(giftVIPDData));
                }
            }
        }
        public int GetVIPLevel(int packType)
        {
            string type = packType.ToString();
            return GetVIPLevel(type);
        }
        public void SetVIPLevel(int packType, int VIPBonusForNextType)
        {
            string type = packType.ToString();
            SetVIPLevel(type, VIPBonusForNextType);
        }
        /// <summary>
        /// The player's PriceLv plus the previous day's bonus for the type, capped at the last
        /// TbPriceLevel row: PriceLv 4, a bonus of 2 and 5 rows give 6, which is capped to 4.
        /// </summary>
        public int GetVIPLevel(string type)
        {
            int VIPLevel = GContext.container.Resolve<PlayerData>().PriceLv;
            if (giftVIPDData.TryGetValue(type, out GiftVIPDData giftVIP))
            {
                VIPLevel += giftVIP.oldVipLevel;
            }
            if (VIPLevel >= _tables.TbPriceLevel.DataList.Count)
            {
                VIPLevel = _tables.TbPriceLevel.DataList.Count - 1;
            }
            return VIPLevel;
        }
        /// <summary>
        /// Non-positive bonuses are ignored. Bonuses add to the current-day value, which
        /// GetVIPLevel does not read until the rollover moves it to old; a new entry is stamped
        /// with tomorrow's day of year, and an existing one keeps its stamp.
        /// </summary>
        public void SetVIPLevel(string PackType, int VIPBonusForNextType)
        {
            if (VIPBonusForNextType > 0)
            {
                if (giftVIPDData.TryGetValue(PackType, out GiftVIPDData giftVIP))
                {
                    giftVIP.curVipLevel += VIPBonusForNextType;
                }
                else
                {
                    giftVIP = new GiftVIPDData() { curVipLevel = VIPBonusForNextType };
                    var tomorrowTime = ZZTimeHelper.UtcNow().UtcNowOffset();
                    tomorrowTime = tomorrowTime.AddDays(1);
                    giftVIP.timer = tomorrowTime.DayOfYear;
                }
                giftVIPDData[PackType] = giftVIP;
                PlayFabMgr.Instance.UpdateUserDataValue("GiftVIPDData", JsonMapper.ToJson(giftVIPDData));
            }
        }
        public void AddTriggerPack(TriggerPackManager t)
        {
            var nowTime = ZZTimeHelper.UtcNow().UtcNowOffset();
            TriggerPackBuyData findBuyData = null;
            for (int i = 0; i < triggerPackList.Count; i++)
            {
                if (triggerPackList[i].ID == t.ID)
                {
                    findBuyData = triggerPackList[i];
                    break;
                }
            }
            // An existing entry is replaced only when its deadline has passed or its type is 4;
            // otherwise it is kept, and nothing is counted or saved.
            if (findBuyData != null)
            {
                var overlapTime = GlobalUtils.TryParseDateTime(findBuyData.time, ZZTimeHelper.UtcNow());
                if (overlapTime.Ticks < nowTime.Ticks || t.PackType == 4)
                {
                    triggerPackList.Remove(findBuyData);
                    findBuyData = null;
                }
            }
            if (findBuyData == null)
            {
                var endTime = nowTime.AddDays(10);
                string strTime = endTime.ToString();
                if (t.TimeDefinition is FixedTime)
                {
                    // Fixed-time rows take their deadline from the stored window, so the pack
                    // disappears when the window ends; without a window, the deadline is StartTime
                    // seconds ahead.
                    if (fixedTimeShopDic.TryGetValue(t.ID, out var fixedTimeEvent))
                    {
                        strTime = fixedTimeEvent.endTime;
                    }
                    else
                    {
                        FixedTime fixedTime = (FixedTime)t.TimeDefinition;
                        strTime = nowTime.AddSeconds(fixedTime.StartTime).ToString();
                    }
                }
                else if (t.TimeDefinition is LimitedTime)
                {
                    strTime = GlobalUtils.TryParseDateTime(((LimitedTime)t.TimeDefinition).EndTime, ZZTimeHelper.UtcNow()).UtcNowOffset().ToString();
                }
                findBuyData = new TriggerPackBuyData()
                {
                    ID = t.ID,
                    lastID = t.PackType,
                    index = 0,
                    time = strTime,
                    vipLevel = GetVIPLevel(t.PackType),
                    mapID = (int)GContext.container.Resolve<PlayerData>().lastMapId
                };
                triggerPackList.Insert(0, findBuyData);
                // Each addition counts toward the type's trigger limit.
                playerShopData.AddShopPackDailyBuyCount(t.PackType, 1);
                PlayFabMgr.Instance.UpdateUserDataValue("TriggerPackDataList", JsonMapper.ToJson(triggerPackList));
            }
        }
        public void AddTriggerPackCount(int id)
        {
            for (int i = 0; i < triggerPackList.Count; i++)
            {
                if (triggerPackList[i].ID == id)
                {
                    // Each purchase advances index. Once index reaches the number of packs listed
                    // for the current price level, computed now rather than taken from the stored
                    // vipLevel, the entry is removed: with 3 packs at that level, the third
                    // purchase removes it.
                    if (++triggerPackList[i].index >= _tables.TbTriggerPackManager.Get(triggerPackList[i].ID).VIPPackList[GetVIPLevel(triggerPackList[i].lastID)].Count)
                    {
                        triggerPackList.Remove(triggerPackList[i]);
                    }
                    PlayFabMgr.Instance.UpdateUserDataValue("TriggerPackDataList", JsonMapper.ToJson(triggerPackList));
                    break;
                }
            }
            // These steps run even when no entry with the id was found, so every call records a
            // purchase and publishes TriggerPackEvent.
            playerShopData.AddAllPackCount(id, 1);
            var packData = _tables.TbTriggerPackManager.GetOrDefault(id);
            GContext.Publish(new TriggerPackEvent());
            // A positive VIPBonus raises the type's price level, which takes effect after the next
            // daily rollover.
            if (packData.VIPBonus > 0)
            {
                SetVIPLevel(packData.PackType, packData.VIPBonus);
            }
        }
        public List<TriggerPackBuyData> GetTriggerPackList(int type)
        {
            // Returns the entries of the given pack type whose row still exists in the table, in
            // list order.
            List<TriggerPackBuyData> list = new List<TriggerPackBuyData>();
            for (int i = 0; i < triggerPackList.Count; i++)
            {
                if (triggerPackList[i].lastID == type)
                {
                    TriggerPackManager pack = _tables.TbTriggerPackManager.GetOrDefault(triggerPackList[i].ID);
                    if (pack != null)
                        list.Add(triggerPackList[i]);
                }
            }
            return list;
        }
        public void ShowTriggerPack(int type, int id)
        {
            for (int i = 0; i < triggerPackList.Count; i++)
            {
                if (triggerPackList[i].lastID == type && triggerPackList[i].ID == id)
                {
                    TriggerPackManager data = _tables.TbTriggerPackManager.GetOrDefault(id);
                    // This PlayerPrefs key is the bare row ID, not the ID_userId form cleared
                    // elsewhere.
                    PlayerPrefs.DeleteKey(data.ID.ToString());
                    if(data.PackType == ShopConstEnum.MapPack)
                    {
                        GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(data.ID, UITypes.MapPackPanel, data.PackType, false);
                        // continue rather than break, so every matching entry queues a popup.
                        continue;
                    }
                    if (data.PackType == ShopConstEnum.BeginnerRewardNoticeA)
                    {
                        GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(data.ID, UITypes.CommerceNoviceGiftPopupPanel, data.PackType, false);
                        continue;
                    }
                    if (data.PackType == ShopConstEnum.DailyPack)
                    {
                        GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(data.ID, UITypes.GiftPopupPanel_6, data.PackType, false);
                        continue;
                    }
                }
            }
        }
        public TimeSpan GetCurTriggerPackEndTime(TriggerPackBuyData dailySignEvent)
        {
            var nowTime = ZZTimeHelper.UtcNow().UtcNowOffset();
            var overlapTime = GlobalUtils.TryParseDateTime(dailySignEvent.time, nowTime);
            // Once the deadline has passed, the entry is removed, listeners are notified and the
            // list is saved; the returned span is then zero or negative, so callers must handle
            // that.
            if (overlapTime.Ticks <= nowTime.Ticks)
            {
                triggerPackList.Remove(dailySignEvent);
                GContext.Publish(new TriggerPackEvent());
                PlayFabMgr.Instance.UpdateUserDataValue("TriggerPackDataList", JsonMapper.ToJson(triggerPackList));
            }
            return overlapTime - nowTime;
        }
    }
}
