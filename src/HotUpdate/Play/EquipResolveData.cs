/*
 * Holds a resolve level and exp set by SetResolveInfo, lazily cached intensify config tables, and
 * two groups of resolve filter settings. Intensify cost rows are expanded from level ranges into
 * one entry per level. Manual resolve filters keep jie and quality as bit masks saved by
 * SaveSetting, while auto-resolve keeps plain values saved by SaveAutoSetting; InitResolveSetting
 * loads both. NewFilterEquip reads the masks, so until InitResolveSetting or the setters fill
 * them, it matches nothing.
 */
using System;
using System.Collections.Generic;
using AOT;
using Proto;
using UnityEngine;
using Random = UnityEngine.Random;

namespace HotUpdate.Play
{


    /// <summary>
    /// One entry per intensify level: the two item ids from the cost row that covers that level,
    /// and that row's id.
    /// </summary>
    public class IntersifyCostData
    {
        public int costLevel;
        public int costItem1;
        public int costItem2;
        public int cfgId;
    }
    public class EquipResolveData : DataSingleton<EquipResolveData>
    {
        public int Level { get; private set; }
        public int Exp { get; private set; }
        public ItemEntity EquipInrensifyJumpItem { get; set; }
        private Dictionary<int, IntersifyCostData> intersifyCostDic = new Dictionary<int, IntersifyCostData>();
        private List<IntensifyRaceAttrRateDB> IntensifyRaceAttrRateDBCfgs = new List<IntensifyRaceAttrRateDB>();
        private List<IntensifyEquipLevelRateDB> IntensifyEquipLevelRateDbCfgs = new List<IntensifyEquipLevelRateDB>();
        private List<IntensifyLevelAttrRateDB> IntensifyLevelAttrRateDbCfgs = new List<IntensifyLevelAttrRateDB>();

        private bool settingChanged;
        private int resolveJie;
        private int resolveQua;
        private bool autoSettingChanged;
        public int autoResolveJie;
        public int autoResolveQua;
        public int autoResolveToggle;
        
        /// <summary>
        /// section is an inclusive range written "a=b". For example, "1=10" creates ten entries,
        /// for levels 1 to 10, all sharing the row's items. Where ranges overlap, the row
        /// enumerated later overwrites the earlier entries.
        /// </summary>
        private void LoadCostCfg()
        {
            if (intersifyCostDic.Count > 0)
            {
                return;
            }
            IntersifyCostData data;
            var eDict = DB.GetAll<IntensifyCostDB>();
            foreach (var item in eDict)
            {
                var costCfg = item.Value;
                var section = costCfg.section.ToIntList('=');
                for (var j = section[0]; j <= section[1]; j++)
                {
                    data = new IntersifyCostData();
                    data.costLevel = j;
                    data.costItem1 = costCfg.itemId1;
                    data.costItem2 = costCfg.itemId2;
                    data.cfgId = costCfg.id;
                    intersifyCostDic[j] = data;
                }
            }
        }

        public IntersifyCostData GetIntersifyCostCfgData(int level)
        {
            if (intersifyCostDic == null || intersifyCostDic.Count == 0)
            {
                LoadCostCfg();
            }

            // Returns null for a level that no cost row's range covers.
            if (intersifyCostDic.TryGetValue(level, out var intersifyCost))
            {
                return intersifyCost;
            }

            return null;
        }
        
        /// <summary>
        /// Filled from DB on the first call and returned live afterwards. If the table is empty, it
        /// is queried again on each call. The two getters below follow the same pattern.
        /// </summary>
        public List<IntensifyRaceAttrRateDB> GetIntensifyRaceAttrRateDBCfgs()
        {
            if (IntensifyRaceAttrRateDBCfgs.Count <= 0)
            {
                var eDict = DB.GetAll<IntensifyRaceAttrRateDB>();
                foreach (var item in eDict)
                    IntensifyRaceAttrRateDBCfgs.Add(item.Value);
            }
            return IntensifyRaceAttrRateDBCfgs;
        }

