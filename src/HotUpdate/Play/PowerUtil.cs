/*
 * Decides whether another lineup would give more total power than the current one. It takes
 * survival and damage coefficients from the main actor's current attributes, and removes the
 * current percentage bonuses under keys 3, 5 and 7 from max HP, attack and defense to get base
 * values. It then steps through every combination of one filtered candidate per unlocked cell,
 * like an odometer. Each candidate is paired with the top-quality equipment for its race, and each
 * combination is scored by CalculateTotalPower. The best combination goes to the out arrays and is
 * compared slot by slot with curActors and curEquips. The three key-3/5/7 dictionaries serve as
 * reused scratch sums throughout.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    /// <summary>
    /// 战力变化提示工具：找出当前战力最高的阵容信息
    /// </summary>
    public static class PowerUtil
    {
        public static bool GetHighestPowerGroup(System.Func<ActorInfo, bool> actorCondition, ActorInfo[] curActors, EquipInfo[] curEquips,
            out ActorInfo[] actors, out EquipInfo[] equips)
        {
            // 当前角色的基础属性
            Attribute attribute = ManagedSingleton<ActorData>.Ins.GetMainActorAttr();

            // 当前角色的生存系数
            BigInt survivalRate = BigInt.DividerToDouble(new BigInt(1), 1L - attribute.GetAttrValue(AttrType.MISS_RATE) / 40000L) *
                (1L + attribute.GetAttrValue(AttrType.DAMAGE_JIAN_PER) / 10000L) *
                (1L + attribute.GetAttrValue(AttrType.STATE_ANTI) / 50000L) *
                (1L + attribute.GetAttrValue(AttrType.SHIELD_BASIC) / 10000L *
                    ((attribute.GetAttrValue(AttrType.SHIELD_BASIC_HURT) + 11000L) / 10000L)) *
                (1L + attribute.GetAttrValue(AttrType.SHIELD_HIGH) / 10000L *
                    ((attribute.GetAttrValue(AttrType.SHIELD_HIGH_HURT) + 11000L) / 10000L)) *
                (1L + attribute.GetAttrValue(AttrType.SHIELD_HIGHEST) / 10000L *
                    ((attribute.GetAttrValue(AttrType.SHIELD_HIGHEST_HURT) + 11000L) / 10000L));

            // 当前角色的伤害系数
            BigInt damageRate = (1L + attribute.GetAttrValue(AttrType.HUI_XIN) / 10000L *
                    ((attribute.GetAttrValue(AttrType.HUI_XIN_HURT) + 15000L) / 10000L)
                    + attribute.GetAttrValue(AttrType.HUI_XIN) / 40000L
                    + attribute.GetAttrValue(AttrType.SPELL_COMMON_HURT) / 80000L
                    + attribute.GetAttrValue(AttrType.DEBUFF_HURT) / 80000L
                    + attribute.GetAttrValue(AttrType.CALLER_HURT) / 40000L
                    + attribute.GetAttrValue(AttrType.LIAN_JI) / 80000L) *
                (1L + attribute.GetAttrValue(AttrType.CRIT_BASIC) / 10000L *
                    ((attribute.GetAttrValue(AttrType.CRIT_BASIC_HURT) + 11000L) / 10000L) +
                    (attribute.GetAttrValue(AttrType.CRIT_HIGH) / 10000L) *
                    ((attribute.GetAttrValue(AttrType.CRIT_HIGH_HURT) + 11000L) / 10000L) +
                    (attribute.GetAttrValue(AttrType.CRIT_HIGHEST) / 10000L) *
                    ((attribute.GetAttrValue(AttrType.CRIT_HIGHEST_HURT) + 11000L) / 10000L)) *
                (1L + attribute.GetAttrValue(AttrType.DAMAGE_JIA_PER) / 10000L) *
                (1L + attribute.GetAttrValue(AttrType.STATE_HIT) / 50000L) *
                (1L + attribute.GetAttrValue(AttrType.ACTOR_SPELL_HURT_PER) / 10000L * 0.32f +
                    attribute.GetAttrValue(AttrType.ACTOR_BIG_SPELL_HURT_PER) / 10000L * 0.4f +
                    attribute.GetAttrValue(AttrType.GOD_SPELL_HURT_PER) / 10000L * 0.03f +
                    attribute.GetAttrValue(AttrType.PET_SPELL_HURT_PER) / 10000L * 0.15f) *
                (1L + attribute.GetAttrValue(AttrType.MONSTER_HURT_PER) / 10000L * 0.5f +
                    attribute.GetAttrValue(AttrType.BOSS_HURT_PER) / 10000L * 0.5f);

            // 当前角色的最大生命值、攻击力、防御力
            BigInt hp = attribute.GetAttrValue(AttrType.MAX_HP).Clone();
            // Clone is needed because Divide below changes these values in place; without it the
            // attribute object itself would be divided.
            BigInt attack = attribute.GetAttrValue(AttrType.ATTACK).Clone();
            BigInt defense = attribute.GetAttrValue(AttrType.DEFENSE).Clone();

            // 属性
            Dictionary<int, BigInt> hpMultiplyGroup = new()
            {
                { 3, new BigInt(0) },
                { 5, new BigInt(0) },
                { 7, new BigInt(0) },
            };
            // OverlayAttribute only adds to keys that already exist, so these fixed keys 3, 5 and
            // 7 are the only attributes ever summed. The same dictionaries are later reset and
            // reused inside CalculateTotalPower.
            Dictionary<int, BigInt> equipGroup = new()
            {
                { 3, new BigInt(0) },
                { 5, new BigInt(0) },
                { 7, new BigInt(0) },
            };
            Dictionary<int, BigInt> passiveGroup = new()
            {
                { 3, new BigInt(0) },
                { 5, new BigInt(0) },
                { 7, new BigInt(0) },
            };
            // Keys 3, 5 and 7 are read later. These sums describe the main actor's current hero,
            // equipment and team passives, and are used to remove their bonus from the base
            // values.
            GetActorAttribute(ManagedSingleton<ActorData>.Ins.MainActor, hpMultiplyGroup);
            // The main actor's equipment is found in its team's equipment list at the main actor's
            // cellId.
            GetEquipAttribute(ManagedSingleton<EquipData>.Ins.GetEquipByTeamId(ManagedSingleton<ActorData>.Ins.MainTeamId)[ManagedSingleton<ActorData>.Ins.MainActor.cellId], equipGroup);
            // Passives are summed over every non-null member of MainTeam, not just the main actor.
            GetPassiveAttribute(ManagedSingleton<ActorData>.Ins.MainTeam, passiveGroup);

            // 去除当前百分比加成
            hp.Divide((1L + hpMultiplyGroup[3] / 10000L) * (1L + equipGroup[3] / 10000L) * (1L + passiveGroup[3] / 10000L));
            // The key 3, 5 and 7 multipliers divide hp, attack and defense, so all three are reduced
            // to a bonus-free base before they are reapplied for each candidate. For example, 5000
            // in every group divides by 1.5 × 1.5 × 1.5 = 3.375.
            attack.Divide((1L + hpMultiplyGroup[5] / 10000L) * (1L + equipGroup[5] / 10000L) * (1L + passiveGroup[5] / 10000L));
            defense.Divide((1L + hpMultiplyGroup[7] / 10000L) * (1L + equipGroup[7] / 10000L) * (1L + passiveGroup[7] / 10000L));

            // 玩家身上的12个英雄
            Dictionary<int, List<ActorInfo>> actorCells = new(ManagedSingleton<ActorData>.Ins.GetActorCellDict());
            Dictionary<int, List<ActorInfo>> actorCellsResult = new();

            // Cells are later read as actorCellsResult[i] for i from 0 up to Count - 1, so the
            // keys must be exactly those indices.
            foreach (var pair in actorCells)
            {
                // 解锁的
                if (ManagedSingleton<ActorData>.Ins.CellIsOpen(pair.Key))
                {
                    List<ActorInfo> actorResult = new();
                    foreach (var item in pair.Value)
                    {
                        if (item.proto == null) continue;
                        if (actorCondition != null)
                        {
                            if (!actorCondition(item))
                                continue;
                        }
                        actorResult.Add(item);
                    }
                    actorCellsResult.Add(pair.Key, actorResult);
                }
                else
                {
                    actorCellsResult.Add(pair.Key, null);
                }                
            }

            // 结果用数组
            actors = new ActorInfo[actorCellsResult.Keys.Count];
            equips = new EquipInfo[actorCellsResult.Keys.Count];

            // 每列装备的品质
            var maxQualities = ManagedSingleton<EquipData>.Ins.GetMaxQualityEquip();

            ActorInfo[] actorArray = new ActorInfo[actorCellsResult.Keys.Count];
            EquipInfo[] equipArray = new EquipInfo[actorCellsResult.Keys.Count];
            // 每个排列的赋值编号
            int[] arrayCount = new int[actorCellsResult.Keys.Count];
            for (int i = 0; i < actorCellsResult.Keys.Count; i++)
            {
                // Starting at -1 makes the first increment in the loop select candidate 0.
                arrayCount[i] = -1;
            }            

            // 获得战力最高阵容
            BigInt maxPower = new BigInt(0);
            BigInt power = new BigInt(0);
            BigInt tempHp = new BigInt(0);
            BigInt tempAttack = new BigInt(0);
            BigInt tempDefense = new BigInt(0);

            // Odometer walk: for two cells with 2 and 3 candidates, the counters go (0,0), (0,1),
            // (0,2), (1,0), (1,1), (1,2), which is six evaluations. Each evaluation happens on
            // reaching the last cell.
            for (int i = 0; i < actorCellsResult.Keys.Count; i++)
            {
                // 增加赋值号
                arrayCount[i]++;

                // 记录英雄和装备
                if (actorCellsResult[i] == null)
                {
                    actorArray[i] = null;
                    equipArray[i] = null;
                }
                else
                {
                    // A cell with an empty candidate list gets null here, because counter 0 is not
                    // below a count of 0.
                    var actorList = actorCellsResult[i];
                    // 候选范围内
                    if (arrayCount[i] < actorList.Count)
                    {
                        actorArray[i] = actorList[arrayCount[i]];
                        equipArray[i] = maxQualities[actorArray[i].db.race];
                    }
                    // 超出候选范围则为null
                    else
                    {
                        actorArray[i] = null;
                        equipArray[i] = null;
                    }                    
                }               

                // 全排列计算时，0-3为一个排列，全部处理完后再进行类似进位计算
                if (i == actorCellsResult.Keys.Count - 1)
                {
                    // 计算战力
                    power = CalculateTotalPower(hp, attack, defense, survivalRate, damageRate,
                        tempHp, tempAttack, tempDefense, actorArray, equipArray, power, hpMultiplyGroup, equipGroup, passiveGroup);

                    // The comparison is strict, so a tie keeps the earlier combination. If no
                    // combination scores above zero, the out arrays stay all null.
                    if (power > maxPower)
                    {
                        // Cloned because the same power object is passed back into the next
                        // CalculateTotalPower call, which zeroes it.
                        maxPower = power.Clone();
                        for (int actorCellsIndex = 0; actorCellsIndex < actors.Length; ++actorCellsIndex)
                        {
                            actors[actorCellsIndex] = actorArray[actorCellsIndex];
                            equips[actorCellsIndex] = equipArray[actorCellsIndex];
                        }
                    }

                    // 回退范围统计（从最后一位开始）
                    for (int j = i; j >= 0; j--)
                    {
                        // 只要存在一列可以往后推进，i回到这一列再循环
                        if (actorCellsResult[j] != null && arrayCount[j] < actorCellsResult[j].Count - 1)
                        {
                            // Setting i to j - 1 lets the loop's i++ return to cell j and advance
                            // it. Cells after j were set back to -1, so they restart at candidate
                            // 0.
                            i = j - 1;
                            break;
                        }
                        // 如果包括了首位，则结束
                        else if (j == 0)
                        {
                            // No cell can advance. Breaking leaves i at the last index, so the
                            // outer loop's i++ ends the enumeration.
                            break;
                        }
                        else
                        {
                            // 回退的位置赋值归零
                            arrayCount[j] = -1;
                        }
                    }
                }
            }

            // 进行参战英雄的对比
            for (int i = 0; i < curActors.Length; i++)
            {
                // The first slot that differs (null against non-null, or a different actor by !=)
                // returns true. Slots null on both sides count as equal.
                if (curActors[i] == null && actors[i] == null)
                {
                    continue;
                }
                else if (curActors[i] == null && actors[i] != null || curActors[i] != null && actors[i] == null)
                {
                    return true;
                }
                else if (curActors[i] != actors[i])
                {
                    return true;
                }
            }
            // 进行装备的对比
            for (int i = 0; i < curEquips.Length; i++)
            {
                if (curEquips[i] == null && equips[i] == null)
                {
                    continue;
                }
                else if (curEquips[i] == null && equips[i] != null || curEquips[i] != null && equips[i] == null)
                {
                    return true;
                }
                else if (curEquips[i] != equips[i])
                {
                    return true;
                }
            }
            // Reached only when every actor slot and every equipment slot matches the best lineup
            // found.
            return false;
        }


        // 属性叠加        
        private static void OverlayAttribute(Dictionary<int, BigInt> sumAttrs, Dictionary<int, BigInt> attrs)
        {
            BigInt value;
            // Keys in attrs that are missing from sumAttrs are ignored. The matching BigInt is
            // changed in place by Add, so the dictionary entry itself grows.
            foreach (var pair in attrs)
            {
                // 尝试获取与当前属性类型匹配的值
                if (sumAttrs.TryGetValue(pair.Key, out value))
                {
                    value.Add(pair.Value);
                }
            }
        }

        /// <summary>
        /// 将角色属性叠加
        /// </summary>
        /// <param name="actorInfo">角色信息</param>
        /// <param name="sumAttrs">属性</param>
        private static void GetActorAttribute(ActorInfo actorInfo, Dictionary<int, BigInt> sumAttrs)
        {
            // A null actor, such as an empty slot, adds nothing.
            if (actorInfo == null) return;

            // 角色成长属性
            var growthAttrs = ManagedSingleton<ActorData>.Ins.GetGrowthAttr(actorInfo, 0);
            OverlayAttribute(sumAttrs, growthAttrs);
            // 角色技能属性
            var skillAttrs = ManagedSingleton<ActorData>.Ins.GetFightAttr(actorInfo);
            OverlayAttribute(sumAttrs, skillAttrs);
        }

        /// <summary>
        /// 将槽英雄装备属性叠加
        /// </summary>
        /// <param name="equipInfo"></param>
        /// <param name="sumAttrs"></param>
        private static void GetEquipAttribute(EquipInfo equipInfo, Dictionary<int, BigInt> sumAttrs)
        {
            // A null equipment slot, as given to cells with no candidate, adds nothing.
            if (equipInfo == null) return;

            // 装备成长属性
            var growthAttrs = ManagedSingleton<EquipData>.Ins.GetGrowthAttrValue(equipInfo);
            OverlayAttribute(sumAttrs, growthAttrs);
            // 装备词条属性
            var fightAttrs = ManagedSingleton<EquipData>.Ins.GetFightAttrValue(equipInfo);
            OverlayAttribute(sumAttrs, fightAttrs);
        }

        /// <summary>
        /// 将英雄身上的被动属性叠加
        /// </summary>
        /// <param name="actors"></param>
        /// <param name="sumAttrs"></param>
        private static void GetPassiveAttribute(ActorInfo[] actors, Dictionary<int, BigInt> sumAttrs)
        {
            // Null slots are skipped. Each passive spell type is resolved by race and type to a
            // skill, then to its passive effect, whose attribute set is added.
            foreach (var actor in actors)
            {
                if (actor == null) continue; 

                // 被动属性
                for (int i = 0; i < actor.db.PassiveSpellTypes.Length; i++)
                {
                    var passiveSkill = ManagedSingleton<SkillData>.Ins.GetSkillByType(actor.db.race, PassiveSkill.GetType(actor.db.PassiveSpellTypes[i]));
                    var passiveEffectDB = DB.Get<PassiveEffectDB>((passiveSkill.Info as PassiveSkillInfoDB).spellPassiveEffectId);
                    var passiveAttr = passiveEffectDB.ATTR_AttributeStruct;
                    OverlayAttribute(sumAttrs, passiveAttr);
                }
            }
        }

        /// <summary>
        /// 重算前先重置目前的总属性
        /// </summary>
        /// <param name="sumAttrs"></param>
        private static void ResetSumAttribute(Dictionary<int, BigInt> sumAttrs)
        {
            foreach (var item in sumAttrs)
            {
                // Values are zeroed in place, so the key set and the BigInt objects in the
                // dictionary stay the same for reuse.
                item.Value.Zero();
            }
        }

        /// <summary>
        /// 计算总体战力
        /// </summary>
        private static BigInt CalculateTotalPower(BigInt hp, BigInt attack, BigInt defense, BigInt m, BigInt n,
            BigInt tempHp, BigInt tempAttack, BigInt tempDefense, ActorInfo[] actors, EquipInfo[] equips, BigInt power,
            Dictionary<int, BigInt> actorSumAttrs, Dictionary<int, BigInt> equipSumAttrs, Dictionary<int, BigInt> passiveSumAttrs)
        {
            // The caller passes the same power object on every call, so it must be cleared first.
            power.Zero();

            // 被动属性优先
            ResetSumAttribute(passiveSumAttrs);
            // The passive sum is built once from all chosen actors and then applied to each
            // actor's stats below.
            GetPassiveAttribute(actors, passiveSumAttrs);

            // 进行战力的遍历
            for (int i = 0; i < actors.Length; i++)
            {
                if (actors[i] != null)
                {
                    // 对战力1,2,3属性进行计算
                    ResetSumAttribute(actorSumAttrs);
                    ResetSumAttribute(equipSumAttrs);
                    GetActorAttribute(actors[i], actorSumAttrs);
                    GetEquipAttribute(equips[i], equipSumAttrs);

                    tempHp.Zero();
                    tempAttack.Zero();
                    tempDefense.Zero();

                    tempHp = hp * (1L + actorSumAttrs[3] / 10000L) * (1L + equipSumAttrs[3] / 10000L) * (1L + passiveSumAttrs[3] / 10000L);
                    tempAttack = attack * (1L + actorSumAttrs[5] / 10000L) * (1L + equipSumAttrs[5] / 10000L) * (1L + passiveSumAttrs[5] / 10000L);
                    tempDefense = defense * (1L + actorSumAttrs[7] / 10000L) * (1L + equipSumAttrs[7] / 10000L) * (1L + passiveSumAttrs[7] / 10000L);

                    // Each non-null slot adds (hp × 0.15 + defense × 8) × m + attack × 12 × n.
                    // With hp 1000, defense 10, attack 100 and m = n = 1, that is 150 + 80 + 1200
                    // = 1430.
                    power += (tempHp * 0.15f + tempDefense * 8) * m + (tempAttack * 12) * n;
                }
            }
            return power;
        }
    }
}
