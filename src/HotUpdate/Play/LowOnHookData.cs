/*
 * Tallies what the player gains while the idle view is watched, keeping one LowOnHookInfo with a
 * running count per LowOnHookDB row, keyed by its sysId. RegisterWatch records baselines for exp,
 * level, three currencies and each tracked item. It also zeroes all counts and subscribes to
 * monster death, exp, currency and bag events. Each handler turns the change since its baseline
 * into a count increase and raises LowOnHook_UpdateInfo. UnregisterWatch removes those
 * subscriptions, so the two calls must be paired. Initialize needs the LowOnHookDB table loaded.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class LowOnHookInfo
    {
        public int type;
        public BigInt count;
        public LowOnHookDB db;
    }
    public class LowOnHookData : DataSingleton<LowOnHookData>
    {
        /// <summary>
        /// Keyed by sysId cast to LowOnHookType. InitInfos throws on a duplicate sysId, because
        /// Dictionary.Add rejects repeated keys.
        /// </summary>
        private readonly Dictionary<LowOnHookType, LowOnHookInfo> lowOnHookInfos;
        /// <summary>
        /// Exp at the last exp event; it serves as the baseline for the next gain.
        /// </summary>
        private long tempExp;
        private int currentLevel;
        private readonly BigInt currentCoin;
        private readonly BigInt currentSilverCoin;
        private readonly BigInt currentStrongStone;
        public int CheckTime {get; private set;}
        /// <summary>
        /// Last known bag count per tracked item id. An item id of 0 means the row tracks no item.
        /// </summary>
        private readonly Dictionary<int, int> items;
        
        public LowOnHookData()
        {
            lowOnHookInfos = new Dictionary<LowOnHookType, LowOnHookInfo>();
            currentCoin = new BigInt(0);
            currentStrongStone = new BigInt(0);
            currentSilverCoin = new BigInt(0);
            items = new Dictionary<int, int>();
        }

        public override void Initialize()
        {
            base.Initialize();
            var sundryDB = DB.Get<SundryClientDB>(81);
            // Threshold that LowOnHookModule compares with its idle tick count.
            CheckTime = sundryDB.intValue;
            
            InitInfos();
            foreach (var info in lowOnHookInfos.Values)
            {
                if (info.db.itemId != 0)
                {
                    // Add throws if two rows share an item id, or if Initialize runs again without
                    // Clean.
                    items.Add(info.db.itemId, ManagedSingleton<BagData>.Ins.GetBagItemCount(info.db.itemId));
                }
            }
        }

        public override void Clean()
        {
            lowOnHookInfos.Clear();
            items.Clear();
            base.Clean();
        }

        public List<LowOnHookInfo> GetAllLowOnHookInfo()
        {
            return lowOnHookInfos.Values.ToList();
        }

        public void RegisterWatch()
        {
            tempExp = GlobalModule.SelfData.exp;
            currentLevel = GlobalModule.SelfData.level;
            currentCoin.Set(ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.GoldBound));
            currentSilverCoin.Set(ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Silver));
            currentStrongStone.Set(ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Bone));
            foreach (var info in lowOnHookInfos.Values)
            {
                // Counts restart from zero on each RegisterWatch, so totals cover only the current
                // watch.
                info.count.Zero();
                if (info.db.itemId != 0)
                {
                    items[info.db.itemId] = ManagedSingleton<BagData>.Ins.GetBagItemCount(info.db.itemId);
                }
            }
            
            Singleton<EventModule>.Ins.WatchEvent(Events.Monster_Dead, OnMonsterDead);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_ExpChange, OnExpChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        public void UnregisterWatch()
        {
            Singleton<EventModule>.Ins.RemoveEvent(Events.Monster_Dead, OnMonsterDead);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_ExpChange, OnExpChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        private void InitInfos()
        {
            foreach (var lowOnHookDB in DB.GetAll<LowOnHookDB>().Values)
            {
                lowOnHookInfos.Add((LowOnHookType)lowOnHookDB.sysId, new LowOnHookInfo()
                {
                    type = lowOnHookDB.sysId,
                    db = lowOnHookDB,
                    count = new BigInt(0)
                });
            }
        }

        private void UpdateLowOnHookInfo(LowOnHookType type, BigInt count)
        {
            if(!lowOnHookInfos.TryGetValue(type, out var info)) return;
            // BigInt overload, used for currency gains.
            info.count.Set(info.count + count);
            // Listeners receive the row's type as the event argument.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.LowOnHook_UpdateInfo, null, info.type);
        }

        private void UpdateLowOnHookInfo(LowOnHookType type, long count)
        {
            if(!lowOnHookInfos.TryGetValue(type, out var info)) return;
            info.count += count;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.LowOnHook_UpdateInfo, null, info.type);
        }
        
        private void OnMonsterDead(object obj)
        {
            // Other payload types are ignored; each dead monster counts as 1.
            if(!(obj is MonsterData)) return;
            UpdateLowOnHookInfo(LowOnHookType.Moster, 1);
        }

        private void OnExpChange(object obj)
        {
            var changeExp = GlobalModule.SelfData.exp - tempExp;
            // After a level-up, the gain is what remained to finish the old level plus the exp now
            // held. Example: the old level needs 1000, the baseline was 800, and the player now
            // holds 150 at a higher level, so 1000 - 800 + 150 = 350. Only the threshold of the
            // level held before the event is used.
            if (GlobalModule.SelfData.level > currentLevel)
            {
                changeExp = DB.Get<LevelDB>(currentLevel).exp - tempExp + GlobalModule.SelfData.exp;
                tempExp = 0;
            }
            UpdateLowOnHookInfo(LowOnHookType.Exp, changeExp);
            tempExp = GlobalModule.SelfData.exp;
            currentLevel = GlobalModule.SelfData.level;
        }

        private void OnCurrencyChange(object obj)
        {
            switch ((CurrencyType)obj)
            {
                case CurrencyType.GoldBound:
                    // A drop below a nonzero baseline is not counted; the baseline just moves
                    // down. Example: baseline 500 and now 300 sets the baseline to 300 and adds
                    // nothing, while baseline 500 and now 650 adds 150.
                    if (currentCoin != 0 && currentCoin > ManagedSingleton<BagData>.Ins.GetValues(
                            CurrencyType.GoldBound))
                    {
                        currentCoin.Set(ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.GoldBound));
                        break;
                    }
                    UpdateLowOnHookInfo(LowOnHookType.Gold, ManagedSingleton<BagData>.Ins.GetValues(
                        CurrencyType.GoldBound) - currentCoin);
                    currentCoin.Set(ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.GoldBound));
                    break;
                case CurrencyType.Silver:
                    if (currentSilverCoin != 0 && currentSilverCoin > ManagedSingleton<BagData>.Ins.GetValues(
                        CurrencyType.Silver))
                    {
                        currentSilverCoin.Set(ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Silver));
                        break;
                    }
                    UpdateLowOnHookInfo(LowOnHookType.Silvercoin, ManagedSingleton<BagData>.Ins.GetValues(
                        CurrencyType.Silver) - currentSilverCoin);
                    currentSilverCoin.Set(ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Silver));
                    break;
                case CurrencyType.Bone:
                    if (currentStrongStone != 0 && currentStrongStone > ManagedSingleton<BagData>.Ins.GetValues(
                        CurrencyType.Bone))
                    {
                        currentStrongStone.Set(ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Bone));
                        break;
                    }
                    // The Bone currency is counted under Intensify_Gold.
                    UpdateLowOnHookInfo(LowOnHookType.Intensify_Gold, ManagedSingleton<BagData>.Ins.GetValues(
                        CurrencyType.Bone) - currentStrongStone);
                    currentStrongStone.Set(ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Bone));
                    break;
            }
        }

        private void OnBagItemChange(object obj)
        {
            // The event data is the list of changed item ids.
            List<int> changeIds = obj as List<int>;
            foreach (var lowOnHook in lowOnHookInfos)
            {
                if (changeIds.Contains(lowOnHook.Value.db.itemId))
                {
                    int count = ManagedSingleton<BagData>.Ins.GetBagItemCount(lowOnHook.Value.db.itemId);
                    // A count of 0 adds nothing but still becomes the new baseline. A positive
                    // count adds the difference from the last baseline, which may be negative.
                    if (count > 0) 
                    {
                        if(items.TryGetValue(lowOnHook.Value.db.itemId, out int value))
                        {
                            UpdateLowOnHookInfo(lowOnHook.Key, (long)(count - value));
                        }
                    }
                    items[lowOnHook.Value.db.itemId] = count;
                }
            }
        }
    }
}