        public List<IntensifyEquipLevelRateDB> GetIntensifyEquipLevelRateDbCfgs()
        {
            if (IntensifyEquipLevelRateDbCfgs.Count <= 0)
            {
                var eDict = DB.GetAll<IntensifyEquipLevelRateDB>();
                foreach (var item in eDict)
                    IntensifyEquipLevelRateDbCfgs.Add(item.Value);
            }
            return IntensifyEquipLevelRateDbCfgs;
        }

        public List<IntensifyLevelAttrRateDB> GetIntensifyLevelAttrRateDbCfgs()
        {
            if (IntensifyLevelAttrRateDbCfgs.Count <= 0)
            {
                var eDict = DB.GetAll<IntensifyLevelAttrRateDB>();
                foreach (var item in eDict)
                    IntensifyLevelAttrRateDbCfgs.Add(item.Value);
            }
            return IntensifyLevelAttrRateDbCfgs;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Clean()
        {
            base.Clean();
            EquipInrensifyJumpItem = null;
            Level = Exp = 0;
        }

        private void ItemChange(object item)
        {
        }

        /// <summary>
        /// Returns the highest EquipJieDB id whose needLevel passes RoleUtils.LeaderLevel, or 0
        /// when none passes.
        /// </summary>
        private int GetMaxEquipJie()
        {
            var cfgDict = DB.GetAll<EquipJieDB>();

            int maxId = 0;
            EquipJieDB equipJieCfg;
            foreach (var item in cfgDict)
            {
                equipJieCfg = item.Value;
                if (RoleUtils.LeaderLevel(equipJieCfg.needLevel) && equipJieCfg.id > maxId)
                {
                    maxId = equipJieCfg.id;
                }
            }

            return maxId;
        }

        /// <summary>
        /// The auto setting stores a single jie from 1 to 25 as a plain number, not as a bit mask.
        /// </summary>
        public void SetAutoResolveJie(int jie)
        {
            if (jie < 1 || jie > 25)
            {
                AOT.LogUtil.LogError("指定品阶错误；品阶值为1~25");
                return;
            }

            autoResolveJie = jie;
            autoSettingChanged = true;
        }

        public void SetAutoResolveQua(int quality)
        {
            if (quality < 0 || quality > 5)
            {
                AOT.LogUtil.LogError("指定品质错误；品质值为0~5");
                return;
            }

            autoResolveQua = quality;
            autoSettingChanged = true;
        }

        /// <summary>
        /// Stored as 1 or 0 because SettingData keeps ints.
        /// </summary>
        public void SetAutoToggle(bool toggle)
        {
            autoSettingChanged = true;
            if (toggle)
            {
                autoResolveToggle = 1;
            }
            else
            {
                autoResolveToggle = 0;
            }
        }
        /// <summary>
        /// Shows the success tip and then persists all three auto values, but only if a setter ran
        /// since the last save.
        /// </summary>
        public void SaveAutoSetting()
        {
            if (autoSettingChanged)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("设置成功"));

                autoSettingChanged = false;
                var data = ManagedSingleton<SettingData>.Ins;
                data.Set(SettingType.EquipAutoResolveJie, autoResolveJie);
                data.Set(SettingType.EquipAutoResolveQua, autoResolveQua);
                data.Set(SettingType.EquipAutoResolveToggle, autoResolveToggle);
                data.SaveSetting();
            }
        }

        /// <summary>
        /// ORs bits 0 to max-1 into resolveJie. For example, max 4 adds 0b1111 (15). Because max is
        /// raised to at least 1, bit 0 is always set, and existing bits are never cleared.
        /// </summary>
        private void OnLevelUp()
        {
            int max = GetMaxEquipJie();
            if (max <= 0)
            {
                max =1;
            }
            for (int i = 1; i <= max; i++)
            {
                resolveJie |= (1 << (i - 1));
            }
        }

