/*
 * Holds the equipment resolve filters and a few cached config tables. Tier (jie) and quality
 * choices are bitmasks: bit jie-1 of resolveJie covers tiers 1 to 32, and bit q of resolveQua
 * covers qualities 0 to 15. A separate set of auto-resolve fields holds single numbers instead.
 * InitResolveSetting loads both sets from SettingData and fills in defaults; the Set methods
 * change them in memory and raise a changed flag, and SaveSetting or SaveAutoSetting writes them
 * back only when that flag is set. NewFilterEquip applies the masks to bag equipment.
 */
using System;
using System.Collections.Generic;
using AOT;
using Google.Protobuf.Collections;
using HotUpdate.Event;
using Proto;

namespace HotUpdate.Play {
    public class StoneResolveData : DataSingleton<StoneResolveData>
    {
        private Dictionary<int, IntersifyCostData> intersifyCostDic = new Dictionary<int, IntersifyCostData>();

        /// <summary>
        /// Set only through SetResolveInfo and reset to 0 by Clean.
        /// </summary>
        public int Level { get; private set; }
        public int Exp { get; private set; }
        public ItemEntity EquipInrensifyJumpItem { get; set; }

        private List<ImmortalStoneRaceAttrRateDB> IntensifyRaceAttrRateDBCfgs = new List<ImmortalStoneRaceAttrRateDB>();
        private List<ImmortalStoneQuailtyPutOnLevelRateDB> IntensifyEquipLevelRateDbCfgs = new List<ImmortalStoneQuailtyPutOnLevelRateDB>();
        private List<ImmortalStoneLevelAttrRateDB> IntensifyLevelAttrRateDbCfgs = new List<ImmortalStoneLevelAttrRateDB>();
        
        private void LoadCostCfg()
        {
        }

        /// <summary>
        /// Loads the table on the first call and then returns the same list instance, not a copy;
        /// an empty table is scanned again on every call. The two getters below work the same way.
        /// </summary>
        public List<ImmortalStoneRaceAttrRateDB> GetIntensifyRaceAttrRateDBCfgs()
        {
            if (IntensifyRaceAttrRateDBCfgs.Count <= 0)
            {
                foreach (var item in DB.GetAll<ImmortalStoneRaceAttrRateDB>())
                {
                    IntensifyRaceAttrRateDBCfgs.Add(item.Value);
                }
            }
            return IntensifyRaceAttrRateDBCfgs;
        }
        
        public List<ImmortalStoneQuailtyPutOnLevelRateDB> GetIntensifyEquipLevelRateDbCfgs()
        {
            if (IntensifyEquipLevelRateDbCfgs.Count <= 0)
            {
                foreach (var item in DB.GetAll<ImmortalStoneQuailtyPutOnLevelRateDB>())
                {
                    IntensifyEquipLevelRateDbCfgs.Add(item.Value);
                }
            }
            return IntensifyEquipLevelRateDbCfgs;
        }
        
        public List<ImmortalStoneLevelAttrRateDB> GetIntensifyLevelAttrRateDbCfgs()
        {
            if (IntensifyLevelAttrRateDbCfgs.Count <= 0)
            {
                foreach (var item in DB.GetAll<ImmortalStoneLevelAttrRateDB>())
                {
                    IntensifyLevelAttrRateDbCfgs.Add(item.Value);
                }
            }
            return IntensifyLevelAttrRateDbCfgs;
        }
        
        public override void Initialize()
        {
            base.Initialize();
            LoadCostCfg();
        }

        /// <summary>
        /// Masks, auto settings and cached tables are kept; only the jump item, Level and Exp are
        /// reset.
        /// </summary>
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
        /// 获取玩家可以佩戴的最大品阶
        /// </summary>
        private int GetMaxEquipJie()
        {
            var dic = DB.GetAll<EquipJieDB>();
            // Ends as the highest EquipJieDB id whose needLevel passes LeaderMeridianLevel, or 0
            // when none passes.
            int maxEquipJieId = 0;
            foreach (var keyValuePair in dic)
            {
                var db = keyValuePair.Value;
                if (RoleUtils.LeaderMeridianLevel(db.needLevel) && db.id > maxEquipJieId)
                {
                    maxEquipJieId = db.id;
                }
            }

            return maxEquipJieId;
        }

