/*
 * Keeps achievement progress for each ConditionType. LoadAchievementData replaces the map from
 * JSON, and Init subscribes UpdateData to ConditionTypeEvent. Each event whose type matches a
 * TbStatistics row updates the stored target, then pushes the whole map as JSON to PlayFabMgr
 * under "AchievementData". GetAchievementDatas reads progress back, but computes the rod and
 * fish-card totals live from PlayerFishData instead of reading the map.
 */
using asap.core;
using cfg;
using game;
using GameCore;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UniRx;

public class AchievementData
{
    public int Id;
    public ulong Target;
    public int day;
}
public class AchievementDataManager : IDisposable
{
    Tables _tables;
    IDisposable disposable;
    /// <summary>
    /// Progress per condition type; depending on the type, Target is a running sum, a highest value
    /// seen or a count of login days.
    /// </summary>
    Dictionary<ConditionType, AchievementData> _achievementDatas = new Dictionary<ConditionType, AchievementData>();
    public bool IsOpen;
    public AchievementDataManager(Tables tables)
    {
        _tables = tables;
    }
    public void LoadAchievementData(string value)
    {
        // Replaces the whole map, so any progress applied before this call is discarded.
        _achievementDatas = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<ConditionType, AchievementData>>(value);
    }

    public void Init()
    {
        if (disposable == null)
        {
            // The null check stops repeated Init calls from subscribing twice; Dispose clears the
            // field so Init can subscribe again.
            disposable = GContext.OnEvent<ConditionTypeEvent>().Subscribe(UpdateData);
        }
    }

    public ulong GetAchievementDatas(ConditionType type)
    {
        switch (type)
        {
            case ConditionType.AllRodLevel:
                // Adds total rod level and rod count, e.g. levels summing to 12 with 3 rods gives
                // 15.
                return (ulong)(GContext.container.Resolve<PlayerFishData>().GetRoodAllLevel() + GContext.container.Resolve<PlayerFishData>().GetRodAllCount());
            case ConditionType.AllFishCardLevel:
                return (ulong)(GContext.container.Resolve<PlayerFishData>().GetAllLevel());
            default:
                // Types never recorded read as 0.
                if(_achievementDatas.ContainsKey(type))
                    return _achievementDatas[type].Target;
                return 0;
        }
    }

    void UpdateData(ConditionTypeEvent condition)
    {
        var type = condition.type;
        foreach (var statistic in _tables.TbStatistics.DataList)
        {
            if (type == statistic.ConditionType)
            {
                // Only the day-of-year number is stored and compared, not the full date.
                var day = DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow()).DayOfYear;
                var value = (ulong)condition.count;
                if (_achievementDatas.ContainsKey(type))
                {
                    // LoginDays adds 1 at most once per day: a second event with the same day
                    // number returns before anything is changed or saved.
                    if(type == ConditionType.LoginDays)
                    {
                        if (_achievementDatas[type].day == day)
                            return;
                    }

                    if (type == ConditionType.LoginDays)
                    {
                        if (_achievementDatas[type].day == day)
                            return;
                        else
                            _achievementDatas[type].Target += 1;
                    }
                    else if (type == ConditionType.BuyPackageCount || type == ConditionType.AdWatchCount ||
                        type == ConditionType.ClickFlyFishCount || type == ConditionType.AllRodLevel ||
                        type == ConditionType.AllFishCardLevel)
                    {
                        // These types keep the highest value seen (stored 7, events 5 then 9 leave
                        // 9); all other types accumulate instead (stored 7 plus event 5 gives 12).
                        if (value > _achievementDatas[type].Target)
                            _achievementDatas[type].Target = value;
                    }
                    else
                        _achievementDatas[type].Target += value;
                    // Every update stamps the current day, which the LoginDays check reads on the
                    // next event.
                    _achievementDatas[type].day = day;
                }
                else
                {
                    // The first event for a type seeds Target with the event count, including for
                    // LoginDays.
                    _achievementDatas[type] = new AchievementData()
                    {
                        day = day,
                        Id = statistic.Id,
                        Target = value,
                    };
                }
                // Saves the full map after every change; break stops at the first matching
                // statistic row.
                PlayFabMgr.Instance.UpdateUserDataValue("AchievementData", Newtonsoft.Json.JsonConvert.SerializeObject(_achievementDatas));
                break;
            }
        }
    }
    public void Dispose()
    {
        disposable?.Dispose();
        disposable = null;
    }
}
