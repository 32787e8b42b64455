/*
 * Helpers that turn attribute data from config tables and protocol messages into values and
 * display text for equipment and stone intensify screens. Attribute names and value formats come
 * from AttrDescDB rows looked up by type id. Protocol attribute lists are summed per type, either
 * into a dictionary or into parallel key and value lists. The two ShowNewAttr overloads multiply
 * each base attribute of an item's type by coefficients from the level, quality, intensify-level
 * and race lookups further down. GetItemCost and GetSilverCost read the same resolve tables to
 * work out costs, and no state is kept between calls.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using AOT;
using HotUpdate.UI;
using Spine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 属性相关通用工具类
    /// </summary>
    public class AttrUtils
    {
        /// <summary>
        /// 通过实体动态获取属性序列（灵兽强化）
        /// </summary>
        /// <param name="intensify"></param>
        /// <param name="keys"></param>
        /// <returns></returns>
        public static List<int> GetPetAttrByDB(object intensify, ref List<string> keys)
        {
            // keys is cleared and then refilled in step with the returned list, so keys[i] names
            // the value at re[i]. When intensify is null, both lists come back empty.
            keys.Clear();
            List<int> re = new List<int>();
            if (intensify != null)
            {
                PropertyInfo proInfo;
                PropertyInfo[] proInfos = intensify.GetType().GetProperties();
                string key;
                for (int i = 0, len = proInfos.Length; i < len; i++)
                {
                    proInfo = proInfos[i];
                    // Only properties whose names start with PET_ATTR and are longer than that
                    // prefix are read. The key drops the first nine characters, which is the
                    // prefix plus one separator, so a property named PET_ATTR_atk yields the key
                    // atk.
                    if (proInfo.Name.Length > 8 && proInfo.Name.Substring(0, 8) == "PET_ATTR")
                    {
                        key = proInfo.Name.Remove(0, 9);
                        keys.Add(key);
                        // The property value is unboxed straight to int, so each matching property
                        // must hold an int.
                        re.Add((int)proInfo.GetValue(intensify));
                    }
                }
            }
            return re;
        }

        /// <summary>
        /// 获取属性名字
        /// </summary>
        /// <returns></returns>
        public static string GetAttrName(int type)
        {
            // Delegates to the config lookup, so an unknown type yields an empty string.
            return GetAttrNameByConfig(type);
        }

        /// <summary>
        /// 通过配置获取name
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetAttrNameByConfig(int type)
        {
            // A missing AttrDescDB row gives an empty name. Otherwise the row's desc key is passed
            // through the language table.
            AttrDescDB db = DB.Get<AttrDescDB>(type);
            if (db == null) return string.Empty;
            return Lang.Ins.DBGet(db.desc);
        }

        /// <summary>
        /// Scans every AttrDescDB row and returns the first row whose field equals key, or null
        /// when none does. It returns the matching row itself, not a display name.
        /// </summary>
        public static AttrDescDB GetAttrNameByKey(string key)
        {
            foreach (var desc in DB.GetAll<AttrDescDB>().Values)
            {
                if(desc.field == key) return desc;
            }
            return null;
        }

        /// <summary>
        /// 获取属性值 根据指定属性  
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetAttrValueStr(int type, long value, bool isBig = false)
        {
            // The AttrDescDB row picks the format: isPercent rows go through BigInt.ToPercent, and
            // other rows go through BigInt.ToString with the same trailing arguments. A type with
            // no row falls back to the raw digits with no formatting.
            AttrDescDB db = DB.Get<AttrDescDB>(type);
            if (db != null)
            {
                if (db.isPercent)
                {
                    // isBig only selects the ToPercent overload that takes an extra leading true
                    // argument.
                    if (isBig)
                    {
                        return BigInt.ToPercent(true, value, 0, 2, true); //注意：服务器暂直接存储万分比后的数值，而不是小数点
                    }

                    return BigInt.ToPercent(value, 0, 2, true); //注意：服务器暂直接存储万分比后的数值，而不是小数点
                }
                else
                {
                    return BigInt.ToString(value, 0, 2, true);
                }
            }

            return value.ToString();
        }

        public static string GetAttrValueStr(int type, BigInt value, bool isBigInt = false)
        {
            // This is the BigInt counterpart of the long overload. A null value is logged and
            // shown as "0".
            if (value == null)
            {
                LogUtil.LogError($"获取属性值错误：type={type}");
                return "0";
            }

            AttrDescDB db = DB.Get<AttrDescDB>(type);
            if (db != null)
            {
                if (db.isPercent)
                {
                    if (isBigInt)
                    {
                        return value.ToPercent(true, 2); //注意：服务器暂直接存储万分比后的数值，而不是小数点
                    }
                    return value.ToPercent(2); //注意：服务器暂直接存储万分比后的数值，而不是小数点
                }
                else
                {
                    return value.ToString(2, true);
                }
            }

            // A type with no AttrDescDB row is still formatted through ToString, but with its
            // second argument false instead of true.
            return value.ToString(2, false);
        }

        /// <summary>
        /// 数据库字段必须与协议中完全一致
        /// </summary>
        /// <param name="proto"></param>
        /// <returns></returns>
        public static Dictionary<int, BigInt> GetAttrByProto(Proto.AttrsProto proto)
        {
            // Type and Value are read as parallel lists, so Value needs at least as many entries
            // as Type. Entries are summed per type, so a repeated type yields one key holding the
            // total: Type [1,2,1] with Value [10,5,3] gives {1:13, 2:5}.
            var result = new Dictionary<int, BigInt>();
            for (int i = 0; i < proto.Type.Count; i++)
            {
                if (!result.ContainsKey(proto.Type[i]))
                {
                    result.Add(proto.Type[i], new BigInt(proto.Value[i]));
                }
                else
                {
                    result[proto.Type[i]] += new BigInt(proto.Value[i]);
                }
            }

            return result;
        }

        public static List<BigInt> GetAttrByProto(Proto.AttrsProto proto, ref List<int> keys)
        {
            // List variant that keeps first-seen order, with keys and the returned list kept
            // parallel. A repeated type adds into the slot found by IndexOf, so the same
            // [1,2,1]/[10,5,3] input gives keys [1,2] and values [13,5].
            keys.Clear();
            List<BigInt> re = new List<BigInt>();
            for (int i = 0; i < proto.Type.Count; i++)
            {
                if (!keys.Contains(proto.Type[i]))
                {
                    keys.Add(proto.Type[i]);
                    re.Add(new BigInt(proto.Value[i]));
                }
                else
                {
                    int index = keys.IndexOf(proto.Type[i]);
                    re[index] += new BigInt(proto.Value[i]);
                }
            }
            
            return re;
        }

        /// <summary>
        /// 获取指定装备指定品质和强化等级的数据库数据
        /// </summary>
        /// <param name="qaulity"></param>
        /// <param name="intensifyLevel"></param>
        /// <returns></returns>
        public static IntensifyLevelAttrRateDB GetLevelAttrRateDb(int qaulity, int intensifyLevel)
        {
            // Looks first through all IntensifyLevelAttrRateDB rows, then through the list held by
            // EquipResolveData. The first row with the same level and jieLevel wins, and null
            // means neither source has one. The qaulity argument is compared with jieLevel, and
            // ShowNewAttr passes the equipment's jieLevel here.
            foreach (var lvrate in DB.GetAll<IntensifyLevelAttrRateDB>().Values)
            {
                if (lvrate.level == intensifyLevel && lvrate.jieLevel == qaulity) return lvrate;
            }

            List<IntensifyLevelAttrRateDB> cfgs = ManagedSingleton<EquipResolveData>.Ins.GetIntensifyLevelAttrRateDbCfgs();
            for (int i = 0, cnt = cfgs.Count; i < cnt; i++)
            {
                if (cfgs[i].level == intensifyLevel && cfgs[i].jieLevel == qaulity)return  cfgs[i];
            }

            return null;
        }


        /// <summary>
        /// 获取指定装备指定品质和强化等级的数据库数据
        /// </summary>
        /// <param name="qaulity"></param>
        /// <param name="intensifyLevel"></param>
        /// <returns></returns>
        public static ImmortalStoneLevelAttrRateDB GetStoneLevelAttrRateDb(int qaulity, int intensifyLevel)
        {
            // Same search over ImmortalStoneLevelAttrRateDB only, matching needLevel against the
            // first argument. There is no second source, so a miss returns null.
            foreach (var lvrate in DB.GetAll<ImmortalStoneLevelAttrRateDB>().Values)
            {
                if (lvrate.level == intensifyLevel && lvrate.needLevel == qaulity) return lvrate;
            }

            return null;
        }
        
        public static int AttrColorShow(int attrType, BigInt value, Dictionary<int, BigInt> rank)
        {
            // rank holds an attribute's range under two keys: attrType for the low end and
            // -attrType for the high end. If either key is missing, the result is 0.
            if (!rank.ContainsKey(attrType) || !rank.ContainsKey(-attrType))
            {
                return 0;
            }
            // per is the position of value within that range as a percentage, truncated to an int.
            // It is multiplied by 100 before the lookup, so low 100, high 300 and value 250 give
            // per 75 and pass 7500.
            int per = (int)((float)(value - rank[attrType]).ToLong() / (float)(rank[-attrType] - rank[attrType]).ToLong() * (float)100);
            return UIDataHelper.GetListValue(UIFields.GetAttrQualityValues().ToArray(), per * 100);
        }

        /// <summary>
        /// 显示装备四属性基础
        /// </summary>
        /// <param name="equipDb"></param>
        /// <param name="intensifyLevel"></param>
        /// <returns></returns>
        public static Dictionary<int, long> ShowNewAttr(AwakenEquipDB equipDb, int intensifyLevel)
        {
            // Returns an empty dictionary when the equipment is null or its type has no
            // IntensifyTypeBaseRateDB row.
            Dictionary<int, long> re = new Dictionary<int, long>();
            if (equipDb == null) return re;

            IntensifyTypeBaseRateDB baseRateDB = DB.Get<IntensifyTypeBaseRateDB>(equipDb.type);

            if (baseRateDB == null) return re;

            // Gathers four coefficients, and a missing row or range gives 0 for that factor. They
            // are the level rate by jieLevel, the quality attrRate, the intensify-level attrRate
            // for jieLevel and intensifyLevel, and the race rate by heroRace and type.
            var levelRateDB = GetEquipLevelRate(equipDb.jieLevel);
            var qulityDB = DB.Get<IntensifyQualityRateDB>(equipDb.quality);
            var qulityRate = qulityDB == null ? 0 : qulityDB.attrRate;
            var lvAttrDB = GetLevelAttrRateDb(equipDb.jieLevel, intensifyLevel);
            var lvAttrRate = lvAttrDB == null ? 0 : lvAttrDB.attrRate;
            var raceRate = GetRaceAttrRate(equipDb.heroRace, equipDb.type);

            // A zero coefficient is only logged and the calculation goes on, so every attribute
            // then comes out as 0.
            if (levelRateDB == 0 || qulityRate == 0 || lvAttrRate == 0 || raceRate == 0)
            {
                LogUtil.LogError("有某个属性系数为0： " + levelRateDB + ", " + qulityRate + ", " + lvAttrRate + ", " +
                                 raceRate);
            }

            // 基础属性
            foreach (var item in baseRateDB.ATTR_AttributeStruct1)
            {
                // Each base value is multiplied by all four coefficients and truncated toward zero
                // by the long cast. For example, base 100 with rates 1.5, 2, 1 and 1 gives 300,
                // and a key seen again adds to its earlier total.
                if (re.ContainsKey(item.Key))
                {
                    re[item.Key] += (long)(item.Value * levelRateDB * qulityRate * lvAttrRate * raceRate);
                }
                else
                {
                    re[item.Key] = (long)(item.Value * levelRateDB * qulityRate * lvAttrRate * raceRate);
                }
            }

            return re;
        }

        /// <summary>
        /// 显示四属性附加竞技力
        /// </summary>
        /// <param name="equipDb"></param>
        /// <returns></returns>
        public static int GetAwakenEquipHDAttr(AwakenEquipDB equipDb)
        {
            // Sums the raw base values of the type's attributes with no coefficients applied. A
            // null equipment or a missing type row gives 0.
            int re = 0;
            if (equipDb == null) return re;

            IntensifyTypeBaseRateDB baseRateDB = DB.Get<IntensifyTypeBaseRateDB>(equipDb.type);

            if (baseRateDB == null) return re;
            int result = 0;
            foreach (var item in baseRateDB.ATTR_AttributeStruct1)
            {
                result += item.Value;
            }
            return result;
        }

        /// <summary>
        /// 计算玩家四属性
        /// </summary>
        /// <param name="equipDb"></param>
        /// <param name="intensifyLevel">强化等级</param>
        /// <returns></returns>
        public static Dictionary<int, long> ShowNewAttr(ImmortalStoneDB equipDb, int intensifyLevel)
        {

            // Stone variant of the same calculation, using three coefficients and no separate
            // quality factor. They are the level rate matched on jieLevel and quality together,
            // the intensify-level attrRate, and the race rate by heroRace and type.
            Dictionary<int, long> re = new Dictionary<int, long>();
            if (equipDb == null) return re;

            ImmortalStoneTypeBaseRateDB baseRateDB = DB.Get<ImmortalStoneTypeBaseRateDB>(equipDb.type);

            if (baseRateDB == null) return re;

            var levelRateDB = GetStoneLevelRate(equipDb.jieLevel, equipDb.quality);
            var lvAttrDB = GetStoneLevelAttrRateDb(equipDb.jieLevel, intensifyLevel);
            var lvAttrRate = lvAttrDB == null ? 0 : lvAttrDB.attrRate;
            var raceRate = GetStoneRaceAttrRate(equipDb.heroRace, equipDb.type);

            // As with equipment, a zero coefficient is only logged and the results become zeros.
            if (levelRateDB == 0 || lvAttrRate == 0 || raceRate == 0)
            {
                LogUtil.LogError("有某个属性系数为0： " + levelRateDB + ", " + lvAttrRate + ", " + raceRate);
            }

            // 基础属性
            foreach (var item in baseRateDB.ATTR_AttributeStruct1)
            {

                if (re.ContainsKey(item.Key))
                {
                    re[item.Key] += (long)(item.Value * levelRateDB * lvAttrRate * raceRate);
                }
                else
                {
                    re[item.Key] = (long)(item.Value * levelRateDB * lvAttrRate * raceRate);
                }
            }

            return re;
        }

        /// <summary>
        /// 获取装备等级系数
        /// </summary>
        /// <param name="equipNeedLevel"></param>
        /// <returns></returns>
        public static float GetEquipLevelRate(int equipNeedLevel, bool isScoreRate = false)
        {
            // When isScoreRate is true, the tables are skipped and the rate is a flat 1;
            // GetSilverCost calls it this way.
            if (isScoreRate) return 1f;

            foreach (var item in ManagedSingleton<EquipResolveData>.Ins.GetIntensifyEquipLevelRateDbCfgs())
            {
                // Range holds an inclusive [min, max] pair. The first row whose range contains the
                // level supplies attrRate, and a level outside every range gives 0.
                if (equipNeedLevel >= item.Range[0] && equipNeedLevel <= item.Range[1]) return item.attrRate;
            }

            return 0;
        }


        /// <summary>
        /// 获取装备等级系数
        /// </summary>
        /// <param name="equipNeedLevel"></param>
        /// <returns></returns>
        public static float GetStoneLevelRate(int equipNeedLevel, int qua, bool isScoreRate = false)
        {
            if (isScoreRate) return 1f;
            
            foreach (var item in ManagedSingleton<StoneResolveData>.Ins.GetIntensifyEquipLevelRateDbCfgs())
            {
                // The stone row must also match quality; otherwise this works like the equipment
                // level rate.
                if (equipNeedLevel >= item.Range[0] && equipNeedLevel <= item.Range[1] && qua == item.quality) return item.attrRate;
            }

            return 0;
        }


        /// <summary>
        /// 通过职业和装备类型获取属性系数
        /// </summary>
        /// <param name="race"></param>
        public static float GetRaceAttrRate(int race, int equipType)
        {
            foreach (var item in ManagedSingleton<EquipResolveData>.Ins.GetIntensifyRaceAttrRateDBCfgs())
            {
                // The first row matching both race and equipment type supplies the rate. No match
                // gives 0, which ShowNewAttr logs.
                if (item.race == race && item.equipType == equipType) return item.attrRate;
            }

            return 0;
        }
        

        /// <summary>
        /// 通过职业和装备类型获取属性系数
        /// </summary>
        /// <param name="race"></param>
        public static float GetStoneRaceAttrRate(int race, int equipType)
        {
            foreach (var item in ManagedSingleton<StoneResolveData>.Ins.GetIntensifyRaceAttrRateDBCfgs())
            {
                // equipType is compared against the row's meridianType field.
                if (item.race == race && item.meridianType == equipType) return item.attrRate;
            }

            return 0;
        }

        public static bool IsShowAttr(string ukey)
        {
            // An attribute key counts as shown when UIConfigure returns a non-empty description
            // for it.
            return !string.IsNullOrEmpty(UIConfigure.GetAttrDes(ukey));
        }

        /// <summary>
        /// 过滤data中不为0的属性类型，只要该属性类型显示就可以显示
        /// </summary>
        /// <param name="ukey"></param>
        /// <returns></returns>
        public static bool IsShowAttr(int ukey)
        {
            // The int overload only checks that an AttrDescDB row exists for the id.
            return DB.Get<AttrDescDB>(ukey) != null;
        }
        
        public static string GetAttrDes(string str)
        {
            return UIConfigure.GetAttrDes(str);
        }

        public static string GetAttrDes(int str)
        {
            // The id must have an AttrDescDB row, because desc is read with no null check.
            // GetAttrNameByConfig is the lookup that returns empty for unknown ids.
            return Lang.Ins.DBGet(DB.Get<AttrDescDB>(str).desc);
        }

        /// <summary>
        /// 由属性唯一标识ukey获取属性值的可视化（百分比显示的话转换为百分比格式）
        /// </summary>
        /// <param name="ukey"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string PersentValShow(string ukey, BigInt val)
        {
            return UIConfigure.GetAttrPerShow(ukey, val);
        }

        public static string PersentValShow(int ukey, int val)
        {
            return UIConfigure.GetAttrPerShow(ukey, val);
        }

        public static string PersentValShow(int ukey, long val)
        {
            return UIConfigure.GetAttrPerShow(ukey, val);
        }

        public static string PersentValShow(int ukey, BigInt val)
        {
            // The BigInt is narrowed with ToLong and passed to the long-based formatter.
            return UIConfigure.GetAttrPerShow(ukey, val.ToLong());
        }

        /// <summary>
        /// 获取装备强化的银币消耗
        /// </summary>
        /// <param name="equipDb"></param>
        /// <param name="intensifyLevel"></param>
        /// <returns></returns>
        public static List<int> GetItemCost(AwakenEquipDB equipDb, int intensifyLevel, ref List<int> itemIds)
        {
            // itemIds and the returned counts are parallel lists, and both are cleared first. Only
            // the first row matching level and jieLevel is used; each COST_item entry is an
            // id=count string, so "1001=5" adds id 1001 with count 5. If no row matches, both
            // lists stay empty.
            itemIds.Clear();
            List<int> re = new List<int>();
            if (equipDb == null)
            {
                return re;
            }

            foreach (var item in ManagedSingleton<EquipResolveData>.Ins.GetIntensifyLevelAttrRateDbCfgs())
            {
                if (item.level == intensifyLevel && item.jieLevel == equipDb.jieLevel)
                {
                    foreach (var cost in item.COST_item)
                    {
                        var costArr = cost.Split('=');
                        itemIds.Add(costArr[0].ToInt());
                        re.Add(costArr[1].ToInt());
                    }

                    return re;
                }
            }

            return re;
        }

        /// <summary>
        /// 获取装备强化的银币消耗
        /// </summary>
        /// <param name="equipDb"></param>
        /// <param name="intensifyLevel"></param>
        /// <returns></returns>
        public static List<int> GetItemCost(ImmortalStoneDB equipDb, int intensifyLevel, ref List<int> itemIds)
        {
            itemIds.Clear();
            List<int> re = new List<int>();
            if (equipDb == null)
            {
                return re;
            }

            foreach (var item in ManagedSingleton<StoneResolveData>.Ins.GetIntensifyLevelAttrRateDbCfgs())
            {
                // A stone cost row must match level, needLevel against jieLevel, and quality.
                if (item.level == intensifyLevel && item.needLevel == equipDb.jieLevel && equipDb.quality == item.quality)
                {
                    foreach (var cost in item.COST_item)
                    {
                        // Empty cost entries are skipped here, unlike in the equipment overload.
                        if (string.IsNullOrEmpty(cost)) continue;
                        var costArr = cost.Split('=');
                        itemIds.Add(costArr[0].ToInt());
                        re.Add(costArr[1].ToInt());
                    }

                    // A nonzero stoneCount adds the stone's own id as an extra entry, with
                    // stoneCount as its amount.
                    if (item.stoneCount != 0)
                    {
                        itemIds.Add(equipDb.id);
                        re.Add(item.stoneCount);
                    }

                    return re;
                }
            }

            return re;
        }

        /// <summary>
        /// 获取装备开启花费
        /// </summary>
        /// <param name="equipDb"></param>
        /// <param name="intensifyLevel"></param>
        /// <returns></returns>
        public static int GetSilverCost(AwakenEquipDB equipDb, int intensifyLevel)
        {
            if (equipDb == null)
            {
                return 0;
            }

            // levelRate is forced to 1 through isScoreRate, so only the quality costSilver or the
            // type silverCostRate can be zero. A zero factor is logged and the cost is 0.
            var levelRate = GetEquipLevelRate(equipDb.jieLevel, true);
            var qulityDB = DB.Get<IntensifyQualityRateDB>(equipDb.quality);
            var qulityRate = qulityDB == null ? 0 : qulityDB.costSilver;
            var typeDb = DB.Get<IntensifyTypeBaseRateDB>(equipDb.type);
            var typeRate = typeDb == null ? 0 : typeDb.silverCostRate;

            if (levelRate == 0 || qulityRate == 0 || typeRate == 0)
            {
                LogUtil.LogError("有某个属性系数为0： " + levelRate + ", " + qulityRate + ", " + typeRate);
                return 0;
            }

            // The cost is (2000 + 200·(level−2)³ − 90) × the three rates × 0.22. The fraction is
            // cut off by formatting with the invariant culture and keeping the text before the
            // dot. At level 2 with all rates 1, this gives 1910 × 0.22 = 420.2, so the cost is
            // 420.
            return int.Parse(((2000 + 200 * UnityEngine.Mathf.Pow(intensifyLevel - 2, 3) - 90) * levelRate * qulityRate * typeRate * 0.22).ToString(CultureInfo.InvariantCulture).Split('.')[0], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 获取attrs排序
        /// </summary>
        /// <param name="_prote"></param>
        /// <returns></returns>
        public static List<int> AttrSort(Proto.AttrsProto _prote)
        {
            // Builds the index sequence 0 to Count−1 for the proto's Type list, in original order.
            List<int> re = new List<int>();
            for (int i = 0, cnt = _prote.Type.Count; i < cnt; i++)
            {
                re.Add(i);
            }

            return re;
        }
    }
}
