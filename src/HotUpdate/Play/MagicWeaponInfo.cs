/*
 * Holds one player's magic weapon: its active flag, its star, resonance and sublimation levels
 * with their maxima, and the static table rows for each current and next level. UpdateDB must run
 * once Db and the levels are set or change, because the upgrade checks and attribute methods read
 * those rows. The upgrade and compose checks compare BagData counts against next-level costs, and
 * IsHD combines them. GetBasicAttr and GetPassiveAttr sum the current attribute totals. The string
 * and offset methods compare those totals with next-level rows to show the gain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HotUpdate.Play;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// 玩家光神器信息
    /// </summary>
    public class MagicWeaponInfo
    {
        public int Id { get; set; } //光神器Id
        public bool IsActive { get; set; } //是否已激活
        public long HDId { get; set; }
        /// <summary>
        /// When active, this is true if any of the star, resonance or sublimation upgrades is
        /// affordable now. When inactive, it is true if the item can be composed. Each read
        /// re-queries bag counts.
        /// </summary>
        public bool IsHD
        {
            get
            {
                if (IsActive)
                {
                    if (IsStarUpgrade || IsResonanceUpgrade || IsSublimationUpgrade)
                    {
                        return true;
                    }

                    return false;
                }
                else
                {
                    return IsCanComposeItem;
                }
            }
        }

        /// <summary>
        /// Needs StarLevel below MAX_StarLevel, at least NextStarDB.fragmentCount of Db.costItemId
        /// in the bag, and every COST_item entry covered; the loop stops at the first short item.
        /// NextStarDB is read whenever StarLevel is below the max, so UpdateDB must have filled it.
        /// </summary>
        public bool IsStarUpgrade
        {
            get
            {
                if (StarLevel < MAX_StarLevel && ManagedSingleton<BagData>.Ins.GetBagItemCount(Db.costItemId) >= NextStarDB.fragmentCount)
                {
                    Dictionary<int, int> costDic = GetCostItem(NextStarDB.COST_item);
                    bool isCan = true;
                    foreach (var item in costDic)
                    {
                        if (ManagedSingleton<BagData>.Ins.GetBagItemCount(item.Key) < item.Value)
                        {
                            isCan = false;
                            break;
                        }
                    }

                    return isCan;
                }

                return false;
            }
        }

        /// <summary>
        /// Checks only one cost, NextResonanceDB.costCount of its costItemId, and only while below
        /// MAX_ResonanceLevel.
        /// </summary>
        public bool IsResonanceUpgrade
        {
            get
            {
                if (ResonanceLevel < MAX_ResonanceLevel && ManagedSingleton<BagData>.Ins.GetBagItemCount(NextResonanceDB.costItemId) >= NextResonanceDB.costCount)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Sublimation opens only once StarLevel has reached MAX_StarLevel. Then every COST_item
        /// entry of the next sublimation row must be in the bag; an empty or null COST_item yields
        /// true.
        /// </summary>
        public bool IsSublimationUpgrade
        {
            get
            {
                if (StarLevel >= MAX_StarLevel && SublimationLevel < MAX_SublimationLevel)
                {
                    Dictionary<int, int> costDic = GetCostItem(NextSublimationDB.COST_item);
                    bool isCan = true;
                    foreach (var item in costDic)
                    {
                        if (ManagedSingleton<BagData>.Ins.GetBagItemCount(item.Key) < item.Value)
                        {
                            isCan = false;
                            break;
                        }
                    }

                    return isCan;
                }

                return false;
            }
        }

        /// <summary>
        /// Applies only to an inactive weapon, which needs at least Db.costCount of Db.costItemId
        /// in the bag.
        /// </summary>
        public bool IsCanComposeItem
        {
            get
            {
                if (!IsActive && ManagedSingleton<BagData>.Ins.GetBagItemCount(Db.costItemId) >= Db.costCount && !IsActive)
                {
                    return true;
                }

                return false;
            }
        }

        public int FetterGroup { get; set; } = -1;
        public int StarLevel { get; set; } //前端显示的光神器星级
        public int ResonanceLevel { get; set; } //共鸣等级
        public int SublimationLevel { get; set; } //升华等级
        public int MAX_StarLevel { get; set; } //最大星级
        public int MAX_ResonanceLevel { get; set; } //最大共鸣等级
        public int MAX_SublimationLevel { get; set; } //最大升华等级
        /// <summary>
        /// Must be set before UpdateDB, the upgrade checks or any attribute method, since all of
        /// them read it directly.
        /// </summary>
        public MagicWeaponDB Db { get; set; } //静态数据
        public MagicWeaponStarDB StarDB { get; set; }
        /// <summary>
        /// The Next* rows belong to the level above the current one and can be null at the top
        /// level. UpdateDB checks them for null, while the upgrade and preview code reads them only
        /// below the matching max.
        /// </summary>
        public MagicWeaponStarDB NextStarDB { get; set; }
        public MagicWeaponResonanceDB ResonanceDB { get; set; }
        public MagicWeaponResonanceDB NextResonanceDB { get; set; }
        public MagicWeaponSublimationDB SublimationDB { get; set; }
        public MagicWeaponSublimationDB NextSublimationDB { get; set; }

        public List<int> CostIdList { get; set; } = new List<int>();

        /// <summary>
        /// All three levels start at 0. Db, the level maxima and the table rows are left for the
        /// caller to fill before UpdateDB.
        /// </summary>
        public MagicWeaponInfo(int id)
        {
            Id = id;
            StarLevel = 0;
            ResonanceLevel = 0;
            SublimationLevel = 0;
        }

        /// <summary>
        /// Looks up the current and next row for each of the three tracks from MagicWeaponData by
        /// Id and level. Call it again after any level change, or the checks and previews keep
        /// using the old rows.
        /// </summary>
        public void UpdateDB()
        {
            StarDB = ManagedSingleton<MagicWeaponData>.Ins.GetStarDBByIDAndLevel(Id, StarLevel);
            NextStarDB = ManagedSingleton<MagicWeaponData>.Ins.GetStarDBByIDAndLevel(Id, StarLevel + 1);
            ResonanceDB = ManagedSingleton<MagicWeaponData>.Ins.GetResonanceDBByIDAndLevel(Id, ResonanceLevel);
            NextResonanceDB = ManagedSingleton<MagicWeaponData>.Ins.GetResonanceDBByIDAndLevel(Id, ResonanceLevel + 1);
            SublimationDB = ManagedSingleton<MagicWeaponData>.Ins.GetSublimationDBByIDAndLevel(Id, SublimationLevel);
            NextSublimationDB = ManagedSingleton<MagicWeaponData>.Ins.GetSublimationDBByIDAndLevel(Id, SublimationLevel + 1);
            
            //CostIdList
            CostIdList.Clear();
            CostIdList.Add(Db.magicWeaponItemID);
            CostIdList.Add(Db.costItemId);
            if (NextStarDB != null && NextStarDB.COST_item != null)
            {
                foreach (int itemId in GetCostItem(NextStarDB.COST_item).Keys)
                {
                    if (!CostIdList.Contains(itemId)) CostIdList.Add(itemId);
                }
            }
            if (NextResonanceDB != null)
            {
                if (!CostIdList.Contains(NextResonanceDB.costItemId)) CostIdList.Add(NextResonanceDB.costItemId);
                if (!CostIdList.Contains(NextResonanceDB.composeItemId)) CostIdList.Add(NextResonanceDB.composeItemId);
            }
            if (NextSublimationDB != null && NextSublimationDB.COST_item != null)
            {
                foreach (int itemId in GetCostItem(NextSublimationDB.COST_item).Keys)
                {
                    if (!CostIdList.Contains(itemId)) CostIdList.Add(itemId);
                }
            }
        }

        /// <summary>
        /// Each non-empty entry becomes, via ToIntArr('='), an array whose [0] is an item id and
        /// [1] a count, and counts are summed per id. Entries read as [1001, 5], [1002, 3] and
        /// [1001, 2] give {1001: 7, 1002: 3}. A null array gives an empty map.
        /// </summary>
        public Dictionary<int, int> GetCostItem(string[] costItem)
        {
            Dictionary<int, int> costDic = new Dictionary<int, int>();
            if (costItem != null)
            {
                foreach (var item in costItem)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        int[] arr = item.ToIntArr('=');
                        if(!costDic.ContainsKey(arr[0])) costDic.Add(arr[0],0);
                        costDic[arr[0]] += arr[1];
                    }
                }
            }
            return costDic;
        }
        
        /// <summary>
        /// Sums cloned table values by attribute id. The Db base row is always included; if active,
        /// the current star row is added when StarLevel ≥ 1 and the current sublimation row when
        /// SublimationLevel ≥ 1. The preview methods treat this sum as the current total.
        /// </summary>
        public Dictionary<int, BigInt> GetBasicAttr()
        {
            Dictionary<int, BigInt> attr = new Dictionary<int, BigInt>();
            if (Db.ATTR_AttributeStruct != null)
            {
                foreach (var item in Db.ATTR_AttributeStruct)
                {
                    if (!attr.ContainsKey(item.Key)) attr.Add(item.Key, item.Value.Clone());
                    else attr[item.Key] += item.Value.Clone();
                }
            }
            // An inactive weapon shows only its base attributes.
            if (!IsActive) return attr;
            // At level 0 no star row is added. For example, a base value of 100 plus a current
            // star row of 50 gives 150, and a sublimation row of 20 at level 1 makes it 170.
            if (StarLevel >= 1)
            {
                if (StarDB.ATTR_AttributeStruct != null)
                {
                    foreach (var item in StarDB.ATTR_AttributeStruct)
                    {
                        if (!attr.ContainsKey(item.Key)) attr.Add(item.Key, item.Value.Clone());
                        else attr[item.Key] += item.Value.Clone();
                    }
                }
            }
            if (SublimationLevel >= 1)
            {
                if (SublimationDB.ATTR_AttributeStruct != null)
                {
                    foreach (var item in SublimationDB.ATTR_AttributeStruct)
                    {
                        if (!attr.ContainsKey(item.Key)) attr.Add(item.Key, item.Value.Clone());
                        else attr[item.Key] += item.Value.Clone();
                    }
                }
            }
            return attr;
        }
        
        /// <summary>
        /// Starts from the passive effect named by Db.passiveEffectId and merges its ATTR and
        /// PET_ATTR maps into one result keyed by attribute id, so a key present in both is summed.
        /// </summary>
        public Dictionary<int, BigInt> GetPassiveAttr()
        {
            Dictionary<int, BigInt> attr = new Dictionary<int, BigInt>();
            PassiveEffectDB PassiveEffectDB = DB.Get<PassiveEffectDB>(Db.passiveEffectId);
            if (PassiveEffectDB.ATTR_AttributeStruct != null)
            {
                foreach (var item in PassiveEffectDB.ATTR_AttributeStruct)
                {
                    if (!attr.ContainsKey(item.Key)) attr.Add(item.Key, item.Value.Clone());
                    else attr[item.Key] += item.Value.Clone();
                }
            }
            if (PassiveEffectDB.PET_ATTR_AttributeStruct != null)
            {
                foreach (var item in PassiveEffectDB.PET_ATTR_AttributeStruct)
                {
                    if (!attr.ContainsKey(item.Key)) attr.Add(item.Key, item.Value.Clone());
                    else attr[item.Key] += item.Value.Clone();
                }
            }
            // Resonance bonuses need the weapon to be active with ResonanceLevel ≥ 1; otherwise
            // only the base passive effect counts.
            if (!IsActive) return attr;
            if (ResonanceLevel >= 1)
            {
                PassiveEffectDB effect = DB.Get<PassiveEffectDB>(ResonanceDB.passiveEffectId);
                if (effect != null)
                {
                    if (effect.ATTR_AttributeStruct != null)
                    {
                        foreach (var item in effect.ATTR_AttributeStruct)
                        {
                            if (!attr.ContainsKey(item.Key)) attr.Add(item.Key, item.Value.Clone());
                            else attr[item.Key] += item.Value.Clone();
                        }
                    }
                    if (effect.PET_ATTR_AttributeStruct != null)
                    {
                        foreach (var item in effect.PET_ATTR_AttributeStruct)
                        {
                            if (!attr.ContainsKey(item.Key)) attr.Add(item.Key, item.Value.Clone());
                            else attr[item.Key] += item.Value.Clone();
                        }
                    }
                }
                // After the resonance level's passive effect, which is skipped if its row is not
                // found, the resonance row's own ATTR values are added on top.
                if (ResonanceDB.ATTR_AttributeStruct != null)
                {
                    foreach (var item in ResonanceDB.ATTR_AttributeStruct)
                    {
                        if (attr.ContainsKey(item.Key))
                        {
                            attr[item.Key] += item.Value.Clone();
                        }
                        else
                        {
                            attr.Add(item.Key, item.Value.Clone());
                        }
                    }
                }
            }

            return attr;
        }

        /// <summary>
        /// 获取基础属性
        /// </summary>
        /// <param name="type">
        /// 类型:0.当前值1.下级值
        /// </param>
        /// <returns></returns>
        public List<string> GetBasicAttrString(int type)
        {
            // Builds one "name+value" line per attribute from GetBasicAttr. With type 1 on an
            // active weapon, it appends a green (+gain) for the next star level while stars are
            // below max, or for the next sublimation level once stars are maxed. When both are
            // maxed, or for any other type, only current lines are returned.
            Dictionary<int, string> attrs = new Dictionary<int, string>();
            Dictionary<int, BigInt> attrsOne = GetBasicAttr();
            foreach (var item in attrsOne)
            {
                attrs.Add(item.Key, AttrUtils.GetAttrName(item.Key) + "+" + AttrUtils.GetAttrValueStr(item.Key, item.Value, false));
            }

            // An inactive weapon gets no preview at all, whatever the type.
            if (!IsActive)
            {
                return attrs.Values.ToList();
            }
            if (type == 1)
            {
                if (StarLevel < MAX_StarLevel)
                {
                    if (NextStarDB.ATTR_AttributeStruct != null)
                    {
                        foreach (var item in NextStarDB.ATTR_AttributeStruct)
                        {
                            if (attrs.ContainsKey(item.Key))
                            {
                                // gain = next star value − current total + base. With base 100 and
                                // current star 50 (total 150), a next star row of 80 gives 80 −
                                // 150 + 100 = 30. At StarLevel 0 with no sublimation, the total is
                                // just the base, so the gain equals the full next star value.
                                BigInt offset = item.Value - attrsOne[item.Key];
                                if (Db.ATTR_AttributeStruct != null && Db.ATTR_AttributeStruct.ContainsKey(item.Key)) offset += Db.ATTR_AttributeStruct[item.Key];
                                attrs[item.Key] += "<color=#39b21d>（+" + AttrUtils.GetAttrValueStr(item.Key, offset, false) + "）</color>";
                            }
                            else
                            {
                                // An attribute the weapon lacks now becomes a whole new green line
                                // with its name and full next-level value.
                                attrs.Add(item.Key, "<color=#39b21d>（+" + AttrUtils.GetAttrName(item.Key) + "+" + AttrUtils.GetAttrValueStr(item.Key, item.Value, false) + "）</color>");
                            }
                        }
                    }
                }
                // This branch and the star branch exclude each other through StarLevel, so at most
                // one preview is appended.
                if (StarLevel >= MAX_StarLevel && SublimationLevel < MAX_SublimationLevel)
                {
                    if (NextSublimationDB.ATTR_AttributeStruct != null)
                    {
                        foreach (var item in NextSublimationDB.ATTR_AttributeStruct)
                        {
                            if (attrs.ContainsKey(item.Key))
                            {
                                // For sublimation the current star row is also added back: gain =
                                // next sublimation − total + base + current star. With base 100,
                                // star 80 and sublimation 20 (total 200), a next sublimation row
                                // of 35 gives 35 − 200 + 100 + 80 = 15.
                                BigInt offset = item.Value - attrsOne[item.Key];
                                if (Db.ATTR_AttributeStruct.ContainsKey(item.Key)) offset += Db.ATTR_AttributeStruct[item.Key];
                                if(StarDB != null && StarDB.ATTR_AttributeStruct.ContainsKey(item.Key)) offset += StarDB.ATTR_AttributeStruct[item.Key];
                                attrs[item.Key] += "<color=#39b21d>（+" + AttrUtils.GetAttrValueStr(item.Key, offset, false) + "）</color>";
                            }
                            else
                            {
                                attrs.Add(item.Key, "<color=#39b21d>（+" + AttrUtils.GetAttrName(item.Key) + "+" + AttrUtils.GetAttrValueStr(item.Key, item.Value, false) + "）</color>");
                            }
                        }
                    }
                }
            }
            return attrs.Values.ToList();
        }
        
        /// <summary>
        /// 获取基础属性
        /// </summary>
        /// <param name="type">
        /// 类型:0.当前值1.下级值
        /// </param>
        /// <returns></returns>
        public Dictionary<int, BigInt> GetStarAttr(int type)
        {
            // Numeric form of the star and sublimation preview. Every current attribute id starts
            // at 0. With type 1 on an active weapon, each receives the same gain that
            // GetBasicAttrString shows, and attributes new at the next level hold their full
            // value. Type 0 or an inactive weapon gives all zeros.
            Dictionary<int, BigInt> attrs = new Dictionary<int, BigInt>();
            Dictionary<int, BigInt> attrsOne = GetBasicAttr();
            foreach (var item in attrsOne)
            {
                attrs.Add(item.Key, new BigInt(0));
            }
            if (!IsActive) return attrs;
            if (type == 1)
            {
                if (StarLevel < MAX_StarLevel)
                {
                    if (NextStarDB.ATTR_AttributeStruct != null)
                    {
                        foreach (var item in NextStarDB.ATTR_AttributeStruct)
                        {
                            if (attrs.ContainsKey(item.Key))
                            {
                                // Uses the same formula as the string preview, for example 80 −
                                // 150 + 100 = 30, and the result replaces the 0 placeholder.
                                BigInt value = item.Value - attrsOne[item.Key];
                                if (Db.ATTR_AttributeStruct != null && Db.ATTR_AttributeStruct.ContainsKey(item.Key)) value += Db.ATTR_AttributeStruct[item.Key].Clone();
                                attrs[item.Key] = value;
                            }
                            else
                            {
                                attrs.Add(item.Key, item.Value.Clone());
                            }
                        }
                    }
                }
                
                if (StarLevel >= MAX_StarLevel && SublimationLevel < MAX_SublimationLevel)
                {
                    if (NextSublimationDB.ATTR_AttributeStruct != null)
                    {
                        foreach (var item in NextSublimationDB.ATTR_AttributeStruct)
                        {
                            if (attrs.ContainsKey(item.Key))
                            {
                                BigInt value = item.Value - attrsOne[item.Key];
                                if (Db.ATTR_AttributeStruct.ContainsKey(item.Key)) value += Db.ATTR_AttributeStruct[item.Key].Clone();
                                if(StarDB != null && StarDB.ATTR_AttributeStruct.ContainsKey(item.Key)) value += StarDB.ATTR_AttributeStruct[item.Key].Clone();
                                attrs[item.Key] = value;
                            }
                            else
                            {
                                attrs.Add(item.Key, item.Value.Clone());
                            }
                        }
                    }
                }
            }
            return attrs;
        }

        /// <summary>
        /// 获取共鸣属性
        /// </summary>
        /// <param name="type">
        /// 类型:0.下级值 其他.当前值
        /// </param>
        /// <returns></returns>
        public List<string> GetPassiveAtrString(int type)
        {
            // Builds "name+value" lines from GetPassiveAttr. Unlike the basic preview, the gain
            // preview here is type 0. It appears only while the weapon is active and
            // ResonanceLevel is below MAX_ResonanceLevel; any other type returns just the current
            // lines.
            Dictionary<int, string> attrs = new Dictionary<int, string>();
            Dictionary<int, BigInt> attrsOne = GetPassiveAttr();
            foreach (var item in attrsOne)
            {
                attrs.Add(item.Key, AttrUtils.GetAttrName(item.Key) + "+" + AttrUtils.GetAttrValueStr(item.Key, item.Value, false));
            }
            if (!IsActive) return attrs.Values.ToList();
            if (type == 0)
            {
                if (ResonanceLevel < MAX_ResonanceLevel)
                {
                    PassiveEffectDB nextEffect = DB.Get<PassiveEffectDB>(NextResonanceDB.passiveEffectId);
                    // The base passive effect's values are added back into each gain, the way the
                    // Db base is in the star preview.
                    PassiveEffectDB PassiveEffectDB = DB.Get<PassiveEffectDB>(Db.passiveEffectId);
                    if (nextEffect != null)
                    {
                        if (nextEffect.ATTR_AttributeStruct != null)
                        {
                            foreach (var item in nextEffect.ATTR_AttributeStruct)
                            {
                                if (attrs.ContainsKey(item.Key))
                                {
                                    // gain = next effect value − current passive total + base
                                    // effect value. With a base effect of 10 and a current
                                    // resonance effect of 20 (total 30), a next effect of 35 gives
                                    // 35 − 30 + 10 = 15.
                                    BigInt offset = item.Value - attrsOne[item.Key];
                                    if (PassiveEffectDB.ATTR_AttributeStruct.ContainsKey(item.Key)) offset += PassiveEffectDB.ATTR_AttributeStruct[item.Key];
                                    attrs[item.Key] += "<color=#39b21d>（+" + AttrUtils.GetAttrValueStr(item.Key, offset, false) + "）</color>";
                                }
                                else
                                {
                                    attrs.Add(item.Key, "<color=#39b21d>（+" + AttrUtils.GetAttrName(item.Key) + "+" + AttrUtils.GetAttrValueStr(item.Key, item.Value, false) + "）</color>");
                                }
                            }
                        }
                        if (nextEffect.PET_ATTR_AttributeStruct != null)
                        {
                            foreach (var item in nextEffect.PET_ATTR_AttributeStruct)
                            {
                                if (attrs.ContainsKey(item.Key))
                                {
                                    BigInt offset = item.Value - attrsOne[item.Key];
                                    if (PassiveEffectDB.PET_ATTR_AttributeStruct.ContainsKey(item.Key)) offset += PassiveEffectDB.PET_ATTR_AttributeStruct[item.Key];
                                    attrs[item.Key] += "<color=#39b21d>（+" + AttrUtils.GetAttrValueStr(item.Key, offset, false) + "）</color>";
                                }
                                else
                                {
                                    attrs.Add(item.Key, "<color=#39b21d>（+" + AttrUtils.GetAttrName(item.Key) + "+" + AttrUtils.GetAttrValueStr(item.Key, item.Value, false) + "）</color>");
                                }
                            }
                        }
                    }
                    if (NextResonanceDB.ATTR_AttributeStruct != null)
                    {
                        foreach (var item in NextResonanceDB.ATTR_AttributeStruct)
                        {
                            if (attrs.ContainsKey(item.Key))
                            {
                                BigInt offset = item.Value - attrsOne[item.Key];
                                // A resonance row value is matched first against the base effect's
                                // ATTR map and then against its PET_ATTR map, so at most one base
                                // value is added back.
                                if (PassiveEffectDB.ATTR_AttributeStruct != null && PassiveEffectDB.ATTR_AttributeStruct.ContainsKey(item.Key))
                                {
                                    offset += PassiveEffectDB.ATTR_AttributeStruct[item.Key];
                                } else if (PassiveEffectDB.PET_ATTR_AttributeStruct != null && PassiveEffectDB.PET_ATTR_AttributeStruct.ContainsKey(item.Key))
                                {
                                    offset += PassiveEffectDB.PET_ATTR_AttributeStruct[item.Key];
                                }
                                // A key found in several sources (next effect ATTR, next effect
                                // PET_ATTR, resonance row ATTR) gets one green suffix per source
                                // appended to the same line.
                                attrs[item.Key] += "<color=#39b21d>（+" + AttrUtils.GetAttrValueStr(item.Key, offset, false) + "）</color>";
                            }
                            else
                            {
                                attrs.Add(item.Key, "<color=#39b21d>（+" + AttrUtils.GetAttrName(item.Key) + "+" + AttrUtils.GetAttrValueStr(item.Key, item.Value, false) + "）</color>");
                            }
                        }
                    }
                }
            }
            return attrs.Values.ToList();
        }

        /// <summary>
        /// 获取共鸣属性
        /// </summary>
        /// <param name="type">
        /// 类型:0.下级值 其他.当前值
        /// </param>
        /// <returns></returns>
        public Dictionary<int, BigInt> GetPassiveOffset(int type)
        {
            // Numeric form of the resonance preview. Ids from GetPassiveAttr start at 0 and, for
            // type 0 on an active weapon below max resonance, get the same gains as
            // GetPassiveAtrString. Ids new at the next level hold their full value.
            Dictionary<int, BigInt> attrs = new Dictionary<int, BigInt>();
            Dictionary<int, BigInt> attrsOne = GetPassiveAttr();
            foreach (var item in attrsOne)
            {
                attrs.Add(item.Key, new BigInt(0));
            }
            if (!IsActive) return attrs;
            if (type == 0)
            {
                if (ResonanceLevel < MAX_ResonanceLevel)
                {
                    PassiveEffectDB nextEffect = DB.Get<PassiveEffectDB>(NextResonanceDB.passiveEffectId);
                    PassiveEffectDB PassiveEffectDB = DB.Get<PassiveEffectDB>(Db.passiveEffectId);
                    if (nextEffect != null)
                    {
                        if (nextEffect.ATTR_AttributeStruct != null)
                        {
                            foreach (var item in nextEffect.ATTR_AttributeStruct)
                            {
                                if (attrs.ContainsKey(item.Key))
                                {
                                    BigInt offset = item.Value - attrsOne[item.Key];
                                    if (PassiveEffectDB.ATTR_AttributeStruct.ContainsKey(item.Key)) offset += PassiveEffectDB.ATTR_AttributeStruct[item.Key];
                                    attrs[item.Key] = offset.Clone();
                                }
                                else
                                {
                                    attrs.Add(item.Key, item.Value.Clone());
                                }
                            }
                        }
                        if (nextEffect.PET_ATTR_AttributeStruct != null)
                        {
                            foreach (var item in nextEffect.PET_ATTR_AttributeStruct)
                            {
                                if (attrs.ContainsKey(item.Key))
                                {
                                    BigInt offset = item.Value - attrsOne[item.Key];
                                    if (PassiveEffectDB.PET_ATTR_AttributeStruct.ContainsKey(item.Key)) offset += PassiveEffectDB.PET_ATTR_AttributeStruct[item.Key];
                                    attrs[item.Key] = offset.Clone();
                                }
                                else
                                {
                                    attrs.Add(item.Key, item.Value.Clone());
                                }
                            }
                        }
                    }
                    if (NextResonanceDB.ATTR_AttributeStruct != null)
                    {
                        foreach (var item in NextResonanceDB.ATTR_AttributeStruct)
                        {
                            if (attrs.ContainsKey(item.Key))
                            {
                                BigInt offset = item.Value - attrsOne[item.Key];
                                if (PassiveEffectDB.ATTR_AttributeStruct != null && PassiveEffectDB.ATTR_AttributeStruct.ContainsKey(item.Key))
                                {
                                    offset += PassiveEffectDB.ATTR_AttributeStruct[item.Key];
                                } else if (PassiveEffectDB.PET_ATTR_AttributeStruct != null && PassiveEffectDB.PET_ATTR_AttributeStruct.ContainsKey(item.Key))
                                {
                                    offset += PassiveEffectDB.PET_ATTR_AttributeStruct[item.Key];
                                }
                                // This assigns rather than adds, so a key appearing in more than
                                // one source keeps the value from the last source processed, the
                                // resonance row. The string version instead shows one suffix per
                                // source.
                                attrs[item.Key] = offset.Clone();
                            }
                            else
                            {
                                attrs.Add(item.Key, item.Value.Clone());
                            }
                        }
                    }
                }
            }
            return attrs;
        }
    }
}