        /// <summary>
        /// Applies these defaults: auto jie becomes 1 if the stored value is 0 or less, and auto
        /// quality is raised to 0 if negative. The resolve jie mask is filled by OnLevelUp if the
        /// stored value is 0 or less, and the resolve quality mask becomes 15 (bits 0 to 3) if the
        /// stored value is 0 or less.
        /// </summary>
        public void InitResolveSetting()
        {
            autoResolveJie = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.EquipAutoResolveJie);
            if (autoResolveJie <= 0)
            {
                autoResolveJie = 1;
            }
            autoResolveQua = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.EquipAutoResolveQua);
            if (autoResolveQua < 0)
            {
                autoResolveQua = 0;
            }
            autoResolveToggle = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.EquipAutoResolveToggle);

            resolveJie = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.EquipResolveJie);
            resolveQua = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.EquipResolveQua);
            /* 记录32位 */
            if (resolveJie <= 0)
            {
                OnLevelUp();
            }
            if (resolveQua <= 0)
            {
                resolveQua = 15;
            }
        }

        public bool IsResolveJie(int jie)
        {
            if (jie < 1 || jie > 32)
            {
                AOT.LogUtil.LogError("指定品阶错误；品阶值为1~32");
                return false;
            }

            return (resolveJie >> (jie - 1) & 1) > 0;
        }

        public void SetResolveJie(int jie, bool resolve)
        {
            if (jie < 1 || jie > 32)
            {
                AOT.LogUtil.LogError("指定品阶错误；品阶值为1~32");
                return;
            }

            if (resolve)
            {
                resolveJie |= (1 << (jie - 1));
            }
            else
            {
                resolveJie &= ~(1 << (jie - 1));
            }

            settingChanged = true;
        }

        /// <summary>
        /// Quality q maps to bit q with no offset, unlike jie. There is no range check here.
        /// </summary>
        public bool IsResolveQua(int qua)
        {
            return (resolveQua >> qua & 1) > 0;
        }

        public void SetResolveQua(int qua, bool resolve)
        {
            if (qua < 0 || qua >= 16)
            {
                AOT.LogUtil.LogError("指定的品质错误，品质值为0~15");
                return;
            }
            if (resolve)
            {
                resolveQua |= (1 << qua);
            }
            else
            {
                resolveQua &= ~(1 << qua);
            }

            settingChanged = true;
        }

        public void SaveSetting()
        {
            if (settingChanged)
            {
                settingChanged = false;
                var data = ManagedSingleton<SettingData>.Ins;
                data.Set(SettingType.EquipResolveJie, resolveJie);
                data.Set(SettingType.EquipResolveQua, resolveQua);
                data.SaveSetting();
            }
        }

        /// <summary>
        /// Keeps a bag equipment item if its jie and quality bits are set in the masks. An item
        /// usable by the player's race (heroRace 0 or a match) is skipped first when nothing is
        /// worn at its type or when its BasicPower is higher than the worn item's; equal power
        /// still qualifies. Items for other races go straight to the mask test. An item without
        /// AwakenEquipDB config is logged as an error and left out.
        /// </summary>
        public List<ItemEntity> NewFilterEquip()
        {
            var equips = ManagedSingleton<BagData>.Ins.GetBagTypeData(ItemType.Equip);
            List<ItemEntity> result = new List<ItemEntity>();

            ItemEntity item;
            ItemEntity wearItem;
            AwakenEquipDB awakenEquipDB;

            var race = GlobalModule.SelfData.race;
            for (int i = 0, max = equips.Count; i < max; i++)
            {
                item = equips[i];
                awakenEquipDB = item.itemBaseDB as AwakenEquipDB;
                if (awakenEquipDB != null)
                {
                    if (awakenEquipDB.heroRace == 0 || awakenEquipDB.heroRace == race)
                    {
                        wearItem = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(awakenEquipDB.type);
                        if (wearItem == null || item.BasicPower > wearItem.BasicPower)
                        {
                            continue;
                        }
                    }

                    if (IsResolveJie(awakenEquipDB.jieLevel) && IsResolveQua(item.itemBaseDB.quality))
                    {
                        result.Add(item);
                    }
                }
                else
                {
                    AOT.LogUtil.LogError(string.Format("不是装备的配成了装备类型或者页签{0}", item.itemId));
                }
            }

            return result;
        }
        public void SetResolveInfo(int level, int exp)
        {
            Exp = exp;
            Level = level;
        }
    }
}