        public void SetAutoResolveJie(int jie)
        {
            // Out-of-range values are logged and leave the setting unchanged. The auto tier is a
            // single value from 1 to 25, not a mask.
            if (jie < 1 || jie > 25)
            {
                LogUtil.LogError("指定品阶错误；品阶值为1~25");
                return;
            }

            autoResolveJie = jie;
            autoSettingChanged = true;
        }

        public void SetAutoResolveQua(int quality)
        {
            // Auto quality is a single value from 0 to 5.
            if (quality < 0 || quality > 5)
            {
                LogUtil.LogError("指定品质错误；品质值为0~5");
                return;
            }

            autoResolveQua = quality;
            autoSettingChanged = true;
        }

        public void SetAutoToggle(bool toggle)
        {
            // Marks a change even when the toggle already had this value, so the next
            // SaveAutoSetting still writes.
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
        /// Clears the changed flag, shows a tip and writes the auto values to SettingData.
        /// </summary>
        public void SaveAutoSetting()
        {
            // With no pending change, nothing is written and no tip is shown.
            if (!autoSettingChanged)
            {
                return;
            }

            TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("设置成功"));

            autoSettingChanged = false;
            ManagedSingleton<SettingData>.Ins.Set(SettingType.EquipAutoResolveJie, autoResolveJie);
            ManagedSingleton<SettingData>.Ins.Set(SettingType.EquipAutoResolveQua, autoResolveQua);
            ManagedSingleton<SettingData>.Ins.Set(SettingType.EquipAutoResolveToggle, autoResolveToggle);
            ManagedSingleton<SettingData>.Ins.SaveSetting();
        }

        /// <summary>
        /// Raised by SetResolveJie and SetResolveQua and cleared by SaveSetting; the auto fields
        /// use autoSettingChanged instead.
        /// </summary>
        private bool settingChanged;
        /// <summary>
        /// Bit i-1 set means tier i is selected for resolving.
        /// </summary>
        private int resolveJie;
        /// <summary>
        /// Bit q set means quality q is selected for resolving.
        /// </summary>
        private int resolveQua;
        private bool autoSettingChanged;
        //可分解品阶
        public int autoResolveJie;
        //可分解品质
        public int autoResolveQua;
        //是否可自动分解
        public int autoResolveToggle;

        private void OnLevelUp()
        {
            // Adds every tier up to the highest wearable one, and at least tier 1, to the mask: a
            // maximum of 3 ORs in bits 0 to 2, giving 7. Bits are only added here, never cleared.
            var maxJie = GetMaxEquipJie();
            if (maxJie <= 0)
            {
                maxJie = 1;
            }

            for (int i = 1; i <= maxJie; i++)
            {
                // 0  b0000 0001
                resolveJie |= 1 << (i - 1);
            }
        }

        public void InitResolveSetting()
        {
            // A stored tier of 0 or less falls back to 1, and a negative quality falls back to 0.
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
            // An unset tier mask defaults to all wearable tiers; an unset quality mask becomes 15,
            // which selects qualities 0 to 3.
            if (resolveJie <= 0)
            {
                OnLevelUp();
            }

            if (resolveQua <= 0)
            {
                resolveQua = 15;
            }
        }

        /// <summary>
        /// Example: with resolveJie 5 (binary 101), tiers 1 and 3 read true and tier 2 reads false.
        /// </summary>
        public bool IsResolveJie(int jie)
        {
            if (jie < 1 || jie > 32)
            {
                LogUtil.LogError("指定品阶错误；品阶值为1~32");
                return false;
            }

            // 0  b0000 0000
            return ((resolveJie >> (jie - 1)) & 1) > 0;
        }

        public void SetResolveJie(int jie, bool resolve)
        {
            if (jie < 1 || jie > 32)
            {
                LogUtil.LogError("指定品阶错误；品阶值为1~32");
                return;
            }

            if (resolve)
            {
                // 0  b0000 0001 
                resolveJie |= 1 << (jie - 1);
            }
            else
            {
                // resolveJie = 0  b0000 0101
                // resolve = 1
                // result = resolveJie & ~(1 << resolve); 0  b0000 0001
                resolveJie &= ~(1 << (jie - 1));
            }

            // The new mask persists only once SaveSetting runs.
            settingChanged = true;
        }

        /// <summary>
        /// Example: with the default mask 15, qualities 0 to 3 read true and quality 4 reads false.
        /// </summary>
        public bool IsResolveQua(int qua)
        {
            // 0  b0000 0000
            return ((resolveQua >> qua) & 1) > 0;
        }

        public void SetResolveQua(int qua, bool resolve)
        {
            // Accepts 0 to 15, the same bits that IsResolveQua reads.
            if (qua < 0 || qua >= 16)
            {
                LogUtil.LogError("指定的品质错误，品质值为0~15");
                return;
            }

            if (resolve)
            {
                // 0  b0000 0001
                resolveQua |= 1 << qua;
            }
            else
            {
                // resolveJie = 0  b0000 0011
                // resolve = 1
                // result = resolveJie & ~(1 << resolve); 0  b0000 0001
                resolveQua &= ~(1 << qua);
            }

            settingChanged = true;
        }

        public void SaveSetting()
        {
            // Both masks are written together, and SettingData.SaveSetting then persists them.
            if (settingChanged)
            {
                settingChanged = false;
                ManagedSingleton<SettingData>.Ins.Set(SettingType.EquipResolveJie, resolveJie);
                ManagedSingleton<SettingData>.Ins.Set(SettingType.EquipResolveQua, resolveQua);
                ManagedSingleton<SettingData>.Ins.SaveSetting();
            }
        }

        /// <summary>
        /// Collects bag equipment to offer for resolving. Items for another race go straight to the
        /// tier and quality check. Items the player can wear are checked against the worn item
        /// first, so only items no stronger than what is worn remain.
        /// </summary>
        public List<ItemEntity> NewFilterEquip()
        {
            var all = ManagedSingleton<BagData>.Ins.GetBagTypeData(ItemType.Equip);
            var list = new List<ItemEntity>();
            var len = all.Count;

            ItemEntity item, curEquip;
            AwakenEquipDB tmpItemBaseDB;
            int playerRace = GlobalModule.SelfData.race;
            for (int i = 0; i < len; ++i)
            {
                // Entries whose base config is not AwakenEquipDB are logged and skipped before the
                // cast.
                item = all[i];
                //判断装备基础表数据，不匹配报错
                if (item.itemBaseDB is AwakenEquipDB != true)
                {
                    LogUtil.LogError($"不是装备的配成了装备类型或者页签{item.itemId}");
                    continue;
                }

                tmpItemBaseDB = (AwakenEquipDB)item.itemBaseDB;
                // heroRace 0 is treated the same as the player's own race.
                if (tmpItemBaseDB.heroRace == 0 || tmpItemBaseDB.heroRace == playerRace)
                {
                    //今天是否装备中的装备，并且等级高于对应装备栏位下的装备，不符合跳出
                    curEquip = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(tmpItemBaseDB.type);
                    // An empty slot or a stronger item keeps the item out of the list; equal
                    // BasicPower passes on to the mask filter.
                    if (curEquip == null || item.BasicPower > curEquip.BasicPower)
                    {
                        continue;
                    }
                }

                //判断品阶品质筛选
                if (IsResolveJie(tmpItemBaseDB.jieLevel) && IsResolveQua(item.itemBaseDB.quality))
                    list.Add(item);
            }

            return list;
        }

        public void SetResolveInfo(int level, int exp)
        {
            Exp = exp;
            Level = level;
        }
    }
}
